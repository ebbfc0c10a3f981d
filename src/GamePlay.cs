using UnityEngine;

/// <summary>
/// The hunt: its lion, its deer, and whether it has started.
/// </summary>
public class GamePlay : MonoBehaviour {
	public static bool GameStart;
	public GameObject PlayerVehicle;
	public GameObject[] parkingArea;
	public int totalParked;
	public GameObject[] Enemy_;

	// Use this for initialization
	void Start () {
		GameStart = true;
	}
}
