/*
 * Plays music, effects and voice on three AudioSources, set to the saved volumes on Awake. Music
 * clips load from Music/ plus a number and effects from SE/ plus a name, while voice takes a full
 * resource path.
 */
using UnityEngine;

public class _04_MusicControl : MonoBehaviour
{
    [Header("【0 音樂、1 音效、2 語音】")]
    public AudioSource[] voiceCoin = new AudioSource[3];

    /// <summary>
    /// Applies the saved volumes with the same scales System_Music uses.
    /// </summary>
    void Awake()
    {
        voiceCoin[0].volume = PlayerPrefs.GetFloat("Music_Value") * 0.5f;
        voiceCoin[1].volume = PlayerPrefs.GetFloat("SE_Value") * 0.7f;
        voiceCoin[2].volume = PlayerPrefs.GetFloat("Voice_Value");
    }

    //0 地圖音樂, 1 戰鬥音樂
    public void MusicPlay(int x, float Delay)
    {
        voiceCoin[0].Stop();
        voiceCoin[0].clip = Resources.Load<AudioClip>("Music/" + x);
        voiceCoin[0].PlayDelayed(Delay);
    }

    public void SEPlay(string x)
    {
        voiceCoin[1].PlayOneShot(Resources.Load<AudioClip>("SE/" + x));
    }

    public void VocalsPlay(string x)
    {
        voiceCoin[2].clip = Resources.Load<AudioClip>(x);
        voiceCoin[2].Play();
    }
}
