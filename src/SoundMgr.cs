/*
 * Plays background music and effect clips through two AudioSources, with one instance reachable
 * through Instance. Each effect plays only while MyPref.getSound is true. The music starts in
 * Start only under that same condition, but onOnOff toggles it without checking the stored
 * setting.
 */
using UnityEngine;

public class SoundMgr : MonoBehaviour
{
    public AudioSource music;
    public AudioSource sound;

    public AudioClip click;
    public AudioClip word;
    public AudioClip reward;
    public AudioClip errorSound;
    public AudioClip wordComplete;
    public static SoundMgr Instance;

    // Use this for initialization
    void Awake()
    {
        Instance = this;
    }
    void Start()
    {
        if (MyPref.getSound())
            music.Play();
    }

    public void onOnOff()
    {
        if (music.isPlaying)
            music.Stop();
        else
            music.Play();
    }

    public void onCLickBtn()
    {
        if (MyPref.getSound())
        {
            // Volume is set before every clip because the sound source is shared; the reward clip
            // lowers it to 0.6 until another clip sets it back to 1.
            sound.volume = 1;
            sound.PlayOneShot(click);
        }
    }

    public void onWord()
    {
        if (MyPref.getSound())
        {
            sound.volume = 1;
            sound.PlayOneShot(word);
        }
    }

    public void onReward()
    {
        if (MyPref.getSound())
        {
            sound.volume = 0.6f;
            sound.PlayOneShot(reward);
        }
    }

    public void onError()
    {
        if (MyPref.getSound())
        {
            sound.volume = 1;
            sound.PlayOneShot(errorSound);
        }
    }

    public void onWordComplete()
    {
        if (MyPref.getSound())
        {
            sound.volume = 1;
            sound.PlayOneShot(wordComplete);
        }
    }
}
