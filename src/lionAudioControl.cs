using UnityEngine;

/// <summary>
/// The lion's sounds: a close strike (1), a leap (2) and the run (3).
/// </summary>
public class lionAudioControl : MonoBehaviour {
	public AudioSource lionAudioSource;
	public AudioClip lionSound_1;
	public AudioClip lionSound_2;
	public AudioClip lionSound_3;
}
