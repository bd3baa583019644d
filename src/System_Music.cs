/*
 * Ties three volume sliders to saved settings and to the shared audio sources: Awake restores the
 * saved values into the sliders, and each handler sets one source's volume and saves the unscaled
 * slider value.
 */
using UnityEngine;
using UnityEngine.UI;


public class System_Music : MonoBehaviour {

    GameControl GameControl;

    public Slider Voice_Slider;
	public Slider Music_Slider;
    public Slider SE_Slider;

	void Awake () {
        GameControl = GameObject.Find("GameControl").GetComponent<GameControl>();
        // A key that was never saved reads as 0, so a first run starts all three sliders at 0.
        Voice_Slider.value = PlayerPrefs.GetFloat("Voice_Value");
        Music_Slider.value = PlayerPrefs.GetFloat("Music_Value");
        SE_Slider.value = PlayerPrefs.GetFloat("SE_Value");
    }

    public void Voice_Change() {

        GameControl.MusicControl.voiceCoin[2].volume = Voice_Slider.value;
        PlayerPrefs.SetFloat("Voice_Value", Voice_Slider.value);
    }

    //------------ BGM ----
    public void Music_Change() {
        // A slider at 1 gives a volume of 0.5, yet 1 is what gets saved.
        GameControl.MusicControl.voiceCoin[0].volume = Music_Slider.value * 0.5f;
        PlayerPrefs.SetFloat("Music_Value", Music_Slider.value);

    }

    //-------------- SE ----
    public void SE_Change() {
        GameControl.MusicControl.voiceCoin[1].volume = SE_Slider.value * 0.7f;
        PlayerPrefs.SetFloat("SE_Value", SE_Slider.value);
    }
}
