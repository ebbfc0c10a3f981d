using UnityEngine;

// Place the script in the Camera-Control group in the component menu
[AddComponentMenu("Camera-Control/Smooth Follow CSharp")]
public class SmoothFollowCSharp : MonoBehaviour {
  
  // The target we are following
  public Transform target;
  // The distance in the x-z plane to the target
  public float distance = 10.0f;
  // the height we want the camera to be above the target
  public float height = 5.0f;
  // How much we damp height and rotation changes
  public float heightDamping = 2.0f;
  /// <summary>
  /// Damping is multiplied by deltaTime, so a value of 3 closes about 5% of the angle gap per frame
  /// at 60 fps.
  /// </summary>
  public float rotationDamping = 3.0f;

void LateUpdate () {
	// Early out if we don't have a target
	if (!target)
		return;

	// Calculate the wanted rotation and height
	float wantedRotationAngle = target.eulerAngles.y;
	// Height follows the target's world y plus the offset; only the y-axis angle is followed,
	// never pitch or roll.
	float wantedHeight = target.position.y + height;

	float currentRotationAngle = transform.eulerAngles.y;
	float currentHeight = transform.position.y;

	// Damp the rotation around the y-axis
	currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);

	// Damp the height
	currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);

	// Convert the angle into a rotation
	Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

	// Set the position of the camera on the x-z plane to distance meters behind the target
	transform.position = target.position;
	// Rotating forward by the damped angle puts the camera distance units behind where the target
	// faces, flattened to the x-z plane.
	transform.position -= currentRotation * Vector3.forward * distance;

	// Set the height of the camera
	transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);

	// Always look at the target
	transform.LookAt(target);
}
}
