/*
 * Runs a level-select menu. On start it reads the saved "locker" progress value and hides the lock
 * overlay of every level that value has reached. Its button handlers load a scene by build index,
 * first showing an ad unless "removeAds" is set.
 */
using UnityEngine;

public class levelscript : MonoBehaviour {
	public GameObject level2;
	public GameObject lvlUnlock;
	public GameObject level3;
	public GameObject level4;
	public GameObject level5;
	public GameObject level6;
	public GameObject level7;
	public GameObject level8;
	public GameObject level9;
	public GameObject level10;
	public GameObject panel;
	// Use this for initialization
	void Start () {
		// The panel stays hidden until loadlevel shows it just before the scene change.
		panel.SetActive (false);
		// A first run seeds locker with 1, so every level lock from level2 up stays visible.
		if(!PlayerPrefs.HasKey("locker")){
			PlayerPrefs.SetInt ("locker", 1);
		}
		// lvlUnlock goes away from locker 9 upward, the same value that hides level9.
		if(PlayerPrefs.GetInt("locker")>=9){
			lvlUnlock.SetActive(false);
		}

		// Each levelN object hides once locker exceeds N-1; e.g. locker = 4 hides level2, level3
		// and level4 and leaves level5 onward showing.
		if(PlayerPrefs.GetInt("locker")>1){
			level2.SetActive(false);
		}
		if(PlayerPrefs.GetInt("locker")>2){
			level3.SetActive(false);
		}
		if(PlayerPrefs.GetInt("locker")>3){
			level4.SetActive(false);
		}
		if(PlayerPrefs.GetInt("locker")>4){
			level5.SetActive(false);
		}
		if(PlayerPrefs.GetInt("locker")>5){
			level6.SetActive(false);
		}
		if(PlayerPrefs.GetInt("locker")>6){
			level7.SetActive(false);
		}
		if(PlayerPrefs.GetInt("locker")>7){
			level8.SetActive(false);
		}
		if(PlayerPrefs.GetInt("locker")>8){
			level9.SetActive(false);
		}
		if(PlayerPrefs.GetInt("locker")>9){
			level10.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	 public void loadlevel(int i)
	 {
	 	// GetInt returns 0 for a missing key, so ads show until "removeAds" is set nonzero.
	 	if (PlayerPrefs.GetInt ("removeAds") == 0) {
			AdsManager.Instance.ShowInterstitial();	
		}

		print ("clicked");
		panel.SetActive (true);
		// i is a build index; the panel was activated first so it shows while loading.
		Application.LoadLevel(i);

	 }
	 public void back()
	 {
		if (PlayerPrefs.GetInt ("removeAds") == 0) {
			// Back uses the StartApp ad rather than the interstitial, under the same removeAds
			// check, then returns to scene 1.
			AdsManager.Instance.ShowStartApp();
		}
		Application.LoadLevel (1);
	 }
}
