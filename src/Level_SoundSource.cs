/*
 * Applies the saved sound on/off setting ("settings_sound": 0 mutes, anything else leaves sound
 * on) to this AudioSource and to NGUITools.soundVolume, so UI sounds follow too. It listens to the
 * pause menu's sound button and unsubscribes on destroy if that menu still exists.
 */
using UnityEngine;

public class Level_SoundSource : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
		GUI_Pause_Settings_Sound.Instance.onSoundButton += SetVolume;
		
		bool mute = false;
		
		if(!PlayerPrefs.HasKey("settings_sound"))
		{
			mute = false;
		}
		else
		{
			if(PlayerPrefs.GetInt("settings_sound") == 0)
				mute = true;
			if(PlayerPrefs.GetInt("settings_sound") == 1)
				mute = false;
		}
		
		SetVolume(mute);
	}
	
	void OnDestroy()
	{
		// The menu singleton may already be gone when the scene unloads.
		if(GUI_Pause_Settings_Sound.Instance != null)
		{
			GUI_Pause_Settings_Sound.Instance.onSoundButton -= SetVolume;
		}
	}
	
	void SetVolume(bool mute)
	{
		if(mute)
		{
			audio.mute = true;
			NGUITools.soundVolume = 0;
		}
		else
		{
			audio.mute = false;
			NGUITools.soundVolume = 1;
		}
	}
}
