// The host: plays Unity's part for the game scripts. It builds the menu scene (0) and the game scene (1)
// in place of scene files, runs the engine stand-in's frame loop and turns typed commands into button
// clicks, collisions and keys.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	const string Usage = "usage: click METHOD [N] | hit NAME [COUNT] | wait SECONDS | key escape | look";

	public static void Main()
	{
		Start();
		string line;
		while (!Engine.over && (line = Console.ReadLine()) != null) Do(line);
	}

	public static void Start()
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Engine.Reset();
		Engine.scenes[0] = MenuScene;
		Engine.scenes[1] = GameScene;
		Engine.Load(0);
		Engine.Frame();
	}

	public static void Do(string line)
	{
		var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		int n = 1;
		float seconds = 0;
		if (w.Length == 0 || w.Length > 3 || (w.Length == 3 && !int.TryParse(w[2], out n))) Console.WriteLine(Usage);
		else if (w[0] == "click" && w.Length > 1) Click(w[1], n);
		else if (w[0] == "hit" && w.Length > 1) Hit(w[1], n);
		else if (w[0] == "wait" && w.Length == 2 && float.TryParse(w[1], out seconds)) Engine.Run(seconds);
		else if (w[0] == "key" && w.Length == 2 && w[1] == "escape") Engine.Press(KeyCode.Escape);
		else if (w[0] == "look" && w.Length == 1) Engine.roots.ForEach(g => Look(g, ""));
		else Console.WriteLine(Usage);
	}

	// A UI button: the public method of the scene's script (MenuManager or GameManager), then one frame.
	static void Click(string method, int n)
	{
		var script = GameObject.Find("Manager").GetComponent<MonoBehaviour>();
		var m = script.GetType().GetMethod(method);
		if (m == null || m.DeclaringType != script.GetType()) { Console.WriteLine(Usage); return; }
		// LevelStart is the level screen's Start button, which takes no click while not interactable.
		var start = GameObject.Find("Start");
		if (method == "LevelStart" && !(start && start.GetComponent<Button>().interactable)) { Console.WriteLine("Start is not interactable"); return; }
		m.Invoke(script, m.GetParameters().Length == 1 ? new object[] { n } : null);
		Engine.Frame();
	}

	// The player collides with NAME, a frame after each collision.
	static void Hit(string name, int count)
	{
		for (int i = 0; i < count; i++)
		{
			GameObject player = GameObject.Find("Player"), other = GameObject.Find(name);
			if (player == null || other == null) { Console.WriteLine("nothing named Player and " + name + " to collide"); return; }
			Engine.Collide(player, other);
			Engine.Frame();
		}
	}

	static void Look(GameObject g, string indent)
	{
		if (!g.activeSelf) return;
		Console.WriteLine(indent + g.name + (g.name.EndsWith("_Health") ? " x=" + g.transform.localPosition.x.ToString("0.####") : ""));
		foreach (var c in g.transform.children) Look(c.gameObject, indent + "  ");
	}

	static GameObject Make(string name, GameObject parent = null, bool active = true)
	{
		var g = new GameObject(name, parent);
		g.SetActive(active);
		return g;
	}

	public static void MenuScene()
	{
		var canvas = Make("Canvas");
		var screen = Make("LevelScreen", canvas, false);
		var start = Make("Start", screen);
		start.AddComponent<Button>();
		start.AddComponent<Animator>();
		Make("Lock_2", screen);
		var menu = Make("Manager").AddComponent<MenuManager>();
		menu.levelScreen = screen;
		menu.levelimage = Enumerable.Range(1, 5).Select(i => Make("LevelImage_" + i, screen, false)).ToArray();
		menu.MenuButtons = Make("MenuButtons", canvas);
		menu.Loading = Make("Loading", canvas, false);
		menu.Setting = Make("Setting", canvas, false);
		Make("On", menu.Setting).AddComponent<Image>();
		menu.SoundOn = new Sprite { name = "SoundOn" };
		menu.SoundOff = new Sprite { name = "SoundOff" };
	}

	public static void GameScene()
	{
		var blast = Make("Blast", Make("Prefabs", null, false));
		var game = Make("Manager").AddComponent<GameManager>();
		var levels = new GameObject[11];
		for (int i = 0; i < 5; i++)
		{
			levels[i] = Make("Level_" + (i + 1), null, false);
			Enemy("Enemy_" + (i + 1) + "a", levels[i], blast, false);
			Enemy("Enemy_" + (i + 1) + "b", levels[i], blast, false);
		}
		// Second waves: levels 3 and 4 one enemy each, level 5 two; the last enemy of each sets "Comp".
		levels[5] = Enemy("Enemy_3w", Make("Wave_3", null, false), blast, true);
		levels[6] = Enemy("Enemy_4w", Make("Wave_4", null, false), blast, true);
		levels[7] = Enemy("Enemy_5w1", Make("Wave_5a", null, false), blast, false);
		levels[8] = Enemy("Enemy_5w2", Make("Wave_5b", null, false), blast, true);
		levels[9] = Make("Joystick");
		levels[10] = Make("PauseButton");
		game.levels = levels;
		game.Complete = Make("Complete", null, false);
		game.PausePanel = Make("PausePanel", null, false);
		game.GameFail = Make("GameFail", null, false);
		game.CurrentCam = Make("CurrentCam", null, false);
		game.NewEnemy = Make("NewEnemy", null, false);
		game.NewCam = Make("NewCam", null, false);
		game.goimage = Make("GO");
		var player = Make("Player");
		player.tag = "Player";
		var check = player.AddComponent<Heath_Check>();
		check.health = Make("Player_Health", player);
		// The player's bar starts higher than the enemies' so that the player outlives the 52 rams
		// (0.0095 each) that level 5's four enemies take.
		check.health.transform.localPosition = new Vector3(0.2f, 0, 0);
		check.GameFail = game.GameFail;
		check.Blast = blast;
		Make("Wall");
	}

	// Returns the enemy's wave root.
	static GameObject Enemy(string name, GameObject parent, GameObject blast, bool comp)
	{
		var enemy = Make(name, parent);
		enemy.tag = "Enemy";
		var health = enemy.AddComponent<Enemies_Health>();
		health.health = Make(name + "_Health", enemy);
		health.Blast = blast;
		health.Comp = comp;
		return parent;
	}
}
