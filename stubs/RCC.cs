// Stand-in for the car-controller asset's camera and on-screen button, as fields only: the host
// sets them as a finger would.
using UnityEngine;

public class RCCCarCamera : MonoBehaviour {
	public Transform playerCar;
}

public class RCCUIController : MonoBehaviour {
	public bool pressing;
}
