/*
 * Applies the saved music on/off setting to this AudioSource at start and follows later presses of
 * the pause menu's music button.
 */
using UnityEngine;

public class Level_MusicSource : MonoBehaviour {

	// Use this for initialization
	void Start () {
		GUI_Pause_Settings_Music.Instance.onMusicButton += SetVolume;
		
		bool mute = false;
		
		if(!PlayerPrefs.HasKey("settings_music"))
		{
			mute = false;
		}
		else
		{
			// A value of 0 mutes, while 1, a missing key or any other value leaves the sound on.
			if(PlayerPrefs.GetInt("settings_music") == 0)
				mute = true;
			if(PlayerPrefs.GetInt("settings_music") == 1)
				mute = false;
		}
		
		SetVolume(mute);
	}
	
	void SetVolume(bool mute)
	{
		if(mute)
		{
			audio.mute = true;
		}
		else
		{
			audio.mute = false;
		}
	}
}
