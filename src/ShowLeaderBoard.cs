/*
 * Reports the stored best score to a Play Games leaderboard when enabled, and opens the
 * leaderboard UI on click.
 */
using UnityEngine;
using GooglePlayGames;

public class ShowLeaderBoard : MonoBehaviour
{

	string leaderboardId = "YOUR_LEADERBOARD_ID";

	int bestScore;
    void OnEnable() {
        bestScore = PlayerPrefs.GetInt ("BestScore");

        PlayGamesPlatform.Activate ();
        // The score is sent only if the user is already signed in, and the result is ignored.
        if (Social.localUser.authenticated) {
            Social.ReportScore (bestScore, leaderboardId, (bool success) => {
            });
        }
    }
	public void Clicked ()
	{
        
		// Clicks are ignored while closeDb.isDb is set. A user who is not signed in is asked to
		// authenticate, and the UI opens only on success.
		if (!closeDb.isDb){
		PlayGamesPlatform.Activate ();
		

		if (!Social.localUser.authenticated) {
			Social.localUser.Authenticate ((bool success) => {
				if (success) {
                    ((PlayGamesPlatform)Social.Active).ShowLeaderboardUI(leaderboardId);
				}
			});

		} else {
                ((PlayGamesPlatform)Social.Active).ShowLeaderboardUI (leaderboardId);
		}
		}
	}
}
