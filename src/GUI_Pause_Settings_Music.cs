/*
 * Music toggle button that keeps its choice in PlayerPrefs under settings_music, with 1 for on and
 * 0 for off, and reports it through onMusicButton. Instance returns the last button to run Awake.
 * Start loads the stored value, writing 1 on first run, and raises the event once. Each click
 * flips the value, raises the event, updates the label and saves.
 */
using UnityEngine;
using System.Collections;

public class GUI_Pause_Settings_Music : MonoBehaviour 
{
    //SINGLETON
    private static GUI_Pause_Settings_Music _instance;
    
    //VARIABLE DECLARATION
    public UILabel buttonLabel;
    private bool _mute;
    
     //EVENT HANDLING
    public delegate void EventHandler(bool mute);
    
    public event EventHandler onMusicButton;
    
    public static GUI_Pause_Settings_Music Instance
    {
        get {return _instance;}    
    }
    
    void Awake()
    {
        _instance = this;
    }
    
    IEnumerator Start()
    {
        //set music to on for the first time a player plays the game
        if(!PlayerPrefs.HasKey("settings_music"))
        {
            PlayerPrefs.SetInt("settings_music", 1);
            PlayerPrefs.Save();
            _mute = false;
            buttonLabel.text = "music on";
        }

        // Only 0 and 1 are recognised. Any other stored value leaves _mute false and the label as
        // set in the editor.
        if(PlayerPrefs.GetInt("settings_music") == 0)
        {
            _mute = true;
            buttonLabel.text = "music off";
        }
        if(PlayerPrefs.GetInt("settings_music") == 1)
        {
            _mute = false;
            buttonLabel.text = "music on";
        }
        // Waiting one frame lets listeners that subscribe in their own Start receive the initial
        // value.
        yield return null;
        OnMusicButton(_mute);
        
    }
    
    //event handling
    void OnClick()
    {
        _mute = !_mute;
        
        OnMusicButton(_mute);
        
        if(_mute)
        {
            PlayerPrefs.SetInt("settings_music", 0);
            buttonLabel.text = "music off";
        }
        else
        {
            PlayerPrefs.SetInt("settings_music", 1);
            buttonLabel.text = "music on";
        }
        PlayerPrefs.Save();
    }
    
    void OnMusicButton(bool mute)
    {
        if(onMusicButton != null)
            onMusicButton(mute);
    }
}
