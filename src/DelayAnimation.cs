/*
 * Loops forever: plays the object's animation and roarSound, waits 5 to 7 whole seconds, then
 * starts the cycle again.
 */
using UnityEngine;
using System.Collections;

public class DelayAnimation : MonoBehaviour {
	public AudioSource roarSound;
	// Use this for initialization
	void Start () {
		StartCoroutine(delayAnimation());
	}

	IEnumerator delayAnimation(){
		// The integer Range excludes 3, so this always waits 2 seconds.
		yield return new WaitForSeconds(Random.Range(2,3));
		GetComponent<Animation>().Play();
		roarSound.Play();
		yield return new WaitForSeconds(Random.Range(5,8));
		StartCoroutine(delayAnimation());
	}
}
