using UnityEngine;

/// <summary>
/// Switches between the third-person camera and the sniper (first-person) view. hidemeon is true
/// while the first-person view is on.
/// </summary>
public class CameraManager : MonoBehaviour {
	public static CameraManager instance;
	public static bool hidemeon;
	public GameObject tpsCamera;
	public GameObject sniper;

	void Awake () {
		instance = this;
		hidemeon = sniper.activeSelf;
	}

	public void CamViewChange () {
		hidemeon = !sniper.activeSelf;
		sniper.SetActive (hidemeon);
		tpsCamera.SetActive (!hidemeon);
	}
}
