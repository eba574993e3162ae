using UnityEngine;

/// <summary>
/// On the diver: swims up while Jump is held and down while Crouch is held, in scaled time, so it
/// holds in pause.
/// </summary>
public class swimcontroller : MonoBehaviour {
	public float speed = 2f;

	// Update is called once per frame
	void Update () {
		if (MoodyControlsTPS.isJump) {
			transform.position = transform.position + Vector3.up * speed * Time.deltaTime;
		}
		if (MoodyControlsTPS.isCrouch) {
			transform.position = transform.position - Vector3.up * speed * Time.deltaTime;
		}
	}
}
