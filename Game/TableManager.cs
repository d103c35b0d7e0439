/*
 * Runs one table session as a scene singleton, moving it through an intro camera flyby, a wait for
 * players, play, pause and game over. Start reads saved preferences, fills a pool of points popups
 * and starts the flyby along flybyPath. The flyby's completion, or any key or tap via SkipIntro,
 * leads to WaitForPlayers, and once every player is ready PlayerReady calls StartGame. Update and
 * OnGUI read the isStarted, isWaiting, isPaused and isGameOver flags to route input to
 * TogglePause, Restart or GoToMenu. Scoring goes through AddPoints until the score limit or
 * GameOver ends the round.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;

public class TableManager : MonoBehaviour {

	/// <summary>
	/// Set by the first Start to run; any later TableManager destroys its own object in Start.
	/// </summary>
	[System.NonSerialized] public static TableManager instance;
	
	public bool ultraBall = false;
	
	public bool isGameOver = false;
	/// <summary>
	/// Starts true so Update skips text fading, difficulty decay and touch pausing until StartGame
	/// clears it.
	/// </summary>
	public bool isPaused = true;
	public bool isStarted = false;
	public bool isWaiting = false;
	public bool isDemo = false;
	
	public float fadeMinStep = 0.6f;
	
	public Player[] players;
	
	public int playersNumber = 1;
	public int scoreLimit = 50000;
	
	public int numberOfBalls = 3;
	public int ballsOnTable = 1;
	
	public TextMesh ballsText;
	public TextMesh scoreText;
	
	public Color targetColor = Color.white;
	
	/// <summary>
	/// Falls from 1.0 by 1/20 per second of unpaused play and is clamped to 0.3, so it bottoms out
	/// after (1.0 - 0.3) * 20 = 14 seconds.
	/// </summary>
	public float strengthModifier = 1.0f;
	
	/// <summary>
	/// Stack of inactive popups; activePopups counts popups currently shown, rising when one is
	/// handed out and falling in CachePopup.
	/// </summary>
	public Array unusedPopups = new Array();
	public PointsPopup pointsPopupPrefab;
	public int activePopups = 0;
	
	public Color[] tablePalette;
	
	public Vector3 ballSpawnPoint;
	public GUITexture loadingScreen;
	
	public GUISkin menuSkin;
	
	public Vector3[] flybyPath;
	
	/// <summary>
	/// Captured in Start from the camera's scene pose; once play starts, Update eases the camera
	/// back toward them from wherever the flyby left it.
	/// </summary>
	Vector3 cameraTargetPosition;
	Quaternion cameraTargetRotation;
	
	protected bool hideGUI = false;
	
	/// <summary>
	/// Table area used to map positions to colors in one-player mode.
	/// </summary>
	float minX = -15;
	float maxX = 15;
	float minZ = -18;
	float maxZ = 30;
	
	GameJoltAPIManager gjApi;
	
	public void Start() {
		// A second manager removes itself at once so the static instance keeps pointing at the
		// first one.
		if(instance)
			DestroyImmediate(gameObject);
		else {
			instance = this;
			
			gjApi = (GameJoltAPIManager)FindObjectOfType(typeof(GameJoltAPIManager));
			
			cameraTargetRotation = transform.rotation;
			cameraTargetPosition = transform.position;
			
			//create initial popups
			for(int i = 0; i < 5; i++) {
				// Placed at y = 100, away from the table; the increment is undone by CachePopup,
				// so after the loop five popups sit inactive in the pool and activePopups is back
				// where it began.
				PointsPopup popup = (PointsPopup)Instantiate(pointsPopupPrefab, new Vector3(0, 100, 0), Quaternion.identity);
				activePopups++;
				CachePopup(popup);
			}
			
			//hide score UI
			if(ballsText) ballsText.gameObject.SetActive(false);
			if(scoreText) scoreText.gameObject.SetActive(false);
			
			//multiplayer!
			if(playersNumber == 2) {
				//setup ai status
				players[0].SetAI(PlayerPrefsX.GetBool("Player1Human") == false);
				players[1].SetAI(PlayerPrefsX.GetBool("Player2Human") == false);
				
				//move top ui
				players[0].PositionTexts(-1);
				players[1].PositionTexts(+1);
				
				//table palette
				Color p1Color = Color.clear;
				Color p2Color = Color.clear;
				// Without a saved color, each player falls back to a fixed palette entry.
				if(!PlayerPrefs.HasKey("Player1Color")) p1Color = tablePalette[1]; //sunset orange
				else p1Color = PlayerPrefsX.GetColor("Player1Color");
				if(!PlayerPrefs.HasKey("Player2Color")) p2Color = tablePalette[2]; //sunset purple
				else p2Color = PlayerPrefsX.GetColor("Player2Color");
				
				// Rebuilds the palette as three entries: [0] an even blend of both player colors,
				// [1] player 1, [2] player 2, matching the player.id+1 lookup in
				// GetColorForPosition.
				tablePalette = new Array(Color.Lerp(p1Color, p2Color, 0.5f), p1Color, p2Color).ToBuiltin(typeof(Color)) as Color[];
				
				//settings
				if(PlayerPrefs.HasKey("MinimumGlow")) fadeMinStep = PlayerPrefs.GetFloat("MinimumGlow");
				if(PlayerPrefs.HasKey("NumberOfBalls")) numberOfBalls = PlayerPrefs.GetInt("NumberOfBalls");
				if(PlayerPrefs.HasKey("ScoreLimit")) scoreLimit = PlayerPrefs.GetInt("ScoreLimit");
			} else {
				players[0].SetAI(PlayerPrefsX.GetBool("Player1Human") == false);
			}
			
			//ui
			for(int i = 0; i < players.Length; i++) {
				players[i].numberOfBalls = numberOfBalls;
				players[i].UpdateBallsText();
			}
				
			
			iTween.FadeTo(loadingScreen.gameObject, 0, 1.0f);
			
			StartFlyby();
		}
	}
	
	public void Update() {
		
		if(isStarted && !isDemo) {
			// Lerping by deltaTime moves a fraction of the remaining distance each frame, so the
			// camera eases in. Demo mode skips this because LateUpdate aims the camera at the
			// ball.
			transform.position = Vector3.Lerp(transform.position, cameraTargetPosition, Time.deltaTime);
			transform.rotation = Quaternion.Lerp(transform.rotation, cameraTargetRotation, Time.deltaTime);
			
		}
		
		if(!isStarted && !isWaiting) {
			if(Input.anyKey) {
				SkipIntro();
			}
		}
		
		//pause input
		if(Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.P)) TogglePause();
		
		// Checked after the pause keys so they still resume a paused game.
		if(isPaused) return;
		
		//lerp texts
		if(scoreText) scoreText.color = Color.Lerp(scoreText.color, targetColor, Time.deltaTime);
		if(ballsText) ballsText.color = Color.Lerp(ballsText.color, targetColor, Time.deltaTime);
		
		//strength modifier so difficulty gets harder over time
		strengthModifier -= Time.deltaTime / 20.0f;
		strengthModifier = Mathf.Clamp(strengthModifier, 0.3f, 1.0f);
		
		//touch input 
		if(playersNumber == 2) {
			if(Input.touchCount > 0) {
				for(int i = 0; i < Input.touches.Length; i++) {
					Touch touch = Input.touches[i];
					if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) continue;
					
					// Middle band from 40% to 60% of screen height; in two-player mode, a touch
					// inside it toggles pause. One-player mode pauses through the OnGUI button
					// instead.
					Rect pauseRect = new Rect(0, Screen.height * 0.4f, Screen.width, Screen.height * 0.2f);
					
					if(pauseRect.Contains(touch.position)) TogglePause();
				}
			}
		}
	}
	
	public void LateUpdate() {
		if(isDemo) {
			GameObject ball = GameObject.FindGameObjectWithTag("Ball");
			
			// Only turns the camera; its position comes from the looping demo path tween.
			transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(ball.transform.position - transform.position), Time.deltaTime);
		}
	}
	
	/// <summary>
	/// Places the camera at the first path point facing the spawn point. In demo mode the path
	/// loops linearly every 30 s and the ball is launched at once under AI control. Otherwise it
	/// plays once over 10 s and calls WaitForPlayers on completion.
	/// </summary>
	public void StartFlyby() {
		var target = ballSpawnPoint;
		
		transform.position = flybyPath[0];
		transform.LookAt(target);
		if(isDemo) {
			Ball ball = (Ball)GameObject.FindGameObjectWithTag("Ball").GetComponent(typeof(Ball));
			
			players[0].SetAI(true);
			
			ball.rigidbody.isKinematic = false;
			iTween.MoveTo(gameObject, iTween.Hash("path", flybyPath, "time", 30.0f, "looptype", "loop", "easeType", "linear"));
			// After the * 20, the push is between -20 and 20 on x and between -100 and 100 on z.
			ball.rigidbody.AddForce(new Vector3(Random.Range(-1.0f, 1.0f), 0, Random.Range(-5.0f, 5.0f)) * 20);
			ball.nullBall = true;
			isPaused = false;
			isWaiting = false;
			isStarted = true;
		} else {
			iTween.MoveTo(gameObject, iTween.Hash("path", flybyPath, "time", 10.0f, "looptype", "none", "looktime", 0, "looktarget", target, "easeType", "easeInOutSine", "oncomplete", "WaitForPlayers"));
		}
		
		GameMusic.instance.fadeOutMusic = false;
	}
	
	/// <summary>
	/// Resets scores, balls, triangles and saucers, then relaunches through StartGame, which sets
	/// isPaused back to false and isStarted back to true.
	/// </summary>
	public void Restart() {
		isStarted = false;
		isPaused = true;
		isGameOver = false;
		
		// Pausing sets timeScale to 0, so a restart from the pause menu must restore it.
		Time.timeScale = 1;
		
		//restart level
		for(var i = 0; i < players.Length; i++) {
			players[i].GetHighscore();
			players[i].SetPoints(0);
			
			players[i].numberOfBalls = numberOfBalls;
			players[i].UpdateBallsText();
		}
		
		//set cowboys
		GameObject[] cowboys = GameObject.FindGameObjectsWithTag("Triangle");
		for(var i = 0; i < cowboys.Length; i++) {
			((Triangle)cowboys[i].GetComponent(typeof(Triangle))).ResetRotation();
			((Triangle)cowboys[i].GetComponent(typeof(Triangle))).baseVolume = UnityBuiltins.parseFloat(GameMusic.instance.soundVolume) / 70.0f;
			// Releases the motor that GameOver locks, letting the joint spin freely again.
			cowboys[i].hingeJoint.useMotor = false;
			
			var motor = cowboys[i].hingeJoint.motor;
			motor.freeSpin = true;
			motor.targetVelocity = 0;
			motor.force = 0;
			cowboys[i].hingeJoint.motor = motor;
		}
		
		//reset charge
		GameObject[] halfSaucers = GameObject.FindGameObjectsWithTag("HalfSaucer");
		for(var i = 0; i < halfSaucers.Length; i++) {
			HalfSaucer saucer = (HalfSaucer)halfSaucers[i].GetComponent(typeof(HalfSaucer));
			
			saucer.chargeProgress = 0;
			saucer.SetProgress(0);
		}
		
		//restart game
		StartGame();
		
		//reset ball
		Ball ball = (Ball)GameObject.FindGameObjectWithTag("Ball").GetComponent(typeof(Ball));
		ball.ResetBall(2);
		
		//music
		GameMusic.instance.volumeModifier = 1.0f;
		GameMusic.instance.PitchStart();
	}
	
	/// <summary>
	/// Coroutine that hides the GUI, freezes the ball, blocks player input, fades to the loading
	/// screen and silences music over 2 s, then loads Menu.
	/// </summary>
	public IEnumerator GoToMenu() {
		
		hideGUI = true;
		
		Ball ball = (Ball)GameObject.FindGameObjectWithTag("Ball").GetComponent(typeof(Ball));
		ball.rigidbody.isKinematic = true;
		
		// WaitForSeconds runs on scaled time, so leaving timeScale at 0 from the pause menu would
		// stall the wait forever.
		Time.timeScale = 1;
		
		for(var i = 0; i < players.Length; i++) {
			players[i].disableAction = true;
		}
			
		GameMusic.instance.fadeOutMusic = false;
		
		iTween.FadeTo(loadingScreen.gameObject, 1.0f, 1.0f);
		iTween.AudioTo(GameMusic.instance.gameObject, 0, 0, 2.0f);
		
		yield return new WaitForSeconds(2);
		
		Application.LoadLevel("Menu");
	}
	
	//colors
	public Color GetColorForPosition(Vector3 position) {
		return GetColorForPosition(position, null);
	}
	
	public Color GetColorForPosition(Vector3 position, Player player) {
		return GetColorForPosition(position, minX, maxX, minZ, maxZ, player);
	}
	
	/// <summary>
	/// In one-player mode, blends the four corner colors across the bounds. xFraction runs from 0
	/// at minX to 1 at maxX, and zFraction from minZ to maxZ. For example, x = 0, z = 6 gives
	/// (0+15)/30 = 0.5 and (6+18)/48 = 0.5, an even mix of all four. Color.Lerp clamps t, so
	/// positions outside the bounds take the edge color.
	/// </summary>
	public Color GetColorForPosition(Vector3 position, float _minX, float _maxX, float _minZ, float _maxZ, Player player) {
		
		Color returnColor;
		
		if(playersNumber == 1) {
		
			var xFraction = (position.x - _minX) / (_maxX - _minX);
			var zFraction = (position.z - _minZ) / (_maxZ - _minZ);
			
			var c0 = Color.Lerp(tablePalette[2], tablePalette[3], xFraction);
			var c1 = Color.Lerp(tablePalette[0], tablePalette[1], xFraction);
			
			returnColor = Color.Lerp(c0, c1, zFraction);
		} else {
			//multi player color
			if(!player) returnColor = position.z > 0 ? tablePalette[2] : position.z < 0 ? tablePalette[1] : Color.Lerp(tablePalette[1], tablePalette[2], 0.5f);
			else returnColor = tablePalette[player.id+1];
		}
		
		return returnColor;
	}
	
	//points popup
	public void ShowPointsPopup(Vector3 position, Color color, string text) {
		ShowPointsPopup(position, color, text, false);
	}
	/// <summary>
	/// Reuses a pooled popup when one exists; otherwise it creates a new one only while
	/// activePopups is at most 10. Nothing is shown in demo mode.
	/// </summary>
	public void ShowPointsPopup(Vector3 position, Color color, string text, bool upsideDown) {
		if(isDemo) return;
		
		PointsPopup popup = null;
		// Tilts the text 90 degrees about x; upsideDown also turns it 180 degrees about y.
		var rotation = !upsideDown ? Quaternion.Euler(90, 0, 0) : Quaternion.Euler(90, 180, 0);
		
		if(unusedPopups.length > 0) {

			popup = (PointsPopup)unusedPopups.Pop();
			popup.gameObject.SetActive(true);
			popup.transform.position = position;
			popup.transform.rotation = rotation;
			activePopups++;

		} else {
			
			if(activePopups > 10) return;
			
			popup = (PointsPopup)Instantiate(pointsPopupPrefab, position, rotation);
			activePopups++;
		}
		
		TextMesh popupText = (TextMesh)popup.GetComponent(typeof(TextMesh));
		popupText.text = text;
		popupText.color = color;
	}
	public void CachePopup(PointsPopup popup) {
		unusedPopups.Push(popup);
		popup.gameObject.SetActive(false);
		activePopups--;
	}
	
	//points to players
	public void AddPoints(int value, Player player) {
		if(playersNumber == 1) {
			players[0].AddPoints(value);
		} else if(!isGameOver) {
			for(var i = 0; i < players.Length; i++) {
				if(players[i] == player) continue;
				players[i].AddPoints(value);
				
				if(players[i].score >= scoreLimit) GameOver();
			}
		}
	}
	
	//===========================
	//	GAME STATES 			|
	//===========================	
	
	public void SkipIntro() {
		// Cuts the flyby short with a 1 s move to the path's last point facing the ball, and calls
		// WaitForPlayers directly instead of waiting for the tween's completion callback.
		iTween.Stop(gameObject);
		iTween.MoveTo(gameObject, iTween.Hash("position", flybyPath[flybyPath.Length-1], "time", 1.0f, "looptype", "none", "looktime", 0, "looktarget", GameObject.FindGameObjectWithTag("Ball").transform.position, "easeType", "easeInOutSine"));
		WaitForPlayers();
	}
	
	public void WaitForPlayers() {
		var ball = (Ball)GameObject.FindGameObjectWithTag("Ball").GetComponent(typeof(Ball));
		
		isWaiting = true;
		
		// AI players are marked fully ready and checked through PlayerReady, so a table of only AI
		// players starts at once. Human players are reset to not ready.
		for(var i = 0; i < players.Length; i++) {
			if(players[i].isAI) {
				players[i].isLeftReady = true;
				players[i].isRightReady = true;
				players[i].isReady = true;
				PlayerReady();
			} else {
				players[i].isLeftReady = false;
				players[i].isRightReady = false;
				players[i].isReady = false;
			}
		}
	}
	
	public void StartGame() {
		//stop tweens
		iTween.Stop(gameObject);
		
		if(playersNumber > 1) {
			for(var i = 0; i < players.Length; i++) {
				//show score UI
				if(players[i].scoreText) players[i].scoreText.gameObject.SetActive(true);
				if(players[i].ballsText) players[i].ballsText.gameObject.SetActive(true);
			}
		}
		
		//show score UI
		if(ballsText) ballsText.gameObject.SetActive(true);
		if(scoreText) scoreText.gameObject.SetActive(true);
		
		//spawn ball
		var ball = (Ball)GameObject.FindGameObjectWithTag("Ball").GetComponent(typeof(Ball));
		ball.rigidbody.isKinematic = false;
		
		ball.rigidbody.AddForce(new Vector3(Random.Range(-1.0f, 1.0f), 0, Random.Range(-5.0f, 5.0f)) * 20);
		// The ball is launched with the same random push used in demo mode.
		ball.nullBall = true;	//prevents the ball clip rule code from running on the first frame
		
		//go!
		isPaused = false;
		isStarted = true;
		
		GameMusic.instance.fadeOutMusic = false;
	}
	
	/// <summary>
	/// Locks each triangle's joint with a motor of force 1000 and target velocity 0, holding it
	/// still. Player 0's score goes to the API manager when one exists.
	/// </summary>
	public void GameOver() {
		isGameOver = true;
		
		//stop music
		GameMusic.instance.PitchStop();
		
		//let the cowboys rest
		var cowboys = GameObject.FindGameObjectsWithTag("Triangle");
		for(var i = 0; i < cowboys.Length; i++) {
			cowboys[i].hingeJoint.useMotor = true;
			var motor = cowboys[i].hingeJoint.motor;
			motor.freeSpin = false;
			motor.targetVelocity = 0;
			motor.force = 1000;
			cowboys[i].hingeJoint.motor = motor;
		}
		
		//report score to gamejolt
		if(gjApi) gjApi.ReportScore((uint)players[0].score); else Debug.Log("No GJ API Manager");
		
		if(playersNumber > 1) {
			//find winner message
			
			Player winner = null;
			var winnerScore = -1;
			
			// The winner is the highest scorer still holding balls. Because the comparison is
			// strict, a tie goes to the lower index.
			for(var i = 0; i < players.Length; i++) {
				players[i].isWinner = false;
				
				if(players[i].numberOfBalls > 0 && players[i].score > winnerScore) {
					winnerScore = players[i].score;
					winner = players[i];
				}
				
			}
			
			winner.isWinner = true;
			
		} else {
			//highscore
			if(players[0].score > players[0].highscore) {
				// Highscores are stored per level under a key built from the loaded level name.
				PlayerPrefs.SetInt("Highscore_"+Application.loadedLevelName, players[0].score);
				PlayerPrefs.Save();
				
				if(GameCenter.instance) GameCenter.instance.reportScore("grp."+Application.loadedLevelName, players[0].score); 
			}
		}
	}
	
	public string GetPoints() {
		// Formats with group separators, so 12345 becomes "12,345" in a culture that uses commas.
		return players[0].score.ToString("#,##0");
	}
	
	public void TogglePause() {
		// Pause has no effect before play starts or after game over. Pausing freezes time and
		// mutes the triangles; resuming restores time and sets their volume to the sound volume
		// divided by 10.
		if(isGameOver || !isStarted) return;
		
		Debug.Log("Pause!");
		
		var triangles = GameObject.FindGameObjectsWithTag("Triangle");
		
		if(isPaused) {
			isPaused = false;
			Time.timeScale = 1;
			
			for(var i = 0; i < triangles.Length; i++)
				((Triangle)triangles[i].GetComponent(typeof(Triangle))).baseVolume = UnityBuiltins.parseFloat(GameMusic.instance.soundVolume) / 10.0f;
		} else {
			isPaused = true;
			Time.timeScale = 0;
			
			for(var i = 0; i < triangles.Length; i++)
				((Triangle)triangles[i].GetComponent(typeof(Triangle))).baseVolume = 0;
		}
	}
	
	/// <summary>
	/// Starts the game only when every player is ready; otherwise it does nothing, so it can be
	/// called repeatedly.
	/// </summary>
	public void PlayerReady() {
		var allReady = true;
		
		for(var i = 0; i < players.Length; i++) {
			if(!players[i].isReady) allReady = false;
		}
		
		if(allReady) {
			StartGame();
		}
	}
	

	
	//===========================
	//	ON GUI 					|
	//===========================
	public void OnGUI() {
		//it hides
		if(hideGUI) return;
		
		GUI.skin = menuSkin;
		
		if(!isStarted && !isWaiting) {
			// An invisible full-screen button, so a tap skips the intro the same way a key does.
			if(GUI.Button(new Rect(0, 0, Screen.width, Screen.height), "")) {
				SkipIntro();
			}
		}
		
		// The pause menu splits the screen: the top half resumes, 50-65% restarts and 65-80%
		// exits.
		if(isPaused && !isGameOver && isStarted) {				//pause menu
			
			if(GUI.Button(new Rect(0, 0, Screen.width, Screen.height * 0.5f), "Resume", "resumeBtn")) {
				TogglePause();
			}
			
			if(GUI.Button(new Rect(0, Screen.height * 0.5f, Screen.width, Screen.height * 0.15f), "Restart", "restartBtn")) {
				Restart();
			}
			
			if(GUI.Button(new Rect(0, Screen.height * 0.65f, Screen.width, Screen.height * 0.15f), "Exit", "exitBtn")) {
				StartCoroutine(GoToMenu());
			}
			
		} else if(isGameOver) {									//game over menu
			if(playersNumber == 1) {
				var pointsText = GetPoints();
				
				// GameOver saves a new best to PlayerPrefs without changing the highscore field,
				// so this comparison keeps showing the highscore message.
				if(players[0].score > players[0].highscore) {
					GUI.Label(new Rect(0, Screen.height * 0, Screen.width, Screen.height * 0.5f), "New Highscore!\n" + pointsText);
				} else {
					GUI.Label(new Rect(0, Screen.height * 0, Screen.width, Screen.height * 0.5f), "Game Over\n" + pointsText);
				}
				
				if(GUI.Button(new Rect(0, Screen.height * 0.5f, Screen.width, Screen.height * 0.15f), "Play Again", "restartBtn")) {
					Restart();
				}
				
				if(GUI.Button(new Rect(0, Screen.height * 0.65f, Screen.width, Screen.height * 0.15f), "Exit", "exitBtn")) {
					StartCoroutine(GoToMenu());
				}
			} else {
				// Two-player results are worded from player 0's side.
				if(players[0].isWinner) {
					GUI.Label(new Rect(0, Screen.height * 0.2f, Screen.width, Screen.height * 0.3f), "You won!", "winnerLabel");
				} else {
					GUI.Label(new Rect(0, Screen.height * 0.2f, Screen.width, Screen.height * 0.3f), "You lost!", "loserLabel");
				}
				
				if(GUI.Button(new Rect(0, Screen.height * 0.5f, Screen.width, Screen.height * 0.2f), "Play Again", "restartBtn")) {
					Restart();
				}
				
				if(GUI.Button(new Rect(0, Screen.height * 0.7f, Screen.width, Screen.height * 0.2f), "Exit", "exitBtn")) {
					StartCoroutine(GoToMenu());
				}
			}
		} else if(isStarted && playersNumber == 1) {
			// In one-player play, tapping the top half of the screen pauses.
			if(GUI.Button(new Rect(0, 0, Screen.width, Screen.height * 0.5f), "")) {
				TogglePause();
			}
		}
	}
	
	//===========================
	//	ON DRAW GIZMOS			|
	//===========================
	public void OnDrawGizmos() {
		// Draws the flyby path in red in the editor.
		iTween.DrawPath(flybyPath, Color.red);
	}
}
