/*
 * Each test starts on the constructor's fresh scene: Host.NewScene clears objects and time, Print
 * fills printed, and a new Game is built. Parallel runs are off because Host, Time and PlayerPrefs
 * are static, and PlayerPrefs outlives NewScene. Play runs 0.1 s frames while holding keys, and
 * Drag runs one frame with one touch.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	Game game;
	List<string> printed = new();

	public GameTests()
	{
		Host.NewScene();
		Host.Print = printed.Add;
		game = new Game();
	}

	static void Play(int frames, params KeyCode[] held)
	{
		for (int i = 0; i < frames; i++)
		{
			// Keys are re-added each frame because Frame clears held input at its end.
			Host.held.UnionWith(held);
			Host.Frame(0.1f);
		}
	}

	static void Drag(float x, float y, TouchPhase phase)
	{
		Host.touches.Add(new Touch { position = new Vector2(x, y), phase = phase });
		Host.Frame(0.1f);
	}

	[Fact]
	public void HoldingFFiresTheStoredGunAndItsBulletDamagesTheRobot()
	{
		PlayerPrefs.SetInt("Weapon", 1);
		Play(1, KeyCode.F);
		// A bullet spawned during a frame gets Start and Update only in the next one, so a second
		// frame is needed before its effect shows.
		Play(1);
		Assert.Equal(200, game.robot.Hp);
		Assert.Equal(new[] { "Instantiate Bullet at (-0.3, 1.5, 0)", "Instantiate Spark at (-0.3, 1.5, 9.05)" }, printed);
	}

	[Fact]
	public void BulletHitsOnlyRobotRootsWithinRaylengthPastNoColliderOfItsOwnTagFacesItsVelocityAndDiesAfterLifeTime()
	{
		game.robot.gameObject.tag = "Untagged";
		Play(1, KeyCode.F);
		Play(1);
		Assert.Equal(300, game.robot.Hp);
		Assert.Single(printed);

		game.robot.gameObject.tag = "Robot";
		var shield = new GameObject("Shield") { tag = "Player" };
		shield.transform.parent = game.robot.transform;
		// A ray straight along z from either gun meets this sphere at z 4 or 4.2, well before the
		// body at about 9.05.
		shield.transform.position = new Vector3(0.3f, 1.5f, 5);
		shield.AddComponent<Collider>().radius = 1;
		Play(1, KeyCode.F);
		Play(1);
		Assert.Equal(300, game.robot.Hp);

		shield.SetActive(false);
		((Bullet)game.bullet.GetComponent(typeof(Bullet))).Raylength = 8;
		// The Rigidbody is added to the template, so each Instantiate copy carries it. (3, 0, 3)
		// normalized has x 3/√18 ≈ 0.7071.
		game.bullet.AddComponent<Rigidbody>().velocity = new Vector3(3, 0, 3);
		Play(1, KeyCode.F);
		Play(1);
		Assert.Equal(300, game.robot.Hp);
		// The inactive template is skipped by the live search, so this finds the fired copy.
		var rigidbody = (Rigidbody)Object.FindObjectOfType(typeof(Rigidbody));
		Assert.Equal(0.7071f, rigidbody.transform.forward.x, 3);
		// The copy must still live 30 frames after the one it was fired in and be gone after the
		// 31st.
		Play(29);
		Assert.True(rigidbody);
		Play(1);
		Assert.False(rigidbody);
	}

	[Fact]
	public void ZeroHpFadesOutLoadsEndAfterFourSecondsKeepingTheGameManagerThenFadesInOnce()
	{
		Play(1);
		game.player.Hp = 0;
		Play(1);
		var fade = (Fadein)game.gameManager.GetComponent(typeof(Fadein));
		Assert.True(fade.alpha > 0);
		// The load must come exactly 40 frames (4 s) after the frame that saw Hp 0, and not
		// sooner.
		Play(39);
		Assert.DoesNotContain("LoadLevel End", printed);
		Play(1);
		Assert.Equal("End", Application.loadedLevelName);
		Assert.True(game.gameManager);
		Assert.False(game.robot);
		// Sixty more frames must fade alpha back to 0 without loading End a second time.
		Play(60);
		Assert.Equal(0, fade.alpha);
		Assert.Single(printed, "LoadLevel End");
	}

	[Fact]
	public void ScoreAddsUpWaveFollowsTheWaveManagerAndWithoutFadeinNoEnd()
	{
		Play(1);
		game.gameManager.AddScore(10);
		game.gameManager.AddScore(5);
		game.waveManager.WaveNum = 3;
		game.waveManager.NumEnemyInWaveMax = 8;
		Play(1);
		Assert.Equal(8, game.gameManager.EnemysCount);
		Assert.Contains("Label UpperLeft (100,100,300,30) SCORE 15", Host.drawn);
		Assert.Contains("Label UpperLeft (100,140,300,30) WAVE 3", Host.drawn);

		Host.NewScene();
		var gameManager = new GameObject("GameManager").AddComponent<GameManager>();
		gameManager.player = gameManager.gameObject.AddComponent<Status>();
		// This scene has no Fadein, and the test expects nothing printed at all, so no load.
		gameManager.player.Hp = 0;
		Play(50);
		Assert.Empty(printed);
	}

	[Fact]
	public void EscapeOpensTheMenuAndStopsTimeResumeClosesItQuitLoadsMainmenuWithoutTheGameManager()
	{
		game.gameUI.skin = null;
		Play(1);
		Host.pressed.Add(KeyCode.Escape);
		Play(1);
		Assert.Equal(0, Time.timeScale);
		string menu = "Box (0,480,1920,180) Mainmenu";
		Assert.Contains(menu, Host.drawn);
		// A click lasts one frame, and the test expects the menu gone and time back to 1 after two
		// frames.
		Host.click = new Vector2(960, 560);
		Play(2);
		Assert.Equal(1, Time.timeScale);
		Assert.DoesNotContain(menu, Host.drawn);
		// The point (960, 30) lies inside the Pause button drawn at (860,20,200,30), since 860 ≤
		// 960 < 1060 and 20 ≤ 30 < 50.
		Host.click = new Vector2(960, 30);
		Play(1);
		Host.click = new Vector2(960, 610);
		Play(1);
		Assert.Equal("Mainmenu", Application.loadedLevelName);
		Assert.False(game.gameManager);

		Host.NewScene();
		new GameObject("UI").AddComponent<GameUI>();
		Play(1);
		Assert.Equal(new[] { "Button (860,20,200,30) Pause" }, Host.drawn);
	}

	[Fact]
	public void ShowMessageShowsTheTextCentredForItsSecondsThenItGoes()
	{
		Play(1);
		game.gameUI.ShowMessage("Wave 2", 0.5f);
		// The message is set after the first frame, at 0.1 s, for 0.5 s, so it must show at 0.5 s
		// and be gone at 0.7 s.
		Play(4);
		string message = "Label MiddleCenter (0,0,1920,1080) Wave 2";
		Assert.Contains(message, Host.drawn);
		Play(2);
		Assert.DoesNotContain(message, Host.drawn);
	}

	[Fact]
	public void DraggingOnTheRightTurnsTheYaw()
	{
		Transform camera = game.look.transform;
		Drag(1500, 500, TouchPhase.Began);
		Drag(1600, 500, TouchPhase.Moved);
		Assert.Equal(10, camera.localEulerAngles.y, 3);
		Drag(1600, 500, TouchPhase.Stationary);
		Assert.Equal(15, camera.localEulerAngles.y, 3);
	}

	[Fact]
	public void LeftTouchesDoNotTurnPitchStopsAtMaximumStunDecaysAndClampAngleShiftsOnce()
	{
		Transform camera = game.look.transform;
		Drag(100, 500, TouchPhase.Began);
		Drag(300, 900, TouchPhase.Moved);
		Drag(300, 900, TouchPhase.Ended);
		Assert.Equal("(0, 0, 0)", camera.localEulerAngles.ToString());

		Drag(1500, 0, TouchPhase.Began);
		Drag(1500, 1000, TouchPhase.Moved);
		Assert.Equal(300, camera.localEulerAngles.x, 3);

		game.look.Stun(10);
		Play(1);
		Assert.Equal(290.5f, camera.localEulerAngles.x, 3);
		Play(1);
		Assert.Equal(290.975f, camera.localEulerAngles.x, 3);

		Assert.Equal(10, MouseLooking.ClampAngle(370, -360, 360));
		Assert.Equal(60, MouseLooking.ClampAngle(70, -60, 60));
	}
}
