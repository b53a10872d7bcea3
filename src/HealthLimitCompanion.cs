/*
 * Each frame, copies the health value of a health component on the same object into the linked
 * LimitTrigger's index. Start finds which of four health component kinds are present, and Update
 * reads the first one present.
 */
using UnityEngine;

public class HealthLimitCompanion : MonoBehaviour {

	public LimitTrigger lt;
	private EnemyHealth eh;
	private BossHealth bh;
	private BossObjectiveHealth boh;
	private PropHealth ph;
	private bool hasEH;
	private bool hasBH;
	private bool hasBOH;
	private bool hasPH;
		
	void Start(){
		hasEH = false;
		hasBH = false;
		hasBOH = false;
		hasPH = false;
		if(GetComponent<EnemyHealth>() != null){
			eh = GetComponent<EnemyHealth>();
			hasEH = true;
		}
		if(GetComponent<BossObjectiveHealth>() != null){
			boh = GetComponent<BossObjectiveHealth>();
			hasBOH = true;
		}
		if(GetComponent<BossHealth>() != null){
			bh = GetComponent<BossHealth>();
			hasBH = true;
		}
		if(GetComponent<PropHealth>() != null){
			ph = GetComponent<PropHealth>();
			hasPH = true;
		}
	}
	void Update () {
		// If several kinds are present, this chain's order decides which one wins, not the order
		// Start looked them up in.
		if(hasEH){
			lt.index = eh.health;
		}else if(hasBH){
			lt.index = bh.health;
		}else if(hasBOH){
			lt.index = boh.health;
		}else if(hasPH){
			lt.index = ph.health;
		}
	}
}
