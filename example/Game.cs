/*
 * Builds the objects a scene would hold and keeps their components in public fields for Program
 * and the tests: a manager, a wave counter, a player with two guns sharing one bullet template, a
 * robot with 300 Hp and a child collider, and a UI.
 */
using UnityEngine;

/// The scene that a scene file would hold, built on the stand-in engine.
public class Game
{
	public GameManager gameManager;
	public Status player, robot;
	public GameObject bullet;
	public MouseLooking look;
	public GameUI gameUI;
	public WaveManager waveManager;

	public Game()
	{
		var manager = new GameObject("GameManager");
		gameManager = manager.AddComponent<GameManager>();
		manager.AddComponent<Fadein>();
		waveManager = new GameObject("WaveManager").AddComponent<WaveManager>();
		waveManager.WaveNum = 1;
		waveManager.NumEnemyInWaveMax = 5;

		var playerObject = new GameObject("Player");
		player = playerObject.AddComponent<Status>();
		gameManager.player = player;
		var spark = new GameObject("Spark");
		spark.SetActive(false);
		// This is assigned before the guns are built because Gun copies this field into each
		// launcher. It is inactive, so the template itself never runs, while its Instantiate
		// copies start active.
		bullet = new GameObject("Bullet") { tag = "Player" };
		bullet.SetActive(false);
		bullet.AddComponent<Bullet>().ParticleHit = new[] { spark };
		playerObject.AddComponent<GunShooter>().Guns = new[] { Gun("Gun0", 0.3f), Gun("Gun1", -0.3f) };
		var camera = new GameObject("Camera");
		camera.transform.parent = playerObject.transform;
		look = camera.AddComponent<MouseLooking>();

		var robotObject = new GameObject("Robot") { tag = "Robot" };
		robot = robotObject.AddComponent<Status>();
		robot.Hp = 300;
		robotObject.transform.position = new Vector3(0, 0, 10);
		var body = new GameObject("Body");
		body.transform.parent = robotObject.transform;
		body.transform.position = new Vector3(0, 1.5f, 10);
		// A ray straight along z from the gun at x -0.3 enters this sphere at 10 - sqrt(1 - 0.09)
		// ≈ 9.05, the Spark position the first test expects.
		body.AddComponent<Collider>().radius = 1;

		var ui = new GameObject("UI");
		gameUI = ui.AddComponent<GameUI>();
		gameUI.skin = new GUISkin();
		gameUI.menuSound = new AudioClip();
		gameUI.TextLabel = ui.AddComponent<LabelText>();
	}

	GameObject Gun(string name, float x)
	{
		var gun = new GameObject(name);
		gun.transform.position = new Vector3(x, 1.5f, 0);
		gun.SetActive(false);
		gun.AddComponent<WeaponLauncher>().BulletPrefab = bullet;
		return gun;
	}
}
