// The host example: plays Unity's part for the Menu and Game scenes on the engine stand-in in stubs/. It builds each
// scene's objects with the game's classes, turns typed lines into clicks, joystick moves and waits, and prints the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

static class Program
{
	/// <summary>
	/// The click handler of the loaded scene; every command that is not wait or move is sent as a
	/// message to its GameObject. BuildMenu and BuildGame reassign it, and that is how Main notices
	/// that a click loaded a scene.
	/// </summary>
	static MonoBehaviour handler;
	/// <summary>
	/// Every object made through Panel in the current scene; Show prints the ones active in the
	/// hierarchy as open. Each builder clears it first, because a scene load destroys the previous
	/// scene's objects.
	/// </summary>
	static List<GameObject> panels = new List<GameObject>();

	static void Main(string[] args)
	{
		// The invariant culture makes float.Parse read "0.5" and makes the printed vectors use a
		// dot, whatever the machine's locale.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// An optional first argument names a RuntimePlatform member such as Android; an unknown
		// name makes Enum.Parse throw.
		if (args.Length > 0) Application.platform = Enum.Parse<RuntimePlatform>(args[0]);
		// Progress is kept in progress.txt between runs: PlayerPrefs reads the file on first use
		// and rewrites it on every SetInt.
		PlayerPrefs.file = "progress.txt";
		// Engine.Frame runs a builder at the end of the frame in which LoadLevel named its scene.
		Engine.scenes["Menu"] = BuildMenu;
		Engine.scenes["Game"] = BuildGame;
		// Created before the first load, so it gets Awake now. A scene load destroys every root
		// not marked by DontDestroyOnLoad, so this object lasts only if it marks itself.
		new GameObject("AdHelper").AddComponent<AdHelper>();
		// This only records the name; the Menu is built at the end of the first frame that Run
		// executes.
		Application.LoadLevel("Menu");
		// Five frames: the first builds the Menu and the second runs Start on its behaviours.
		Run(0.1f);
		Show();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			// Commands are "wait S", "move H V S", or a method name with an optional object name.
			// For example, "move 0 1 2" holds Vertical at 1 for 100 frames.
			string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (word.Length == 0) continue;
			Console.WriteLine("> " + line);
			if (word[0] == "wait") Run(float.Parse(word[1]));
			else if (word[0] == "move")
			{
				Input.axes["Horizontal"] = float.Parse(word[1]);
				Input.axes["Vertical"] = float.Parse(word[2]);
				Run(float.Parse(word[3]));
				Input.axes.Clear();
			}
			else
			{
				// The second word names the object whose UIButton becomes UIButton.current before
				// the message. Without a second word, or when that object is missing or inactive
				// (Find skips inactive objects), current is null.
				UIButton.current = word.Length > 1 ? GameObject.Find(word[1])?.GetComponent<UIButton>() : null;
				var clicked = handler;
				// GetMethod without flags sees only public methods, while Engine.Call also finds
				// non-public ones. This warning can therefore print even though a private method
				// of that name still runs.
				if (clicked.GetType().GetMethod(word[0]) == null) Console.WriteLine("no button calls " + word[0]);
				clicked.gameObject.SendMessage(word[0]);
				// One frame; a LoadLevel made by the click is carried out at the end of it.
				Run(0.02f);
				// A changed handler means a new scene was built at the end of that frame, so one
				// more frame runs Start on its behaviours before Show.
				if (handler != clicked) Run(0.02f);
			}
			Show();
		}
	}

	static void Run(float seconds)
	{
		// The frame count is seconds / 0.02, rounded half to even: 0.1 gives 5, while 0.01 gives
		// 0.5 and so runs no frame at all.
		for (int i = 0; i < Math.Round(seconds / 0.02f); i++) Engine.Frame();
	}

	/// <summary>
	/// Returns only components whose objects are active in the hierarchy, so closed panels and
	/// pooled enemies print nothing.
	/// </summary>
	static IEnumerable<T> Active<T>() => UnityEngine.Object.FindObjectsOfType(typeof(T)).Cast<T>();

	static void Show()
	{
		Console.WriteLine("scene: " + Application.loadedLevelName + "; open: " + string.Join(", ", panels.Where(p => p.activeInHierarchy).Select(p => p.name)));
		Console.WriteLine("buttons: " + string.Join(", ", Active<UIButton>().Select(b => b.name)));
		foreach (var label in Active<UILabel>()) Console.WriteLine($"{label.name}: {label.text}");
		foreach (var sprite in Active<UISprite>()) Console.WriteLine($"{sprite.name}: {sprite.spriteName}");
		// Covers only the four boss animations, whose parent holds BossScript. Prints the first
		// clip that IsPlaying reports, or nothing after "plays" when no clip is playing.
		foreach (var animation in Active<Animation>().Where(a => a.transform.parent.GetComponent<BossScript>())) Console.WriteLine($"{animation.name} plays {animation.clips.FirstOrDefault(animation.IsPlaying)}");
		foreach (var player in Active<Player>()) Console.WriteLine($"player {player.transform.position} health {player.health}");
		foreach (var enemy in Active<Enemy>()) Console.WriteLine($"{enemy.name} {enemy.transform.position} {enemy.State}");
		foreach (var member in Active<FamilyMember>()) Console.WriteLine($"{member.name} {member.transform.position} {(member.IsHelping ? "helping" : member.CanHelp ? "free" : "locked")}");
		// Camera.main is null in the Menu scene, so the camera line appears only in Game.
		if (Camera.main) Console.WriteLine($"camera {Camera.main.transform.position} {(Camera.main.GetComponent<SmoothFollow>().enabled ? "follows the player" : "intro")}");
	}

	static GameObject Make(string name, Transform parent = null, Vector3 position = default)
	{
		var g = new GameObject(name);
		// The parent is set before the position, so the given position is in world space: the
		// parent setter keeps the world pose and the position setter converts it to local.
		g.transform.parent = parent;
		g.transform.position = position;
		return g;
	}

	static T Add<T>(string name, Transform parent = null, Vector3 position = default) where T : Component, new() => Make(name, parent, position).AddComponent<T>();

	/// <summary>
	/// The panel starts inactive, so everything built under it is inactive in the hierarchy too,
	/// and behaviours added there get no Awake from AddComponent.
	/// </summary>
	static GameObject Panel(string name, Transform parent = null)
	{
		var g = Make(name, parent);
		g.SetActive(false);
		panels.Add(g);
		return g;
	}

	static UILabel Label(string name, Transform parent, string text = "")
	{
		var label = Add<UILabel>(name, parent);
		label.text = text;
		return label;
	}

	/// <summary>
	/// The box stands on the object's origin: height 2 gives center y 1 and spans y 0 to 2. The
	/// Rigidbody makes Frame move the object by its velocity and lets its collider take part in
	/// contact checks.
	/// </summary>
	static void Body(Component c, float height, float depth)
	{
		var box = c.gameObject.AddComponent<BoxCollider>();
		box.center = new Vector3(0, height / 2, 0);
		box.size = new Vector3(1, height, depth);
		c.gameObject.AddComponent<Rigidbody>();
	}

	static void BuildMenu()
	{
		panels.Clear();
		var menu = Add<Menu>("Menu");
		handler = Add<MenuClickHandler>("MenuClickHandler");
		((MenuClickHandler)handler).menu = menu;
		menu.familyPanel = Panel("FamilyPanel").AddComponent<FamilyPanel>();
		menu.familyPanel.familyMembers = Enumerable.Range(1, 4).Select(n => Panel("Member" + n, menu.familyPanel.transform)).ToArray();
		menu.killsMenu = Panel("KillsMenu");
		// Nine labels, for enemy types 1 to 9. Each is named from the enum name minus its first
		// six letters, so kEnemyFox would give FoxKills. Index i - 1 matches the index + 1 cast in
		// Menu.ShowKillsMenu.
		menu.killsLabels = Enumerable.Range(1, 9).Select(i => Label(((Constants.EnemyType)i).ToString().Substring(6) + "Kills", menu.killsMenu.transform)).ToArray();
		menu.upgradesMenu = Panel("UpgradesMenu");
		// Same order as Controller's skill numbers 0 to 2, which Menu.UpdateUpgradeLabels uses to
		// fill these labels.
		menu.upgradeLabels = new[] { "Strength", "Speed", "Stamina" }.Select(n => Label(n, menu.upgradesMenu.transform)).ToArray();
		menu.pointsLabel = Label("Points", menu.upgradesMenu.transform);
		menu.upgradesPopup = Panel("UpgradesPopup");
		Label("PopupText", menu.upgradesPopup.transform, "Not enough points");
		menu.howToPlayMenu = Panel("HowToPlay");
		Label("HowToPlayText", menu.howToPlayMenu.transform, "Hunt with the joystick and the attack button");
		menu.adventuresMenu = Panel("AdventuresMenu");
		// Reopened right after Panel closed it, so the Menu starts with these two panels showing.
		menu.adventuresMenu.SetActive(true);
		for (int i = 1; i <= 10; i++) Add<UIButton>("LevelButton_" + i, menu.adventuresMenu.transform);
		menu.battlesMenu = Panel("BattlesMenu");
		menu.battlesMenu.SetActive(true);
		var boss = menu.bossScript = Panel("BossMenu").AddComponent<BossScript>();
		var bosses = new[] { "Croc", "Bat", "Bear", "Horse" }.Select(n => Add<Animation>(n, boss.transform)).ToArray();
		// Each clip name is the object name plus Idle or Death, the same strings given to
		// BossScript below.
		foreach (var animation in bosses) animation.clips = new[] { animation.name + "Idle", animation.name + "Death" };
		(boss.crocAnimation, boss.batAnimation, boss.bearAnimation, boss.horseAnimation) = (bosses[0], bosses[1], bosses[2], bosses[3]);
		(boss.crocIdleAnim, boss.crocDeathAnim, boss.batIdleAnim, boss.batDeathAnim) = ("CrocIdle", "CrocDeath", "BatIdle", "BatDeath");
		(boss.bearIdleAnim, boss.bearDeathAnim, boss.horseIdleAnim, boss.horseDeathAnim) = ("BearIdle", "BearDeath", "HorseIdle", "HorseDeath");
	}

	static void BuildGame()
	{
		panels.Clear();
		// A 4000 × 2 × 4000 box centred at y -1 has its top at y 0, which is the ground Enemy.Init
		// finds by raycasting down.
		var terrain = Add<BoxCollider>("Terrain", null, new Vector3(0, -1, 0));
		terrain.size = new Vector3(4000, 2, 4000);
		terrain.tag = "Terrain";
		var player = Add<Player>("Player");
		player.tag = "Player";
		(player.turnSpeed, player.attackDistance) = (90, 5);
		Body(player, 2, 3);
		var target = Make("CameraTarget", player.transform);
		// Turned 180° about y, the target faces the player's -forward, which is the direction
		// Player moves when Vertical is positive.
		target.transform.localEulerAngles = new Vector3(0, 180, 0);

		var camera = Add<Camera>("Camera", null, new Vector3(0, 30, 40));
		camera.tag = "MainCamera";
		// Renderers more than 100 units from this camera count as not visible, and each gets
		// OnBecameInvisible when it drops out.
		camera.farClipPlane = 100;
		var move = camera.gameObject.AddComponent<CameraMove>();
		(move.targetPos, move.targetAngles) = (new Vector3(0, 6, 15), new Vector3(20, 180, 0));
		// SmoothFollow starts disabled, so Show prints intro until something enables it. Its
		// values of 15 and 6 match KTCamera's back view, so the first SwitchCamera goes to the top
		// view.
		var follow = camera.gameObject.AddComponent<SmoothFollow>();
		(follow.target, follow.distance, follow.height, follow.enabled) = (target.transform, 15, 6, false);
		var switcher = camera.gameObject.AddComponent<KTCamera>();
		(switcher.backDistance, switcher.backHeight, switcher.topDistance, switcher.topHeight) = (15, 6, 2, 30);

		var game = Add<GameController>("GameController");
		(game.player, game.cameraMove, game.helpDistance, game.returnBackTime) = (player, move, 40, 10);
		game.pausePanel = Panel("PausePanel");
		game.messageLabel = Label("Message", null);
		var generator = game.enemyGenerator = Add<EnemyGenerator>("EnemyGenerator");
		generator.enemyPool = Make("EnemyPool", generator.transform).transform;
		(generator.placementDifference, generator.maxFox, generator.maxCroc, generator.maxRabbit, generator.maxChicken, generator.maxDoberman, generator.maxDuck) = (20, 2, 1, 3, 2, 2, 2);
		// One pooled enemy for each type 1 to 9; all stay inactive until the generator uses them.
		generator.enemies = Enumerable.Range(1, 9).Select(i => Enemy((Constants.EnemyType)i, default, true)).ToArray();

		game.familyMembers = Enumerable.Range(1, 4).Select(n =>
		{
			// Members stand 10 apart at z -10 (x 0, 10, 20, 30), and their homes stand at z 8 with
			// x -5, -2, 1, 4.
			var member = Add<FamilyMember>("Family" + n, null, new Vector3(10 * (n - 1), 0, -10));
			(member.familyNumber, member.speed, member.homeTransform) = (n, 1000, Make("Home" + n, null, new Vector3(3 * n - 8, 0, 8)).transform);
			Body(member, 2, 2);
			member.speakSource = member.gameObject.AddComponent<AudioSource>();
			member.model = Make("Model" + n, member.transform);
			member.model.AddComponent<Animation>().clips = new[] { "Idle", "Run", "Attack" };
			member.model.AddComponent<Renderer>();
			return member;
		}).ToArray();

		var place = Add<EnemyCreatorPlace>("CreatorPlace");
		// These are not pooled, so they stay active but free after Reset and do nothing until Init
		// wakes them.
		place.smallEnemies = new[] { Enemy(Constants.EnemyType.kEnemyChicken, new Vector3(15, 0, -45), false), Enemy(Constants.EnemyType.kEnemyDuck, new Vector3(-15, 0, -45), false) };
		foreach (var type in new[] { Constants.EnemyTriggerType.kEnemyTriggerSmall, Constants.EnemyTriggerType.kEnemyTriggerBig })
		{
			// The small trigger sits at z -40 beside the small enemies and the big one at z -60.
			// The radius-5 sphere is checked as a 10-unit cube. The triggers have no Rigidbody, so
			// they meet only bodies that have one, such as the player.
			var trigger = Add<EnemyTrigger>(type + "", place.transform, new Vector3(0, 0, type == Constants.EnemyTriggerType.kEnemyTriggerSmall ? -40 : -60));
			(trigger.creatorPlace, trigger.type) = (place, type);
			var sphere = trigger.gameObject.AddComponent<SphereCollider>();
			(sphere.isTrigger, sphere.radius) = (true, 5);
		}

		var panel = game.adventuresPanel = Panel("AdventuresPanel").AddComponent<AdventuresPanel>();
		(panel.titleLabel, panel.headingLabel, panel.descriptionLabel) = (Label("Title", panel.transform), Label("Heading", panel.transform), Label("Description", panel.transform));
		panel.stars = Enumerable.Range(1, 3).Select(i => Add<UISprite>("Star" + i, panel.transform)).ToArray();
		foreach (var star in panel.stars) star.spriteName = "Star";
		(panel.restartButton, panel.homeButton, panel.playButton) = (Add<UIButton>("Restart", panel.transform), Add<UIButton>("Home", panel.transform), Add<UIButton>("Play", panel.transform));
		handler = Add<GameplayClickHandler>("GameplayClickHandler");
	}

	static Enemy Enemy(Constants.EnemyType type, Vector3 position, bool pooled)
	{
		var enemy = Add<Enemy>(type.ToString().Substring(6), null, position);
		// Types at or after kEnemyRabbit in the enum are prey: 20 health, no damage (so
		// Enemy.FixedUpdate makes them flee), 10 points and speed 8. The others get 60, 5, 30 and
		// 6.
		bool prey = type >= Constants.EnemyType.kEnemyRabbit;
		(enemy.type, enemy.maxHealth, enemy.damage, enemy.points, enemy.speed, enemy.attackDistance) = (type, prey ? 20 : 60, prey ? 0 : 5, prey ? 10 : 30, prey ? 8 : 6, 3);
		Body(enemy, 1, 1);
		// maxHealth was only just set, so Reset fills health from it and marks the enemy free.
		enemy.Reset();
		if (pooled)
		{
			// Pooled enemies get a child Model with a Renderer and an EnemyRenderer pointing back
			// at the enemy, and are then hidden.
			Add<Renderer>("Model", enemy.transform).gameObject.AddComponent<EnemyRenderer>().parent = enemy;
			enemy.gameObject.SetActive(false);
		}
		return enemy;
	}
}
