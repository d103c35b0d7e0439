/*
 * Turns one player's input into paddle presses and tracks that player's score, balls and ready
 * state. Each frame Update merges the shift keys with touches inside two screen rectangles and
 * sets isPressed on each side's non-AI paddles. AddPoints and SetPoints refresh the score text and
 * stretch a bar by score over the table's score limit. While isReady is false, OnGUI draws two
 * ready buttons and calls tableManager.PlayerReady once both sides are ready.
 */
using UnityEngine;

[System.Serializable]
public class Player : MonoBehaviour {
	public int id;
	public GUISkin menuSkin;
	/// <summary>
	/// Screen fractions: element 0 holds the rectangle's x and y, element 1 its width and height;
	/// Start turns them into pixels.
	/// </summary>
	public Vector2[] leftPaddleRegion;
	public Vector2[] rightPaddleRegion;
	public Paddle[] paddlesLeft;
	public Paddle[] paddlesRight;
	public int score;
	public int highscore;
	public TextMesh scoreText;
	public TextMesh ballsText;
	public GUITexture scoreLine;
	public int numberOfBalls = 3;
	private int scoreLimit;
	private Rect leftRect;
	private Rect rightRect;
	public bool disableAction;
	public bool isAI;
	public bool isWinner;
	public bool isTop;
	public bool isReady = true;
	public bool isLeftReady;
	public bool isRightReady;
	private Texture2D rightReadyTexture;
	private Texture2D leftReadyTexture;
	public Texture2D rightReadyTextureMobile;
	public Texture2D leftReadyTextureMobile;
	public Texture2D rightReadyTextureDesktop;
	public Texture2D leftReadyTextureDesktop;
	private TableManager tableManager;

	public void Start () {
		tableManager = TableManager.instance;
		leftReadyTexture = leftReadyTextureDesktop;
		rightReadyTexture = rightReadyTextureDesktop;

		UpdateBallsText();
		GetHighscore();
		if (scoreText)
			scoreText.gameObject.SetActive(false);
		if (ballsText)
			ballsText.gameObject.SetActive(false);
		scoreLimit = tableManager.scoreLimit;
		if (scoreLine)
		{
			Vector3 scale = scoreLine.transform.localScale;
			scale.y = 0;
			scoreLine.transform.localScale = scale;
			scoreLine.color = ballsText.color = scoreText.color = tableManager.tablePalette[id+1];
		}
		// On an 800x600 screen, region (0.5,0),(0.5,1) gives Rect(400,0,400,600), the right half.
		leftRect = new Rect(leftPaddleRegion[0].x*Screen.width,leftPaddleRegion[0].y*Screen.height, leftPaddleRegion[1].x*Screen.width, leftPaddleRegion[1].y*Screen.height);
		rightRect = new Rect(rightPaddleRegion[0].x*Screen.width,rightPaddleRegion[0].y*Screen.height, rightPaddleRegion[1].x*Screen.width, rightPaddleRegion[1].y*Screen.height);
	}

	/// <summary>
	/// Side -1 anchors both texts 5 pixels from the left edge, any other value 5 from the right, at
	/// depth 40; for -1 the score text then moves to x + 2, for 1 to x - 2.
	/// </summary>
	public void PositionTexts (int side) {
		float x;
		if (side == -1)
			x=5;
		else
			x=Screen.width-5;
		Vector3 p = Camera.main.ScreenToWorldPoint(new Vector3(x,0,40));
		ballsText.transform.position = scoreText.transform.position = p;

		Vector3 scorePosition = scoreText.transform.localPosition;
		scorePosition.y = 0;
		scoreText.transform.localPosition = scorePosition;
		Vector3 ballsPosition = ballsText.transform.localPosition;
		ballsPosition.y = 0;
		ballsText.transform.localPosition = ballsPosition;
		scorePosition = scoreText.transform.localPosition;
		scorePosition.x = scoreText.transform.localPosition.x-side*2;
		scoreText.transform.localPosition = scorePosition;
	}
	
	public void Update () {
		if (disableAction)
			return;

		bool left = false;
		bool right = false;
		if (Input.GetKey(KeyCode.RightShift))
			right=true;
		if (Input.GetKey(KeyCode.LeftShift))
			left = true;
		// Checked before touches are read, so only the shift keys ready a side here; touches do it
		// through the OnGUI buttons.
		if(!isReady)
			{
			if (left)
				isLeftReady = true;
			if (right)
				isRightReady = true;
			}
		int i;
		if (Input.touchCount > 0) {
			for (i =0; i<Input.touches.Length; i++) {
				Touch touch = Input.touches[i];
				if (touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled) {
					//left
					if (leftRect.Contains (touch.position)) {
						left = true;
					}
					//right
					else if (rightRect.Contains (touch.position)) {
						right = true;
					}
				}
			}
		}

		// Pressed state is rewritten every frame, so it clears as soon as no key or touch holds
		// that side; AI paddles are left alone.
		if (left) {
			for (i=0; i<paddlesLeft.Length;i++) {
				if(!paddlesLeft[i].aiPaddle)
					paddlesLeft[i].isPressed = true;
			}
		} else {
			for (i=0; i<paddlesLeft.Length;i++) {
				if(!paddlesLeft[i].aiPaddle)
					paddlesLeft[i].isPressed = false;
			}
		}

		if (right) {
			for (i=0; i<paddlesRight.Length;i++) {
				if(!paddlesRight[i].aiPaddle)
					paddlesRight[i].isPressed = true;
			}
		} else {
			for (i=0; i<paddlesRight.Length;i++) {
				if(!paddlesRight[i].aiPaddle)
					paddlesRight[i].isPressed = false;
			}
		}
	}
	
	/// <summary>
	/// Shows the balls left after the one in play: 3 shows "Balls: 2". At 0 the text is left as it
	/// was.
	/// </summary>
	public void UpdateBallsText () {
		if (numberOfBalls>0)
			ballsText.text = "Balls: " + (numberOfBalls-1);
	}
	
	public void GetHighscore () {
		// Only single-player games load a best score, keyed by level name; otherwise highscore
		// keeps its current value.
		if (tableManager.playersNumber == 1)
			if (PlayerPrefs.HasKey("Highscore_" + Application.loadedLevelName))
				highscore = PlayerPrefs.GetInt("Highscore_" + Application.loadedLevelName);
			else
				highscore = 0;
	}
	
	/// <summary>
	/// "#,##0" formats 12345 as "12,345". The bar is not clamped: with scoreLimit 1000000, a score
	/// of 250000 gives y scale 0.25 and 1500000 gives 1.5.
	/// </summary>
	public void AddPoints (int value) {
		score+=value;
		if (highscore>0)
			scoreText.text = "Score: " + score.ToString("#,##0") + "\n" + "Best: " + highscore.ToString("#,##0");
		else
			scoreText.text = "Score: " + score.ToString("#,##0");
		if (scoreLine)
		{
			Vector3 scale = scoreLine.transform.localScale;
			scale.y = (float)score/(float)scoreLimit;
			scoreLine.transform.localScale = scale;
		}
	}
		
	public void SetPoints (int value) {
		score=value;
		if (highscore>0)
			scoreText.text = "Score: " + score.ToString("#,##0") + "\n" + "Best: " + highscore.ToString("#,##0");
		else
			scoreText.text = "Score: " + score.ToString("#,##0");
		if (scoreLine)
		{
			Vector3 scale = scoreLine.transform.localScale;
			scale.y = (float)score/(float)scoreLimit;
			scoreLine.transform.localScale = scale;
		}
	}
	
	public string GetPoints () {
		return score.ToString("#,##0");
	}
	
	/// <summary>
	/// Sets the same flag on every paddle on both sides; Update and OnGUI then skip those paddles.
	/// </summary>
	public void SetAI (bool val) {
		isAI = val;
		int i;
		for (i=0;i<paddlesRight.Length;i++)	
			paddlesRight[i].aiPaddle = isAI;
		for (i=0;i<paddlesLeft.Length;i++)
			paddlesLeft[i].aiPaddle = isAI;
	}
	
	public void OnGUI () {
	if (!isReady)
		{
		GUI.skin = menuSkin;
		// Player 1's GUI turns 180 degrees around the screen centre, so its lower-half buttons
		// appear upside down in the upper half.
		if(id == 1)
			GUIUtility.RotateAroundPivot(180, new Vector2(Screen.width/2,Screen.height/2));
		int i;
		if (!isLeftReady)
			if (GUI.Button (new Rect(0,Screen.height/2, Screen.width/2,Screen.height/2), leftReadyTexture)) {
			isLeftReady = true;
			for (i=0;i<paddlesLeft.Length;i++)
				if(!paddlesLeft[i].aiPaddle)
					paddlesLeft[i].fullPress = true;
			}
		if (!isRightReady)
			if (GUI.Button (new Rect(Screen.width/2,Screen.height/2, Screen.width/2,Screen.height/2), rightReadyTexture)) {
			isRightReady = true;
			for (i=0;i<paddlesRight.Length;i++)
				if(!paddlesRight[i].aiPaddle)
					paddlesRight[i].fullPress = true;
			}
		// Setting isReady stops this block from running again, so PlayerReady is called once per
		// ready round.
		if (isLeftReady && isRightReady) {
			isReady = true;
			tableManager.PlayerReady();
		}
		}
	}
}
