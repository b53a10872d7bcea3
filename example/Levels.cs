// The game's two levels, built in code from the scripts in src/ as their scenes would hold them.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Levels
{
	static GameObject bar, drop, shot, meleePrefab, rangedPrefab;

	public static void Load(string level)
	{
		Engine.Reset();
		Application.loadedLevelName = level;
		if (level == "Boss")
			Boss();
		else
			Level1();
	}

	static GameObject Make(string name, float x, float z, string tag = "Untagged", GameObject parent = null)
	{
		GameObject go = new GameObject(name) { tag = tag };
		go.transform.SetParent(parent?.transform);
		go.transform.localPosition = new Vector3(x, 0, z);
		go.transform.localRotation = Quaternion.identity;
		return go;
	}

	static GameObject Sphere(GameObject go, float radius, bool trigger)
	{
		SphereCollider c = go.AddComponent<SphereCollider>();
		c.radius = radius;
		c.isTrigger = trigger;
		return go;
	}

	static GameObject Prefab(GameObject go)
	{
		Engine.Prefab(go);
		return go;
	}

	static GameObject Shot(string name, float radius)
	{
		GameObject go = Prefab(Sphere(Make(name, 0, 0), radius, true));
		go.AddComponent<Rigidbody>();
		return go;
	}

	// The player, its UI, the camera rig, and the prefabs that every enemy uses.
	static void Common(bool level2, bool level3)
	{
		GameObject ui = Make("PlayerUI", 0, 0, "PlayerUI");
		ui.AddComponent<RadialMenu>();

		GameObject player = Make("Player", 0, 0, "Player");
		player.AddComponent<Rigidbody>();
		player.AddComponent<Collider>();
		player.AddComponent<SpriteRenderer>();
		player.AddComponent<Animator>();
		PlayerControl control = player.AddComponent<PlayerControl>();
		control.directions = new Sprite[8];
		for (int i = 0; i < 8; i++)
			control.directions[i] = new Sprite { name = "direction " + i };
		player.AddComponent<PlayerHealth>();
		PlayerAttack attack = player.AddComponent<PlayerAttack>();
		attack.level2 = level2;
		attack.level3 = level3;
		attack.leftPower = Make("LeftPower", 0, 0, parent: ui).AddComponent<Text>();
		attack.rightPower = Make("RightPower", 0, 0, parent: ui).AddComponent<Text>();
		attack.muzzle = Make("Muzzle", 0, -1, parent: player).transform;
		GameObject fireball = Shot("Fireball", 0.25f);
		fireball.AddComponent<Projectile>();
		attack.basicProjectile = fireball.rigidbody;
		GameObject firebomb = Shot("Firebomb", 0.25f);
		firebomb.AddComponent<ExplosiveProjectile>();
		attack.explosiveProjectile = firebomb.rigidbody;

		// Turned so that W, along +X and +Z, moves the player up the screen.
		GameObject rig = Make("CameraRig", 0, 0);
		rig.transform.rotation = Quaternion.Euler(new Vector3(90, 45, 0));
		rig.AddComponent<FollowTarget>().target = player;
		GameObject cam = Make("Main Camera", 0, 0, "MainCamera", rig);
		cam.transform.localPosition = new Vector3(0, 0, -20);
		cam.AddComponent<Camera>();
		cam.AddComponent<CameraShake>();

		bar = Prefab(Make("HealthBar", 0, 0));
		bar.AddComponent<EnemyHealthBar>();
		drop = Prefab(Make("HealthDrop", 0, 0, "Pickup"));
		drop.AddComponent<Collider>();
		drop.AddComponent<Renderer>();
		drop.AddComponent<HealthPickup>();
		shot = Shot("EnemyShot", 1);
		shot.AddComponent<EnemyProjectile>();
		meleePrefab = Prefab(Melee("Melee", 0, 0));
		rangedPrefab = Prefab(Ranged("Ranged", 0, 0));
	}

	static GameObject Enemy(string name, float x, float z, int health, int weakness)
	{
		GameObject go = Make(name, x, z, "Enemy");
		go.AddComponent<Rigidbody>();
		go.AddComponent<Collider>();
		go.AddComponent<Renderer>();
		EnemyHealth eh = go.AddComponent<EnemyHealth>();
		eh.health = health;
		eh.weakness = weakness;
		eh.healthBar = bar;
		eh.healthDrop = drop;
		return go;
	}

	static GameObject Melee(string name, float x, float z)
	{
		GameObject go = Enemy(name, x, z, 150, 3);
		go.AddComponent<NavMeshAgent>().stoppingDistance = 1.5f;
		go.AddComponent<BasicEnemyMovement>();
		Sphere(Make("Reach", 0, 0, "Enemy", go), 2, true).AddComponent<EnemyAttack>();
		return go;
	}

	static GameObject Ranged(string name, float x, float z)
	{
		GameObject go = Enemy(name, x, z, 100, 2);
		go.AddComponent<NavMeshAgent>();
		Sphere(go, 1, true);
		EnemyRangedAttack attack = go.AddComponent<EnemyRangedAttack>();
		attack.projectile = shot;
		attack.range = 8;
		go.AddComponent<RangedEnemyMovement>();
		return go;
	}

	static T Voice<T>(string name, float x, float z, float zone) where T : Component, new()
	{
		GameObject go = Make(name, x, z);
		if (zone > 0)
			Sphere(go, zone, true);
		go.AddComponent<AudioSource>();
		return go.AddComponent<T>();
	}

	static void Level1()
	{
		Common(true, false);
		GameObject melee = Melee("Melee", 6, 0);
		GameObject ranged = Ranged("Ranged", -8, -2);

		GameObject fire = Sphere(Make("Fire", 0, -6), 1.5f, true);
		fire.AddComponent<Renderer>();
		fire.AddComponent<Fire>();

		GameObject nest = Enemy("Nest", 14, 14, 200, 0);
		SpawnEnemies spawner = nest.AddComponent<SpawnEnemies>();
		spawner.toSpawn = meleePrefab.rigidbody;
		spawner.spawnPos = Make("NestMouth", 0, -2, parent: nest).transform;
		spawner.spawnTime = 10;

		Voice<AudioTrigger>("Narration", 0, 5, 1.5f).sourceID = 1;
		Voice<ButtonAudioTrigger>("Sign", -5, 5, 1.5f).sourceID = 2;
		NumericalAudioTrigger allClear = Voice<NumericalAudioTrigger>("AllClear", 0, 0, 0);
		allClear.sourceID = 3;
		allClear.enemies = new List<GameObject> { melee, ranged };
		LimitTrigger halfHealth = Voice<LimitTrigger>("HalfHealth", 0, 0, 0);
		halfHealth.sourceID = 4;
		halfHealth.limit = 75;
		halfHealth.index = 150;
		melee.AddComponent<HealthLimitCompanion>().lt = halfHealth;

		GameObject gate = Make("Gate", 0, 14);
		gate.AddComponent<ObjectiveTrigger>().objectives = new List<GameObject> { melee, ranged };
		Sphere(Make("GateBarrier", 0, 0, parent: gate), 1, false);

		GameObject barrier = Make("Barrier", 8, -8, "Enemy");
		barrier.AddComponent<Collider>();
		barrier.AddComponent<Renderer>();
		barrier.AddComponent<PropHealth>();
		barrier.AddComponent<ActivateBarrier>().enemies = new List<GameObject> { nest };
	}

	static void Boss()
	{
		Common(true, true);
		List<BossObjectiveHealth> points = new List<BossObjectiveHealth>();
		foreach (float x in new[] { -5f, 5f })
		{
			GameObject point = Make("WeakPoint" + (points.Count + 1), x, 10, "Enemy");
			point.AddComponent<Collider>();
			point.AddComponent<Renderer>();
			BossObjectiveHealth boh = point.AddComponent<BossObjectiveHealth>();
			boh.health = 100;
			boh.weakness = 2;
			points.Add(boh);
		}

		GameObject boss = Make("Boss", 0, 14, "Enemy");
		boss.AddComponent<Collider>();
		boss.AddComponent<Renderer>();
		BossHealth bh = boss.AddComponent<BossHealth>();
		bh.health = 300;
		bh.weakness = 1;
		bh.nextLevel = Make("NextLevel", 8, 16);
		boss.AddComponent<BossObjectiveManager>().objectives = points.ConvertAll(p => p.gameObject);

		Sphere(Make("BossBarrier", 0, 11), 1, false).AddComponent<DeactivateBarrier>().objectives = points;

		SpawnEnemyWaves waves = Make("Waves", 0, 0).AddComponent<SpawnEnemyWaves>();
		waves.toSpawn = new[] { meleePrefab.rigidbody, rangedPrefab.rigidbody };
		waves.spawnPoints = new[] { Make("SpawnPoint1", -14, -10).transform, Make("SpawnPoint2", 14, -10).transform };
		waves.spawnTime = 20;
	}
}
