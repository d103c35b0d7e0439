/*
 * A clickable menu entry that shows one game setting or command as a TextMesh label. Start copies
 * the setting's current value from MenuManager or GameMusic into this option's own fields and
 * writes the label. Each mouse click starts the SelectOption coroutine, which plays feedback,
 * slides menu groups, and then acts on menuAction. That action either loads a table scene or steps
 * the copied value, relabels it and stores it in PlayerPrefs. Start has to run first, because
 * clicks step from the values it loads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class MenuOption : MonoBehaviour
{
	/// <summary>
	/// Taken from the parent transform in Start, so the option must sit under an object that has a
	/// MenuGroup; SelectOption slides this group.
	/// </summary>
	private MenuGroup menuGroup;
	public MenuAction menuAction;
	public MenuGroup childGroup;
	/// <summary>
	/// colorIndex, scoreLimit, numberOfBalls, randomizeTable and minimumGlow are this option's
	/// working copy of a setting; only the one matching menuAction is loaded and stepped.
	/// </summary>
	private int colorIndex;
	private bool human;
	private int scoreLimit;
	private int numberOfBalls;
	private bool randomizeTable;
	private float minimumGlow;
	public float activeX;
	/// <summary>
	/// When not null or empty, a click opens this address in addition to whatever menuAction does.
	/// </summary>
	public string url;

	/// <summary>
	/// Defaults used until Start loads the stored setting for options whose action reads
	/// MenuManager.
	/// </summary>
	public MenuOption()
	{
		scoreLimit = 75000;
		numberOfBalls = 3;
		activeX = float.NegativeInfinity;
	}

	public virtual void Start()
	{
		menuGroup = (MenuGroup) this.transform.parent.GetComponent(typeof(MenuGroup));
		switch (menuAction)
		{
		case MenuAction.MusicVolume:
			((TextMesh) GetComponent(typeof(TextMesh))).text = ("Music: " + GameMusic.instance.musicVolume);
			break;
		case MenuAction.SoundVolume:
			((TextMesh) GetComponent(typeof(TextMesh))).text = ("Sound: " + GameMusic.instance.soundVolume);
			break;
		case MenuAction.Player1Human:
			// Color is a struct, so it is copied, its alpha set to 0.2 and written back to dim the
			// label.
			Color color = ((TextMesh) GetComponent(typeof(TextMesh))).color;
			color.a = 0.2f;
			((TextMesh) GetComponent(typeof(TextMesh))).color = color;
			human = true;
			if (human)
			{
				((TextMesh) GetComponent(typeof(TextMesh))).text = "Plr 1: Human";
			}
			else
			{
				((TextMesh) GetComponent(typeof(TextMesh))).text = "Plr 1: CPU";
			}
			break;
		case MenuAction.Player2Human:
			Color color2 = ((TextMesh) GetComponent(typeof(TextMesh))).color;
			color2.a = 0.2f;
			((TextMesh) GetComponent(typeof(TextMesh))).color = color2;
			human = false;
			if (human)
			{
				((TextMesh) GetComponent(typeof(TextMesh))).text = "Plr 2: Human";
			}
			else
			{
				((TextMesh) GetComponent(typeof(TextMesh))).text = "Plr 2: CPU";
			}
			break;
		case MenuAction.Player1Color:
			colorIndex = MenuManager.instance.player1Color;
			((TextMesh) GetComponent(typeof(TextMesh))).color = MenuManager.instance.GetPlayerColor(1);
			break;
		case MenuAction.Player2Color:
			colorIndex = MenuManager.instance.player2Color;
			((TextMesh) GetComponent(typeof(TextMesh))).color = MenuManager.instance.GetPlayerColor(2);
			break;
		case MenuAction.ScoreLimit:
			scoreLimit = MenuManager.instance.scoreLimit;
			string txt = null;
			// Maps the four supported limits to labels; any other stored value shows and becomes
			// 50,000, e.g. 60000 displays "50,000" and the next click moves to 75,000.
			switch (scoreLimit)
			{
			case 50000:
				txt = "50,000";
				break;
			case 75000:
				txt = "75,000";
				break;
			case 100000:
				txt = "100,000";
				break;
			case 200000:
				txt = "200,000";
				break;
			default:
				txt = "50,000";
				scoreLimit = 50000;
				break;
			}
			((TextMesh) GetComponent(typeof(TextMesh))).text = ("Score Limit: " + txt);
			break;
		case MenuAction.NumberOfBalls:
			numberOfBalls = MenuManager.instance.numberOfBalls;
			if (numberOfBalls > 1)
			{
				((TextMesh) GetComponent(typeof(TextMesh))).text = (numberOfBalls + " Balls");
			}
			else
			{
				((TextMesh) GetComponent(typeof(TextMesh))).text = (numberOfBalls + " Ball");
			}
			break;
		case MenuAction.RandomizeTable:
			randomizeTable = MenuManager.instance.randomizeTable;
			if (randomizeTable)
			{
				((TextMesh) GetComponent(typeof(TextMesh))).text = "Dynamic Table: YES";
			}
			else
			{
				((TextMesh) GetComponent(typeof(TextMesh))).text = "Dynamic Table: NO";
			}
			break;
		case MenuAction.MinimumGlow:
			minimumGlow = MenuManager.instance.minimumGlow;
			((TextMesh) GetComponent(typeof(TextMesh))).text = ("Minimum Glow: " + UnityBuiltins.parseInt(minimumGlow * 100) + "%");
			break;
		case MenuAction.Leaderboards:
			// This entry keeps no text label of its own.
			UnityEngine.Object.Destroy((TextMesh) GetComponent(typeof(TextMesh)));
			break;
		}
	}

	public virtual void Update()
	{
	}

	public virtual void OnMouseDown()
	{
		StartCoroutine_Auto(SelectOption());
	}

	public virtual void Hide()
	{
		this.renderer.enabled = false;
	}

	public virtual void Show()
	{
		this.renderer.enabled = true;
	}

	/// <summary>
	/// Runs as a coroutine so the scene-loading actions can wait for their slide and fade tweens
	/// before switching scenes.
	/// </summary>
	public virtual IEnumerator SelectOption()
	{
		TouchSense.instance.playBuiltinEffect(0);
		// The sound-volume case plays the click itself after applying the new volume, so it is
		// skipped here to avoid a second sound at the old level.
		if (menuAction != MenuAction.SoundVolume)
		{
			MenuManager.instance.PlaySound();
		}
		// An option with a child group moves its own group out to the left and brings the child
		// group to the centre.
		if (childGroup)
		{
			menuGroup.SlideLeft();
			childGroup.SlideCenter();
		}
		if (!string.IsNullOrEmpty(url))
		{
			Application.OpenURL(url);
		}
		// Looked up by object name; the play actions destroy it, when present, before leaving the
		// menu.
		GameObject adBanner = GameObject.Find("AdMobBanner");
		switch (menuAction)
		{
		case MenuAction.PlayClassic:
			PlayerPrefsX.SetBool("Player1Human", true);
			PlayerPrefs.Save();
			if (adBanner)
			{
				UnityEngine.Object.Destroy(adBanner);
			}
			menuGroup.SlideLeft();
			// Waits one second for the slide, then fades music to zero and the loading screen in,
			// each over one second, and waits that second before loading the scene.
			yield return new WaitForSeconds(1);
			iTween.AudioTo(GameMusic.instance.gameObject, new Boo.Lang.Hash {{"volume", 0f}, {"time", 1f}});
			iTween.FadeTo(MenuManager.instance.loadingScreen.gameObject, 1f, 1f);
			yield return new WaitForSeconds(1);
			Application.LoadLevel("TableSolo");
			break;
		case MenuAction.DemoClassic:
			PlayerPrefsX.SetBool("Player1Human", false);
			PlayerPrefs.Save();
			if (adBanner)
			{
				UnityEngine.Object.Destroy(adBanner);
			}
			menuGroup.SlideLeft();
			yield return new WaitForSeconds(1);
			iTween.AudioTo(GameMusic.instance.gameObject, new Boo.Lang.Hash {{"volume", 0f}, {"time", 1f}});
			iTween.FadeTo(MenuManager.instance.loadingScreen.gameObject, 1f, 1f);
			yield return new WaitForSeconds(1);
			Application.LoadLevel("TableSolo");
			break;
		case MenuAction.PlayBattle:
			// Stores the actual colours, not their indexes, for the duel table to read.
			PlayerPrefsX.SetColor("Player1Color", MenuManager.instance.GetPlayerColor(1));
			PlayerPrefsX.SetColor("Player2Color", MenuManager.instance.GetPlayerColor(2));
			PlayerPrefs.Save();
			if (adBanner)
			{
				UnityEngine.Object.Destroy(adBanner);
			}
			menuGroup.SlideLeft();
			yield return new WaitForSeconds(1);
			iTween.AudioTo(GameMusic.instance.gameObject, new Boo.Lang.Hash {{"volume", 0f}, {"time", 1f}});
			Debug.Log("Load Duel");
			iTween.FadeTo(MenuManager.instance.loadingScreen.gameObject, 1f, 1f);
			yield return new WaitForSeconds(1);
			Application.LoadLevel("TableDuel");
			break;
		case MenuAction.Back:
			// Reverses the child-group slide: this group leaves to the right and its parent group
			// returns to the centre.
			menuGroup.SlideRight();
			menuGroup.parentGroup.SlideCenter();
			PlayerPrefs.Save();
			break;
		case MenuAction.GoToMenu:
			StartCoroutine_Auto(TableManager.instance.GoToMenu());
			break;
		case MenuAction.MusicVolume:
			// Steps through 0 to 10 and wraps, so 10 becomes 0.
			int musicVolume = GameMusic.instance.musicVolume + 1;
			if (musicVolume > 10)
			{
				musicVolume = 0;
			}
			GameMusic.instance.SetMusicVolume(musicVolume);
			((TextMesh) GetComponent(typeof(TextMesh))).text = ("Music: " + musicVolume);
			break;
		case MenuAction.SoundVolume:
			int soundVolume = GameMusic.instance.soundVolume + 1;
			if (soundVolume > 10)
			{
				soundVolume = 0;
			}
			((AudioSource) MenuManager.instance.GetComponent(typeof(AudioSource))).volume = UnityBuiltins.parseFloat(soundVolume) / 10f;
			GameMusic.instance.SetSoundVolume(soundVolume);
			((TextMesh) GetComponent(typeof(TextMesh))).text = ("Sound: " + soundVolume);
			MenuManager.instance.PlaySound();
			break;
		case MenuAction.Player1Human:
			break;
		case MenuAction.Player2Human:
			break;
		case MenuAction.Player1Color:
			// Advances, wraps, and skips the other player's colour. With four colours, player 2 on
			// 0 and colorIndex 3: 4 wraps to 0, which is taken, so the result is 1.
			colorIndex++;
			if (colorIndex >= MenuManager.instance.playerColors.Length)
			{
				colorIndex = 0;
			}
			if (colorIndex == MenuManager.instance.player2Color)
			{
				colorIndex++;
			}
			if (colorIndex >= MenuManager.instance.playerColors.Length)
			{
				colorIndex = 0;
			}
			((TextMesh) GetComponent(typeof(TextMesh))).color = MenuManager.instance.playerColors[colorIndex];
			MenuManager.instance.player1Color = colorIndex;
			// Explicit saves in this class happen only on Back and the scene-loading actions.
			PlayerPrefs.SetInt("Player1ColorIndex", colorIndex);
			break;
		case MenuAction.Player2Color:
			colorIndex++;
			if (colorIndex >= MenuManager.instance.playerColors.Length)
			{
				colorIndex = 0;
			}
			if (colorIndex == MenuManager.instance.player1Color)
			{
				colorIndex++;
			}
			if (colorIndex >= MenuManager.instance.playerColors.Length)
			{
				colorIndex = 0;
			}
			((TextMesh) GetComponent(typeof(TextMesh))).color = MenuManager.instance.playerColors[colorIndex];
			MenuManager.instance.player2Color = colorIndex;
			PlayerPrefs.SetInt("Player2ColorIndex", colorIndex);
			break;
		case MenuAction.Restart:
			TableManager.instance.Restart();
			break;
		case MenuAction.Resume:
			if (TableManager.instance.isPaused)
			{
				TableManager.instance.TogglePause();
			}
			break;
		case MenuAction.Leaderboards:
			break;
		case MenuAction.ScoreLimit:
			string txt = null;
			// Start leaves scoreLimit at one of these four values, so clicks cycle 50,000, 75,000,
			// 100,000, 200,000 and back to 50,000.
			switch (scoreLimit)
			{
			case 50000:
				scoreLimit = 75000;
				txt = "75,000";
				break;
			case 75000:
				scoreLimit = 100000;
				txt = "100,000";
				break;
			case 100000:
				scoreLimit = 200000;
				txt = "200,000";
				break;
			case 200000:
				scoreLimit = 50000;
				txt = "50,000";
				break;
			}
			((TextMesh) GetComponent(typeof(TextMesh))).text = ("Score Limit: " + txt);
			PlayerPrefs.SetInt("ScoreLimit", scoreLimit);
			break;
		case MenuAction.NumberOfBalls:
			// Cycles from 1 to 10, so 10 becomes 1.
			numberOfBalls++;
			if (numberOfBalls > 10)
			{
				numberOfBalls = 1;
			}
			if (numberOfBalls > 1)
			{
				((TextMesh) GetComponent(typeof(TextMesh))).text = (numberOfBalls + " Balls");
			}
			else
			{
				((TextMesh) GetComponent(typeof(TextMesh))).text = (numberOfBalls + " Ball");
			}
			PlayerPrefs.SetInt("NumberOfBalls", numberOfBalls);
			break;
		case MenuAction.RandomizeTable:
			randomizeTable = !randomizeTable;
			if (randomizeTable)
			{
				((TextMesh) GetComponent(typeof(TextMesh))).text = "Dynamic Table: YES";
			}
			else
			{
				((TextMesh) GetComponent(typeof(TextMesh))).text = "Dynamic Table: NO";
			}
			PlayerPrefsX.SetBool("RandomizeTable", randomizeTable);
			break;
		case MenuAction.MinimumGlow:
			// Cycles 0 → 0.1 → 0.25 → 0; a value outside these three is left unchanged.
			if (minimumGlow == 0f)
			{
				minimumGlow = 0.1f;
			}
			else if (minimumGlow == 0.1f)
			{
				minimumGlow = 0.25f;
			}
			else if (minimumGlow == 0.25f)
			{
				minimumGlow = 0f;
			}
			((TextMesh) GetComponent(typeof(TextMesh))).text = ("Minimum Glow: " + UnityBuiltins.parseInt(minimumGlow * 100) + "%");
			PlayerPrefs.SetFloat("MinimumGlow", minimumGlow);
			break;
		}
	}
}
