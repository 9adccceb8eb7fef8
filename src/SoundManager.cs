/*
 * Plays short sounds for the whole game. Start keeps its object alive across scene loads, and
 * PlaySound maps IDs to clips on one shared AudioSource: 0 button click, 1 level success, 2 level
 * fail, 4 coin; ID 3 stops playback. The Stop and Start methods only store flags in PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;


public class SoundManager : MonoBehaviour
{
    public AudioClip levelSuccessSound;
    public AudioClip levelFailSound;
    public AudioClip buttonClickSound;
    public AudioClip CoinClickSound;
    public AudioClip menuMusic;
    public AudioClip gamePlayMusic;

    public AudioSource SoundAudioSource;

    // Use this for initialization
    void Start()
    {
        DontDestroyOnLoad(gameObject);
        PlayerPrefs.Save();

    }

    /// <summary>
    /// IDs not listed here do nothing. Each sound replaces the clip on the single source, so a new
    /// sound cuts off the one playing.
    /// </summary>
    public void PlaySound(int pSoundID)
    {
            switch (pSoundID)
            {

                case 0:
                    StartCoroutine(PlaySoundWithDelay(SoundAudioSource, buttonClickSound, 0, false, 1));
                    break;
                case 1:
                    StartCoroutine(PlaySoundWithDelay(SoundAudioSource, levelSuccessSound, 0, false, 1.0f));
                    break;
                case 2:
                    StartCoroutine(PlaySoundWithDelay(SoundAudioSource, levelFailSound, 0, false, 1.0f));
                    break;
                case 3:
                    SoundAudioSource.GetComponent<AudioSource>().Stop();
                    break;
                case 4:

                    StartCoroutine(PlaySoundWithDelay(SoundAudioSource, CoinClickSound, 0, false, 1.0f));
                    break;

            }
    }



    public void StopMusic()
    {
        // Stores 1 as the stopped flag, and Save writes PlayerPrefs to disk at once.
        PlayerPrefs.SetInt("MusicStatus", 1);
        PlayerPrefs.Save();
    }


    public void StopSound()
    {
        PlayerPrefs.SetInt("SoundStatus", 1);
        PlayerPrefs.Save();
    }

    public void StartSound()
    {
        PlayerPrefs.SetInt("SoundStatus", 0);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// pPitch is written to the source's volume; every caller in PlaySound passes 1.
    /// </summary>
    IEnumerator PlaySoundWithDelay(AudioSource Sound, AudioClip pSound, float pDelay, bool pLooped, float pPitch)
    {
        yield return new WaitForSeconds(pDelay);

        Sound.GetComponent<AudioSource>().clip = pSound;
        Sound.GetComponent<AudioSource>().loop = pLooped;
        Sound.GetComponent<AudioSource>().volume = pPitch;


        Sound.GetComponent<AudioSource>().Play();


    }

}
