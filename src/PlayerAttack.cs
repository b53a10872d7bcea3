/*
 * Reads keys and mouse buttons each frame to cycle two ability slots, show their names in UI text
 * and cast the chosen ability. Q cycles the left slot and E the right, each wrapping after a
 * maximum set by the level2 and level3 flags. Fire1 casts the left ability, and Fire2 or Right
 * Shift casts the right. No ability is cast while the RadialMenu found at Start reports its menu
 * as active. Each ability has its own cooldown flag, which is set on cast and cleared by a
 * matching coroutine after a fixed delay; the attack helpers find targets and apply damage and
 * elemental effects to whatever health components each target carries.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Linq;

public class PlayerAttack : MonoBehaviour {

	public Rigidbody basicProjectile, basicProjectile2, explosiveProjectile;
	public Text leftPower, rightPower;
	private int maxLeftIndex, maxRightIndex;
	public Vector3 mousePos, objectPos, dir;
	public float angle;
	private int selection, selection2;
	public bool level2, level3;
	public Transform muzzle;
	private Ray ray;
	private RadialMenu rm;
	private bool hitEnemy;
	private Ray hitEnemyCheck;
	private PlayerControl pc;
	public float speed = 3;
	/// <summary>
	/// One flag per ability: flags 1 to 4 match left selections 0 to 3, and flags 5 to 8 match
	/// right selections 0 to 3. True means that ability is still cooling down.
	/// </summary>
	private bool attackCooldown, attackCooldown2, attackCooldown3, attackCooldown4, attackCooldown5, attackCooldown6, attackCooldown7, attackCooldown8;

	// Use this for initialization
	void Start () {
		rm = GameObject.FindGameObjectWithTag("PlayerUI").GetComponent<RadialMenu>();
		pc = GetComponent<PlayerControl>();
		pc.faceMouse = false;
		selection = 0;
		selection2 = 0;
		attackCooldown = false;
		attackCooldown2 = false;
		attackCooldown3 = false;
		attackCooldown4 = false;
		attackCooldown5 = false;
		attackCooldown6 = false;
		attackCooldown7 = false;
		attackCooldown8 = false;
	}
	
	// Update is called once per frame
	void Update () {
		objectPos = transform.position;
		dir = mousePos - objectPos;
		dir.Normalize();
		angle = Vector3.Angle(dir, transform.TransformDirection(Vector3.forward));
		ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		// level3 only counts together with level2, so level3 alone still gives a maximum of 1,
		// which is two abilities per slot.
		if(level2 && level3){
			maxLeftIndex = 3;
			maxRightIndex = 3;
		}else if(level2){
			maxLeftIndex = 2;
			maxRightIndex = 2;
		}else{
			maxLeftIndex = 1;
			maxRightIndex = 1;
		}
		// Q and E are exclusive within a frame; if both go down together, only Q is handled.
		if(Input.GetKeyDown(KeyCode.Q)){
			// Wraps back to 0 after the maximum; with level2 set, the maximum is 2, so presses go
			// 0, 1, 2, 0.
			if(selection == maxLeftIndex)
				selection = 0;
			else
				selection++;
		}else if(Input.GetKeyDown(KeyCode.E)){
			if(selection2 == maxRightIndex)
				selection2 = 0;
			else
				selection2++;
		}

		// Labels are rewritten every frame, and a value outside 0 to 3 leaves the previous text in
		// place.
		if(selection == 0)
			leftPower.text = "Fire Hands";
		else if(selection == 1)
			leftPower.text = "Push";
		else if(selection == 2)
			leftPower.text = "Flames";
		else if(selection == 3)
			leftPower.text = "Lightning Slash";

		if(selection2 == 0)
			rightPower.text = "Fireball";
		else if(selection2 == 1)
			rightPower.text = "Lightning Bolt";
		else if(selection2 == 2)
			rightPower.text = "Ground Charge";
		else if(selection2 == 3)
			rightPower.text = "Firebomb";

		// At most one left and one right ability fire per frame, each only while its own flag is
		// clear. The flag is set before the coroutine starts, so a repeated press within the delay
		// is ignored.
		if(!rm.menuActive){		
			if(Input.GetButtonDown("Fire1")){
				if(selection == 0 && !attackCooldown){
					attackCooldown = true;
					StartCoroutine(Cooldown(1));
					// Damage type 1 is the type that sets burning in the elemental helpers.
					PunchAttack(100, 1, 1);
					Debug.Log("Fire Hands");
				}else if(selection == 1 && !attackCooldown2){
					attackCooldown2 = true;
					StartCoroutine(Cooldown2(1.5f));
					PunchAttack(60, 3, 1);
					Debug.Log("Push");
				}else if(selection == 2 && !attackCooldown3){
					attackCooldown3 = true;
					StartCoroutine(Cooldown3(1.5f));
					// Deals 40 damage of type 1 to enemies within 10 units whose direction lies
					// within 45 degrees, half of 90, of the cone axis.
					ConeAttack(40, 1, 90.0f, 10);
					Debug.Log("Flames");
				}else if(selection == 3 && !attackCooldown4){
					attackCooldown4 = true;
					StartCoroutine(Cooldown4(2));
					PunchAttack(150, 2, 1);
					Debug.Log("Lightning Slash");
				}
			}
			
			if(Input.GetButtonDown("Fire2") || Input.GetKeyDown(KeyCode.RightShift)){
				if(selection2 == 0 && !attackCooldown5){
					attackCooldown5 = true;
					StartCoroutine(Cooldown5(1.5f));
					// The radius of 1 only matters when the prefab carries ExplosiveProjectile
					// rather than Projectile.
					ProjectileAttack(50, 1, 1, basicProjectile, true);
					Debug.Log("Fireball");
				}else if(selection2 == 1 && !attackCooldown6){
					attackCooldown6 = true;
					StartCoroutine(Cooldown6(3));
					RaycastAttack(50, 2);
					Debug.Log("Lighting bolt");
				}else if(selection2 == 2 && !attackCooldown7){
					attackCooldown7 = true;
					StartCoroutine(Cooldown7(4));
					// Hits every solid Enemy-tagged collider within 10 units, whatever the facing
					// or anything in between.
					AOEAttack(30, 2);
					Debug.Log("Ground charge");
				}else if(selection2 == 3 && !attackCooldown8){
					attackCooldown8 = true;
					StartCoroutine(Cooldown8(4));
					ProjectileAttack(40, 1, 10, explosiveProjectile, true);
					Debug.Log("Firebomb");
				}
			}
		}

		// Once any lightning bolt has been cast, the last check ray is drawn each frame.
		if(hitEnemy){
			Debug.DrawLine(hitEnemyCheck.origin, hitEnemyCheck.direction, Color.yellow);
		}
	}

	/// <summary>
	/// First raycasts up to 100 units from the camera through the mouse to find the object under
	/// the cursor, then casts from the muzzle toward that object. Damage only follows if the first
	/// thing on the muzzle line is tagged Enemy. Every hit along the line is then damaged in order
	/// of distance until a collider not tagged Enemy stops the loop, so the bolt passes through a
	/// row of enemies but not a wall.
	/// </summary>
	private void RaycastAttack(int damage, int damageType)
	{
		ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		Debug.DrawLine(ray.origin, ray.direction, Color.green);
		RaycastHit hit;
		if(Physics.Raycast(ray, out hit, 100f)){
			RaycastHit hit2;
			// This vector runs from the player's own position, not the muzzle, to the target's
			// pivot; the muzzle casts along it.
			Vector3 distance = hit.transform.position - transform.position; 
			Ray ray2 = new Ray(transform.position + Vector3.up, hit.transform.position - transform.position);
			Debug.DrawRay(transform.position, hit.point - transform.position, Color.blue);
			hitEnemyCheck = ray2;
			hitEnemy = true;
			if(Physics.Raycast(muzzle.position, distance, out hit2)){
				if(hit2.collider.tag == "Enemy"){
					// RaycastAll returns hits in no set order, hence the sort by distance below.
					var hits = Physics.RaycastAll(muzzle.position, distance);
					foreach(RaycastHit currentHit in hits.OrderBy( x => x.distance )){
						if(currentHit.collider.tag != "Enemy"){
							Debug.Log("We hit a wall");
							break;
						}
						if(currentHit.collider.GetComponent<EnemyHealth>() != null){
							currentHit.collider.GetComponent<EnemyHealth>().Hurt(damage);
							ElementalDamage(damageType, currentHit.transform.gameObject.GetComponent<EnemyHealth>());
						}
						// A PropHealth is only hurt while that component is enabled.
						if(currentHit.collider.GetComponent<PropHealth>() != null && currentHit.collider.GetComponent<PropHealth>().enabled == true){
							currentHit.collider.GetComponent<PropHealth>().Hurt (damage);
						}
						if(currentHit.collider.GetComponent<BossObjectiveHealth>() != null){
							currentHit.collider.GetComponent<BossObjectiveHealth>().Hurt (damage);
							BossObjectiveElementalDamage(damageType, currentHit.transform.gameObject.GetComponent<BossObjectiveHealth>());
						}
						// Boss damage also needs the BossObjectiveManager on the same object to
						// report opening as true.
						if(currentHit.collider.GetComponent<BossHealth>() != null && currentHit.collider.GetComponent<BossObjectiveManager>().opening == true){
							currentHit.collider.GetComponent<BossHealth>().Hurt(damage);
							BossElementalDamage(damageType, currentHit.collider.GetComponent<BossHealth>());
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Aims at the point under the cursor within 100 units; if the cursor ray hits nothing, no
	/// projectile is spawned. Settings go to a Projectile component if one is present, otherwise to
	/// ExplosiveProjectile.
	/// </summary>
	private void ProjectileAttack(int damage, int damageType, int radius, Rigidbody projectile, bool destroyOnHit)
	{
		ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		if(Physics.Raycast(ray, out hit, 100f)){
			Vector3 direction = hit.point - muzzle.position;
			direction.Normalize();
			Rigidbody projectileInst = Instantiate(projectile, muzzle.position, Quaternion.LookRotation(direction)) as Rigidbody;
			if(projectileInst.GetComponent<Projectile>() != null){
				Projectile curProj = projectileInst.GetComponent<Projectile>();
				curProj.destroyOnHit = destroyOnHit;
				curProj.damage = damage;
				curProj.damageType = damageType;
			}else{
				ExplosiveProjectile expBasicProjectile = projectileInst.GetComponent<ExplosiveProjectile>();
				expBasicProjectile.damage = damage;
				expBasicProjectile.damageType = damageType;
				expBasicProjectile.radius = radius;
			}
			Vector3 vel = direction * speed;
			// The vertical part is zeroed so the shot travels flat. For example, direction (0.6,
			// 0.8, 0) with speed 3 gives velocity (1.8, 0, 0), so a target far above or below the
			// muzzle makes the shot slower.
			projectileInst.velocity = new Vector3(vel.x, 0, vel.z);
		}
	}

	/// <summary>
	/// The cursor ray only picks a target object; the actual check is a 2-unit cast from the player
	/// toward it, and only a solid Enemy-tagged collider first on that line is hit.
	/// </summary>
	private void PunchAttack(int damage, int damageType, float cooldownTime)
	{
		ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		Debug.DrawRay(ray.origin, ray.direction, Color.green);
		RaycastHit hit;
		if(Physics.Raycast(ray, out hit, 100f)){
			RaycastHit hit2;
			Vector3 distance = hit.transform.position - transform.position; 
			if(Physics.Raycast(transform.position, distance, out hit2, 2f) && hit2.collider.tag == "Enemy" && !hit2.collider.isTrigger){
					if(hit2.collider.GetComponent<EnemyHealth>() != null){
						hit2.collider.GetComponent<EnemyHealth>().Hurt(damage);
						ElementalDamage(damageType, hit2.collider.GetComponent<EnemyHealth>());
					}
					if(hit2.collider.GetComponent<PropHealth>() != null && hit2.collider.GetComponent<PropHealth>().enabled == true){
						hit2.collider.GetComponent<PropHealth>().Hurt (damage);
					}
					if(hit2.collider.GetComponent<BossObjectiveHealth>() != null){
						hit2.collider.GetComponent<BossObjectiveHealth>().Hurt (damage);
						BossObjectiveElementalDamage(damageType, hit2.collider.GetComponent<BossObjectiveHealth>());
					}
					if(hit2.collider.GetComponent<BossHealth>() != null && hit2.collider.GetComponent<BossObjectiveManager>().opening == true){
						hit2.collider.GetComponent<BossHealth>().Hurt(damage);
						BossElementalDamage(damageType, hit2.collider.GetComponent<BossHealth>());
					}
				}
			}
		}

	private void AOEAttack(int damage, int damageType)
	{
		Collider[] colliders = Physics.OverlapSphere(transform.position, 10);
		foreach(Collider hit in colliders){
			if(hit.tag == "Enemy" && !hit.isTrigger){
				if(hit.GetComponent<EnemyHealth>() != null){
					hit.GetComponent<EnemyHealth>().Hurt(damage);
					ElementalDamage(damageType, hit.GetComponent<EnemyHealth>());
				}
				if(hit.GetComponent<PropHealth>() != null && hit.GetComponent<PropHealth>().enabled == true){
					hit.GetComponent<PropHealth>().Hurt (damage);
				}
				if(hit.GetComponent<BossObjectiveHealth>() != null){
					hit.GetComponent<BossObjectiveHealth>().Hurt (damage);
					BossObjectiveElementalDamage(damageType, hit.GetComponent<BossObjectiveHealth>());
				}
				if(hit.GetComponent<BossHealth>() != null && hit.GetComponent<BossObjectiveManager>().opening == true){
					hit.GetComponent<BossHealth>().Hurt(damage);
					BossElementalDamage(damageType, hit.GetComponent<BossHealth>());
				}
			}
		}
	}

	private void ConeAttack(int damage, int damageType, float coneAngle, float range)
	{
		Collider[] colliders = Physics.OverlapSphere(transform.position, range);
		foreach(Collider hit in colliders){
			if(hit.tag == "Enemy" && !hit.isTrigger){
				Vector3 direction = hit.transform.position - transform.position;
				// The cone axis is the transform's backward direction, forward times -1; a
				// coneAngle of 90 accepts targets up to 45 degrees from it.
				float playerHitAngle = Vector3.Angle(transform.TransformDirection(Vector3.forward) * -1, direction);
				if(playerHitAngle <= coneAngle * 0.5f){
					if(hit.GetComponent<EnemyHealth>() != null){
						hit.GetComponent<EnemyHealth>().Hurt(damage);
						ElementalDamage(damageType, hit.GetComponent<EnemyHealth>());
					}
					if(hit.GetComponent<PropHealth>() != null && hit.GetComponent<PropHealth>().enabled == true){
						hit.GetComponent<PropHealth>().Hurt (damage);
					}
					if(hit.GetComponent<BossObjectiveHealth>() != null){
						hit.GetComponent<BossObjectiveHealth>().Hurt (damage);
						BossObjectiveElementalDamage(damageType, hit.GetComponent<BossObjectiveHealth>());
					}
					// Unlike the other attacks, boss damage here does not check
					// BossObjectiveManager.opening.
					if(hit.GetComponent<BossHealth>() != null){
						hit.GetComponent<BossHealth>().Hurt(damage);
						BossElementalDamage(damageType, hit.GetComponent<BossHealth>());
					}
				}
			}
		}
	}

	/// <summary>
	/// Adds an effect only when the damage type equals the target's weakness: 1 sets burning, 2
	/// electric and 3 flung; any other type adds nothing.
	/// </summary>
	void ElementalDamage(int damageType, EnemyHealth eh)
	{
		if(damageType == eh.weakness){
			Debug.Log("He's weak");
			if(damageType == 1){
				eh.burning = true;
			}else if(damageType == 2){
				eh.electric = true;
			}else if(damageType == 3){
				eh.flung = true;
			}
		}
	}

	/// <summary>
	/// Same rule as ElementalDamage, except that type 3 has no effect on these targets.
	/// </summary>
	void BossObjectiveElementalDamage(int damageType, BossObjectiveHealth boh)
	{
		if(damageType == boh.weakness){
			Debug.Log("He's weak");
			if(damageType == 1){
				boh.burning = true;
			}else if(damageType == 2){
				boh.electric = true;
			}
		}
	}

	void BossElementalDamage(int damageType, BossHealth bh)
	{
		if(damageType == bh.weakness){
			Debug.Log("He's weak");
			if(damageType == 1){
				bh.burning = true;
			}else if(damageType == 2){
				bh.electric = true;
			}
		}
	}

	/// <summary>
	/// Clears the flag after the given seconds of scaled game time; Cooldown2 to Cooldown8 do the
	/// same for their own flags.
	/// </summary>
	IEnumerator Cooldown(float time)
	{
		yield return new WaitForSeconds(time);
		attackCooldown = false;
	}

	IEnumerator Cooldown2(float time)
	{
		yield return new WaitForSeconds(time);
		attackCooldown2 = false;
	}

	IEnumerator Cooldown3(float time)
	{
		yield return new WaitForSeconds(time);
		attackCooldown3 = false;
	}

	IEnumerator Cooldown4(float time)
	{
		yield return new WaitForSeconds(time);
		attackCooldown4 = false;
	}

	IEnumerator Cooldown5(float time)
	{
		yield return new WaitForSeconds(time);
		attackCooldown5 = false;
	}

	IEnumerator Cooldown6(float time)
	{
		yield return new WaitForSeconds(time);
		attackCooldown6 = false;
	}

	IEnumerator Cooldown7(float time)
	{
		yield return new WaitForSeconds(time);
		attackCooldown7 = false;
	}

	IEnumerator Cooldown8(float time)
	{
		yield return new WaitForSeconds(time);
		attackCooldown8 = false;
	}
}
