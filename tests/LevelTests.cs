/*
 * Plays the game through the text commands of Program.Run and checks three things: the printed
 * screen, the state of the singletons and the keys saved in PlayerPrefs. The features covered are
 * level select, spawning, aiming, shooting, combo, pause, settings, the win and game over screens,
 * medals, weapons and screen fitting. Each test gets a fresh start from GameTest, and Play then
 * clicks into an event and waits out its banner. Aim turns a world point into swipe pixels, Shoot
 * adds a lead for the walking target, and Until polls in 0.1 s steps. Several tests set
 * Random.seed before playing.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
	static Level_Manager Level { get { return Level_Manager.Instance; } }
	static Player_Manager Player { get { return Player_Manager.Instance; } }

	/// <summary>
	/// Opens the first map and waits 1 s, clicks the 1-based entry Event{ev}, then waits 3 s past
	/// the level banner, which holds the game in Pause state.
	/// </summary>
	static string Play(int ev = 1)
	{
		Run("click Map1", "wait 1");
		return Run("click Event" + ev, "wait 3");
	}

	/// <summary>
	/// 1-based: Enemy(1) is the first health script the enemy manager holds.
	/// </summary>
	static Enemy_Health Enemy(int i) { return Enemy_Manager.Instance.healthScripts[i - 1]; }

	/// <summary>
	/// The walk animation's speed, which Shoot uses as ground speed in units per second; it is 2
	/// unslowed, matching the about 2 units walked per second checked in the spawn test.
	/// </summary>
	static float Speed(Enemy_Health e) { return e.GetComponent<Enemy_Animator>().modelMesh.animation["walk"].speed; }

	/// <summary>
	/// Heading in degrees about the vertical axis: 0 looking along +z, positive toward +x; a
	/// forward of (1, 0, 1) gives 45.
	/// </summary>
	static float Yaw() { Vector3 f = Camera.main.transform.forward; return (float)(Math.Atan2(f.x, f.z) * 180 / Math.PI); }

	static void Aim(Vector3 p)
	{
		Player_Targeting t = Find<Player_Targeting>();
		Player_Camera c = Player_Camera.Instance;
		Vector3 d = p - Camera.main.transform.position;
		// Degrees turned per swipe pixel, scaled by the current field of view and the sensitivity
		// setting; at the default setting one pixel turns one degree, as the swipe test shows.
		float k = t.normalSensitivity * (c.Zoomed ? c.zoomFOV : c.defaultFOV) * GUI_Pause_Settings_Sensitivity.Instance.NormalizedCurSensitivity;
		// Pitch is negated so a point above the camera gives a negative angle, matching Unity's x
		// rotation, where positive looks down.
		double yaw = Math.Atan2(d.x, d.z) * 180 / Math.PI, pitch = -Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * 180 / Math.PI;
		// Pixels from the current angles to the target, using CamX and CamY with the signs the
		// targeting script keeps them in.
		double dx = (yaw + t.CamX) / k, dy = (t.CamY - pitch) / k;
		// a swipe shorter than the 20 px tap dead zone would fire
		double o = dy > -5 ? 25 : -25;
		// 400 is 20 squared. A shorter move is split into a vertical detour and its return, which
		// sum to (dx, dy). o puts the first leg over 20 px tall: dx 3, dy 2 becomes (3, 27) then
		// (0, -25).
		if (dx * dx + dy * dy < 400) { Swipe(dx, dy + o); Swipe(0, -o); }
		else Swipe(dx, dy);
	}

	/// <summary>
	/// Invariant culture writes the numbers with a dot under any locale.
	/// </summary>
	static void Swipe(double dx, double dy) { Run(string.Format(CultureInfo.InvariantCulture, "swipe {0} {1}", dx, dy)); }

	// waits out the fire rate, leads the walking enemy by the time until the projectile arrives
	static void Shoot(Enemy_Health e, bool head, bool wait = true)
	{
		if (wait) Run("wait 1");
		// Aims at the centre of the head collider, or of the first body collider for a body shot.
		Vector3 p = (head ? e.headCollider : e.bodyCollider[0]).bounds.center;
		// A target 30 units away gives 5/30 + 30/150 ≈ 0.367 s, so at walk speed 2 the aim moves
		// about 0.73 units along the enemy's forward.
		float t = 5f / 30f + Vector3.Distance(p, Camera.main.transform.position) / 150f;
		Aim(p + e.transform.forward * Speed(e) * t);
		Run("tap", "wait 0.3");
	}

	static string Win(int score)
	{
		// Adds the score straight to the level and ends its time, then waits 5 s for the win
		// screen.
		Level.AddScore(score);
		Level.TimeOver();
		return Run("wait 5");
	}

	static string Until(Func<bool> done, float seconds)
	{
		// Steps 0.1 s at a time, so it passes the moment done turns true by under 0.1 s; the
		// assert fails the test when the limit ran out first.
		for (float t = 0; t < seconds && !done(); t += 0.1f) Run("wait 0.1");
		Assert.True(done());
		return Run();
	}

	[Fact]
	public void LevelSelectShowsUnlockedEventsStarsAndMedals()
	{
		// Unlocked id 1 opens Event2 beside Event1; the _0_ keys show on Event1, two stars as **
		// plus the accuracy medal sprite.
		PlayerPrefs.SetInt("2_last_unlocked_event_id", 1);
		PlayerPrefs.SetInt("2_0_stars", 2);
		PlayerPrefs.SetInt("2_0_accuracy", 1);
		string s = Run("click Map1", "wait 1");
		Assert.Contains("label Event1Stars2: event 1 **", s);
		Assert.Contains("label Event2: event 2", s);
		Assert.Contains("label Event3Locked: locked", s);
		// Dropping carriage returns lets the newline after the sprite list match with either line
		// ending.
		Assert.Contains("sprites: FadePlane, Event1AccuracyMedal\n", s.Replace("\r", ""));
		// A locked entry starts nothing: the state reads GameOver and no level banner appears.
		s = Run("click Event3Locked", "wait 3");
		Assert.Contains("state GameOver", s);
		Assert.DoesNotContain("LevelName", s);
		Assert.Contains("scene 1 (main menu)", Run("click LevelSelectMainMenu", "wait 1"));
	}

	[Fact]
	public void SpawnEventShowsBannerSpawnsWalkersAndRunsTimerAndMusic()
	{
		Run("click Map1", "wait 1");
		AudioSource music = Find<Level_MusicPlayer>().audio;
		string s = Run("click Event1");
		Assert.Contains("state Pause", s);
		Assert.Contains("label LevelName: level 1", s);
		Assert.Equal("start_theme", music.clip.name);
		s = Run("wait 3");
		Assert.Contains("state Play, timer 59.0", s);
		Assert.Contains("label Timer: 59", s);
		Assert.Contains("clickable: PauseButton, ZoomButton", s);
		Assert.Contains("enemy Zombie1 Move, health 100", s);
		Vector3 at = Enemy(1).transform.position;
		Assert.Contains("label Timer: 58", Run("wait 1"));
		// In one second the walker covers about 2 units, its walk speed.
		Assert.InRange(Vector3.Distance(at, Enemy(1).transform.position), 1.9f, 2.1f);
		Run("wait 28");
		Assert.Equal("buildup_theme", music.clip.name);
		Assert.True(music.isPlaying);
	}

	[Fact]
	public void SwipeAndMouseAimTheCameraWithinBounds()
	{
		Play();
		// At the default sensitivity a swipe of (30, -10) gives yaw 30 and an x rotation of 10.
		Run("swipe 30 -10");
		Assert.Equal(30f, Yaw(), 1);
		Assert.Equal(10f, Camera.main.transform.localEulerAngles.x, 1);
		// 100 more pixels would reach 130 degrees; yaw is held at 45.
		Run("swipe 100 0");
		Assert.Equal(45f, Yaw(), 1);
		EngineLoop.Reset();
		// These tests restart with true before using the mouse and rclick commands.
		Program.Start(true);
		Play();
		Run("mouse -20 0", "wait 0.1");
		Assert.Equal(-20f, Yaw(), 1);
		// -20 then -100 would reach -120; yaw is held at -45.
		Run("mouse -100 0", "wait 0.1");
		Assert.Equal(-45f, Yaw(), 1);
	}

	[Fact]
	public void TapFiresAndKillsScoreAndRespawn()
	{
		UnityEngine.Random.seed = 1;
		Play();
		Shoot(Enemy(1), false);
		// A body shot takes 80, from 100 down to 20.
		Assert.Contains("enemy Zombie1 Hit, health 20", Run());
		Assert.Equal(1, Player.ShotsFired);
		Assert.Equal(1, Player.ShotsHit);
		Shoot(Enemy(1), false);
		string s = Run();
		// The second body shot kills: 50 points, combo 1 to 2, and the enemy drops from the
		// listing.
		Assert.Contains("score 50, combo 2", s);
		Assert.DoesNotContain("Zombie1", s);
		// the kill's hit is not carried into the next life
		for (int i = 0; i < 105; i++)
		{
			Run("wait 0.01");
			// Checked every 0.01 s for 1.05 s, across the respawn.
			Assert.NotEqual(EnemyState.Hit, Enemy(1).Controller.State);
		}
		Assert.Contains("enemy Zombie1 Move, health 100", Run());
		// Aimed 30 degrees off the enemy, the third shot strikes concrete: 3 fired, 2 hit.
		Run("wait 1", "swipe 0 -30", "tap", "wait 0.3");
		Assert.True(Named("concreteParticles").GetComponent<ParticleSystem>().isPlaying);
		Assert.Equal(3, Player.ShotsFired);
		Assert.Equal(2, Player.ShotsHit);
		// every weapon's projectile flies in a level laid out along x
		for (int w = 0; w < 4; w++)
		{
			EngineLoop.Reset();
			// Weapon ids 0 to 3, saved before each restart so the new run equips it.
			PlayerPrefs.SetInt("equiped_weapon_id", w);
			Program.Start(false);
			Play();
			Camera.main.transform.parent = new GameObject("Rig").transform;
			// Parenting keeps the camera's world pose, so turning the rig 90 degrees about y
			// swings a +z forward to +x.
			Camera.main.transform.parent.rotation = Quaternion.Euler(0f, 90f, 0f);
			Enemy(1).Controller.MovementScript.StopAgent();
			// Moves the enemy so its body centre sits at (20, 1.6, 0), which a tap with no aiming
			// must hit.
			Enemy(1).transform.position += new Vector3(20f, 1.6f, 0f) - Enemy(1).bodyCollider[0].bounds.center;
			Run("wait 1", "tap", "wait 0.3");
			Assert.True(Enemy(1).CurHealth < 100);
		}
	}

	[Fact]
	public void HeadshotShowsHitmarkerAndKills()
	{
		UnityEngine.Random.seed = 1;
		Play();
		Shoot(Enemy(1), true);
		string s = Run();
		Assert.Contains("Hitmarker", s);
		Assert.Contains("score 100, combo 2", s);
		Assert.Equal(1, Player.Headshots);
	}

	[Fact]
	public void HeadgearTakesTheFirstHeadshotEachLife()
	{
		UnityEngine.Random.seed = 1;
		Play();
		Run("wait 2");
		Enemy_Health e = Enemy(2);
		Shoot(e, true);
		// With the helmet on, a headshot leaves 20 health, as a body shot does, and the worn
		// helmet gives way to a flying one.
		Assert.Equal(20, e.CurHealth);
		Assert.Null(Named("Zombie2Helmet"));
		Assert.NotNull(Named("Zombie2FlyingHelmet"));
		Shoot(e, true);
		Assert.Contains("score 100", Run());
		// After 3.5 s the helmet is back and again takes the first headshot.
		Run("wait 3.5");
		Assert.NotNull(Named("Zombie2Helmet"));
		Shoot(e, true);
		Assert.Equal(20, e.CurHealth);
	}

	[Fact]
	public void ZoomButtonAndRightClickChangeFov()
	{
		Play();
		Run("click ZoomButton", "wait 2");
		// Zoomed, the field of view is 15 and motion blur is off; unzoomed it is 40.
		Assert.Equal(15f, Camera.main.fov);
		Assert.False(Find<MotionBlur>().enabled);
		Run("click ZoomButton", "wait 2");
		Assert.Equal(40f, Camera.main.fov);
		EngineLoop.Reset();
		Program.Start(true);
		Play();
		// rclick zooms with the mouse as the button does on touch.
		Run("rclick", "wait 2");
		Assert.Equal(15f, Camera.main.fov);
	}

	[Fact]
	public void ZoomedBulletTimeSlowsDrainsRefillsAndEndsWhenEmpty()
	{
		Play();
		UISlider meter = Named("BulletTimeMeter").GetComponent<UISlider>();
		Run("click ZoomButton", "wait 2");
		Assert.Equal(0.3f, Time.timeScale);
		Assert.True(Player_BulletTime.Instance.InBulletTime);
		float m = meter.sliderValue;
		Run("wait 1");
		// 0.3 s of game time drains a 5 s meter
		Assert.Equal(m - 0.3f / 5f, meter.sliderValue, 3);
		Run("click ZoomButton", "wait 2");
		Assert.Equal(1f, Time.timeScale);
		m = meter.sliderValue;
		Run("wait 1");
		// Unzoomed at scale 1 the meter refills 0.1 / 5 = 0.02 in a second, a third of the 0.3 / 5
		// = 0.06 it lost zoomed.
		Assert.Equal(m + 0.1f / 5f, meter.sliderValue, 3);
		Run("click ZoomButton");
		// At 0.06 a second a full meter empties in about 17 s, inside the 30 s limit, and emptying
		// ends the zoom by itself.
		Until(() => meter.sliderValue <= 0f, 30);
		Assert.False(Player_Camera.Instance.Zoomed);
		Run("wait 2");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(40f, Camera.main.fov);
	}

	[Fact]
	public void KillRaisesComboThatRunsOutIntoBestCombo()
	{
		UnityEngine.Random.seed = 1;
		Play();
		Shoot(Enemy(1), true);
		string s = Run();
		Assert.Contains("combo 2", s);
		Assert.Contains("label ComboCounter: 2", s);
		// Three seconds without a kill bring the combo back to 1 and hide the counter, with 2 kept
		// as best.
		s = Run("wait 3");
		Assert.Contains("combo 1", s);
		Assert.DoesNotContain("ComboCounter", s);
		Assert.Equal(2, Player.BestCombo);
	}

	[Fact]
	public void ComboMultipliesKillScoreCapsAt99AndCheersEvery5()
	{
		UnityEngine.Random.seed = 1;
		Play();
		Player_ComboController c = Player_ComboController.Instance;
		// From 1, AddCombo(2) gives 3, so the headshot kill scores 100 × 3 = 300 and raises the
		// combo to 4.
		c.AddCombo(2);
		Shoot(Enemy(1), true, false);
		Assert.Contains("score 300, combo 4", Run());
		c.AddCombo(1);
		// Combo 5 cheers excellent; 10 cheers awesome.
		Assert.Contains("label Excellent: excellent", Run());
		c.AddCombo(5);
		Assert.Contains("label Excellent: awesome", Run());
		// 200 more is capped at 99, and adding past the cap keeps 99.
		c.AddCombo(200);
		Assert.Equal(99, c.CurCombo);
		c.AddCombo(1);
		Assert.Equal(99, c.CurCombo);
		Run("wait 3.5");
		Assert.Equal(99, Player.BestCombo);
	}

	[Fact]
	public void PauseFreezesAndItsButtonsResumeRetryLeaveAndQuit()
	{
		Play();
		string s = Run("click PauseButton", "wait 1");
		// the blur fades in with the plane
		Assert.InRange(Player_Camera.Instance.Blur.blurAmount, 0.1f, 0.5f);
		// With the time scale at 0, a second later the timer and the enemy have not moved.
		float timer = Level_Timer.Instance.Timer;
		Vector3 at = Enemy(1).transform.position;
		Assert.Equal(0f, Time.timeScale);
		Assert.Contains("state Pause", s);
		Assert.DoesNotContain("PauseButton", s);
		Assert.Contains("Resume", s);
		Run("wait 1");
		Assert.Equal(timer, Level_Timer.Instance.Timer);
		Assert.Equal(at, Enemy(1).transform.position);
		s = Run("click Resume", "wait 0.5");
		Assert.Equal(1f, Time.timeScale);
		Assert.Contains("state Play", s);
		Assert.Contains("clickable: PauseButton, ZoomButton", s);
		// Retry restarts at once: banner and a full 60 s timer.
		s = Run("click PauseButton", "click Retry");
		Assert.Contains("label LevelName: level 1", s);
		Assert.Contains("timer 60.0", s);
		// LevelMenu leaves for level select, where only Event1 is open because nothing was
		// unlocked.
		s = Run("wait 3", "click PauseButton", "click LevelMenu");
		Assert.Contains("clickable: Event1, LevelSelectMainMenu", s);
		Assert.DoesNotContain("enemy", s);
		Run("click Event1", "wait 3");
		// the level select shown a second time loads the event once: a spawner an enemy
		Assert.Equal(Level.activeSpawnEvent.enemies.Length, Level.activeSpawnEvent.spawners.Count(sp => sp.Occupied));
		Assert.Contains("scene 1 (main menu)", Run("click PauseButton", "click PauseMainMenu", "wait 1"));
	}

	[Fact]
	public void SettingsSaveMuteAndBoundSensitivity()
	{
		Play();
		// Music and Sound switch off and save 0; the plus raises sensitivity 5 to 6.
		string s = Run("click PauseButton", "click Music", "click Sound", "click SensitivityPlus");
		Assert.Contains("label Music: music off", s);
		Assert.Contains("label Sound: sound off", s);
		Assert.Contains("label SensitivityLabel: sensitivity 6", s);
		Assert.Equal(0, PlayerPrefs.GetInt("settings_music"));
		Assert.Equal(0, PlayerPrefs.GetInt("settings_sound"));
		Assert.True(Find<Level_MusicPlayer>().audio.mute);
		Assert.True(Named("AlarmZone").GetComponent<AudioSource>().mute);
		Assert.Contains("label Music: music on", Run("click Music"));
		Assert.False(Find<Level_MusicPlayer>().audio.mute);
		// Plus clicks stop at 10 and minus clicks stop at 1.
		for (int i = 0; i < 5; i++) Run("click SensitivityPlus");
		Assert.Contains("sensitivity 10", Run());
		for (int i = 0; i < 10; i++) Run("click SensitivityMinus");
		Assert.Contains("sensitivity 1", Run());
		// At sensitivity 1 a 100 px swipe turns 20 degrees, a fifth of the one degree per pixel at
		// the default 5.
		Run("click Resume", "wait 0.5", "swipe 100 0");
		Assert.Equal(20f, Yaw(), 1);
		Run("click PauseButton", "click PauseMainMenu", "wait 1", "click Map1", "wait 1", "click Event1", "wait 3", "click PauseButton");
		// The setting outlives a trip to the main menu: the next plus gives 2.
		Assert.Contains("sensitivity 2", Run("click SensitivityPlus"));
	}

	[Fact]
	public void TimeOverShowsWinScreenAndSavesProgress()
	{
		UnityEngine.Random.seed = 1;
		Run("click Map1", "wait 1");
		// Cuts the level to 10 s before the event starts, so the 15 s wait outlasts it.
		Find<Level_Timer>().levelTime = 10f;
		Run("click Event1", "wait 3");
		Shoot(Enemy(1), true);
		// One shot, one headshot kill gives 100% headshots and accuracy, combo 2 and both medals,
		// but no star: 100 is under event 0's 200.
		string s = Run("wait 15");
		Assert.Contains("label WinLevelName: level 1", s);
		Assert.Contains("label WinScore: 100", s);
		Assert.Contains("label WinHighscore: 100", s);
		Assert.Contains("label WinHeadshots: 100%", s);
		Assert.Contains("label WinAccuracy: 100%", s);
		Assert.Contains("label WinBestCombo: 2", s);
		Assert.Contains("WinAccuracyMedal", s);
		Assert.Contains("WinEfficiencyMedal", s);
		Assert.DoesNotContain("WinStar", s);
		Assert.Equal(100, PlayerPrefs.GetInt("2_0_highscore"));
		Assert.Equal(1, PlayerPrefs.GetInt("2_0_accuracy"));
		Assert.Equal(1, PlayerPrefs.GetInt("2_0_efficiency"));
		// The unlocked id moves from 0 to 1.
		Assert.Equal(1, PlayerPrefs.GetInt("2_last_unlocked_event_id"));
	}

	[Fact]
	public void StarThresholdsAndUnlockBounds()
	{
		Play();
		// Event 0 gives one, two and three stars from 200, 500 and 900 points.
		Assert.Equal(new[] { 0, 1, 1, 2, 3, 3 }, new[] { 199, 200, 499, 899, 900, 5000 }.Select(s => Level.CalculateStars(0, s)));
		// Event 4 needs 600, 1100 and 1700.
		Assert.Equal(new[] { 0, 1, 2, 3 }, new[] { 599, 600, 1100, 1700 }.Select(s => Level.CalculateStars(4, s)));
		string s2 = Win(500);
		Assert.Contains("WinStar1, WinStar2,", s2);
		Assert.DoesNotContain("WinStar3", s2);
		Assert.Equal(2, PlayerPrefs.GetInt("2_0_stars"));
		// 12 is refused and 0 does not lower it, leaving 1; 11 is accepted.
		Level.UnlockedSpawnEventID = 12;
		Assert.Equal(1, Level.UnlockedSpawnEventID);
		Level.UnlockedSpawnEventID = 0;
		Assert.Equal(1, Level.UnlockedSpawnEventID);
		Level.UnlockedSpawnEventID = 11;
		Assert.Equal(11, Level.UnlockedSpawnEventID);
	}

	[Fact]
	public void MedalsFollowEfficiencyAndAccuracyAndStay()
	{
		Play();
		// Accuracy is hits over shots, 3 / 4 = 75%, enough for its medal; these figures earn no
		// efficiency medal.
		Player.ShotsFired = 4;
		Player.ShotsHit = 3;
		Player.Headshots = 2;
		Player.EnemiesKilled = 2;
		string s = Win(0);
		Assert.Contains("label WinAccuracy: 75%", s);
		Assert.Contains("WinAccuracyMedal", s);
		Assert.DoesNotContain("WinEfficiencyMedal", s);
		Assert.Equal(0, PlayerPrefs.GetInt("2_0_efficiency"));
		// WinRetry first offers a better weapon; declining restarts the event.
		Run("click WinRetry", "click BetterWeaponNo", "wait 3");
		// Two hits from two shots and one kill earn both medals, saving efficiency as 1.
		Player.ShotsFired = Player.ShotsHit = 2;
		Player.Headshots = 0;
		Player.EnemiesKilled = 1;
		s = Win(0);
		Assert.Contains("WinAccuracyMedal, WinEfficiencyMedal", s);
		Assert.Equal(1, PlayerPrefs.GetInt("2_0_efficiency"));
	}

	[Fact]
	public void WinButtonsRetryOfferNextLevelSelectAndMainMenu()
	{
		UnityEngine.Random.seed = 1;
		Play();
		Assert.Contains("label LevelName: level 1", Run("wait 1") + Win(500) + Run("click WinRetry"));
		// After a 100-point win, retry shows the better weapon offer; after 500 it went straight
		// to the banner.
		string s = Run("wait 3") + Win(100) + Run("click WinRetry");
		Assert.Contains("label BetterWeaponName: ", s);
		Assert.Contains("BetterWeaponYes, BetterWeaponNo", s);
		Assert.Contains("label LevelName: level 1", Run("click BetterWeaponNo"));
		Run("wait 3");
		Win(0);
		Assert.Contains("label LevelName: level 2", Run("click WinNext"));
		Run("wait 3");
		Win(0);
		s = Run("click WinLevelSelect");
		// Winning event 2 opened Event3, and Event1 keeps two stars from the 500-point win.
		Assert.Contains("clickable: Event1Stars2, Event2, Event3, LevelSelectMainMenu", s);
		Run("click Event3", "wait 3");
		Win(0);
		Assert.Contains("scene 1 (main menu)", Run("click WinMainMenu", "wait 1"));
		PlayerPrefs.SetInt("2_last_unlocked_event_id", 11);
		// With id 11 unlocked, Event12 gives a win screen without WinNext, and the id stays 11.
		Play(12);
		s = Win(0);
		Assert.Contains("WinRetry", s);
		Assert.DoesNotContain("WinNext", s);
		Assert.Equal(11, PlayerPrefs.GetInt("2_last_unlocked_event_id"));
	}

	[Fact]
	public void EnemiesFinishingRoutesEndInGameOver()
	{
		PlayerPrefs.SetInt("2_last_unlocked_event_id", 1);
		Play();
		// With no shots, arriving enemies end the event within 60 s, two having reached the
		// target.
		string s = Until(() => Player.gameState == GameState.GameOver, 60);
		Assert.Contains("label GameOverLevelName: level 1 failed", s);
		Assert.Contains("clickable: GameOverNext, GameOverRetry, GameOverLevelSelect, GameOverMainMenu", s);
		Assert.Equal(2, Level.EnemiesReachedTarget);
		Assert.DoesNotContain("enemy", s);
		Assert.Contains("label LevelName: level 2", Run("click GameOverNext"));
	}

	[Fact]
	public void GameOverLimitAndButtons()
	{
		PlayerPrefs.SetInt("2_last_unlocked_event_id", 1);
		Play(2);
		// The result tells whether play goes on: event 2 allows two arrivals, and the third ends
		// it.
		Assert.True(Level.AddEnemiesReachedTarget());
		Assert.True(Level.AddEnemiesReachedTarget());
		Assert.Equal(GameState.Play, Player.gameState);
		Assert.False(Level.AddEnemiesReachedTarget());
		string s = Run();
		Assert.Contains("label GameOverLevelName: level 2 failed", s);
		// No GameOverNext, as event 3 is still locked.
		Assert.Contains("clickable: GameOverRetry,", s);
		Assert.Contains("label LevelName: level 2", Run("click GameOverRetry"));
		Run("wait 3");
		// Three arrivals force game over again to reach the other buttons.
		for (int i = 0; i < 3; i++) Level.AddEnemiesReachedTarget();
		Assert.Contains("clickable: Event1, Event2, LevelSelectMainMenu", Run("click GameOverLevelSelect"));
		Run("click Event1", "wait 3");
		for (int i = 0; i < 3; i++) Level.AddEnemiesReachedTarget();
		Assert.Contains("scene 1 (main menu)", Run("click GameOverMainMenu", "wait 1"));
	}

	[Fact]
	public void ZombieAlarmWarnsUntilTheEnemyDiesAndHidesInPause()
	{
		UnityEngine.Random.seed = 3;
		Play();
		AudioSource siren = Named("AlarmZone").GetComponent<AudioSource>();
		Until(() => Named("ZombieWarning") != null, 20);
		Assert.True(siren.isPlaying);
		Assert.True(Enemy(1).transform.position.z < 11.5f);
		// Pause hides the warning and stops the siren; resume brings both back.
		Assert.DoesNotContain("ZombieWarning", Run("click PauseButton"));
		Assert.False(siren.isPlaying);
		Assert.Contains("ZombieWarning", Run("click Resume", "wait 0.3"));
		Assert.True(siren.isPlaying);
		Shoot(Enemy(1), true, false);
		// The warning outlasts enemy 1's death and goes, with the siren, only once two body shots
		// also kill enemy 2.
		Assert.Contains("ZombieWarning", Run("wait 0.5"));
		Shoot(Enemy(2), false);
		Shoot(Enemy(2), false);
		Assert.Equal(2, Player.EnemiesKilled);
		Assert.DoesNotContain("ZombieWarning", Run("wait 0.5"));
		Assert.False(siren.isPlaying);
	}

	[Fact]
	public void GooSlowsEnemiesForItsLifeTimeAndGoesWhenTheEventEnds()
	{
		UnityEngine.Random.seed = 1;
		Play();
		// Raises the arrival limit so the event runs on while the test waits.
		Level.activeSpawnEvent.maxEnemiesReachedTarget = 99;
		// Goo halves enemy 1's speed from 2 to 1 while enemy 2 keeps 2, until the goo's life ends.
		Until(() => Speed(Enemy(1)) == 1f, 30);
		Assert.Equal(2f, Speed(Enemy(2)));
		Until(() => Speed(Enemy(1)) == 2f, 30);
		Assert.True(Find<iTweenEvent>().playing);
		Assert.True(Time.time >= 45f);
		Run("wait 1.1");
		Assert.Null(Named("GooPile"));
		Run("click PauseButton", "click PauseMainMenu", "wait 1");
		Play();
		// In a fresh run, ending the time clears the goo pile within 0.1 s.
		Level.TimeOver();
		Run("wait 0.1");
		Assert.Null(Named("GooPile"));
	}

	[Fact]
	public void ScoreTriggersTrackTheMaxScore()
	{
		UnityEngine.Random.seed = 1;
		Play();
		Until(() => Enemy(2).Controller.State == EnemyState.Move && Enemy(2).transform.position.z < 31f, 10);
		// headshot score 100 times the combo 1 plus 2, for each of the two enemies
		Assert.Equal(600, Find<Level_ScoreController>().CurMaxScore);
		// The player's max stays 0 until enemy 2 walks below z 19, then reads 200.
		Assert.Equal(0, Find<Player_ScoreController>().CurMaxScore);
		Until(() => Enemy(2).transform.position.z < 19f, 10);
		Assert.Equal(200, Find<Player_ScoreController>().CurMaxScore);
		// Ending the time resets both maxima to 0.
		Level.TimeOver();
		Assert.Equal(0, Find<Level_ScoreController>().CurMaxScore);
		Assert.Equal(0, Find<Player_ScoreController>().CurMaxScore);
	}

	[Fact]
	public void M82PassesThroughUpToMaxHitEnemies()
	{
		PlayerPrefs.SetInt("equiped_weapon_id", 2);
		PlayerPrefs.SetInt("2_last_unlocked_event_id", 8);
		Play(9);
		Run("wait 3");
		for (int i = 1; i <= 4; i++)
		{
			// Puts the enemies in line at z 10, 16, 22 and 28 and stops them, so a shot at the
			// farthest crosses the other three.
			Enemy(i).transform.position = new Vector3(0f, 0f, 4f + 6f * i);
			Enemy(i).Controller.MovementScript.StopAgent();
		}
		Aim(Enemy(4).bodyCollider[0].bounds.center);
		Run("tap", "wait 0.5");
		// The first three take 80 each, keeping 20; the fourth keeps 100.
		Assert.Equal(new[] { 20, 20, 20, 100 }, Enumerable.Range(1, 4).Select(i => Enemy(i).CurHealth));
	}

	[Fact]
	public void ETX50HitsEveryEnemyInItsRadius()
	{
		PlayerPrefs.SetInt("equiped_weapon_id", 3);
		PlayerPrefs.SetInt("2_last_unlocked_event_id", 4);
		Play(5);
		Run("wait 1");
		// Enemies 1 unit either side of the aim point and one 5 units off, all at z 20.
		float[] x = { -1f, 1f, 5f };
		for (int i = 1; i <= 3; i++)
		{
			Enemy(i).transform.position = new Vector3(x[i - 1], 0f, 20f);
			Enemy(i).Controller.MovementScript.StopAgent();
		}
		Aim(new Vector3(0f, 0.8f, 20f));
		Run("tap", "wait 0.5");
		// The blast hurts the two near enemies but not the one 5 units away, and an Explosion
		// object is left, cloned or not.
		Assert.True(Enemy(1).CurHealth < 100);
		Assert.True(Enemy(2).CurHealth < 100);
		Assert.Equal(100, Enemy(3).CurHealth);
		Assert.NotNull(Named("Explosion(Clone)") ?? Named("Explosion"));
	}

	static void AssertRect(Rect a, Rect b)
	{
		// Compares x, y, width and height, each within 0.01.
		Assert.Equal(new[] { a.x, a.y, a.width, a.height }, new[] { b.x, b.y, b.width, b.height }, (u, v) => Math.Abs(u - v) < 0.01f);
	}

	[Fact]
	public void ScreenFittingScalesInsetsFontsAndDocksViewport()
	{
		Screen.width = 1920;
		Screen.height = 1280;
		Run("click Map1", "wait 1");
		// At 1920 by 1280 a 128 px crosshair is centred at (1920 − 128) / 2 = 896 and (1280 − 128)
		// / 2 = 576.
		AssertRect(new Rect(896f, 576f, 128f, 128f), Named("Crosshair").GetComponent<GUITexture>().pixelInset);
		Screen.height = 1080;
		// x and size double: 96 to 192, 100 by 50 to 200 by 100.
		AssertRect(new Rect(192f, 91.125f, 200f, 100f), GUI_Helper.CalculateOffset(new Rect(96f, 54f, 100f, 50f), false));
		GUIText text = new GameObject("Text").AddComponent<GUIText>();
		GUI_Helper.CalculateFontSize(text);
		// 1920 wide picks the IPAD3 font and 960 the IPAD1; given paths, the material is m_ plus
		// the font name.
		Assert.Equal("INFO_TEXT_IPAD3", text.font.name);
		Screen.width = 960;
		GUI_Helper.CalculateFontSize(text);
		Assert.Equal("INFO_TEXT_IPAD1", text.font.name);
		GUI_Helper.CalculateFontSize(text, "fonts/INFO_TEXT_IPAD1", "fonts/INFO_TEXT_IPAD3");
		Assert.Equal("m_INFO_TEXT_IPAD1", text.material.name);
		Screen.height = 640;
		// A frame lets the scope camera refit to 960 by 640.
		Run("wait 0.1");
		Camera scope = Named("ScopeCamera").GetComponent<Camera>();
		// h = 0.2 / tan 20° ≈ 0.5495 and w = h / 1.5 ≈ 0.3663, so the centred viewport is about
		// 352 px each way (0.3663 × 960 ≈ 0.5495 × 640), starting at x ≈ 0.317 and y ≈ 0.225.
		float h = 0.2f / (float)Math.Tan(20 * Math.PI / 180), w = h / 1.5f;
		Assert.Equal(0.5f - w / 2f, scope.rect.x, 3);
		Assert.Equal(0.5f - h / 2f, scope.rect.y, 3);
		Assert.Equal(w, scope.rect.width, 3);
		Assert.Equal(h, scope.orthographicSize, 3);
	}
}
