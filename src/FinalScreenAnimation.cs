/*
 * Slides final-screen panels into place one at a time, then reveals a share button. Start hides
 * the panels, shows them again after 0.3 s and runs MoveObject every 0.5 s. Each tick advances a
 * shared index and picks a target that Update eases toward every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class FinalScreenAnimation : MonoBehaviour {

    public RectTransform[] _objectToMove;
    /// <summary>
    /// One velocity is reused by SmoothDamp for whichever object is current, so it carries over
    /// from one object to the next.
    /// </summary>
    Vector3 buttonVelocity = Vector3.zero;
    Vector3 newPos;
    /// <summary>
    /// Index of the animating object, read by both MoveObject and Update; indices up to 7 are used,
    /// so the array needs at least eight entries.
    /// </summary>
    int objectNumber;
    public GameObject Share;
    /// <summary>
    /// Cleared once index 7 plays its sound, so the final tick, which stays at 7, plays no slide
    /// sound.
    /// </summary>
    bool stopsound;


    void Start()
    {
        stopsound = true;
        _objectToMove[0] = _objectToMove[0].GetComponent<RectTransform>();
        MonoSingleton<SoundManager>.Instance.PlaySoundFx(MonoSingleton<SoundManager>.Instance._wooshSlide);
        // Object 0 moves toward x = -80 from the first frame, before the first tick at 0.5 s.
        newPos = new Vector3(-80f, _objectToMove[0].localPosition.y, _objectToMove[0].localPosition.z);
        Share.SetActive(false);
        foreach (var tempObj in _objectToMove)
        {
            tempObj.gameObject.SetActive(false);

        }
        Invoke("appearall", 0.3f);
        InvokeRepeating("MoveObject", 0.5f, 0.5f);
    }
    void appearall()
    {
        foreach (var tempObj in _objectToMove)
        {
            tempObj.gameObject.SetActive(true);

        }
    }
    void ContinueEnd()
    {
     
    }
    void MoveObject()                
    {
        // Ticks move the index 0→1→…→7; the tick that finds 7 takes the else branch, shows Share,
        // plays the finish sound and stops the repetition.
        if (objectNumber <= 6)
        {
            _objectToMove[objectNumber] = _objectToMove[objectNumber].GetComponent<RectTransform>();
            objectNumber++;
        }
        else
        {
            Share.SetActive(true);
            MonoSingleton<SoundManager>.Instance.PlaySoundFx(MonoSingleton<SoundManager>.Instance.boomContinue);
            CancelInvoke();
        }
        // Even indices target x = -80 and odd indices x = 130.
        if (objectNumber == 0|| objectNumber == 2|| objectNumber == 4|| objectNumber == 6)
        {
            MonoSingleton<SoundManager>.Instance.PlaySoundFx(MonoSingleton<SoundManager>.Instance._wooshSlide);
            newPos = new Vector3(-80, _objectToMove[objectNumber].localPosition.y, _objectToMove[objectNumber].localPosition.z);
        }
        else
        {
            if (objectNumber <= 7 && stopsound)
            {
                Debug.Log(objectNumber);
                MonoSingleton<SoundManager>.Instance.PlaySoundFx(MonoSingleton<SoundManager>.Instance._wooshSlide2);
            }
            if(objectNumber == 7)
            {
                stopsound = false;
            }
            newPos = new Vector3(130f, _objectToMove[objectNumber].localPosition.y, _objectToMove[objectNumber].localPosition.z);

        }

    }

    void Update()
    {
        if (objectNumber <= _objectToMove.Length - 1)
        {
            
            if (objectNumber == 0 || objectNumber == 2 || objectNumber == 4 || objectNumber == 6)
            {
                _objectToMove[objectNumber].localPosition = Vector3.SmoothDamp(_objectToMove[objectNumber].localPosition, newPos, ref buttonVelocity, 0.05f);
            }
            else
            {
                _objectToMove[objectNumber].localPosition = Vector3.SmoothDamp(_objectToMove[objectNumber].localPosition, newPos, ref buttonVelocity, 0.01f);
            }
        }
    }
    
}
