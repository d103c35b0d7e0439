/*
 * Wraps Unity's Social API in one shared instance that Start keeps, destroying any duplicates.
 * Showing leaderboards or reporting a score first authenticates the local user when needed, and
 * then runs the action from the success callback.
 */
using UnityEngine;

[System.Serializable]
public class GameCenter : MonoBehaviour
{
	[System.NonSerialized] public static GameCenter instance;

	public virtual void Start () 
	{
		if (GameCenter.instance) 
			UnityEngine.Object.DestroyImmediate(this.gameObject);
		else
			GameCenter.instance = this;
	}
	
	public virtual void GameCenterLogin (System.Action onSuccess, System.Action onError )
	{
		// onSuccess and onError are both optional, and each is invoked only when it is not null.
		Social.localUser.Authenticate(delegate(bool success)
		{
			if (success)
			{
				Debug.Log("GameCenter Authentication successful");
				
				if (onSuccess != null) 
					onSuccess();
			}
			else 
			{
				if (onError != null)
					onError();
				
				Debug.Log("GameCenter Authentication failed");
			}
		}
		);
	}

	public virtual void showLeaderboards ()
	{
		if (Social.localUser.authenticated)
			Social.ShowLeaderboardUI();
		else
			GameCenterLogin(delegate() { Social.ShowLeaderboardUI(); }, null);

	}

	public virtual void reportScore ( string leaderboardID , long score  )
	{
		// If login fails the score is not reported, because no error callback is passed.
		if (Social.localUser.authenticated)
			Social.ReportScore(score, leaderboardID, null);
		else
			GameCenterLogin(delegate() { Social.ReportScore(score, leaderboardID, null); }, null);

	}
}
