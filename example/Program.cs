// The host's part: registers the prefabs that src/ loads, builds each scene's objects when it
// loads, loads the first scene and runs frames, taking the player's commands from standard input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using SVGImporter;
using UnityStandardAssets.CrossPlatformInput;

public static class Host
{
	/// <summary>
	/// Layer numbers for the player, shots, enemies, powerups and the exit. Start pairs them into
	/// collision rules, and masks are built from them as bit shifts such as 1 &lt;&lt; PlayerLayer,
	/// so each must stay below 32.
	/// </summary>
	public const int PlayerLayer = 8, PlayerShot = 9, EnemyGround = 10, EnemyAir = 11, EnemyShot = 12, PowerupLayer = 13, ExitLayer = 14;
	/// <summary>
	/// One simulated frame lasts 1/30 s, and Run turns a span of seconds into a count of these
	/// frames.
	/// </summary>
	public const float Frame = 1 / 30f;

	public static void Main(string[] args)
	{
		// An optional first argument seeds UnityEngine.Random, so the same seed and input repeat a
		// run. It is parsed outside the try below, so a non-integer argument ends the program with
		// an exception before Start.
		if (args.Length > 0) UnityEngine.Random.InitState(int.Parse(args[0]));
		Start();
		string line;
		// ReadLine gives null at end of input, which ends the program. No frames run between
		// commands, so time advances only through run.
		while ((line = Console.ReadLine()) != null)
		{
			// An exception from one command, such as a FormatException from "run abc", is printed
			// as its message, and the loop goes on with the next line.
			try { Console.Write(Command(line)); }
			catch (Exception e) { Console.WriteLine(e.Message); }
		}
	}

	/// <summary>Sets up layers and prefabs and loads SplashScene.</summary>
	public static void Start()
	{
		// Each pair stops collisions between two layers. The player never hits its own shots or
		// the exit. Shots of either side hit neither each other nor the other side's shots.
		// Enemies hit neither each other nor enemy shots. Ground enemies also ignore layer 0,
		// where the level's Landscape circle sits.
		foreach (var (a, b) in new[] { (PlayerLayer, PlayerShot), (PlayerShot, PlayerShot), (PlayerLayer, ExitLayer), (EnemyGround, 0), (EnemyGround, EnemyGround),
			(EnemyGround, EnemyAir), (EnemyAir, EnemyAir), (EnemyGround, EnemyShot), (EnemyAir, EnemyShot), (EnemyShot, EnemyShot), (PlayerShot, EnemyShot) })
			Physics2D.IgnoreLayerCollision(a, b);
		// Of layers 0 and 8 to 14, this leaves the powerup layer colliding with the player layer
		// alone.
		foreach (var layer in new[] { 0, PlayerShot, EnemyGround, EnemyAir, EnemyShot, PowerupLayer, ExitLayer }) Physics2D.IgnoreLayerCollision(PowerupLayer, layer);
		// Prefabs are registered before any scene loads, so a name looked up while building the
		// first scene already resolves.
		Prefabs();
		// Build is subscribed before LoadScene. LoadScene only records the scene name; Engine.Step
		// applies it at the end of the frame and raises sceneLoaded, so Step(0) builds SplashScene
		// without advancing time.
		SceneManager.sceneLoaded += Build;
		SceneManager.LoadScene("SplashScene");
		Engine.Step(0);
	}

	public static void Run(float seconds)
	{
		// The frame count is seconds / Frame rounded to the nearest whole number. For example, run
		// 1 gives 30 frames, run 0.1 gives 3, and run 0.01 or a negative span gives none.
		for (int i = 0; i < Math.Round(seconds / Frame); i++) Engine.Step(Frame);
	}

	public static string Command(string line)
	{
		// Text after '#' is a comment, and runs of spaces collapse: "run 2  # wait" becomes
		// ["run", "2"].
		var w = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return "";
		// Arguments parse with the invariant culture, so "0.5" reads the same on every locale. A
		// missing argument throws IndexOutOfRangeException, which Main reports.
		float F(int i) => float.Parse(w[i], CultureInfo.InvariantCulture);
		switch (w[0])
		{
			case "run": Run(F(1)); return "";
			case "stick": CrossPlatformInputManager.SetAxis("Horizontal", F(1)); CrossPlatformInputManager.SetAxis("Vertical", F(2)); return "";
			// Replaces any earlier touches with a single touch at the given screen position, so
			// touchCount becomes 1.
			case "touch": Input.touches.Clear(); Input.touches.Add(new Touch { position = new Vector2(F(1), F(2)) }); return "";
			case "release": Input.touches.Clear(); Input.mouseDown = false; return "";
			case "show": return Show();
			// Needs an object and a method. With fewer words this case doesn't match, and the help
			// text from default is printed.
			case "press" when w.Length >= 3:
				var target = GameObject.Find(w[1]);
				// GameObject.Find matches only active objects, so a hidden panel or button gives
				// this message rather than an exception.
				if (!target) return "no active object named " + w[1] + "\n";
				// Words after the method join with single spaces into one argument converted by
				// Value. For example, "press Menu SetName Ace Pilot" sends the string "Ace Pilot";
				// with no words after the method, null is sent.
				target.SendMessage(w[2], w.Length < 4 ? null : Value(string.Join(" ", w.Skip(3))));
				return "";
			default: return "commands: run <seconds> | press <object> <method> [value] | stick <h> <v> | touch <x> <y> | release | show\n";
		}
	}

	/// <summary>
	/// Tries int, then float, then bool, and otherwise keeps the text. For example, "3" gives int
	/// 3, "2.5" gives float 2.5, "true" gives true, and "on" stays a string. Because int is tried
	/// first, whole numbers never become floats.
	/// </summary>
	static object Value(string s)
	{
		if (int.TryParse(s, out var i)) return i;
		if (float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var f)) return f;
		if (bool.TryParse(s, out var b)) return b;
		return s;
	}

	static string Show()
	{
		// The listing has three parts: the scene name and time, then every active object with a
		// Text as its name and text, then the active root objects without Text with world position
		// and State. Children without Text, such as a plane's Prop, are not listed.
		var live = Engine.Active();
		var text = $"scene {SceneManager.GetActiveScene().name}, time {Time.time:F2}\n";
		foreach (var g in live.Where(g => g.GetComponent<Text>() != null)) text += $"  {g.name}: {g.GetComponent<Text>().text}\n";
		foreach (var g in live.Where(g => g.GetComponent<Text>() == null && g.transform.parent == null)) text += $"  {g.name} {(Vector2)g.transform.position}{State(g)}\n";
		return text;
	}

	/// <summary>What a button or bar shows: its lock, its fill and its fade.</summary>
	static string State(GameObject g)
	{
		var button = g.GetComponent<Button>();
		var image = g.GetComponent<Image>();
		// Each part appears only when it differs from the default: a disabled Button adds "
		// locked", and a fill or an alpha below 1 adds its value. For example, an Image at
		// fillAmount 0.25 and full alpha gives " fill 0.25".
		return (button != null && !button.enabled ? " locked" : "") + (image != null && image.fillAmount < 1 ? $" fill {image.fillAmount:F2}" : "")
			+ (image != null && image.color.a < 1 ? $" alpha {image.color.a:F2}" : "");
	}

	static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, int layer = 0, string tag = "Untagged", bool active = true)
	{
		var g = new GameObject(name) { layer = layer, tag = tag };
		// The object is parented before its position is set, so x and y are local to the parent.
		if (parent) g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3(x, y, 0);
		// Deactivation comes last. Components added afterwards don't wake, because AddComponent
		// wakes a behaviour only while its object is active in the hierarchy, so their Awake waits
		// until the object is activated.
		g.SetActive(active);
		return g;
	}

	static T Add<T>(GameObject g, Action<T> set = null) where T : Component, new()
	{
		var c = g.AddComponent<T>();
		// set runs after AddComponent, which on an active object has already called Awake and
		// OnEnable, so those calls don't see the values set here.
		set?.Invoke(c);
		return c;
	}

	static GameObject Particles(string name, GameObject parent, bool play = true)
	{
		var g = Obj(name, parent);
		if (play) Add<ParticleSystem>(g).Play();
		else Add<ParticleSystem>(g);
		return g;
	}

	/// <summary>
	/// Each prefab is built as a live object and then registered, which takes it and its children
	/// out of the scene. Registering under an existing name replaces the earlier prefab.
	/// </summary>
	static void Prefabs()
	{
		// Four player planes, each a step faster and tougher: PlaneA has speed 10 and 500 hit
		// points, up to PlaneD with 13 and 800.
		foreach (var (name, speed, hp) in new[] { ("PlaneA", 10f, 500f), ("PlaneB", 11f, 600f), ("PlaneC", 12f, 700f), ("PlaneD", 13f, 800f) })
		{
			var g = Obj(name, layer: PlayerLayer, tag: "Player");
			Add<CircleCollider2D>(g, c => c.radius = 1.5f);
			Add<Player>(g, p => { p.speed = speed; p.hitPoints = hp; p.explodeType = "ExplosionB"; p.exhaustObj = new[] { Particles("Exhaust", g) }; p.damageObj = new[] { Particles("Smoke", g, false) }; });
			var model = Obj("Model", g);
			Add<Bomber>(model);
			Add<Prop>(Obj("Prop", model, 2));
			Resources.Register(name, g);
		}

		// Each Enemy call starts from the defaults in Enemy and changes only what its lambda sets.
		// For example, the jeep keeps WeaponBulletA but fires clips of 3.
		Enemy("EnemyJeep", false, 50, "Score100", e => { e.fireTurretAngle = 45; e.fireClip = 3; });
		Enemy("EnemyTank", false, 150, "Score200", e => { e.fireTurretAngle = 30; e.fireAmmo = "WeaponShellA"; e.fireSpeed = 30; });
		Enemy("EnemyAntiAir", false, 100, "Score300", e => { e.fireTurret = true; e.fireClip = 5; Obj("AntiAirTurret", e.gameObject, 0, 1); });
		Enemy("EnemyFlak", false, 100, "Score300", e => { e.flakLauncher = true; e.fireTurretAngle = 60; e.fireAmmo = "WeaponFlakA"; e.fireSpeed = 25; });
		Enemy("EnemyMissileLauncher", false, 100, "Score400", e => { e.missileLauncher = true; e.fireTurretAngle = 45; e.fireAmmo = "WeaponEnemyMissileA"; e.fireSpeed = 0; });
		Enemy("EnemyHelicopter", true, 100, "Score500", e => { e.helicopter = true; e.speed = 5; Add<Helicopter>(Obj("Model", e.gameObject)); Add<HelicopterRotor>(Obj("Rotor", e.gameObject, 0, 1)); Add<HelicopterTailRotor>(Obj("TailRotor", e.gameObject, -2)); });
		Enemy("EnemyFighter", true, 60, "Score500", e => { e.plane = true; e.speed = 15; e.exhaustObj = Particles("Exhaust", e.gameObject); });
		Enemy("EnemyAiPlane", true, 100, "Score1000", e => { e.aiPlane = true; e.speed = 12; e.exhaustObj = Particles("Exhaust", e.gameObject); });

		// The last argument is gravity: the bomb and the nuke fall with scale 1, and every other
		// shot keeps scale 0.
		Shot("WeaponCanonA", PlayerShot, 25, a => a.canon = true);
		Shot("WeaponBombA", PlayerShot, 200, a => { a.bomb = true; a.bombRadius = 10; }, 1);
		Shot("WeaponRocketA", PlayerShot, 100, a => a.rocket = true);
		Shot("WeaponMissileA", PlayerShot, 150, a => { a.missile = true; a.speed = 30; });
		Shot("WeaponNukeA", PlayerShot, 1000, a => { a.bomb = true; a.bombRadius = 40; a.explodeType = "ExplosionC"; }, 1);
		Shot("WeaponBulletA", EnemyShot, 10, a => a.canon = true);
		Shot("WeaponShellA", EnemyShot, 40, a => a.canon = true);
		// Shot's default mask covers both enemy layers; because this lambda runs after it, flak
		// ends up with the player layer only.
		Shot("WeaponFlakA", EnemyShot, 60, a => { a.flak = true; a.flakRadius = 8; a.bomb = true; a.bombRadius = 6; a.bombMask = 1 << PlayerLayer; });
		Shot("WeaponEnemyMissileA", EnemyShot, 80, a => { a.missile = true; a.speed = 20; });

		foreach (var name in new[] { "Cloud1", "Cloud2" })
		{
			var g = Obj(name);
			Add<SpriteRenderer>(g);
			Add<Cloud>(g);
			Resources.Register(name, g);
		}
		foreach (var name in new[] { "ExplosionA", "ExplosionB", "ExplosionC" })
		{
			var g = Obj(name);
			Add<Explosion>(g);
			if (name == "ExplosionA") Add<CanonFlash>(Obj("Flash", g));
			Resources.Register(name, g);
		}
		// A string enumerates as its characters, so this makes seven prefabs: PowerupC, PowerupB,
		// PowerupR, PowerupM, PowerupH, PowerupL and PowerupN.
		foreach (var kind in "CBRMHLN")
		{
			var g = Obj("Powerup" + kind, layer: PowerupLayer);
			Add<CircleCollider2D>(g, c => c.radius = 1.5f);
			Add<Powerup>(g);
			Resources.Register(g.name, g);
		}
		// The names Score100 to Score1000 match the score strings that the Enemy calls pass in.
		foreach (var score in new[] { 100, 200, 300, 400, 500, 1000 })
		{
			var g = Obj("Score" + score);
			Add<SVGRenderer>(g);
			Add<Score>(g, s => s.score = score);
			Resources.Register(g.name, g);
		}
	}

	static void Enemy(string name, bool air, float hp, string score, Action<Enemy> set)
	{
		var g = Obj(name, layer: air ? EnemyAir : EnemyGround, tag: air ? "EnemyAir" : "EnemyGround");
		Add<CircleCollider2D>(g, c => c.radius = 2);
		Add<AudioSource>(g);
		if (!air)
		{
			// The wheels' motors drive a ground vehicle; here its body's velocity stands for them.
			Add<Rigidbody2D>(g, b => { b.gravityScale = 0; b.velocity = new Vector2(3, 0); });
			// Two wheels sit one unit below the body at x = -1 and x = 1, each with a hinge whose
			// motor speed is 300.
			foreach (var x in new[] { -1f, 1f }) Add<Wheel>(Obj("Wheel", g, x, -1), w => Add<HingeJoint2D>(w.gameObject).motor.motorSpeed = 300);
		}
		// The shared defaults are set first and set(e) last, so a type's lambda overrides them.
		// For example, the tank's fireSpeed 30 replaces 50, and its WeaponShellA replaces
		// WeaponBulletA.
		Add<Enemy>(g, e =>
		{
			e.fireEnable = true; e.hitPoints = hp; e.score = score; e.explodeType = "ExplosionB"; e.fireMask = 1 << PlayerLayer;
			e.fireRange = 80; e.fireROF = 3; e.fireClip = 1; e.fireSpeed = 50; e.fireAmmo = "WeaponBulletA";
			set(e);
		});
		Resources.Register(name, g);
	}

	static void Shot(string name, int layer, float damage, Action<Ammo> set, float gravity = 0)
	{
		var g = Obj(name, layer: layer);
		Add<CircleCollider2D>(g, c => c.radius = 0.5f);
		Add<Rigidbody2D>(g, b => b.gravityScale = gravity);
		var a = Add<Ammo>(g, a => { a.damagePoints = damage; a.explodeType = "ExplosionA"; a.bombMask = 1 << EnemyGround | 1 << EnemyAir; set(a); });
		// This check comes after set, because the flags are known only then. Cannon, rocket and
		// missile shots get an Exhaust child; bombs, the nuke and flak don't.
		if (a.canon || a.rocket || a.missile) a.exhaustObj = Particles("Exhaust", g);
		Resources.Register(name, g);
	}

	static Text Label(string name, GameObject parent = null, string text = "")
	{
		return Add<Text>(Obj(name, parent), t => t.text = text);
	}

	/// <summary>
	/// The public field named speed is set to 1 by reflection after the component is added. For a T
	/// without such a field, GetField returns null and SetValue throws.
	/// </summary>
	static void Fader<T>() where T : Component, new()
	{
		var g = Obj("Fader");
		Add<SpriteRenderer>(g);
		Add<T>(g);
		typeof(T).GetField("speed").SetValue(g.GetComponent<T>(), 1f);
	}

	/// <summary>
	/// Called through sceneLoaded each time a scene loads, after the old scene's root objects not
	/// kept by DontDestroyOnLoad are gone. A name that matches no case and doesn't start with
	/// GameLvl builds nothing.
	/// </summary>
	static void Build(Scene scene)
	{
		switch (scene.name)
		{
			case "SplashScene":
				Add<GameData>(Obj("GameData"));
				Fader<FaderSplash>();
				break;
			case "LoadingScene":
			case "LoadingGameScene":
				Add<LoadingObject>(Obj("Loading"));
				break;
			case "MenuScene": Menu(); break;
			case "ControlScene": Fader<FaderControl>(); break;
			default: if (scene.name.StartsWith("GameLvl")) Level(); break;
		}
	}

	static void Menu()
	{
		var m = Add<MenuManager>(Obj("Menu"), m => { m.spawnTime = 3; m.bombTime = 4; });
		// The title plane: the demo enemies aim and fire at it; it has no collider.
		Obj("PlayerBomber", y: 5);
		m.BtnPlay = Obj("BtnPlay");
		m.BtnFb = Obj("BtnFb");
		m.Logo = Obj("Logo");
		m.Highscore = Label("Highscore", text: "0").gameObject;
		Add<ScoreText>(m.Highscore);
		// Each button starts inactive, so neither Find nor show sees it until something activates
		// it. When locked, its three Lock children are active and its Button is disabled, which
		// show reports as " locked".
		GameObject Locked(string name, float x, float y, bool locked)
		{
			var g = Obj(name, x: x, y: y);
			for (int i = 0; i < 3; i++) Obj("Lock", g).SetActive(locked);
			Add<UnityEngine.UI.Button>(g, b => b.enabled = !locked);
			Add<PlaneUnlockControl>(g);
			g.SetActive(false);
			return g;
		}
		m.BtnPlaneA = Locked("PlaneABtn", -8, 0, false);
		m.BtnPlaneB = Locked("PlaneBBtn", -4, 0, true);
		m.BtnPlaneC = Locked("PlaneCBtn", 0, 0, true);
		m.BtnPlaneD = Locked("PlaneDBtn", 4, 0, true);
		m.BtnPlaneE = Locked("PlaneEBtn", 8, 0, true);
		m.PlaneSelected = Obj("PlaneSelected", active: false);
		m.Lvl1Btn = Locked("Lvl1Btn", -4, -5, false);
		m.Lvl2Btn = Locked("Lvl2Btn", 0, -5, true);
		m.Lvl3Btn = Locked("Lvl3Btn", 4, -5, true);
		Fader<FaderMenu>();
	}

	static void Level()
	{
		var level = Obj("LevelSpecific");
		Add<LevelSpecific>(level, l =>
		{
			// Three spawn points sit at x = -60, 0 and 60, two units up, all children of
			// LevelSpecific, as are the jet spawn and the player spawn.
			l.spawnPosition = new[] { -60f, 0f, 60f }.Select(x => Obj("SpawnPoint", level, x, 2)).ToArray();
			l.jetSpawn = Obj("JetSpawn", level, -235, 40);
			l.spawnPlayer = Obj("SpawnPlayer", level, 150, 60);
		});
		var camera = Obj("Main Camera", tag: "MainCamera");
		// The camera starts near the player spawn at (150, 60), 10 units back on z. An
		// orthographicSize of 15 shows 30 units of height.
		camera.transform.position = new Vector3(150, 57, -10);
		Add<Camera>(camera, c => c.orthographicSize = 15);
		Add<CameraScript>(camera);
		Add<CameraSorting>(camera);
		// A circle of radius 5000 centred at y = -5000 has its top at y = 0 and is nearly flat
		// near there. It stays on layer 0, which ground enemies and powerups don't collide with.
		Add<CircleCollider2D>(Obj("Landscape", y: -5000), c => c.radius = 5000);
		// The exit's radius-5 circle at x = 200 is on ExitLayer, which the player and powerup
		// layers ignore. Enemies and shots of both sides can still touch it.
		var exit = Obj("EnemyExit", x: 200, y: 2, layer: ExitLayer);
		Add<EnemyExit>(exit);
		Add<CircleCollider2D>(exit, c => c.radius = 5);
		var bar = Obj("HealthBar");
		Add<UnityEngine.UI.Image>(bar);
		Add<HealthBar>(bar);
		Add<RemoveJoystick>(Obj("MobileJoystick"));
		Fader<FaderGame>();

		var g = Obj("Manager");
		for (int i = 0; i < 4; i++) Add<AudioSource>(g);
		// Added directly to an active object, so its Awake and OnEnable run before any field below
		// is set.
		var m = g.AddComponent<Manager>();
		m.cameraOjbect = camera;
		m.spawnTime = 4; m.spawnMin = 1.5f; m.spawnInc = -0.1f; m.spawnMax = 6;
		m.life = 3; m.canon = 5; m.bomb = 1; m.canonQty = 5; m.bombQty = 1; m.canonReloadTime = 0.5f; m.bombReloadTime = 3;
		GameObject Btn(string name) { var b = Obj(name); Add<UnityEngine.UI.Image>(b); Add<BtnFader>(b); return b; }
		m.canonBtn = Btn("CanonBtn"); m.bombBtn = Btn("BombBtn"); m.rocketBtn = Btn("RocketBtn"); m.missileBtn = Btn("MissileBtn"); m.nukeBtn = Btn("NukeBtn");
		m.canonText = Label("CanonText"); m.bombText = Label("BombText"); m.rocketText = Label("RocketText"); m.missileText = Label("MissileText");
		m.nukeText = Label("NukeText"); m.lifeText = Label("LifeText"); m.scoreText = Label("ScoreText", text: "0");

		m.FinishReward = Obj("FinishReward");
		// Countdown is a Text child of FinishReward, and managerObj points back at the Manager's
		// object.
		Add<Continue>(m.FinishReward, c => { c.countdownObj = Label("Countdown", m.FinishReward).gameObject; c.managerObj = g; });
		Add<VideoLoaded>(Label("VideoLoaded", m.FinishReward).gameObject);
		Add<RewardLoaded>(Label("RewardLoaded", m.FinishReward).gameObject);
		m.FinishGameOver = Obj("FinishGameOver");
		m.FinishHighScore = Obj("FinishHighScore");
		foreach (var panel in new[] { m.FinishGameOver, m.FinishHighScore }) Add<FinishScore>(Label("FinalScore", panel).gameObject, f => f.ManagerObj = g);
		m.HelpTip = Obj("HelpTip");
		m.RateTip = Obj("RateTip");
		m.OptionsMenu = Obj("OptionsMenu");
		// All six panels were active while their parts were added, so those behaviours have
		// already woken. Hiding the panels here keeps any of them from starting until its panel is
		// activated.
		foreach (var panel in new[] { m.FinishReward, m.FinishGameOver, m.FinishHighScore, m.HelpTip, m.RateTip, m.OptionsMenu }) panel.SetActive(false);
	}
}
