using UnityEngine;

/// <summary>
/// On the sniper, beside MoodyControlsFPS: zooms the camera and fires the level's bullets.
/// </summary>
public class GunHanddle : MonoBehaviour {
	public Camera cam;
	public GameObject bullet;
	public float zoomedView = 20f;
	public float normalView = 60f;
	public float bulletSpeed = 40f;

	public void Zoom () {
		if (MoodyControlsFPS.isZoomed) {
			cam.fieldOfView = zoomedView;
		} else {
			cam.fieldOfView = normalView;
		}
	}

	/// <summary>
	/// Uses one of the level's bullets and fires it along the camera's forward. With none left it
	/// does nothing.
	/// </summary>
	public void Shoot () {
		if (gamecontroller.number_ofbullets > 0) {
			gamecontroller.number_ofbullets--;
			GameObject inst = (GameObject)Instantiate (bullet, cam.transform.position, cam.transform.rotation);
			inst.GetComponent<Rigidbody> ().velocity = cam.transform.forward * bulletSpeed;
			Destroy (inst, 3f);
		}
	}
}
