/*
 * Signs the local user into the Unity Social API on Start and, on success, loads scores for each
 * configured leaderboard and the user's achievements, logging what comes back. ReportScore and
 * ReportAchievement send values to a leaderboard or achievement ID and log whether the report
 * succeeded; every call is asynchronous and answers through a callback.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class Social_GameCenter : MonoBehaviour {
	public static Social_GameCenter Instance;
	public string[] allLeaderboards;
	public string[] allAchievements;
	
	void Awake () {
		Instance = this;
	}
	
	// Use this for initialization
	void Start () {
		Social.localUser.Authenticate(ProcessAuthentication);
    }
	
	/// <summary>
	/// Called by Authenticate with the result; nothing is loaded when it fails.
	/// </summary>
	void ProcessAuthentication (bool success) {
	    if (success) {
	        Debug.Log ("Authenticated, checking leaderboard");

			CreateTestLeaderboards();
			
			foreach ( string item in allLeaderboards ) {
				Social.LoadScores (item, ProcessLoadedLeaderboard);
			}
			
			// Request loaded achievements, and register a callback for processing them
			Social.LoadAchievements(delegate(IAchievement[] achievements) {
				// Builds one log line per achievement with its id, percent, completed flag and
				// last report date.
				if (achievements.Length > 0) {
					Debug.Log("Got " + achievements.Length + " achievement instances");
					
					// show all achievements
					string myAchievements = "My achievements:\n";
					foreach (IAchievement achievement in achievements) {
						myAchievements += "\t" + achievement.id +" " +
							achievement.percentCompleted +" "+ achievement.completed +" "+
							achievement.lastReportedDate + "\n";
					}
					Debug.Log(myAchievements);
				}
				else
					Debug.Log("No achievements returned");
			});
		}
		else {
	        Debug.Log("Failed to authenticate");
		}
	}

	// This function gets called when the LoadScores function (above) finishes
	void ProcessLoadedLeaderboard(IScore[] scores) {
		// Only the count is logged; the scores themselves are not kept.
		if (scores.Length ==0) {
			Debug.Log("Error: no scores found");
		}
		else {
			Debug.Log ("Got " + scores.Length + " scores");
		}
	}
	
	public void ReportScore ( long score, string leaderboardID ) {
		Debug.Log ( "Reporting score " + score + " on leaderboard " + leaderboardID );
		
		// The callback only logs, so callers are not told whether the report succeeded.
		Social.ReportScore(score, leaderboardID, delegate(bool success) {
			Debug.Log(success ? "Reported score successfully" : "Failed to report score");
		});
	}
	
	public void ReportAchievement ( long percent, string achievementID ) {
		// The long percent is converted to the double that ReportProgress takes.
		Social.ReportProgress(achievementID, percent, delegate(bool result) {
	        if (result) {
	            Debug.Log("Successfully reported progress");
			}
	        else {
	            Debug.Log("Failed to report progress");
	        }
	    });
	}
	
	#region testing leaderboard stuff
	
	void CreateTestLeaderboards () {
		// show leaderboard
		foreach ( string item in allLeaderboards ) {
			ILeaderboard lBoard = Social.CreateLeaderboard();
			lBoard.id = item;
			
			// lBoard is declared inside the loop, so each callback logs the scores of its own
			// leaderboard.
			lBoard.LoadScores(result => {
		        Debug.Log("Received " + lBoard.scores.Length + " scores" );
				foreach (IScore score in lBoard.scores) {
					Debug.Log(score);
				}
		    });
		}
	}
	
	void CreateAchievments () {
		foreach ( string item in allAchievements ) {
			IAchievement achievement = Social.CreateAchievement();
			achievement.id = item;
		}
	}
	
	#endregion
}
