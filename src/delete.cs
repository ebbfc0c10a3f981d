using UnityEngine;

public class delete : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	// Every object carrying this script is removed 3 seconds after it starts.
	Destroy(gameObject,3);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Removes the object at once, ahead of the timed removal.
	/// </summary>
	public void deleteMe()
	{
		Destroy(gameObject);
	}
}
