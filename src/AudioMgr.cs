/*
 * Plays background music and sound effects and holds their volumes. A BGM change fades the single
 * bgmAS to silence over fadeTime, then swaps the clip and restores bgmVol. Effects play on the
 * first idle AudioSource in soundASs. Throttled effect requests go through sfxSbj, which lets the
 * first request in each 32 ms window through and drops the rest. Saving the volumes is left to
 * SaveMgr.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UniRx;

public class AudioMgr : SingletonMonoBehaviour<AudioMgr>
{
    [Header("Audio Clips")]
    [SerializeField]
    AudioClip[] bgms;

    /// <summary>
    /// Indexed by the integer value of SfxType, so the array order must follow the enum order.
    /// </summary>
    [EnumLabel(typeof(SfxType))]
    [SerializeField]
    AudioClip[] sounds;

    [Header("Audio Sources")]
    [SerializeField]
    AudioSource bgmAS;
    [SerializeField]
    List<AudioSource> soundASs = new List<AudioSource>();

    [Header("Options")]
    [SerializeField]
    [Range(0, 1f)]
    float fadeTime = 0.4f;

    [Range(0, 1f)]
    public float bgmVol = 0.5f;
    [Range(0, 1f)]
    public float soundVol = 0.5f;

    [SerializeField]
    int crntBgm;
    [SerializeField]
    int crntSound;

    public Slider soundSlider, bgmSlider;

    Subject<int> sfxSbj = new Subject<int>();

    // Use this for initialization
    void Start()
    {
        sfxSbj.ThrottleFirst(System.TimeSpan.FromMilliseconds(32))
            .Subscribe(x =>
            {
                playSfx(x);
            });

        // Forces BGM 0 on each game start, even if it is already the current track.
        GameMgr.Instance.OnGameStarted
            .Subscribe(x => 
            {
                playBGM(0, true);
            });
    }

    public void playBGM(int bgmNum, bool force = false)
    {
        // crntBgm is stored before the range check, so after a rejected number, the same number
        // returns here unless force is set.
        if (crntBgm == bgmNum && !force) { return; }

        crntBgm = bgmNum;

        if (bgms.Length <= bgmNum)
        {
            Debug.Log("wrong soundNum");
            return;
        }

        // The clip is swapped only after the fade ends. The lambda captures bgmNum, so a later
        // call during the fade queues its own swap.
        bgmAS.DOFade(0, fadeTime)
            .OnComplete(() => 
            {
                bgmAS.clip = bgms[bgmNum];
                bgmAS.volume = bgmVol;
                bgmAS.Play();
            });
    }

    public void stopBGM()
    {
        bgmAS.DOFade(0, fadeTime)
            .OnComplete(() =>
            {
                bgmAS.volume = bgmVol;
                bgmAS.Stop();
            });
    }

    public void requestSfx(int sfxIndex, bool withThrottle = true)
    {
        if(withThrottle)
        {
            sfxSbj.OnNext(sfxIndex);
        }
        else
        {
            playSfx(sfxIndex);
        }
    }

    public void requestSfx(SfxType sfxType, bool withThrottle = true)
    {
        requestSfx((int)sfxType, withThrottle);
    }

    void playSfx(int soundIndex)
    {
        if(soundIndex <0 || sounds.Length <= soundIndex)
        {
            Debug.Log("wrong index:" + soundIndex);
            return;
        }

        // If every source is busy, the effect is dropped without a message.
        foreach(var newSource in soundASs)
        {
            if(!newSource.isPlaying)
            {
                // volumeScale multiplies the source's own volume, which changeSoundVol also sets
                // to soundVol. At 0.5, the clip plays at 0.25.
                newSource.PlayOneShot(sounds[soundIndex],soundVol);
                return;
            }
        }
    }

    void playSound(string soundName)
    {

    }

    public void changeBgmVol(float vol)
    {
        bgmVol = vol;
        bgmAS.volume = bgmVol;
    }

    public void changeSoundVol(float vol)
    {
        soundVol = vol;
        foreach(AudioSource ass in soundASs)
        {
            ass.volume = soundVol;
        }
    }

    public void saveBgmVol()
    {
        SaveMgr.Instance.saveSettingData();
    }

    public void saveSoundVol()
    {
        SaveMgr.Instance.saveSettingData();
        // Plays the Ui sound through the throttle so the player hears the new volume.
        requestSfx(SfxType.Ui);
    }

    public void setSliders()
    {
        soundSlider.value = soundVol;
        bgmSlider.value = bgmVol;
    }
}

public enum SfxType { Ui, tap, buy, coin, sell, Reward }
