// The start: does the engine's part, building the scenes, running the frames on typed lines, printing the screen.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Program {

	/// <summary>
	/// Starts at the scene named by the first argument, or at levels[0] ("Splash") when there is
	/// none. It then runs one command per console line until Engine.quit is set or input ends.
	/// After each command it prints the scene, that frame's screen entries joined by " | ", and
	/// every scene object with its position.
	/// </summary>
	public static void Main(string[] args) {
		Setup();
		Engine.Load(args.Length > 0 ? args[0] : Engine.levels[0]);
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) {
			Run(line);
			Console.WriteLine("== " + Engine.scene + ": " + string.Join(" | ", Engine.screen));
			foreach (var o in Engine.objects) Console.WriteLine("   " + o.name + " " + o.transform.position);
		}
	}

	/// <summary>
	/// Setup must run before Engine.Load, because Load calls build. The list order fixes the
	/// indices used by Application.LoadLevel(int): Splash is 0, Level1 to Level8 are 1 to 8, and
	/// main_menu is 9.
	/// </summary>
	public static void Setup() {
		Engine.levels = new List<string>("Splash Level1 Level2 Level3 Level4 Level5 Level6 Level7 Level8 main_menu DeathScreen Won".Split(' '));
		Engine.build = Build;
	}

	// wait S; KEY or KEY S; click LABEL; type TEXT.
	public static void Run(string line) {
		// Splitting into at most two parts keeps the rest of the line as one argument, so "click
		// Go To Menu" gives the label "Go To Menu".
		var word = line.Split(' ', 2);
		var arg = word.Length > 1 ? word[1] : "";
		float seconds = 0;
		if (word[0] == "click") Engine.click = arg;
		else if (word[0] == "type") Engine.typed = arg;
		else if (word[0] != "wait" && !Enum.TryParse(word[0], out Engine.key)) {
			Console.WriteLine("unknown command: " + line);
			return;
		}
		else float.TryParse(arg, out seconds);
		// Frames rounds seconds / 0.02, so "wait 1.9" runs 95 frames. A bare key, click or type
		// runs one frame, and the loop stops early once quit is set.
		for (int i = 0; i < Math.Max(1, Engine.Frames(seconds)) && !Engine.quit; i++) {
			// The key is held for every frame, but counts as newly pressed only on the first, so
			// GetKeyDown fires once per command.
			Engine.keyDown = i == 0;
			Engine.Frame();
			// A click or typed text lasts one frame, so a button fires once.
			Engine.click = Engine.typed = null;
		}
		Engine.key = KeyCode.None;
	}

	/// <summary>
	/// Names other than Splash, main_menu, DeathScreen and Won all get the same level layout.
	/// </summary>
	static void Build(string scene) {
		if (scene == "Splash") new GameObject("Splash").AddComponent<SplashScreen>().timeSeconds = 2;
		else if (scene == "main_menu") {
			var menu = new GameObject("Menu").AddComponent<MainMenu>();
			menu.versonNumber = "Version 1.0";
			menu.guiButtonStyle = new GUIStyle();
		}
		else if (scene == "DeathScreen") new GameObject("DeathScreen").AddComponent<DeathScreenScript>();
		else if (scene == "Won") new GameObject("Won").AddComponent<WonScript>().guiS = new GUIStyle();
		else {
			// Each level: a floor, the ball, a goal to its right, a patrol across the way, a trap beside it.
			new GameObject("GameManager") { tag = "GameManager" }.AddComponent<GameManager>();
			// The floor's top is at y 0.5 and it spans x from -2 to 14. The unit ball at y 1
			// therefore rests on it.
			At("Floor", 6, 0, 0).AddComponent<Collider>().size = new Vector3(16, 1, 4);
			var ball = At("Ball", 0, 1, 0, "Player");
			ball.AddComponent<Collider>();
			ball.AddComponent<Rigidbody>();
			var player = ball.AddComponent<PlayeMovementScript>();
			player.moveSpeed = 10;
			player.heart = new Texture2D { name = "heart" };
			player.deathParticle = new GameObject("DeathParticle");
			player.deathParticle.AddComponent<Destroy>().lifeTime = 1;
			// The particle is taken out of the scene list, so it gets no frames and is not
			// printed. It is only held by the player field.
			Engine.objects.Remove(player.deathParticle);
			At("Goal", 12, 1, 0, "Goal").AddComponent<Collider>().isTrigger = true;
			var enemy = At("Enemy", 6, 1, -3, "Enemy");
			enemy.AddComponent<Collider>();
			var patrol = enemy.AddComponent<Patrol>();
			patrol.moveSpeed = 2;
			patrol.patrolPoints = new[] { At("PointA", 6, 1, -3).transform, At("PointB", 6, 1, 3).transform };
			// The trap carries the "Enemy" tag, like the patrolling enemy, but it is a trigger
			// that does not hold the ball up.
			var trap = At("Trap", 0, 1, -1.5f, "Enemy");
			trap.AddComponent<Collider>().isTrigger = true;
			trap.AddComponent<Animation>();
			trap.AddComponent<Trap>();
		}
	}

	/// <summary>
	/// Makes a named object, tagged and placed at (x, y, z). The default tag matches GameObject's
	/// own default.
	/// </summary>
	static GameObject At(string name, float x, float y, float z, string tag = "Untagged") {
		var o = new GameObject(name) { tag = tag };
		o.transform.position = new Vector3(x, y, z);
		return o;
	}
}
