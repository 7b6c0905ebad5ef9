/*
 * Holds an aim sensitivity setting from 1 to 10, defaulting to 5. The value is stored in
 * PlayerPrefs under settings_sensitivity and changed by plus and minus buttons that Start wires
 * through UIEventListener. Each change is clamped, saved and written to the label.
 */
using UnityEngine;

public class GUI_Pause_Settings_Sensitivity : MonoBehaviour 
{
    //SINGLETON
    private static GUI_Pause_Settings_Sensitivity _instance;

    //VARIABLE DECLARATIONS
    public GameObject plusButton;
    public GameObject minusButton;
    public UILabel sensitivityLabel;
    private int _curSensitivity;
    
    public int CurSensitivity
    {
        get { return _curSensitivity; }    
    }
    
    public float NormalizedCurSensitivity
    {
        get 
        {
            // Scales the 1 to 10 range by 0.2, so 5 gives 1.0, 1 gives 0.2 and 10 gives 2.0.
            return _curSensitivity * .2f; 
        }
    }
    
    public static GUI_Pause_Settings_Sensitivity Instance
    {
        get {return _instance;}    
    }
    
    void Awake()
    {
        _instance = this;
    }
    
    void Start()
    {
        if(PlayerPrefs.HasKey("settings_sensitivity"))
        {
            // The stored value is used as read and is clamped only on the next button press. A
            // stored 12 becomes 10 after one press of plus.
            _curSensitivity = PlayerPrefs.GetInt("settings_sensitivity");
        }
        else
        {
            _curSensitivity = 5;
        }
        
        UIEventListener.Get(plusButton).onClick += AddSensitivity;
        UIEventListener.Get(minusButton).onClick += SubSensitivity;
    }
    
    void AddSensitivity(GameObject go)
    {
        _curSensitivity ++;
        if(_curSensitivity > 10)
            _curSensitivity = 10;
            
        PlayerPrefs.SetInt("settings_sensitivity", _curSensitivity);
        PlayerPrefs.Save();
        sensitivityLabel.text = "sensitivity " + _curSensitivity;
    }
    
    void SubSensitivity(GameObject go)
    {
        _curSensitivity --;
        if(_curSensitivity < 1)
            _curSensitivity = 1;
            
        PlayerPrefs.SetInt("settings_sensitivity", _curSensitivity);
        PlayerPrefs.Save();
        sensitivityLabel.text = "sensitivity " + _curSensitivity;
    }
}
