// The four levels that the scripts load, laid out in code with only the objects and fields that the
// scripts look up. Clips, textures and skins are blank placeholders; each sound source gets a clip
// named after its object.
using System;
using System.Linq;
using UnityEngine;

static class Levels
{
	/// <summary>
	/// One blank skin is shared by every object that takes a menu skin.
	/// </summary>
	static readonly GUISkin skin = new GUISkin();

	public static void Register()
	{
		// Each level is a builder that runs on load; the title holds music, a frame counter, the
		// title screen and a loading screen.
		Engine.Levels["Title"] = () =>
		{
			Music();
			Add<FPS>("FPS", V(0, 0, 0));
			Add<TitleScreen>("TitleScreen", V(0, 0, 0));
			LoadingScreen();
		};
		Engine.Levels["Menu"] = Menu;
		Engine.Levels["TableSolo"] = () => Table(1, false);
		Engine.Levels["TableDuel"] = () => Table(2, false);
	}

	static Vector3 V(float x, float y, float z) => new Vector3(x, y, z);

	static AudioClip Clip(string name, float length = 1) => new AudioClip(name, length);

	/// <summary>
	/// Builds a named object at the position with the given components; any object with an
	/// AudioSource gets a one-second clip named after it.
	/// </summary>
	static GameObject Obj(string name, Vector3 position, params Type[] parts)
	{
		var g = new GameObject(name);
		g.transform.position = position;
		foreach (var part in parts) g.AddComponent(part);
		if (g.GetComponent<AudioSource>() is AudioSource source) source.clip = Clip(name);
		return g;
	}

	static GameObject Child(GameObject parent, string name, params Type[] parts)
	{
		var g = Obj(name, parent.transform.position, parts);
		g.transform.parent = parent.transform;
		return g;
	}

	/// <summary>
	/// Puts T first among the components and returns that component, so callers can set its fields
	/// in one chain.
	/// </summary>
	static T Add<T>(string name, Vector3 position, params Type[] parts) where T : Component =>
		Obj(name, position, [typeof(T), .. parts]).GetComponent<T>();

	static GUITexture LoadingScreen() => Add<GUITexture>("LoadingScreen", V(0, 0, 0), typeof(LoadingScreen));

	static void Music()
	{
		var music = Add<GameMusic>("Music", V(0, 0, 0), typeof(AudioSource));
		music.songs = new[] { Clip("Song1", 180), Clip("Song2", 180) };
		music.fadeInMusic = true;
	}

	static void Menu()
	{
		// The menu stands over a solo demo table, so the table plays behind it.
		Table(1, true);
		Add<AdMobBanner>("AdMobBanner", V(0, 0, 0)).menuSkin = skin;
		// Battle and Options carry the same action and differ only in the child group each gets
		// below.
		var main = Group("MainGroup", true, null, ("PlayClassic", MenuAction.PlayClassic), ("DemoClassic", MenuAction.DemoClassic),
			("Battle", MenuAction.Options), ("Options", MenuAction.Options), ("Credits", MenuAction.Credits), ("Leaderboards", MenuAction.Leaderboards));
		Option(main, "Battle").childGroup = Group("BattleGroup", false, main, ("Player1Human", MenuAction.Player1Human),
			("Player2Human", MenuAction.Player2Human), ("Player1Color", MenuAction.Player1Color), ("Player2Color", MenuAction.Player2Color),
			("ScoreLimit", MenuAction.ScoreLimit), ("NumberOfBalls", MenuAction.NumberOfBalls), ("RandomizeTable", MenuAction.RandomizeTable),
			("MinimumGlow", MenuAction.MinimumGlow), ("PlayBattle", MenuAction.PlayBattle), ("Back", MenuAction.Back));
		Option(main, "Options").childGroup = Group("OptionsGroup", false, main, ("MusicVolume", MenuAction.MusicVolume),
			("SoundVolume", MenuAction.SoundVolume), ("Back", MenuAction.Back));
		// The assignment yields the credits group, whose two link options are then looked up by
		// name.
		var credits = Option(main, "Credits").childGroup = Group("CreditsGroup", false, main, ("Website", MenuAction.None),
			("ShareOnFacebook", MenuAction.ShareOnFacebook), ("Back", MenuAction.Back));
		Option(credits, "Website").url = "https://example.com/";
		Option(credits, "ShareOnFacebook").url = "https://www.facebook.com/sharer/sharer.php?u=https://example.com/";
	}

	/// <summary>
	/// First throws when no option has that name, so names used here must match those given to
	/// Group.
	/// </summary>
	static MenuOption Option(MenuGroup group, string name) => group.menuOptions.First(o => o.gameObject.name == name).GetComponent<MenuOption>();

	// Options of an active group stand at x -6, the others wait off to the right at 44.
	static MenuGroup Group(string name, bool active, MenuGroup parent, params (string name, MenuAction action)[] options)
	{
		var group = Add<MenuGroup>(name, V(0, 0, 10));
		group.isActve = active;
		group.parentGroup = parent;
		// Options stack downward two units apart from y 10, so the fourth, at index 3, stands at y
		// 4.
		group.menuOptions = options.Select((o, i) =>
		{
			var option = Add<MenuOption>(o.name, V(active ? -6 : 44, 10 - 2 * i, 10), typeof(TextMesh), typeof(Renderer), typeof(Collider));
			option.menuAction = o.action;
			// Each option's text is its name, which the runner's show prints, for example text
			// PlayClassic: PlayClassic.
			option.GetComponent<TextMesh>().text = o.name;
			option.transform.parent = group.transform;
			return option.transform;
		}).ToArray();
		return group;
	}

	static void Table(int playersNumber, bool demo)
	{
		Music();
		var announcer = Add<Announcer>("Announcer", V(0, 0, 20), typeof(TextMesh), typeof(Renderer), typeof(AudioSource));
		announcer.voiceSounds = Enumerable.Range(0, 10).Select(i => Clip(((Voice)i).ToString(), 2)).ToArray();
		// The table manager lives on the camera object tagged MainCamera, so it moves with the
		// flyby.
		var table = Add<TableManager>("MainCamera", V(0, 30, -30), typeof(Camera));
		table.gameObject.tag = "MainCamera";
		table.playersNumber = playersNumber;
		table.isDemo = demo;
		table.menuSkin = skin;
		table.tablePalette = new[] { new Color(1, 0.3f, 0.3f), new Color(1, 0.6f, 0.1f), new Color(0.6f, 0.2f, 1), new Color(0.1f, 0.6f, 1) };
		// The flyby ends at the camera's starting position.
		table.flybyPath = new[] { V(0, 40, -40), V(25, 30, 0), V(0, 30, -30) };
		table.ballSpawnPoint = V(12, 0, -12);
		// One loading screen serves both the table and the menu manager below.
		table.loadingScreen = LoadingScreen();
		// The 3D options call on the menu manager; it comes after the table, which reads the player
		// settings before the menu manager writes its defaults.
		var menu = Add<MenuManager>("MenuManager", V(0, 0, 0), typeof(AudioSource));
		menu.loadingScreen = table.loadingScreen;
		menu.playerColors = new[] { Color.white, Color.red, new Color(1, 0.5f, 0), new Color(1, 1, 0), new Color(0, 1, 0), new Color(0, 1, 1), new Color(0, 0, 1), new Color(0.6f, 0, 1) };
		// The popup template is placed at y 100, away from the play area, and then registered as a
		// prefab for clones.
		table.pointsPopupPrefab = Add<PointsPopup>("PointsPopup", V(0, 100, 0), typeof(TextMesh), typeof(Renderer));
		Engine.MakePrefab(table.pointsPopupPrefab.gameObject);
		table.players = Enumerable.Range(0, playersNumber).Select(id => Player(table, id)).ToArray();
		// In the solo table, the table's score and ball texts are the single player's own.
		if (playersNumber == 1)
		{
			table.scoreText = table.players[0].scoreText;
			table.ballsText = table.players[0].ballsText;
		}

		var ball = Obj("Ball", table.ballSpawnPoint, typeof(Ball), typeof(Renderer), typeof(TrailRenderer), typeof(Light), typeof(Rigidbody), typeof(Collider), typeof(AudioSource));
		ball.tag = "Ball";
		Child(ball, "Halo", typeof(Light));
		Bumper("Bumper", V(0, 0, 10), null);
		// The gate is a bare object that both the Launch pair and the launch pad hold.
		var gate = Obj("Gate", V(14, 0, 0)).transform;
		Pair("Triple", V(-10, 0, 20), Powerup.TripleBall, null);
		Pair("Ultra", V(6, 0, 20), Powerup.UltraBall, null);
		Pair("Launch", V(-10, 0, 0), Powerup.LaunchBall, gate);
		Pair("Extra", V(6, 0, 0), Powerup.ExtraPoints, null);
		var halfSaucer = Particles(Add<HalfSaucer>("HalfSaucer", V(-5, 0, 5), typeof(Renderer), typeof(AudioSource), typeof(Collider)));
		halfSaucer.gameObject.tag = "HalfSaucer";
		halfSaucer.normalSound = Clip("Normal");
		halfSaucer.chargedSound = Clip("Charged");
		Child(halfSaucer.gameObject, "HalfSaucer1", typeof(Renderer));
		Child(halfSaucer.gameObject, "HalfSaucer2", typeof(Renderer));
		Particles(Add<Saucer>("Saucer", V(5, 0, 5), typeof(Renderer), typeof(AudioSource), typeof(Collider)));
		// Triangle.Start finds its particle system through the child named Particles that this
		// call adds.
		Particles(Add<Triangle>("Triangle", V(0, 0, 15), typeof(HingeJoint), typeof(Renderer), typeof(AudioSource))).gameObject.tag = "Triangle";
		var launchPad = Add<LaunchPad>("LaunchPad", V(14, 0, -5), typeof(LineRenderer), typeof(Collider));
		// The rail runs up the right side and ends at (0, 0, 28), where the ride sets the ball
		// down.
		launchPad.railPath = new[] { V(14, 0, -5), V(14, 0, 25), V(0, 0, 28) };
		launchPad.gate = gate;
		launchPad.launchPadMesh = Child(launchPad.gameObject, "LaunchPadMesh", typeof(Renderer)).transform;
		Add<FakeSaucer>("FakeSaucer", V(-12, 0, 25), typeof(Renderer));
		Add<TableColor>("TableColor", V(0, -1, 0), typeof(Renderer));
		// The pause menu starts inactive, with its options waiting off to the right.
		Group("PauseGroup", false, null, ("Resume", MenuAction.Resume), ("Restart", MenuAction.Restart), ("GoToMenu", MenuAction.GoToMenu));
		Add<GameCenter>("GameCenter", V(0, 0, 0));
		Add<GameJoltAPIManager>("GameJoltAPIManager", V(0, 0, 0));
		Add<AdMobManager>("AdMobManager", V(0, 0, 0));
		Add<AdMobInterstitial>("AdMobInterstitial", V(0, 0, 0));
	}

	// A player at the bottom of the table, or in the duel the second player at the top; the second
	// player's objects end in 2.
	static Player Player(TableManager table, int id)
	{
		// Only ids 0 and 1 occur: 0 is the bottom player at z -15 with no suffix, and 1 is the top
		// one at z 25.
		string suffix = id == 1 ? "2" : "";
		float z = id == 1 ? 25 : -15;
		var player = Add<Player>("Player" + suffix, V(0, 0, z));
		player.id = id;
		player.menuSkin = skin;
		player.leftPaddleRegion = new[] { new Vector2(0, 0), new Vector2(0.5f, 1) };
		player.rightPaddleRegion = new[] { new Vector2(0.5f, 0), new Vector2(0.5f, 1) };
		player.scoreText = Add<TextMesh>("ScoreText" + suffix, V(0, 0, 0), typeof(Renderer));
		player.ballsText = Add<TextMesh>("BallsText" + suffix, V(0, 0, 0), typeof(Renderer));
		// The score line exists only in the duel.
		if (table.playersNumber == 2) player.scoreLine = Add<GUITexture>("ScoreLine" + suffix, V(0, 0, 0));
		player.leftReadyTextureDesktop = new Texture2D { name = "LeftReady" };
		player.rightReadyTextureDesktop = new Texture2D { name = "RightReady" };
		// Paddles sit 5 either side of centre at the player's depth, and each AI trigger stands 3
		// further along z.
		player.paddlesLeft = new[] { Paddle("LeftPaddle" + suffix, "LeftAI" + suffix, player, V(-5, 0, z)) };
		player.paddlesRight = new[] { Paddle("RightPaddle" + suffix, "RightAI" + suffix, player, V(5, 0, z)) };
		// The bottom bound lies 3 below the player's depth, at z -18 for the first player.
		Add<BottomBound>("BottomBound" + suffix, V(0, 0, z - 3), typeof(Collider)).player = player;
		// In the duel each player owns a bumper 8 ahead: Bumper1 at z -7 and Bumper2 at z 33.
		if (table.playersNumber == 2) Bumper("Bumper" + (id + 1), V(0, 0, z + 8), player);
		return player;
	}

	static Paddle Paddle(string name, string trigger, Player player, Vector3 position)
	{
		var paddle = Add<Paddle>(name, position, typeof(HingeJoint), typeof(Renderer), typeof(AudioSource), typeof(Collider));
		paddle.player = player;
		Add<AIPaddle>(trigger, position + V(0, 0, 3), typeof(Collider)).paddle = paddle;
		return paddle;
	}

	static T Particles<T>(T owner) where T : Component
	{
		// Returns the owner so that the call can wrap an Add chain.
		Child(owner.gameObject, "Particles", typeof(ParticleSystem));
		return owner;
	}

	static Bumper Bumper(string name, Vector3 position, Player player)
	{
		var bumper = Particles(Add<Bumper>(name, position, typeof(Renderer), typeof(AudioSource), typeof(Collider)));
		bumper.gameObject.tag = "Bumper";
		bumper.player = player;
		return bumper;
	}

	// Two linked triggers that fire their power-up once both are lit.
	static void Pair(string name, Vector3 position, Powerup powerUp, Transform gate)
	{
		var first = Bumper(name + "1", position, null);
		var second = Bumper(name + "2", position + V(3, 0, 0), null);
		// Each bumper of the pair links to the other, and the second stands 3 to the right of the
		// first.
		foreach (var (bumper, other) in new[] { (first, second), (second, first) })
		{
			bumper.trigger = true;
			bumper.powerUp = powerUp;
			bumper.gate = gate;
			bumper.linkedBumpers = new[] { other };
		}
	}
}
