using UnityEngine;

/// <summary>
/// On the sniper's camera: isUnderWater while below the surface (y &lt; 0), isTriggerWater while
/// inside a trigger tagged "Water".
/// </summary>
public class CameraUnderwater : MonoBehaviour {
	public static bool isUnderWater;
	public static bool isTriggerWater;

	void Start () {
		isTriggerWater = false;
	}

	void Update () {
		isUnderWater = transform.position.y < 0;
	}

	void OnTriggerEnter (Collider other) {
		if (other.gameObject.tag == "Water") {
			isTriggerWater = true;
		}
	}

	void OnTriggerExit (Collider other) {
		if (other.gameObject.tag == "Water") {
			isTriggerWater = false;
		}
	}
}
