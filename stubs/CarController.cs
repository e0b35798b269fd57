// Stand-in for the car's controller, the vehicle physics that is not among the game's files: it
// takes the steering messages of the steer buttons and GameOver's DisableInput/EnableInput, and
// logs them. Nothing drives.
using UnityEngine;

public class CarController : MonoBehaviour
{
	void SteerLeft() { Debug.Log("Car: steer left"); }

	void SteerRight() { Debug.Log("Car: steer right"); }

	void SteerRelease() { Debug.Log("Car: steer released"); }

	void DisableInput() { Debug.Log("Car: input disabled"); }

	void EnableInput() { Debug.Log("Car: input enabled"); }
}
