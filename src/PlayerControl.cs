/*
 * Moves and turns the player from WASD on each physics step, and starts dodges on the Jump button.
 * Held keys become dX and dZ, each -1, 0 or 1, which pick an animator Direction value and an x/z
 * velocity pair turned 45 degrees from the key axes. A second mapping picks the sprite and yaw.
 * Dodge raises moveMag, which later steps multiply in, and sets the invincible flag on the
 * PlayerHealth it shares. Nothing is moved or turned while viewingTextBox is set.
 */
using UnityEngine;
using System.Collections;

public class PlayerControl : MonoBehaviour {

	public float moveMag = 5, dodgeMag = 15, dodgeDuration = .5f;

	public bool viewingTextBox;
	public Vector3 mousePos, objectPos;
	public float angle;
	public bool rotate;
	public Sprite[] directions;
	private Animator anim;
	public bool faceMouse;
	private SpriteRenderer rend;
	private PlayerHealth ph;
	private GameObject playerUI;
	public float dX = 0, dZ = 0;
	private float xVel, zVel;
	private int dodges;
	
	// Use this for initialization
	void Start () {
		faceMouse = false;
		anim = GetComponent<Animator>();
		anim.SetInteger("Direction", 0);
		ph = GetComponent<PlayerHealth>();
		rend = GetComponent<SpriteRenderer>();
		viewingTextBox = false;
		dX = 0;
		dZ = 0;
	}
	
	void FixedUpdate() {
		// Starting from the current velocity keeps the vertical component, such as gravity; only x
		// and z are overwritten.
		Vector3 vel = rigidbody.velocity;

		// W wins over S, and D over A, when both are held.
		if(Input.GetKey(KeyCode.W)){
			dZ = 1;
		}else if(Input.GetKey(KeyCode.S)){
			dZ = -1;
		}else{
			dZ = 0;
		}
		
		if(Input.GetKey(KeyCode.D)){
			dX = 1;
		}else if(Input.GetKey(KeyCode.A)){
			dX = -1;
		}else{
			dX = 0;
		}

		mousePos = Input.mousePosition;
		objectPos = Camera.main.WorldToScreenPoint(transform.position);
		Vector3 dir = mousePos - objectPos; 
		dir.Normalize();
		angle = Vector3.Angle(dir, transform.TransformDirection(Vector3.forward));
		if(faceMouse)
			Debug.Log ("rotated");
		// While viewingTextBox is set, velocity, animation, dodge input and facing are all left
		// untouched.
		if(!viewingTextBox){
				if(dX == 0 && dZ == 1){
					xVel = 1;
					zVel = 1;
					anim.SetInteger("Direction", 1);
				}else if(dX == 0 && dZ == -1){
					xVel = -1;
					zVel = -1;
					anim.SetInteger("Direction", 2);
				}else if(dX == 1 && dZ == 0){
					xVel = 1;
					zVel = -1;
					anim.SetInteger("Direction", 3);
				}else if(dX == -1 && dZ == 0){
					xVel = -1;
					zVel = 1;
					anim.SetInteger("Direction", 4);
				}else if(dX == 1 && dZ == 1){
					xVel = 1;
					zVel = 0;
					anim.SetInteger("Direction", 5);
				}else if(dX == -1 && dZ == 1){
					xVel = 0;
					zVel = 1;
					anim.SetInteger("Direction", 6);
				}else if(dX == 1 && dZ == -1){
					xVel = 0;
					zVel = -1;
					anim.SetInteger("Direction", 7);
				}else if(dX == -1 && dZ == -1){
					xVel = -1;
					zVel = 0;
					anim.SetInteger("Direction", 8);
				}else{
					xVel = 0;
					zVel = 0;
					anim.SetInteger("Direction", 0);
				}
			// The pair is not normalized. With moveMag 5, W alone gives (1, 1) times 5, about 7.07
			// units per second, while W with D gives (1, 0) times 5, which is 5.
			vel.x = xVel * moveMag;
			vel.z = zVel * moveMag;
			rigidbody.velocity = vel;
			if(Input.GetButtonDown("Jump"))
				StartCoroutine(Dodge());
			// With no keys held, no branch matches, so the last sprite and rotation stay;
			// directions needs at least 8 entries.
			if(dX == 0 && dZ == 1){
				rend.sprite = directions[0];
				rigidbody.rotation = Quaternion.Euler(new Vector3(0, 225, 0));
			}else if(dX <= -1 && dZ == 1){
				rend.sprite = directions[1];
				rigidbody.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
			}else if(dX == -1 && dZ == 0){
				rend.sprite = directions[2];
				rigidbody.rotation = Quaternion.Euler(new Vector3(0, 135, 0));
			}else if(dX == -1 && dZ <= -1){
				rend.sprite = directions[3];
				rigidbody.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
			}else if(dX == 1 && dZ == 0){
				rend.sprite = directions[6];
				rigidbody.rotation = Quaternion.Euler(new Vector3(0, 315, 0));
			}else if(dX == 1 && dZ == 1){
				rend.sprite = directions[7];
				rigidbody.rotation = Quaternion.Euler(new Vector3(0, 270, 0));
			}else if(dX == 0 && dZ == -1){
				rend.sprite = directions[4];
				rigidbody.rotation = Quaternion.Euler(new Vector3(0, 45, 0));
			}else if(dX == 1 && dZ >= -1){
				rend.sprite = directions[5];
				rigidbody.rotation = Quaternion.Euler(new Vector3(0, 360, 0));
			}
		}
	}

	/// <summary>
	/// Speed goes to dodgeMag and damage is ignored for dodgeDuration, then speed goes back to a
	/// fixed 5 and not to the inspector value; a dodge started meanwhile runs its own full duration.
	/// </summary>
	IEnumerator Dodge()
	{
		// The counter lets only the last of several overlapping dodges restore things. For
		// example, two dodges 0.2 s apart with duration 0.5 end at 0.5 s (count 2 to 1, exit) and
		// 0.7 s (1 to 0, restore).
		dodges++;
		moveMag = dodgeMag;
		ph.invincible = true;
		yield return new WaitForSeconds(dodgeDuration);
		if(--dodges > 0)
			yield break;
		moveMag = 5;
		ph.invincible = false;
	}
}
