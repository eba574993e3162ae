/*
 * Button handlers that call each AdsManager ad method directly, with no removeAds check, plus
 * Restart, which reloads the current scene by index.
 */
using UnityEngine;
using UnityEngine.Advertisements;
public class testAdd : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void Restart(){
		Application.LoadLevel (Application.loadedLevel);
	}
	public void tst_unity(){

		AdsManager.Instance.ShowUnityAdd ();
	}
	public void tst_Admob(){
		
		AdsManager.Instance.ShowInterstitial ();
	}
	public void tst_hyzapp(){
		
		AdsManager.Instance.ShowHeyzappadd ();
	}
	public void tst_startapp(){
		
		AdsManager.Instance.ShowStartApp ();
	}
}
