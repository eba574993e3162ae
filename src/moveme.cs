/*
 * Patrols an object between cube1 and cube2, facing each target and then turning 90 degrees about
 * Y, and freezes while MoodyControlsTPS.pauseme is set. The first Bullet trigger stops the patrol
 * and sends it toward swimer; within 4 units of swimer after a hit it sets the static isloose flag
 * and spawns blood there. A second Bullet destroys it and adds 1 to the saved TotalScore. Touching
 * cube3 raises the shared AREASCRIPT.checkme flag, which the next Update consumes to clear hits
 * and head for cube2.
 */
using UnityEngine;

public class moveme : MonoBehaviour {
	public static bool isloose;
	public Transform cube1;
	public Transform cube2;
	public Transform swimer;
	bool ispause;
	bool headingToCube2;
	bool headingToCube1;
	public GameObject blood;
	private ParticleSystem particlesystems;
	int hits;

	// Use this for initialization
	void Start () {
		ispause = false;
		isloose = false;
		particlesystems = blood.GetComponent<ParticleSystem>();
		headingToCube2 = false;
		headingToCube1 = true;
	
	}
	
	// Update is called once per frame
	void Update () {
		ispause = MoodyControlsTPS.pauseme;
		print (Vector3.Distance (swimer.transform.position, this.transform.position));
		// Requiring hits >= 1 means an unhit object never sets isloose; blood spawns every frame
		// this holds, each copy removed after 2 seconds.
		if(Vector3.Distance(swimer.transform.position,this.transform.position)<4 && hits>=1){

			isloose=true;
			GameObject inst = (GameObject)Instantiate (blood, swimer.transform.position, swimer.transform.rotation);
			Destroy(inst, 2f);
		}
		if (hits == 1) {
			headingToCube2 = false;
			headingToCube1 = false;
			if(!ispause){			
				this.transform.position = Vector3.MoveTowards (this.transform.position, swimer.position, 1 * Time.deltaTime);
				this.transform.LookAt (swimer);
				this.transform.Rotate (0, 90, 0);
			}
		}

		// Whichever instance reads the shared flag first clears it for all the others; resetting
		// hits ends the chase and resumes patrol.
		if (AREASCRIPT.checkme) {
			headingToCube2 = true;
			AREASCRIPT.checkme = false;
			hits = 0;
		}
		// cube2 wins if both flags are set; with neither set, as after a hit, no patrol move
		// happens.
		if (!ispause) {
			if (headingToCube2) {
				this.transform.position = Vector3.MoveTowards (this.transform.position, cube2.position, 1 * Time.deltaTime);
				this.transform.LookAt (cube2);
				this.transform.Rotate (0, 90, 0);
			} else if (headingToCube1) {
				this.transform.position = Vector3.MoveTowards (this.transform.position, cube1.position, 1 * Time.deltaTime);
				this.transform.LookAt (cube1);
				this.transform.Rotate (0, 90, 0);
			}
		}
	
	}
	void OnCollisionEnter(Collision hit){
		if (hit.gameObject.tag == "cube3") {

			AREASCRIPT.checkme = true;
		}
	}
	void OnTriggerEnter(Collider cl){
		if (cl.gameObject.tag == "Bullet") {
			hits = hits+1;
			print ("it hits me yaar  koi nai mrda"+hits+"  dafa");
			if(hits==1){
				headingToCube2 = false;
				headingToCube1 =false;
			}
			// Destroy takes effect at frame end, so the score update below still runs; GetInt
			// gives 0 for a missing key, so the first kill stores 1.
			if(hits>=2){

				GameObject inst = (GameObject)Instantiate (blood, this.transform.position, this.transform.rotation);
			
				Destroy(inst, 2f);
				Destroy(this.gameObject);
				PlayerPrefs.SetInt("TotalScore",PlayerPrefs.GetInt("TotalScore")+1);
			}


		}
		// Reaching one cube flips the heading to the other.
		if (cl.gameObject.tag == "cube1") {
			headingToCube2 = true;
			headingToCube1 = false;
		} else if (cl.gameObject.tag == "cube2") {
			
			headingToCube1 = true;
			headingToCube2 = false;
		}
		if (cl.gameObject.tag == "cube3") {
			
			AREASCRIPT.checkme = true;
		}

	}
}
