/*
 * Loads Level_1 through Game before each test, takes out the ships the test does not name, then
 * drives the scene and checks hull, health, liveness and counted log lines. It drives the scene by
 * broadcasting messages, spawning prefab clones and running frames. The static ai and missile are
 * read from the full scene before the strip, so their prefab fields (ai.projectile,
 * missile.explosion) stay usable when those ships are gone. Destroys land only at the end of
 * Engine.Frame, so each liveness check follows a frame. These statics and the engine's state are
 * shared, and Game turns off parallel test runs.
 */
using System;
using Assets.Scripts;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class LevelTests
{
	/// <summary>
	/// Each Level call resets these. They still point at the components after Level takes their
	/// objects out of the scene.
	/// </summary>
	static Enemy_ship_ai ai;
	static Enemy_missile_hit missile;

	// Level_1 with only the player, its guns and HUD, and the named ships of the scene.
	static void Level (params string[] keep)
	{
		Game.Load ("Level_1");
		ai = Game.Find ("Enemy_ship").GetComponent<Enemy_ship_ai> ();
		missile = Game.Find ("Enemy_missile").GetComponent<Enemy_missile_hit> ();
		string[] ships = { "Enemy_ship", "Enemy_ship2", "Enemy_missile", "Friendly_Drake" };
		// Each object is walked up to its root, so children such as Enemy_smallShip or
		// Friendly_Drake_hull leave with their ship. Objects are only dropped from Engine.scene,
		// not destroyed: they get no OnDestroy and stay truthy, but they receive no frames or
		// collisions.
		Engine.scene.RemoveAll (g => {
			Transform root = g.transform;
			while (root.parent != null) root = root.parent;
			return Array.IndexOf (ships, root.name) >= 0 && Array.IndexOf (keep, root.name) < 0;
		});
	}

	static GameObject Player { get { return Game.Find ("Player_ship"); } }
	static int Hull { get { return Player.GetComponent<Player_health> ().hull; } }

	static GameObject Spawn (Transform prefab, Vector3 at)
	{
		return ((Transform)Object.Instantiate (prefab, at, Quaternion.identity)).gameObject;
	}

	/// <summary>
	/// Broadcasts straight to the object and its children without any collision, then runs one
	/// frame so that queued destroys and HUD text updates take effect.
	/// </summary>
	static void Hits (GameObject target, int hits)
	{
		for (int i = 0; i < hits; i++) target.BroadcastMessage ("gotHit");
		Engine.Frame ();
	}

	[Fact]
	public void HullReadoutFollowsThePlayersHull ()
	{
		Level ();
		Engine.Frame ();
		Assert.Contains ("Hull_HUD shows Hull: 100", Engine.log);
		Hits (Player, 1);
		Assert.Contains ("Hull_HUD shows Hull: 90", Engine.log);
	}

	[Fact]
	public void PlayerLosesTenAHitAndGoesInactiveAtZero ()
	{
		Level ();
		// Nine hits at ten each leave 100 - 90 = 10. The tenth hit brings the hull to 0, which is
		// not above 0, so the ship goes inactive and FindWithTag skips it.
		Hits (Player, 9);
		Assert.Equal (10, Hull);
		Assert.True (Player.active);
		Hits (Player, 1);
		Assert.False (Player.active);
		Assert.Null (GameObject.FindWithTag ("Player"));
	}

	[Fact]
	public void DesktopGunsFireBothBulletsWithTheShotSoundAtMostEveryFifthOfASecond ()
	{
		Level ();
		Input.held.Add ("Fire2");
		Game.Run (1.1f);
		Assert.Equal (5, Game.Count ("Instantiate Player_bullet(Clone) at (-1, 0, 4)"));
		Assert.Equal (5, Game.Count ("Instantiate Player_bullet(Clone) at (1, 0, 4)"));
		Assert.Equal (5, Game.Count ("Sound laser_shot from Player_ship"));
		var bullets = Engine.scene.FindAll (g => g.name == "Player_bullet(Clone)");
		Assert.Contains (bullets, b => b.transform.position.x == -1 && b.transform.rigidbody.velocity.z == 80);
		Assert.Contains (bullets, b => b.transform.position.x == 1 && b.transform.rigidbody.velocity.z == 200);
	}

	[Fact]
	public void MobileGunsFireWhileATouchIsHeldOnTheFireButton ()
	{
		Level ();
		// x 100 lies left of the fire button's rectangle, which spans 512 to 1024 across, so
		// holding Mouse0 there fires nothing; x 900 lies inside it.
		Input.mousePosition = new Vector3 (100, 300, 0);
		Input.held.Add ("Mouse0");
		Game.Run (1);
		Assert.Equal (0, Game.Count ("Instantiate Player_bullet"));
		Input.mousePosition = new Vector3 (900, 300, 0);
		Game.Run (1.1f);
		Assert.Equal (10, Game.Count ("Instantiate Player_bullet"));
		// There are ten bullets but five sounds, because Scenes gives the shot sound only to the
		// left mobile gun.
		Assert.Equal (5, Game.Count ("Sound laser_shot"));
		Assert.Contains (Engine.scene, b => b.name == "Player_bullet(Clone)" && b.transform.rigidbody.velocity.z == 80);
		Assert.Contains (Engine.scene, b => b.name == "Player_bullet(Clone)" && b.transform.rigidbody.velocity.z == 200);
	}

	[Fact]
	public void EnemyBulletsHitTheActivePlayerAndFriendliesAndGoOnAnyCollision ()
	{
		Level ("Friendly_Drake", "Enemy_ship");
		var drake = Game.Find ("Friendly_Drake").GetComponent<Friendly_Drake_ai> ();
		// Each clone overlaps one target in the first Step. z 6 is within 6 + 0.5 of the player, z
		// -145 is within 6.5 of the drake hull at -150, and y 3 is within 3 + 0.5 of the enemy at
		// z 300. The clone at x 50 touches nothing.
		GameObject atPlayer = Spawn (ai.projectile, new Vector3 (0, 0, 6)), atDrake = Spawn (ai.projectile, new Vector3 (0, 0, -145));
		GameObject atEnemy = Spawn (ai.projectile, new Vector3 (0, 3, 300)), free = Spawn (ai.projectile, new Vector3 (50, 0, 0));
		Engine.Frame ();
		Assert.Equal (90, Hull);
		Assert.Equal (80, drake.health);
		Assert.Equal (100, ai.health);
		Assert.True (!atPlayer && !atDrake && !atEnemy && free);
		Object.Destroy (ai);
		Game.Run (5);
		Assert.False (free);
		// Eight hits take the hull from 90 to 10. Both new bullets overlap the player in the same
		// Step. The first brings the hull to 0 and makes the player inactive, and the check shows
		// the second takes it no lower.
		Hits (Player, 8);
		Spawn (ai.projectile, new Vector3 (0, 0, 6));
		Spawn (ai.projectile, new Vector3 (0, 0, -6));
		Engine.Frame ();
		Assert.Equal (0, Hull);
		Assert.Equal (0, Game.Count ("Instantiate Enemy_bullet1") - Game.Count ("Destroy Enemy_bullet1"));
	}

	[Fact]
	public void EnemyMissileHitsTheActivePlayerOrLeavesAnExplosionThatDoes ()
	{
		Level ();
		Spawn (missile.transform, new Vector3 (0, 0, 6));
		Engine.Frame ();
		Assert.Equal (90, Hull);
		Assert.Equal (1, Game.Count ("Destroy Enemy_missile(Clone)"));
		// The clone starts with the velocity copied from the scene missile, about (-2.5, 0,
		// -14.8). Flying straight from z 50, it would end near (-4.9, 0, 20.4) after two seconds,
		// about 21 from the player and outside the 6.5 reach.
		GameObject fused = Spawn (missile.transform, new Vector3 (0, 0, 50));
		Game.Run (2);
		Assert.False (fused);
		Assert.Equal (1, Game.Count ("Instantiate Missile_explosion(Clone)"));
		// The explosion's radius 4 plus the player's 6 gives a reach of 10, which is more than the
		// 5 between them, so the hull drops from 90 to 80.
		Spawn (missile.explosion, new Vector3 (0, 0, 5));
		Engine.Frame ();
		Assert.Equal (80, Hull);
	}

	[Fact]
	public void EnemyTurnsToThePlayerClosesInAndShoots ()
	{
		Level ("Enemy_ship");
		Game.Run (1);
		Assert.Same (Player.transform, ai.leader);
		Assert.True (ai.transform.rigidbody.velocity.z < -4);
		Assert.InRange (Game.Count ("Sound enemy_shot from Enemy_ship"), 2, 5);
		Assert.True (ai.lookingAtPlayer);
	}

	[Fact]
	public void EnemyNeitherThrustsWithin200OrAtAnInactiveTargetNorShootsBeyond500OrUnfaced ()
	{
		Level ("Enemy_ship");
		Engine.Frame ();
		// The ship child is moved as well, because a child keeps its own world position when its
		// parent moves. At z 150 the enemy is within 200 of the player; at z 600 it is beyond 500.
		ai.transform.position = ai.ship.transform.position = new Vector3 (0, 0, 150);
		ai.transform.rigidbody.velocity = Vector3.zero;
		Game.Run (0.5f);
		Assert.True (Mathf.Abs (ai.transform.rigidbody.velocity.z) < 0.1f);
		ai.transform.position = ai.ship.transform.position = new Vector3 (0, 0, 600);
		ai.transform.rigidbody.velocity = Vector3.zero;
		Engine.log.Clear ();
		Player.active = false;
		Game.Run (1);
		Assert.Equal (Vector3.zero, ai.transform.rigidbody.velocity);
		Assert.Equal (0, Game.Count ("Sound enemy_shot"));
		Player.active = true;
		ai.transform.position = Vector3.zero;
		Game.Run (1);
		Assert.False (ai.lookingAtPlayer);
		Assert.Equal (0, Game.Count ("Sound enemy_shot"));
	}

	[Fact]
	public void EnemyEvadesWhatItsRaysMeet ()
	{
		Level ("Enemy_ship", "Enemy_ship2");
		Engine.Frame ();
		Game.Find ("Enemy_ship2").transform.position = new Vector3 (0, 0, 150);
		ai.leader = Player.transform;
		ai.timeBetweenFindLeader = 10;
		ai.Update ();
		Assert.True (ai.isEvading);
		Assert.True (Vector3.Dot (ai.transform.rigidbody.velocity, ai.transform.right) > 0);
	}

	[Fact]
	public void ClosestFriendlyIsTheNearerOfAFriendlyAndThePlayerAndAFriendlyWhenThePlayerIsGone ()
	{
		Level ("Enemy_ship", "Friendly_Drake");
		GameObject drake = Game.Find ("Friendly_Drake_hull");
		// From the enemy at z 300, the player at the origin is 300 away and the drake hull at -150
		// is 450 away, so the player is closer. With the hull at z 200, the hull is only 100 away.
		Assert.Same (Player, ai.FindClosestFriendly ());
		drake.transform.position = new Vector3 (0, 0, 200);
		Assert.Same (drake, ai.FindClosestFriendly ());
		drake.transform.position = new Vector3 (0, 0, -150);
		Player.active = false;
		Assert.Same (drake, ai.FindClosestFriendly ());
	}

	[Fact]
	public void EnemyShipExplodesAfterFiveHitsAndItsChildrenTakeItDown ()
	{
		Level ("Enemy_ship");
		Engine.Frame ();
		Hits (ai.gameObject, 4);
		Assert.Equal (4, Game.Count ("Instantiate Bullet_explosion(Clone)"));
		Assert.True (ai);
		Hits (ai.gameObject, 1);
		Assert.Equal (1, Game.Count ("Instantiate Explosion(Clone)"));
		Assert.False (ai);
		Assert.Null (Game.Find ("Enemy_smallShip"));
	}

	[Fact]
	public void EnemyEngineChildTakesTheShipDown ()
	{
		Level ("Enemy_ship");
		Game.Find ("Enemy_engine").SendMessage ("OnDestroy");
		Engine.Frame ();
		Assert.False (ai);
	}

	[Fact]
	public void CollisionsDestroyEnemyShipsButNotWithTheBulletsAndPartsTheyIgnore ()
	{
		Level ("Enemy_ship", "Enemy_ship2");
		Engine.Frame ();
		GameObject parent = Game.Find ("Enemy_ship2");
		Transform playerBullet = Player.GetComponent<Bullet_script_left> ().projectile;
		Spawn (playerBullet, ai.ship.transform.position);
		Spawn (ai.projectile, ai.ship.transform.position + new Vector3 (0, 3, 0));
		Spawn (playerBullet, parent.transform.position);
		Engine.Frame ();
		Assert.True (ai && parent);
		Spawn (missile.explosion, ai.ship.transform.position);
		Spawn (ai.projectile, parent.transform.position + new Vector3 (0, 3, 0));
		Engine.Frame ();
		Assert.False (ai || parent);
		Assert.Equal (2, Game.Count ("Instantiate Explosion(Clone)"));
	}

	[Fact]
	public void DrakeDiesAfterFiveHitsOnItsFriendlyChildTakingTheWholeShip ()
	{
		Level ("Friendly_Drake");
		GameObject hull = Game.Find ("Friendly_Drake_hull");
		Hits (hull, 4);
		Assert.NotNull (Game.Find ("Friendly_Drake"));
		Hits (hull, 1);
		Assert.Null (Game.Find ("Friendly_Drake"));
		Assert.Null (Game.Find ("Friendly_Drake_hull"));
		Assert.Equal (1, Game.Count ("Instantiate Explosion(Clone)"));
	}
}
