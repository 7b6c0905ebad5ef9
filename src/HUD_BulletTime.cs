/*
 * Shows a bullet time amount by passing it straight to the progress slider.
 */
using UnityEngine;

public class HUD_BulletTime : MonoBehaviour 
{
    //VARIABLE DECLARATION
    public UISlider progress;
    
    public void SetProgress(float amount)
    {
        progress.sliderValue = amount;
    }
}
