/*
 * Passes the lion's attack mode to the EnemyHealthSystem of a "deer"-tagged collider and starts
 * that system's attack coroutine. On entry it strikes only while an attack clip plays, and
 * LionControll also calls attack directly. Leaving resets attackMove to 0 and drops the reference.
 */
using UnityEngine;

public class Lion : MonoBehaviour {
    public float attackMode;
	EnemyHealthSystem healthSystem;
	// Use this for initialization
	void Start () {
		attackMode = 0f;
	}
	void OnTriggerEnter(Collider collider){
		if (collider.gameObject.tag == "deer"){
			healthSystem = collider.gameObject.GetComponent<EnemyHealthSystem>();
			if(transform.GetComponentInChildren<Animation>().IsPlaying("Lion_Attack2") || transform.GetComponentInChildren<Animation>().IsPlaying("Lion_Attack") )
            {
				attack();
			}
		}
	}
	void OnTriggerExit(Collider collider){
		if (collider.gameObject.tag == "deer") {
			Debug.Log(collider.gameObject.name);
			if (healthSystem == null) {
				return;
			}
			healthSystem.attackMove = 0f;
			healthSystem = null;
		}
	}
	public void attack(){
		Debug.Log(attackMode);
		if (healthSystem) {
			healthSystem.attackMove = attackMode;
			StartCoroutine(healthSystem.attack());
		}
	}

}
