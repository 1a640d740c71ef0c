/*
 * These tests drive Play with the same command words a player types and check the status line it
 * returns, and in a few cases the objects behind it. Each game starts from a fresh load of the
 * scene. QuitEndsTheProgram runs the built program as a separate process, because quitting ends
 * the whole process.
 */
using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using Xunit;

public class PlayTests {
	static string Load(params string[] commands) {
		// Time scale is static, and an earlier test that paused or ended its game leaves it at 0,
		// so it is reset before reloading.
		Time.timeScale = 1;
		var status = Play.Load();
		foreach (var command in commands) status = Play.Do(command);
		return status;
	}

	/// <summary>
	/// This gives degrees around the x axis, measured from +y toward +z; the player's start at (0,
	/// 5, 0) gives 0.
	/// </summary>
	static float Angle(Component c) => MathF.Atan2(c.transform.position.z, c.transform.position.y) * 180 / MathF.PI;

	[Fact]
	public void StartGame() {
		Assert.Contains("time 1 x 0.00 canvas off menus quitpause ", Load("esc", "start"));
	}

	[Fact]
	public void PauseAndResume() {
		Assert.Contains("time 0 x 0.00 canvas on menus pause,quitpause score 'Score: 0'", Load("start", "esc"));
		Assert.Contains("time 1 x 0.00 canvas off", Play.Do("resume"));
	}

	[Fact]
	public void Steer() {
		Assert.Contains("x 0.50", Load("start", "right 5"));
		Assert.Contains("x 1.99", Play.Do("right 30"));
		Assert.Contains("x -1.99", Play.Do("left 64"));
		Assert.Equal(100, Angle(Play.player.transform), 2);
	}

	[Fact]
	public void LevelCarriesObstacles() {
		Load("start", "wait 52");
		var obstacle = Play.gm.level.transform.GetComponentInChildren<ObstacleStopPlayer>();
		float before = Angle(obstacle);
		Play.Do("wait 5");
		// The test expects the level to turn the spawned obstacle back by one degree per frame.
		Assert.Equal(before - 5, Angle(obstacle), 2);
	}

	[Fact]
	public void SpawnInGameTime() {
		Assert.Contains("obstacles 0", Load("start", "wait 48"));
		Assert.Contains("obstacles 1", Play.Do("wait 3"));
		// Spawn waits count down in scaled time, so once the pause sets timeScale to 0 no second
		// obstacle appears in a hundred frames.
		Play.Do("esc");
		Assert.Contains("obstacles 1", Play.Do("wait 100"));
	}

	[Fact]
	public void ScoreAndGameOver() {
		Assert.Contains("'Score: 1' obstacles 0", Load("start", "right 20", "wait 60", "esc"));
		Assert.Contains("time 0 x 0.00 canvas on menus gameover,quitpause", Load("start", "wait 80", "esc"));
		Assert.False(Play.player.GetComponent<PlayerMove>().enabled);
		Assert.False(Play.player.transform.parent.GetComponentInChildren<Spawner>().spawning);
	}

	[Fact]
	public void RestartKeepsOnePersistentObject() {
		Load("start", "wait 80");
		var kept = GameObject.FindGameObjectsWithTag("Persistent");
		Assert.Contains("time 0 x 0.00 canvas on menus start score '' obstacles 0 persistent 1", Play.Do("restart"));
		Assert.Contains("time 1", Play.Do("start"));
		// The object from the first load is still the only one tagged Persistent after the scene
		// is rebuilt.
		Assert.Equal(kept, GameObject.FindGameObjectsWithTag("Persistent"));
	}

	[Fact]
	public void QuitEndsTheProgram() {
		var game = Process.Start(new ProcessStartInfo("dotnet", typeof(Play).Assembly.Location) { RedirectStandardInput = true });
		game.StandardInput.Write("start\nquit\n");
		Assert.True(game.WaitForExit(20000));
	}

	[Fact]
	public void MistakesLog() {
		Load();
		var log = new StringWriter();
		Console.SetOut(log);
		new GameObject("manager").AddComponent<GameManager>();
		new GameObject("spawner").AddComponent<Spawner>();
		new GameObject("alone").AddComponent<RotateAround>();
		var rig = Play.player.transform.parent.gameObject.AddComponent<RotateAround>();
		Engine.Frame();
		Assert.Same(Play.player.GetComponent<PlayerMove>().cylinder, rig.axis);
		// Errors appear in the order the objects were created, and the frame completes without
		// throwing.
		Assert.Equal("no level in game manager\nno obstacles in spawner\nspawnEnd \nCylinder missing\n", log.ToString());
	}
}
