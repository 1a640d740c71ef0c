// The host's part: builds the scene, runs frames, turns typed commands into key presses and clicks.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Play builds the whole scene in code, runs frames on demand and reports the game's state as a
/// single status line after each command.
/// </summary>
public static class Play {
	public static GameManager gm;
	public static GameObject player, quitAndPause;
	static GameObject[] menus;

	/// <summary>
	/// The position is set before SetParent, so y and z place the object in world space rather than
	/// relative to the parent.
	/// </summary>
	static GameObject Make(string name, float y = 0, float z = 0, GameObject parent = null) {
		var obj = new GameObject(name);
		obj.transform.position = new Vector3(0, y, z);
		obj.transform.SetParent(parent?.transform);
		return obj;
	}

	static void Build() {
		var (cylinder, level, rig, obstacle, ui) = (Make("cylinder"), Make("level"), Make("rig"), Make("obstacle"), Make("ui"));
		var turn = level.AddComponent<RotateAround>();
		(turn.axis, turn.speed) = (cylinder, -1);
		player = Make("player", 5, 0, rig);
		player.AddComponent<Collider>();
		var move = player.AddComponent<PlayerMove>();
		(move.Speed, move.sideSpeed, move.edge, move.cylinder) = (1, 5, 2, cylinder);
		Make("catcher", 4.7f, -1.71f, rig).AddComponent<Collider>().radius = 1;
		// Taking the obstacle out of the object list keeps it from running, colliding or being
		// counted, because it stays only as the template the spawner copies; its components still
		// get Awake as they are added.
		Engine.objects.Remove(obstacle);
		obstacle.AddComponent<ObstacleStopPlayer>();
		obstacle.AddComponent<Collider>();
		gm = ui.AddComponent<GameManager>();
		(gm.canvas, gm.scoreText, gm.level) = (ui.AddComponent<Canvas>(), ui.AddComponent<Text>(), level);
		menus = new[] { "start", "pause", "gameover", "quitpause" }.Select(name => Make(name)).ToArray();
		(gm.StartMenu, gm.PauseMenu, gm.GameOverMenu, quitAndPause) = (menus[0], menus[1], menus[2], menus[3]);
		// Only the start menu begins visible.
		foreach (var menu in menus.Skip(1)) menu.SetActive(false);
		var spawner = Make("spawner", 3.83f, 3.21f, rig).AddComponent<Spawner>();
		(spawner.obstacles, spawner.gameManager, spawner.spawnParentObject) = (new[] { obstacle }, gm, level);
		new GameObject("keep") { tag = "Persistent" }.AddComponent<DontDestroyThisOnLoad>();
	}

	public static string Load() {
		// Registering Build as the Main scene lets a reload rebuild the whole scene from scratch.
		SceneManager.scenes["Main"] = Build;
		SceneManager.LoadScene("Main");
		// One frame lets every Start method run before the first status is reported.
		return Do("wait");
	}

	public static string Do(string command) {
		var words = command.Split(' ');
		var name = words[0];
		if (name == "start") gm.StartGame(quitAndPause);
		if (name == "resume") gm.PauseGame(false);
		if (name == "restart") gm.ReloadScene();
		if (name == "quit") gm.QuitGame();
		if (name == "esc") Input.held["escape"] = 1;
		if (name == "left" || name == "right") Input.held["Horizontal"] = name == "left" ? -1 : 1;
		// The optional second word is the frame count, one by default, so "right 30" holds the
		// axis at 1 for thirty frames; a count that is not a number throws.
		for (int i = words.Length > 1 ? int.Parse(words[1]) : 1; i > 0; i--) Engine.Frame();
		// Keys count as held only during this command's frames.
		Input.held.Clear();
		var shown = menus.Where(m => m.activeSelf).Select(m => m.name);
		// The obstacles figure counts spawned copies only, since the template was removed from the
		// object list.
		return $"time {Time.timeScale} x {player.transform.position.x:0.00} canvas {(gm.canvas.enabled ? "on" : "off")} menus {string.Join(",", shown)} score '{gm.scoreText.text}'" +
			$" obstacles {Engine.objects.Count(o => o.name == "obstacle")} persistent {GameObject.FindGameObjectsWithTag("Persistent").Length}";
	}

	static void Main() {
		Console.WriteLine(Load());
		for (string line; (line = Console.ReadLine()) != null;) Console.WriteLine(Do(line.Trim()));
	}
}
