using UnityEngine;

public class gamecontroller : MonoBehaviour {
	public int numberbullets;
	public int timer;
	public int enmeiestotal;

	public static int number_ofbullets;
	public static int enemy_total;
	public static int timer_total;

	// Use this for initialization
	void Start () {
		// Copied once in Start, so later edits to these instance fields aren't seen.
		number_ofbullets = numberbullets; 
	
		timer_total = timer;

		enemy_total = enmeiestotal;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
