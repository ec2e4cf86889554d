using UnityEngine;
using GooglePlayGames;

public class ShowLeaderBoard : MonoBehaviour
{

	string id2 = "YOUR_LEADERBOARD_ID";

	int temp1;
	int temp2;
	int temp3;
    void OnEnable() {
        // The score is reported on every enable if the player is already signed in, and the result
        // is ignored.
        temp2 = PlayerPrefs.GetInt ("BestScore");

        PlayGamesPlatform.Activate ();
        if (Social.localUser.authenticated) {
            Social.ReportScore (temp2, id2, (bool success) => {
            });
        }
    }
	public void Clicked ()
	{
        
		// Blocked while closeDb.isDb is true. Signs in first if needed and shows the board only
		// when sign-in succeeds.
		if (!closeDb.isDb){
		PlayGamesPlatform.Activate ();
		

		if (!Social.localUser.authenticated) {
			Social.localUser.Authenticate ((bool success1) => {
				if (success1) {
                    ((PlayGamesPlatform)Social.Active).ShowLeaderboardUI(id2);
				}
			});

		} else {
                ((PlayGamesPlatform)Social.Active).ShowLeaderboardUI (id2);
		}
		}
	}
	
	static System.Action<bool> uf;
}
