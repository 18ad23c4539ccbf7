// The host's part: builds the scenes in code as the Unity scenes hold them, and registers them for LoadLevel.
using UnityEngine;
using Assets.Scripts;

/// <summary>
/// Each builder runs inside Engine.Load after the scene is cleared, and every GameObject joins
/// Engine.scene when it is constructed, so creating the objects is all a builder has to do.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// This must run before the first Engine.Load. Assigning by key rather than with Add lets it
	/// run again, as each Game.Load does, without a duplicate-key error.
	/// </summary>
	public static void Register ()
	{
		Engine.levels ["MainMenu"] = MainMenuScene;
		Engine.levels ["Level_1"] = Level1;
	}

	/// <summary>
	/// A radius or mass of 0 leaves out the collider or rigidbody. Setting the parent does not move
	/// the child, so children are given their parent's position explicitly.
	/// </summary>
	static GameObject Obj (string name, Vector3 position, float radius = 0, float mass = 0, GameObject parent = null)
	{
		var go = new GameObject (name);
		go.transform.position = position;
		if (parent) go.transform.parent = parent.transform;
		if (radius > 0) go.AddComponent<SphereCollider> ().radius = radius;
		if (mass > 0) go.AddComponent<Rigidbody> ().mass = mass;
		return go;
	}

	static void MainMenuScene ()
	{
		var camera = Obj ("Main Camera", Vector3.zero);
		camera.AddComponent<FadeInOut> ().fadeTexture = new Texture2D ("black");
		var title = Obj ("Title", Vector3.zero).AddComponent<GUIText> ();
		title.text = "SPACE SHOOTER";
		var menu = Obj ("Menu", Vector3.zero).AddComponent<MainMenu> ();
		menu.firstSceneName = "Level_1";
		menu.mainCamera = camera;
		menu.title = title;
		menu.mainMenuFont = new Font ("menu_font");
		menu.style = new GUIStyle { font = menu.mainMenuFont, fontSize = 18 };
		// Prefab takes these out of the running scene, so only copies made by Instantiate ever
		// come into play.
		menu.background_explosion = Engine.Prefab (Obj ("Background_explosion", Vector3.zero));
		menu.background_explosion_big = Engine.Prefab (Obj ("Background_explosion_big", Vector3.zero));
	}

	static void Level1 ()
	{
		var shot = new AudioClip ("laser_shot");
		var explosion = Engine.Prefab (Obj ("Explosion", Vector3.zero));

		var bullet = Engine.Prefab (Obj ("Player_bullet", Vector3.zero, 0.5f, 0.05f));
		var player = Obj ("Player_ship", Vector3.zero, 6, 1);
		player.tag = "Player";
		player.AddComponent<Player_health> ();
		player.AddComponent<AudioSource> ();
		var left = player.AddComponent<Bullet_script_left> ();
		left.projectile = bullet;
		left.shootSound = shot;
		// Only the left guns get the shot sound, so each pair of bullets plays one sound.
		player.AddComponent<Bullet_script_right> ().projectile = bullet;
		// The fire button takes the right half of the screen.
		var button = Obj ("Fire_button", Vector3.zero);
		var joystick = button.AddComponent<EasyMobileJoystick> ();
		joystick.imageJoystick = Obj ("Fire_button_image", Vector3.zero, parent: button);
		joystick.imageJoystick.active = false;
		// With the 1024 by 768 screen this is Rect (512, 0, 512, 768): a touch at x 900 falls
		// inside it, and one at x 100 does not.
		joystick.screenRect = new Rect (Screen.width / 2, 0, Screen.width / 2, Screen.height);
		var leftMobile = player.AddComponent<Bullet_script_left_mobile> ();
		leftMobile.projectile = bullet;
		leftMobile.shootSound = shot;
		leftMobile.button = button;
		var rightMobile = player.AddComponent<Bullet_script_right_mobile> ();
		rightMobile.projectile = bullet;
		rightMobile.button = button;

		var hud = Obj ("Hull_HUD", Vector3.zero);
		hud.AddComponent<GUIText> ();
		hud.AddComponent<Hull_script> ().player = player.transform;

		// It is built in the scene but made a prefab before any frame runs, so the original never
		// gets an Update or a collision.
		var enemyBullet = Obj ("Enemy_bullet1", Vector3.zero, 0.5f, 1);
		enemyBullet.AddComponent<Enemy_bullet_hit> ();
		var enemy = Obj ("Enemy_ship", new Vector3 (0, 0, 300), 3, 10000);
		enemy.AddComponent<AudioSource> ();
		var ai = enemy.AddComponent<Enemy_ship_ai> ();
		ai.projectile = Engine.Prefab (enemyBullet);
		ai.explosion = explosion;
		ai.bulletExplosion = Engine.Prefab (Obj ("Bullet_explosion", Vector3.zero));
		ai.shootSound = new AudioClip ("enemy_shot");
		Obj ("Enemy_smallShip", enemy.transform.position, 3, 10000, enemy).AddComponent<Enemy1_die> ().explosion = explosion;
		Obj ("Enemy_engine", enemy.transform.position, parent: enemy).AddComponent<Enemy2_die> ();

		// Below the first enemy's line of fire.
		var enemy2 = Obj ("Enemy_ship2", new Vector3 (0, -5, 150), 3, 10000);
		enemy2.AddComponent<Enemy_parent_die> ().explosion = explosion;
		Obj ("Enemy_smallShip", enemy2.transform.position, 3, 10000, enemy2);

		var drake = Obj ("Friendly_Drake", new Vector3 (0, 0, -150));
		drake.AddComponent<Friendly_Drake_ai> ().explosion = explosion;
		// The tag and the collider are on the hull, not on the Drake root, so tag searches and
		// collisions find the child. A mass of 0 gives it no rigidbody.
		var drakeHull = Obj ("Friendly_Drake_hull", drake.transform.position, 6, 0, drake);
		drakeHull.tag = "Friendly";
		drakeHull.AddComponent<Friendly_Drake_gotHit> ().objectWithScript = drake;
		drakeHull.AddComponent<Friendly_die> ();

		var missileExplosion = Obj ("Missile_explosion", Vector3.zero, 4);
		missileExplosion.AddComponent<Enemy_missile_explosion_hit> ().explosion = explosion;
		var missile = Obj ("Enemy_missile", new Vector3 (5, 0, 30), 0.5f, 1);
		missile.AddComponent<Enemy_missile_hit> ().explosion = Engine.Prefab (missileExplosion);
		// The direction (-5, 0, -30) has length 30.4, so times 15 it is about (-2.5, 0, -14.8).
		// Flying straight, it overlaps the player at reach 6 + 0.5 after about (30.4 - 6.5) / 15 =
		// 1.6 seconds.
		missile.transform.rigidbody.velocity = (player.transform.position - missile.transform.position).normalized * 15;
	}
}
