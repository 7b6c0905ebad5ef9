/*
 * Runs the end-of-event results screen. ShowMenu sets GameOver, slides the panel in, saves unlock
 * progress and the star rating, and fills the labels. It then hides the stars and has a coroutine
 * reveal them one by one, and awards any accuracy or efficiency medal not earned before. Update
 * counts the shown score up to the run's score once the slide-in tween is no longer enabled,
 * raising the tick sound's pitch as it goes. The total high score and newly earned medal progress
 * go to Unity's Social API. The star count is handed to GUI_Win_Retry, which uses it to choose
 * what retry does.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GUI_Win_Menu : MonoBehaviour 
{
    public UILabel scoreText;
    public UILabel highscoreText;
    public UILabel bestComboText;
    public UILabel headshotText;
    public UILabel accuracyText;
    
    public UISprite[] stars;
    public AudioSource starsSoundSource;
    public UISprite efficiencyMedal;
    public string efficiencyMedalAchievementID;
    public UISprite accuracyMedal;
    public string accuracyMedalAchievementID;
    
    public GameObject[] winMenu;
    public GameObject nextButton;
    public UILabel levelNameLabel;
    public GUI_Win_Retry retryButton;
    public TweenPosition positionTween;
    
    //Private vars
    private TweenScale[] _starScaleTweens;
    private TweenRotation[] _starRotationTweens;
    private TweenColor[] _starColorTweens;
    private float _score;
    /// <summary>
    /// _timer counts down from 2 while the score animates; a value of -1 keeps Update idle.
    /// </summary>
    private float _timer;
    private float _targetScore;
    
    //event definition
    public delegate void EventHendler();
    
    public event EventHendler onShowMenu;
    public event EventHendler onHideMenu;
	
	void Start()
	{
	    // HideMenu does not touch the tween arrays, so calling it before they are built causes no
	    // problem.
	    HideMenu();
        _starColorTweens = new TweenColor[stars.Length]; 
        _starRotationTweens = new TweenRotation[stars.Length];
        _starScaleTweens = new TweenScale[stars.Length];
        // Each star needs TweenColor, TweenRotation and TweenScale components. They are cached
        // once here and replayed on every showing.
        for(int i = 0; i < stars.Length; i++)
        {
            _starColorTweens[i] = stars[i].GetComponent<TweenColor>();
            _starRotationTweens[i] = stars[i].GetComponent<TweenRotation>();
            _starScaleTweens[i] = stars[i].GetComponent<TweenScale>();
        }
		_timer = -1;
	}
	
	void Update()
	{

		if(!positionTween.enabled && _timer >= 0)
        {
		// Lerp with t = _timer / 2 moves the shown score toward the target by a growing share each
		// frame. With target 1000 and shown 0, _timer 1.5 gives 250, and the next frame continues
		// from there. CeilToInt rounds small remainders up to the target.
		_score = Mathf.CeilToInt( Mathf.Lerp( _targetScore, _score, _timer / 2 ));
        	scoreText.text = _score.ToString();
        	if(_score < _targetScore) 
        	{
        		// The pitch climbs the same way from the 0.7 set in ShowMenu toward 1.3. The sound
        		// restarts every frame while the shown score is still below the target.
        		audio.pitch = Mathf.Lerp(1.3f, audio.pitch, _timer / 2);
                audio.Play();
            }
        _timer -= Time.deltaTime;
        }
	}
	
	public void ShowMenu()
	{
        OnShowMenu();
	    Player_Manager.Instance.gameState = GameState.GameOver;
        GUI_FadePlane.Instance.ShowGUI();
        audio.pitch = .7f;
        starsSoundSource.pitch = .9f;
	    positionTween.Reset();
	    positionTween.enabled = true;
	    _score = 0;
		_targetScore = Level_Manager.Instance.Score;
		_timer = 2;
	    levelNameLabel.text = "level " + (Level_Manager.Instance.ActiveSpawnEventID + 1);
        foreach(GameObject go in winMenu)
        {
            go.SetActiveRecursively(true);
        }
        
        // The last spawn event has no next one. The next button is hidden, after the loop above
        // re-activated it, and the current event is saved as unlocked instead.
        if(Level_Manager.Instance.ActiveSpawnEventID >= Level_Manager.Instance.enemySpawnEvents.Length - 1)
        {
            nextButton.SetActive(false);
            SaveUnlockedEvent(Level_Manager.Instance.ActiveSpawnEventID);
        }
        else
        {
            SaveUnlockedEvent(Level_Manager.Instance.ActiveSpawnEventID + 1);
        }
        
        int starCount = Level_Manager.Instance.CalculateStars();
        
        //save stars for this level
		Helper_Score.SetStars( Application.loadedLevel, Level_Manager.Instance.ActiveSpawnEventID, starCount );

        // A stored high score above 0 is shown; otherwise this run's score is shown as the best.
        int score = Helper_Score.GetHighScore(Application.loadedLevel, Level_Manager.Instance.ActiveSpawnEventID);
 
        ReportScore(Helper_Score.GetAllHighScores(), "deadshot_main");

        if(score > 0)
            highscoreText.text = score.ToString();
        else
            highscoreText.text = _targetScore.ToString();
            
        // Ratios are shown as truncated whole percentages: 7 headshots from 10 kills gives 70%,
        // and 2 from 3 gives 66%.
        headshotText.text = ((int)((float)Player_Manager.Instance.Headshots/Player_Manager.Instance.EnemiesKilled * 100)).ToString() + "%";
        accuracyText.text = ((int)((float)Player_Manager.Instance.ShotsHit/Player_Manager.Instance.ShotsFired * 100)).ToString() + "%";
        bestComboText.text = Player_Manager.Instance.BestCombo.ToString();
        
        // All stars are hidden and their tweens rewound, so stars from an earlier showing do not
        // stay visible while the coroutine waits.
        for(int i = 0; i < stars.Length; i ++)
        {
            stars[i].enabled = false;
            _starColorTweens[i].Reset();
            _starColorTweens[i].enabled = false;
            
            _starRotationTweens[i].Reset();
            _starRotationTweens[i].enabled = false;
            _starScaleTweens[i].Reset();
            _starScaleTweens[i].enabled = false;
        }
        
        retryButton.StarCount = starCount;
        // Passes the last index to reveal. 3 stars gives 2, revealing indices 0 to 2; 0 stars
        // gives -1 and reveals none.
        StartCoroutine(ShowStars(starCount - 1, .5f));

        accuracyMedal.enabled = false;
        efficiencyMedal.enabled = false;
        // A medal earned earlier is only shown. A new one is saved, shown and reported, so
        // progress is reported once for each newly earned medal.
        if(Helper_Score.GetAccuracyMedal(Application.loadedLevel, Level_Manager.Instance.ActiveSpawnEventID))
        {
            accuracyMedal.enabled = true;
        }
        else if(Player_Manager.Instance.CalculateAccuracy())
        {
            Helper_Score.SetAccuracyMedal(Application.loadedLevel, Level_Manager.Instance.ActiveSpawnEventID);
            accuracyMedal.enabled = true;
            
            // Progress is the share of this scene's events that hold the medal: 3 medals with
            // eventsPerLevel 10 gives 30.
            ReportAchievement((long)((float)Helper_Score.GetTotalAccuracyMedals(Application.loadedLevel) / Helper_Score.eventsPerLevel * 100), accuracyMedalAchievementID);
        }
        
        if(Helper_Score.GetEfficiencyMedal(Application.loadedLevel, Level_Manager.Instance.ActiveSpawnEventID))
        {
            efficiencyMedal.enabled = true;
        }
        else if(Player_Manager.Instance.CalculateEfficiency())
        {
            Helper_Score.SetEfficiencyMedal(Application.loadedLevel, Level_Manager.Instance.ActiveSpawnEventID);
            efficiencyMedal.enabled = true;
            
            ReportAchievement((long)((float)Helper_Score.GetTotalEfficiencyMedals(Application.loadedLevel) / Helper_Score.eventsPerLevel * 100), efficiencyMedalAchievementID);
        }

    }
    public void HideMenu()
    {
    	OnHideMenu();
        positionTween.enabled = false;
        positionTween.Reset();
        foreach(GameObject go in winMenu)
        {
            go.SetActiveRecursively(false);
        }
    }
    
    public void SaveUnlockedEvent(int eventID)
    {
        // Only ever raises the unlocked ID, so replaying an earlier event never locks later ones.
        // The value is saved per scene under the scene index followed by _last_unlocked_event_id.
        if(Level_Manager.Instance.UnlockedSpawnEventID < eventID)
	    {
            Level_Manager.Instance.UnlockedSpawnEventID = eventID;
            PlayerPrefs.SetInt(Application.loadedLevel + "_last_unlocked_event_id", eventID);
            PlayerPrefs.Save();
	    }
    }
    
    IEnumerator ShowStars(int starsCount, float delay)
    {
        // Waits one second before the first star, then delay seconds between stars. Each star
        // raises the sound pitch by 0.1, so from the 0.9 start three stars play at 0.9, 1.0 and
        // 1.1.
        yield return new WaitForSeconds(1f);
        for(int i = 0; i <= starsCount; i ++)
        {
            stars[i].enabled = true;
            _starColorTweens[i].Reset();
            _starColorTweens[i].enabled = true;
            
            _starRotationTweens[i].Reset();
            _starRotationTweens[i].enabled = true;
            _starScaleTweens[i].Reset();
            _starScaleTweens[i].enabled = true;
            starsSoundSource.Play();
            starsSoundSource.pitch += .1f;
            yield return new WaitForSeconds(delay);
        }
    }
    
    void OnShowMenu()
    {
        if(onShowMenu != null)
            onShowMenu();
    }
    
    void OnHideMenu()
    {
        if(onHideMenu != null)
            onHideMenu();
    }
    
    public void ReportScore(long score, string leaderboardID) {
        Debug.Log("Reporting score " + score + " on leaderboard " + leaderboardID);
        // The result arrives in the callback, where success or failure is only logged.
        Social.ReportScore(score, leaderboardID, success => {
            Debug.Log(success ? "Reported score successfully" : "Failed to report score");
        });
    }
    
    public void ReportAchievement(long percent, string achievementID) {
         Social.ReportProgress(achievementID, percent, result => {
            if (result)
                Debug.Log("Successfully reported achievement progress");
            else
                Debug.Log("Failed to report acheivement progress");
        });
    }
    
}
