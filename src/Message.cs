/*
 * Runs one shared modal message box. Callers pass a MessageboxCase, and ShowResultMessage sets the
 * text and turns on only the buttons that case needs. ConfirmRequest later acts on the stored
 * Case. The static instance property returns the object claimed in Awake, or else the first
 * Message found in the scene. Showing and hiding go through the box's Animator bools, with delayed
 * Invoke calls that deactivate it afterwards. The purchase cases leave the points amount, price
 * and product id in public fields.
 */
using UnityEngine;
using UnityEngine.UI;
using TapjoyUnity;
using System;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;

public class Message : MonoBehaviour
{
    public Text Msg;
    public GameObject MessageBox; 
    public GameObject OkButton;
    public GameObject YesButton;
    public GameObject NoButton;
    public GameObject RaceYes;
    public GameObject IAPButton;
    public GameObject TurboIAPButton;
    public GameObject DBButton;
    public GameObject IAPTrucksButton;
    public Button ShopButton;
    public Button TruckButton;
    [NonSerialized]
    public bool _responseAccepted;
    bool isClose;
    bool isAppear;
    bool _isReward;
    float StopFadeAnim;
    float StartFadeAnim;
    public Image[] fadeimg;
    /// <summary>
    /// Remembers the case the box was last opened for, so ConfirmRequest can act on it.
    /// NonSerialized keeps it out of scene data, so it starts each load at the enum's zero value.
    /// </summary>
    [NonSerialized]
    public MessageboxCase Case;
    private static Message _instance;
    /// <summary>
    /// Only the purchase cases of ShowResultMessage set these, and each keeps its value until
    /// another purchase case overwrites it. For example, IAPTurbo sets usdd to 0.99 but leaves
    /// amount and PointsId from whichever points offer was shown before.
    /// </summary>
    public float usdd;
    public int amount;
    public string PointsId;

    /// <summary>
    /// Returns the cached object when one exists. Otherwise it searches the scene with
    /// FindObjectOfType and caches the result, which is null if no Message exists.
    /// </summary>
    public static Message instance
    {
        get
        {
            if (_instance != null)
            {
                return _instance;
            }
            _instance = FindObjectOfType<Message>();
            return _instance;
        }
    }

    /// <summary>
    /// The first Message to wake claims the static slot and survives scene loads. Any later
    /// instance leaves the slot as it is.
    /// </summary>
    private void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(this);
        }
    }

    /// <summary>
    /// Each show method calls this first, so it starts from an empty button row and turns on only
    /// its own buttons.
    /// </summary>
    void CloseAllButton()
    {
        YesButton.SetActive(false);
        NoButton.SetActive(false);
        RaceYes.SetActive(false);
        OkButton.SetActive(false);
        TurboIAPButton.SetActive(false);
        IAPButton.SetActive(false);
        DBButton.SetActive(false);
        IAPTrucksButton.SetActive(false);
        

    }

    public void ShowResultMessage(string _msg, MessageboxCase _case)
    {
        CloseAllButton();
        // The box starts at zero scale before it is activated, and the Animator's IsAppear bool is
        // then raised.
        MessageBox.transform.localScale = new Vector2(0, 0);

        Msg.text = _msg;
        MessageBox.SetActive(true);
        MessageBox.GetComponent<Animator>().SetBool("IsAppear", true);
        // Stored before the switch, so the next ConfirmRequest knows which action the confirm
        // button stands for.
        Case = _case;
        switch (_case)
        {
            // Music, Sound and Tilt all show Yes and No and play the popup sound. Of the other
            // cases, only the race and plain notices elsewhere play it.
            case MessageboxCase.Music:
                YesButton.SetActive(true);
                NoButton.SetActive(true);
                MonoSingleton<SoundManager>.Instance.PlaySoundFx(MonoSingleton<SoundManager>.Instance._popUpAppear);
                break;
            case MessageboxCase.Sound:
                YesButton.SetActive(true);
                NoButton.SetActive(true);
                MonoSingleton<SoundManager>.Instance.PlaySoundFx(MonoSingleton<SoundManager>.Instance._popUpAppear);
                break;
            case MessageboxCase.Tilt:
                YesButton.SetActive(true);
                NoButton.SetActive(true);
                MonoSingleton<SoundManager>.Instance.PlaySoundFx(MonoSingleton<SoundManager>.Instance._popUpAppear);
                break;
            // Daily bonus shows only its own button, with no No button.
            case MessageboxCase.DailyBonus:
                DBButton.SetActive(true);
                break;
            // Shows no button at all and only raises the reward flag, which ConfirmRequest clears
            // again.
            case MessageboxCase.WatchAds:
                _isReward = true;
                break;
            case MessageboxCase.ExitGame:
                YesButton.SetActive(true);
                NoButton.SetActive(true);
                break;
            case MessageboxCase.IAPTurbo:
                TurboIAPButton.SetActive(true);
                NoButton.SetActive(true);
                usdd = .99f;
                Debug.Log("TurboBought");
                break;
            case MessageboxCase.IAP3Trucks:
                IAPTrucksButton.SetActive(true);
                NoButton.SetActive(true);
                break;

            // Each points tier sets its amount, price and product id together. For example,
            // IAP6800 leaves amount 6800 and usdd 1.99.
            case MessageboxCase.IAP3100:
                IAPButton.SetActive(true);
                NoButton.SetActive(true);
                amount = 3100;
                usdd = .99f;
                PointsId = "points3100ddrp";
                Debug.Log("3100  Iap Initialized");
                break;
            case MessageboxCase.IAP6800:
                IAPButton.SetActive(true);
                NoButton.SetActive(true);
                amount = 6800;
                usdd = 1.99f;
                PointsId = "points6800ddrp";
                Debug.Log("6800  Iap Initialized");
                break;
            case MessageboxCase.IAP16300:
                IAPButton.SetActive(true);
                NoButton.SetActive(true);
                amount = 16300;
                usdd = 4.99f;
                PointsId = "points16300ddrp";
                Debug.Log("16300  Iap Initialized");
                break;
            case MessageboxCase.IAP34500:
                IAPButton.SetActive(true);
                NoButton.SetActive(true);
                amount = 34500;
                usdd = 9.99f;
                PointsId = "points34500ddrp";
                Debug.Log("34500  Iap Initialized");
                break;
            case MessageboxCase.IAP85000:
                IAPButton.SetActive(true);
                NoButton.SetActive(true);
                amount = 85000;
                usdd = 19.99f;
                PointsId = "points85000ddrp";
                Debug.Log("85000  Iap Initialized");
                break;
            // Any case not listed, FirstBuyTruck included, gets plain Yes and No buttons.
            default:

                YesButton.SetActive(true);
                NoButton.SetActive(true);
                break;

        }
    }

    public void ShowRaceMessage(int coins, int goalScore, string type)
    {
        CloseAllButton();

        MonoSingleton<SoundManager>.Instance.PlaySoundFx(MonoSingleton<SoundManager>.Instance._popUpAppear);
        // With coins = 500, the text reads "The entry fee for  this race is 500 Coins", then a
        // line break and the question.
        Msg.text = "The entry fee for  this race is "+ coins + " Coins " +"\n Are you sure you want to enter?";
        MessageBox.transform.localScale = new Vector2(0, 0);
        RaceYes.SetActive(true);
        MessageBox.SetActive(true);
        // The Animator's IsClose bool is cleared 0.1 s after the box is activated, through
        // AnimationCloseAndAppear.
        Invoke("AnimationCloseAndAppear", .1f);
    }

    /// <summary>
    /// Called by name from ShowRaceMessage, so renaming it breaks that string-based Invoke.
    /// </summary>
    public void AnimationCloseAndAppear()
    {

        MessageBox.GetComponent<Animator>().SetBool("IsClose", false);
    }

    /// <summary>
    /// A plain notice with only the OK button. Unlike ShowRaceMessage, it clears IsClose at once
    /// instead of after a delay.
    /// </summary>
    public void AppearMessage(string _msg)
    {
        CloseAllButton();

        MonoSingleton<SoundManager>.Instance.PlaySoundFx(MonoSingleton<SoundManager>.Instance._popUpAppear);
        Msg.text = _msg;
        MessageBox.transform.localScale = new Vector2(0, 0);
        OkButton.SetActive(true);
        MessageBox.SetActive(true);
        MessageBox.GetComponent<Animator>().SetBool("IsClose", false);
    }

    public void CloseMessageBox()
    {
        // Does nothing when the box is already inactive, so callers can close it before opening
        // something else whatever its state.
        if (MessageBox.activeInHierarchy)
        {
            CloseAllButton();
            // Scale is set back to one before IsClose is raised. CloseBox deactivates the object
            // 0.2 s later.
            MessageBox.transform.localScale = new Vector2(1, 1);
            MessageBox.GetComponent<Animator>().SetBool("IsClose", true);
            Invoke("CloseBox", .2f);
        }
    }

    /// <summary>
    /// Clears the reward flag, then runs the action for the case stored by the last
    /// ShowResultMessage.
    /// </summary>
    public void ConfirmRequest()
    {
        _isReward = false;
        CheckCase(Case);
    }

    void CheckCase(MessageboxCase _case)
    {


        // Cases not listed here, such as DailyBonus and every purchase case, do nothing on
        // confirm.
        switch (_case)
        {
            case MessageboxCase.FirstBuyTruck:

                // Fires the shop button's click handlers, then OpenTruck presses the truck button
                // 0.3 s later.
                ShopButton.GetComponent<Button>().onClick.Invoke();
                Invoke("OpenTruck", .3f);
                break;
            case MessageboxCase.Music:
                // Confirming hands the toggle to the sound manager. UIController chose the mute or
                // unmute wording from the stored preference key.
                MonoSingleton<SoundManager>.Instance.MuteMusic();
                Debug.Log("MusicOn");
                break;
            case MessageboxCase.Sound:
                MonoSingleton<SoundManager>.Instance.MuteSound();
                Debug.Log("SoundOn");
                break;
            case MessageboxCase.Tilt:
                Debug.Log("Tilt");
                break;
            case MessageboxCase.WatchAds:

                break;
            case MessageboxCase.ExitGame:
                // Ends the running process at once through System.Diagnostics rather than through
                // Unity's own quit call.
                System.Diagnostics.Process.GetCurrentProcess().Kill();
                break;
        }

    }
    void Update()
    {
    }

    /// <summary>
    /// Invoked by name from CloseMessageBox 0.2 s after the close is started.
    /// </summary>
    void CloseBox()
    {
        MessageBox.SetActive(false);
    }
    /// <summary>
    /// Invoked by name from CheckCase 0.3 s after the shop button is pressed.
    /// </summary>
    void OpenTruck()
    {
        TruckButton.GetComponent<Button>().onClick.Invoke();

    }
}
