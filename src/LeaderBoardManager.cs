/*
 * Opens a Google Play Games leaderboard after posting the player's experience points as the score.
 * If the user is not signed in, ShowLeaderBoard activates the Play Games platform and
 * authenticates first. On success the callback method is invoked by name on this object, and
 * CallBackFunction repeats the check, submit and display.
 */
using UnityEngine;
using GooglePlayGames;

public class LeaderBoardManager : MonoBehaviour {

	/// <summary>
	/// True only while an authentication request is pending.
	/// </summary>
	bool mWaitingForAuth = false;
	private bool isGoogleLoggedIn()
	{
        return Social.localUser.authenticated;
    }

	void GoogleLogin(GameObject caller,string callback)
	{
		// Activate makes Play Games the Social platform, so the Social calls below go through it.
		PlayGamesPlatform.Activate();

        mWaitingForAuth = true;

        Debug.Log("Authenticating Google...");
        // authenticate user:
        Social.localUser.Authenticate((bool success) =>
        {
            mWaitingForAuth = false;
            if (success)
            {
                Debug.Log("Google Success : Welcome " + Social.localUser.userName);
                string token = PlayGamesPlatform.Instance.GetToken();
                Debug.Log(string.IsNullOrEmpty(token) ? "No token received." : "Token received.");
                // SendMessage invokes the method named by callback on the caller, which here is
                // CallBackFunction.
                caller.SendMessage(callback);
            }
            else
            {
                // no need to show error message (error messages are shown automatically
                // by plugin)
                Debug.Log("Google Authentication failed.");
            }
        });
	}//	END GoogleLogin.

    public void ShowLeaderBoard()
    {
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
        SingeltonBase<GAManager>.Instance.LogDesignEvent("MainMenu:Leaderboard");
		if (isGoogleLoggedIn())
        {
            // The score is submitted again each time the leaderboard is shown.
            SubmitScore(SingeltonBase<PlayerDataController>.Instance.playerData.getPlayerExperiencePoints());
            GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI("LEADERBOARD_ID_PLACEHOLDER");
        }
        else
        {
            GoogleLogin(this.gameObject, "CallBackFunction");
        }
    }//	END ShowLeaderBoard.

	public void CallBackFunction()
	{
        // Only logs if the user is still not authenticated.
        if (isGoogleLoggedIn())
        {
            SubmitScore(SingeltonBase<PlayerDataController>.Instance.playerData.getPlayerExperiencePoints());
            GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI("LEADERBOARD_ID_PLACEHOLDER");
        }
        Debug.Log("Callback received.");
    }//	END CallBackFunction.
	
	void SubmitScore(long score){
	
		// Reporting is asynchronous, and the callback only logs, so a failed post is not retried.
		Social.ReportScore (score,
                       "LEADERBOARD_ID_PLACEHOLDER",
                       (bool success) => {
							Debug.Log("Score "+score);
                           if (success) {
                               Debug.Log("GoogleLeaderboard Score Post Success");
                           }
                           else {
                               Debug.Log("GoogleLeaderboard Unable to post score");
                           }
                       });
	}//	END SubmitScore.

}//	END Class.
