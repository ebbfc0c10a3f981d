/*
 * Drives a NavMeshAgent creature. While the player is out of sight, it loops through the children
 * of the object tagged "wayPoint", starting at a random child. Once the player is in sight, it
 * runs away or closes in, depending on type. The public playerOnSight and dead flags pick the
 * branch each frame. A dead animal is left alone by Update.
 */
using UnityEngine;

public class AIAnimal : MonoBehaviour {
	private GameObject waypoint;
	private int NextDest = 0;
	private NavMeshAgent agent;
	public bool playerOnSight;

	public GameObject Player;

	public enum AnimalType {
		Fleet,
		attack
	}

	public AnimalType type;
	public float walkSpeed;
	public float runSpeed;

	public bool dead;

	private string[] animationName;

	// Use this for initialization
	void Start () {
		dead = false;
		agent = GetComponent<NavMeshAgent> ();
		playerOnSight = false;
		// Clip names are stored in the component's own order; index 1 plays while roaming, 2 while
		// the player is in sight, 3 on death.
		getAnimationNames(GetComponent<Animation>());

		waypoint = GameObject.FindGameObjectWithTag("wayPoint");
		NextDest = Random.Range (0, waypoint.transform.childCount);
		LevelData = (TrollyManagement)FindObjectOfType(typeof(TrollyManagement));
	}

	TrollyManagement LevelData;

	// Update is called once per frame
	void Update () {
		if(!playerOnSight && !dead){
			// Once within 0.5 of its target, the animal is sent to the next child and the index
			// wraps, so with 4 children it goes from 3 back to 0.
			if(agent.remainingDistance < 0.5f){
				agent.SetDestination (waypoint.transform.GetChild (NextDest).position);
				NextDest = ( NextDest + 1 ) % waypoint.transform.childCount;
			}
			if(agent.remainingDistance > 0.5f){
				GetComponent<Animation>().CrossFade(animationName[1]);
			}
			if(GetComponent<Animation>().IsPlaying(animationName[1])){
				agent.speed = walkSpeed;
			}
		} else if(playerOnSight && !dead){
			if(type == AnimalType.Fleet){
				// Fleet aims 8 units past the player, away from it, and attack stops 1.5 units
				// short. With the animal at the origin and the player at (3,0,4), fleeing targets
				// (-1.8,0,-2.4) and attacking targets (2.1,0,2.8).
				Vector3 run = transform.position - Player.transform.position;
				agent.SetDestination (Player.transform.position + run.normalized * 8);
			}else if(type == AnimalType.attack){
				Vector3 Attack = Player.transform.position - transform.position;
				agent.SetDestination (Player.transform.position - Attack.normalized * 1.5f);
			}

			if(agent.remainingDistance > 0.5f){
				GetComponent<Animation>().CrossFade(animationName[2]);
			}

			if(GetComponent<Animation>().IsPlaying(animationName[2])){
				agent.speed = runSpeed;
			}
		}
	}

	private void getAnimationNames(Animation anim){
		// The array holds at least four entries, so indices 1 to 3 exist even when fewer clips are
		// attached; unfilled slots stay null.
		animationName = new string[Mathf.Max(4, anim.GetClipCount())];
		int i = 0;
		foreach(AnimationState state in anim){
			animationName[i] = state.name;
			i ++;
		}
	}


	public void DeadAnimal(){
		GetComponent<Animation>().CrossFade(animationName[3]);
	}
}
