/*
 * Plays menu music and sound effects, with mute state kept across runs in PlayerPrefs: a key being
 * present means muted, whatever its value. MuteMusic and MuteSound toggle their key, and Start and
 * PlaySoundFx check it before playing.
 */
using UnityEngine;

public class SoundManager : MonoSingleton<SoundManager>
{
    public AudioSource BackgroundMusic;
    public AudioSource SoundFx;
    public AudioClip _buttonClick, _popUpAppear, RaceStart, _CoinCollect, _CrowdCheer, _wooshSlide, _wooshSlide2, boomContinue;

    void Awake()
    {
        Instance = this;
    }

    public void Start()
    {
        // The isPlaying check keeps a track that is already playing from starting over.
        if (!PlayerPrefs.HasKey(SoundConst.MusicPlayerPref) && !BackgroundMusic.isPlaying)
            BackgroundMusic.Play();
    }

    public void PlaySoundFx(AudioClip clip)
    {
        if (!PlayerPrefs.HasKey(SoundConst.SoundPlayerPref))
            SoundFx.PlayOneShot(clip);
    }

    public void MuteMusic()
    {
        if (PlayerPrefs.HasKey(SoundConst.MusicPlayerPref))
        {
            PlayerPrefs.DeleteKey(SoundConst.MusicPlayerPref);
            BackgroundMusic.Play();
            Debug.Log("Music on");
        }
        else
        {
            PlayerPrefs.SetInt(SoundConst.MusicPlayerPref, 1);
            BackgroundMusic.Stop();
            Debug.Log("Music muted");
        }
    }

    /// <summary>
    /// Muting stops the effect playing now; unmuting only lets later PlaySoundFx calls through,
    /// since one-shot clips are not resumed.
    /// </summary>
    public void MuteSound()
    {
        if (PlayerPrefs.HasKey(SoundConst.SoundPlayerPref))
        {
            PlayerPrefs.DeleteKey(SoundConst.SoundPlayerPref);
            Debug.Log("Sound on");
        }
        else
        {
            PlayerPrefs.SetInt(SoundConst.SoundPlayerPref, 1);
            SoundFx.Stop();
            Debug.Log("Sound muted");
        }
    }
}
