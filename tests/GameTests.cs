// One short test for each part of the game, then the rules those parts rest on, each built on
// the example's levels and run through the stand-in's frame loop and input.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	static void Run(int frames)
	{
		for (int i = 0; i < frames; i++)
			Engine.Frame();
	}

	static GameObject Find(string name) => GameObject.Find(name);
	/// <summary>
	/// Find returns null for a name with no live object, so this throws at once on a wrong or
	/// destroyed name.
	/// </summary>
	static T Get<T>(string name) where T : Component => Find(name).GetComponent<T>();
	/// <summary>
	/// Only x and z are given; y is always 0.
	/// </summary>
	static void Place(string name, float x, float z) => Find(name).transform.position = new Vector3(x, 0, z);
	static void Remove(params string[] names) => Array.ForEach(names, n => UnityEngine.Object.Destroy(Find(n)));

	static void Press(params string[] keys)
	{
		// Holds the keys for exactly one frame, then Hold with no keys releases them all, so a key
		// counts as one press.
		Input.Hold(keys);
		Run(1);
		Input.Hold();
	}

	// Puts the mouse on the target, as a player aims, and presses the button.
	static void Fire(string button, string target)
	{
		// The aim is taken from where the target stands before the press frame runs.
		Input.mousePosition = Camera.main.WorldToScreenPoint(Find(target).transform.position);
		Press(button);
	}

	static StringWriter Listen()
	{
		StringWriter log = new StringWriter();
		// Audio plays print "[audio] name" lines, so redirecting Console lets them be counted; the
		// writer stays installed until another test replaces it.
		Console.SetOut(log);
		return log;
	}

	/// <summary>
	/// Whole trimmed lines are matched, so a name that is only the start of a longer one is not
	/// counted.
	/// </summary>
	static int Plays(StringWriter log, string name) => log.ToString().Split('\n').Count(l => l.Trim() == "[audio] " + name);

	[Fact]
	public void MoveAndDodge()
	{
		Levels.Load("Level1");
		// W stays held across all following frames, not just one.
		Input.Hold("W");
		Run(25);
		// Comparing the printed forms tolerates float error below Vector3's printed precision.
		Assert.Equal(new Vector3(2.5f, 0, 2.5f).ToString(), Find("Player").transform.position.ToString());
		Assert.Equal(1, Get<Animator>("Player").GetInteger("Direction"));
		Assert.Same(Get<PlayerControl>("Player").directions[0], Get<SpriteRenderer>("Player").sprite);

		// Jump with W starts a dodge: invincible and moveMag 15 instead of 5, both back 25 frames
		// later.
		Input.Hold("W", "Jump");
		Run(1);
		Assert.True(Get<PlayerHealth>("Player").invincible);
		Assert.Equal(15, Get<PlayerControl>("Player").moveMag);
		Run(25);
		Assert.False(Get<PlayerHealth>("Player").invincible);
		Assert.Equal(5, Get<PlayerControl>("Player").moveMag);
	}

	[Fact]
	public void ChoosePowers()
	{
		Levels.Load("Boss");
		PlayerAttack attack = Get<PlayerAttack>("Player");
		// Each of four Q presses is read right after, giving the left powers in the order they
		// cycle.
		string[] left = Enumerable.Range(0, 4).Select(_ => { Press("Q"); return attack.leftPower.text; }).ToArray();
		Assert.Equal(new[] { "Push", "Flames", "Lightning Slash", "Fire Hands" }, left);
		Press("E");
		Assert.Equal("Lightning Bolt", attack.rightPower.text);
	}

	[Fact]
	public void PushFlingsAndStunsTheMeleeEnemyEveryTime()
	{
		Levels.Load("Level1");
		Remove("Ranged");
		Place("Melee", 1.5f, 0);
		Press("Q");
		Fire("Fire1", "Melee");
		// The hit takes 10, from 100 to 90, and within five frames the enemy is flung from x = 1.5
		// past x = 3 and stunned.
		Assert.Equal(90, Get<EnemyHealth>("Melee").health);
		Run(5);
		Assert.True(Find("Melee").transform.position.x > 3);
		Assert.True(Get<BasicEnemyMovement>("Melee").stunned);

		// After 500 frames the stun has worn off; the enemy is put back and its velocity zeroed so
		// the second push starts from the same state and must stun again.
		Run(500);
		Assert.False(Get<BasicEnemyMovement>("Melee").stunned);
		Place("Melee", 1.5f, 0);
		Find("Melee").rigidbody.velocity = Vector3.zero;
		Fire("Fire1", "Melee");
		Run(5);
		Assert.True(Get<BasicEnemyMovement>("Melee").stunned);
	}

	[Fact]
	public void FireballAndFirebombReachTheirTargets()
	{
		Levels.Load("Level1");
		Place("Melee", 4, 0);
		// One frame lets the freshly loaded objects run before the shot.
		Run(1);
		Fire("Fire2", "Melee");
		Run(100);
		Assert.Equal(100, Get<EnemyHealth>("Melee").health);

		Levels.Load("Boss");
		Place("Player", 0, 6);
		// Three E presses choose the right power fired at the boss from (0, 6).
		Press("E");
		Press("E");
		Press("E");
		Fire("Fire2", "Boss");
		Run(100);
		// The boss, which starts at 300, loses between 40 and 100 depending on how the blast
		// lands, while WeakPoint1 loses exactly 40 from 100.
		Assert.InRange(Get<BossHealth>("Boss").health, 200, 260);
		Assert.Equal(100 - 40, Get<BossObjectiveHealth>("WeakPoint1").health);
	}

	[Fact]
	public void MatchingWeaknessShocksAndBurns()
	{
		Levels.Load("Level1");
		Press("E");
		Press("E");
		Press("Fire2");
		Assert.True(Get<RangedEnemyMovement>("Ranged").stunned);
		// Melee has a different weakness, so the same shot does not shock it.
		Assert.False(Get<EnemyHealth>("Melee").electric);
		Run(60);
		// 100 minus the 30-point hit minus two shock ticks of 2 over the 60 frames gives 66.
		Assert.Equal(100 - 30 - 2 * 2, Get<EnemyHealth>("Ranged").health);

		Levels.Load("Boss");
		Place("Player", 0, 16);
		Press("Q");
		Press("Q");
		Press("Fire1");
		Assert.Equal(Color.red, Get<Renderer>("Boss").material.color);
		Run(60);
		// 300 minus the 40-point hit minus two burn ticks of 10 gives 240.
		Assert.Equal(300 - 40 - 2 * 10, Get<BossHealth>("Boss").health);
		Press("E");
		Press("E");
		Press("Fire2");
		Assert.True(Get<BossObjectiveHealth>("WeakPoint1").electric);
		Assert.Equal(Color.red, Get<Renderer>("WeakPoint1").material.color);
	}

	[Fact]
	public void EnemyDiesAndDropsAPickupThatHeals()
	{
		Levels.Load("Level1");
		Remove("Ranged");
		Place("Melee", 1.5f, 0);
		Run(1);
		// The bar is matched by the enemy it watches (eh), after one frame so that it exists.
		EnemyHealthBar bar = UnityEngine.Object.FindObjectsOfType<EnemyHealthBar>().Single(b => b.eh == Get<EnemyHealth>("Melee"));
		Fire("Fire1", "Melee");
		Run(1);
		Assert.Equal(Color.red, Get<Renderer>("Melee").material.color);
		Assert.Same(Find("PlayerUI").transform, bar.transform.parent);
		// 0.2 * 50 / 150 is about 0.0667, checked to three decimals.
		Assert.Equal(0.2f * 50 / 150, bar.transform.localScale.x, 3);
		// The bar lives under PlayerUI in screen space and follows the enemy's projected x,
		// rounded to one decimal.
		Assert.Equal(Camera.main.WorldToScreenPoint(Find("Melee").transform.position).x, bar.transform.position.x, 1);

		Run(50);
		Assert.Equal(Color.white, Get<Renderer>("Melee").material.color);
		Fire("Fire1", "Melee");
		Run(1);
		Assert.Null(Find("Melee"));
		// The stub's == treats a destroyed object as null, while Assert.Null would still see the
		// kept reference.
		Assert.True(bar == null);
		HealthPickup pickup = UnityEngine.Object.FindObjectsOfType<HealthPickup>().Single();
		Assert.Equal(30, pickup.restore);

		// Starting at 90, a 30-point pickup proves the cap at 100 rather than reaching 120.
		Get<PlayerHealth>("Player").health = 90;
		Find("Player").transform.position = pickup.transform.position;
		Run(1);
		Assert.Equal(100, Get<PlayerHealth>("Player").health);
		Assert.True(pickup == null);
	}

	[Fact]
	public void PlayerIsHurtAndDies()
	{
		Levels.Load("Level1");
		Remove("Melee", "Ranged");
		Run(1);
		PlayerHealth health = Get<PlayerHealth>("Player");
		// Hurt is called outside any frame; 30 takes 100 to 70 and turns the sprite red at once.
		health.Hurt(30);
		Assert.Equal(70, health.health);
		Assert.Equal(Color.red, Get<SpriteRenderer>("Player").material.color);

		// The next 70 reaches exactly 0, which is dead after one frame; control is then disabled,
		// so holding W leaves the player at the origin.
		health.Hurt(70);
		Run(1);
		Assert.True(health.dead);
		Assert.False(Get<PlayerControl>("Player").enabled);
		Input.Hold("W");
		Run(10);
		Assert.Equal(Vector3.zero, Find("Player").transform.position);
	}

	[Fact]
	public void MeleeEnemyChasesAndAttacks()
	{
		Levels.Load("Level1");
		Remove("Ranged");
		// The melee enemy stops 1.5 from the player at the origin without having hit; the first
		// 10-point hit comes within 110 more frames, the second within 150 after that.
		Run(100);
		Assert.Equal(1.5f, Find("Melee").transform.position.magnitude, 2);
		Assert.Equal(100, Get<PlayerHealth>("Player").health);
		Run(110);
		Assert.Equal(90, Get<PlayerHealth>("Player").health);
		Run(150);
		Assert.Equal(80, Get<PlayerHealth>("Player").health);

		Place("Player", -5, 0);
		Run(10);
		// The stun is set by hand; after one frame x must stay within rounding of two decimals for
		// 50 frames although the player has moved.
		Get<BasicEnemyMovement>("Melee").stunned = true;
		Run(1);
		float x = Find("Melee").transform.position.x;
		Run(50);
		Assert.Equal(x, Find("Melee").transform.position.x, 2);
	}

	[Fact]
	public void RangedEnemyKeepsAwayAndShoots()
	{
		Levels.Load("Level1");
		Remove("Melee");
		// After 300 frames the ranged enemy settles about 5 from the player and has landed one
		// 10-point shot.
		Run(300);
		Assert.Equal(90, Get<PlayerHealth>("Player").health);
		Assert.InRange(Find("Ranged").transform.position.magnitude, 4.9f, 5.1f);

		// Putting the player 60% of the way toward an enemy 5 away leaves a gap of about 2, which
		// still holds 10 frames later.
		Vector3 near = Find("Ranged").transform.position * 0.6f;
		Place("Player", near.x, near.z);
		Run(10);
		Assert.Equal(2, (Find("Ranged").transform.position - near).magnitude, 1);
		Run(20);
		Get<RangedEnemyMovement>("Ranged").stunned = true;
		Run(1);
		Vector3 at = Find("Ranged").transform.position;
		// While stunned the enemy does not move at all; once freed, 60 frames take it back out to
		// about 5.
		Run(20);
		Assert.Equal(at, Find("Ranged").transform.position);
		Get<RangedEnemyMovement>("Ranged").stunned = false;
		Run(60);
		Assert.InRange((Find("Ranged").transform.position - near).magnitude, 4.9f, 5.1f);
	}

	[Fact]
	public void FireBurnsThePlayerOnceASecond()
	{
		Levels.Load("Level1");
		Remove("Melee", "Ranged");
		Place("Player", 0, -6);
		// 60 frames in the fire at (0, -6) cost two 3-point burns.
		Run(60);
		Assert.Equal(100 - 2 * 3, Get<PlayerHealth>("Player").health);
		Place("Player", 0, 0);
		Run(2);
		// Leaving for 2 frames and coming back burns again at once, a third tick, so the timer
		// does not carry across leaving.
		Place("Player", 0, -6);
		Run(2);
		Assert.Equal(100 - 3 * 3, Get<PlayerHealth>("Player").health);
	}

	[Fact]
	public void SpawnersSpawnWhileTheyLive()
	{
		Levels.Load("Level1");
		Remove("Melee");
		// With Melee removed, 520 frames spawn exactly one melee enemy; once Nest's health is 0,
		// 600 more frames add none.
		Run(520);
		Assert.Single(UnityEngine.Object.FindObjectsOfType<BasicEnemyMovement>());
		Get<EnemyHealth>("Nest").health = 0;
		Run(600);
		Assert.Single(UnityEngine.Object.FindObjectsOfType<BasicEnemyMovement>());

		Levels.Load("Boss");
		Run(1);
		// The Boss level opens with two enemies of weakness 1 or 2; 1010 frames later there are
		// four.
		EnemyHealth[] wave = UnityEngine.Object.FindObjectsOfType<EnemyHealth>();
		Assert.Equal(2, wave.Length);
		Assert.All(wave, e => Assert.InRange(e.weakness, 1, 2));
		Run(1010);
		Assert.Equal(4, UnityEngine.Object.FindObjectsOfType<EnemyHealth>().Length);
	}

	[Fact]
	public void BossOpensOnlyWhileItsWeakPointsAreDead()
	{
		Levels.Load("Boss");
		Place("Player", 0, 17);
		Press("E");
		Fire("Fire2", "Boss");
		Assert.Equal(300, Get<BossHealth>("Boss").health);

		// With both weak points at 0, 150 frames remove BossBarrier and the same shot then takes
		// 50.
		Get<BossObjectiveHealth>("WeakPoint1").health = 0;
		Get<BossObjectiveHealth>("WeakPoint2").health = 0;
		Run(150);
		Assert.Null(Find("BossBarrier"));
		Fire("Fire2", "Boss");
		Assert.Equal(250, Get<BossHealth>("Boss").health);

		// Zero health removes the boss on the next frame and a live NextLevel object appears.
		Get<BossHealth>("Boss").health = 0;
		Run(1);
		Assert.Null(Find("Boss"));
		Assert.NotNull(Find("NextLevel"));
	}

	[Fact]
	public void BarriersOpenOnceTheirEnemiesAreGone()
	{
		Levels.Load("Level1");
		Run(1);
		GameObject gate = Find("GateBarrier");
		Assert.True(gate.activeSelf);
		Assert.False(Get<PropHealth>("Barrier").enabled);

		// Once the three enemies are gone, two frames deactivate the gate and enable the barrier's
		// health.
		Remove("Melee", "Ranged", "Nest");
		Run(2);
		Assert.False(gate.activeSelf);
		Assert.True(Get<PropHealth>("Barrier").enabled);
		Place("Player", 8, -6.5f);
		// At 150 health the barrier survives the first hit and falls to the second, 50 frames
		// later.
		Get<PropHealth>("Barrier").health = 150;
		Fire("Fire1", "Barrier");
		Run(1);
		Assert.Equal(Color.red, Get<Renderer>("Barrier").material.color);
		Run(50);
		Fire("Fire1", "Barrier");
		Run(1);
		Assert.Null(Find("Barrier"));
	}

	[Fact]
	public void NarrationPlaysEachLineOnce()
	{
		StringWriter log = Listen();
		Levels.Load("Level1");
		Place("Melee", 1.5f, 0);
		Run(1);
		Get<EnemyHealth>("Melee").health = 70;
		Run(2);
		Place("Player", -5, 5);
		Run(1);
		Press("F");
		Press("F");
		Place("Player", 0, 5);
		Run(60);
		Place("Player", 0, 0);
		Run(1);
		Place("Player", 0, 5);
		Remove("Melee", "Ranged");
		Run(5);
		// Each line has more than one trigger here, F pressed twice and (0, 5) entered twice, yet
		// each must play exactly once.
		Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { "HalfHealth", "Sign", "Narration", "AllClear" }.Select(n => Plays(log, n)));
	}

	[Fact]
	public void CameraFollowsAndShakes()
	{
		Levels.Load("Level1");
		Input.Hold("W");
		Run(10);
		Assert.Equal(Find("Player").transform.position, Find("CameraRig").transform.position);
		Transform cam = Camera.main.transform;
		// P shakes the camera off its local (0, 0, -20); 100 more frames bring it back exactly.
		Press("P");
		Run(10);
		Assert.NotEqual(new Vector3(0, 0, -20), cam.localPosition);
		Run(100);
		Assert.Equal(new Vector3(0, 0, -20), cam.localPosition);
	}

	[Fact]
	public void PowersWrapCoolDownAndWaitForTheMenu()
	{
		Levels.Load("Level1");
		Place("Melee", 1.5f, 0);
		// With level2 off and level3 on, two Q presses already reach Fire Hands.
		Get<PlayerAttack>("Player").level2 = false;
		Get<PlayerAttack>("Player").level3 = true;
		Press("Q");
		Press("Q");
		Assert.Equal("Fire Hands", Get<PlayerAttack>("Player").leftPower.text);

		Fire("Fire1", "Melee");
		Run(10);
		Fire("Fire1", "Melee");
		Assert.Equal(50, Get<EnemyHealth>("Melee").health);
		Run(50);
		// Tab is held a frame before Fire1 so the menu is open first; the shot is then ignored and
		// health stays 50.
		Input.Hold("Tab");
		Run(1);
		Input.Hold("Tab", "Fire1");
		Run(1);
		Assert.Equal(50, Get<EnemyHealth>("Melee").health);
	}

	[Fact]
	public void WeakPointsReviveAfterDownTime()
	{
		Levels.Load("Boss");
		Run(1);
		// A negative value counts as dead like 0; the weak point later comes back at full 100, not
		// from -20.
		Get<BossObjectiveHealth>("WeakPoint1").health = -20;
		Get<BossObjectiveHealth>("WeakPoint2").health = 0;
		Run(2);
		Assert.True(Get<BossObjectiveManager>("Boss").opening);
		Run(250);
		Assert.False(Get<BossObjectiveManager>("Boss").opening);
		Assert.Equal(100, Get<BossObjectiveHealth>("WeakPoint1").health);
	}

	[Fact]
	public void DamageWhileDodgingIsDropped()
	{
		Levels.Load("Level1");
		Press("Jump");
		Get<PlayerHealth>("Player").Hurt(40);
		Assert.Equal(100, Get<PlayerHealth>("Player").health);

		// A second dodge keeps its own full half second.
		Run(15);
		Press("Jump");
		Run(15);
		Get<PlayerHealth>("Player").Hurt(40);
		Assert.Equal(100, Get<PlayerHealth>("Player").health);
		// The second dodge still shields 16 frames after its press but not 31, matching the 25
		// frames seen in MoveAndDodge.
		Run(15);
		Get<PlayerHealth>("Player").Hurt(40);
		Assert.Equal(60, Get<PlayerHealth>("Player").health);
	}

	[Fact]
	public void BurnsAndShocksTickAtOnceWhenTheyComeBack()
	{
		Levels.Load("Level1");
		Run(1);
		EnemyHealth melee = Get<EnemyHealth>("Melee"), ranged = Get<EnemyHealth>("Ranged");
		melee.burning = ranged.electric = true;
		Run(760);
		// By 760 frames both effects have run out; the expected values are one more tick each, 150
		// / 30 = 5 for the burn and 100 / 40 = 2 (integer division) for the shock, landing on the
		// very frame the effect is set again.
		int[] before = { melee.health - 150 / 30, ranged.health - 100 / 40 };
		melee.burning = ranged.electric = true;
		Run(1);
		Assert.Equal(before, new[] { melee.health, ranged.health });

		Levels.Load("Boss");
		Run(1);
		BossHealth boss = Get<BossHealth>("Boss");
		BossObjectiveHealth point = Get<BossObjectiveHealth>("WeakPoint1");
		// Health is raised to 1000 so 1510 frames of burning cannot kill the boss; its tick is 300
		// / 30 = 10, the weak point's 100 / 40 = 2.
		boss.health = 1000;
		boss.burning = point.electric = true;
		Run(1510);
		before = new[] { boss.health - 300 / 30, point.health - 100 / 40 };
		boss.burning = point.electric = true;
		Run(1);
		Assert.Equal(before, new[] { boss.health, point.health });
	}

	[Fact]
	public void ZoneLineIsMarkedWhenItEndsAndBackspaceClearsTheMarks()
	{
		StringWriter log = Listen();
		Levels.Load("Level1");
		Remove("Melee", "Ranged");
		Place("Player", 0, 5);
		Run(1);
		// The zone's mark under "Level1/1" stays 0 while its line plays and becomes 1 once it has
		// ended.
		Assert.Equal(0, PlayerPrefs.GetInt("Level1/1"));
		Run(50);
		Assert.Equal(1, PlayerPrefs.GetInt("Level1/1"));
		Assert.Equal(1, PlayerPrefs.GetInt("Level1/3"));

		// Backspace clears the marks, so AllClear, already played once, plays a second time.
		Press("Backspace");
		Run(1);
		Assert.Equal(2, Plays(log, "AllClear"));
	}
}
