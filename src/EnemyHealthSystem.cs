using UnityEngine;
using System.Collections;

public class EnemyHealthSystem : MonoBehaviour {
	public float attackMove;
	public float health = 3;

	/// <summary>
	/// The deer notices the lion; the blow lands a moment later unless the contact has ended
	/// (attackMove 0), and at no health left the deer dies.
	/// </summary>
	public IEnumerator attack(){
		AIAnimal animal = GetComponent<AIAnimal>();
		animal.playerOnSight = true;
		yield return new WaitForSeconds(0.2f);
		if(attackMove > 0 && !animal.dead){
			health -= attackMove;
			if(health <= 0){
				animal.dead = true;
				animal.DeadAnimal();
			}
		}
	}
}
