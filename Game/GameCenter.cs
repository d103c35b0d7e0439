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

	public virtual void reportScore ( object leaderboardID , object score  )
	{
		if (Social.localUser.authenticated)
		{
			long scoreValue = Boo.Lang.Runtime.RuntimeServices.UnboxInt64(score);
			object boardId = leaderboardID;
			if (!(boardId is string))
				boardId = Boo.Lang.Runtime.RuntimeServices.Coerce(boardId, typeof(string));
			Social.ReportScore(scoreValue, (string)boardId, null);
		}
		else
			GameCenterLogin(delegate()
			{
				long scoreValue = Boo.Lang.Runtime.RuntimeServices.UnboxInt64(score);
				object boardId = leaderboardID;
				if (!(boardId is string))
					boardId = Boo.Lang.Runtime.RuntimeServices.Coerce(boardId, typeof(string));
				Social.ReportScore(scoreValue, (string)boardId, null);
			}, null);

	}
}
