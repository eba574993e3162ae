/*
 * Shows an interstitial ad unless ads were removed, fills a loading bar, then loads scene index 1.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class LevelLoader : MonoBehaviour
{
	public Image LoadingBar;

	public void LoadLevel()
	{
	}

	public void Start()
	{
		if (PlayerPrefs.GetInt("removeAds") == 0)
		{
			AdsManager.Instance.ShowInterstitial();
		}
		StartCoroutine(LevelCoroutine());
	}

	private IEnumerator LevelCoroutine()
	{
		float step = 0f;
		while (step <= 10f)
		{
			LoadingBar.fillAmount = step / 10f;
			// This is the only yield, so the bar holds at 0.4 for one second; every other step
			// runs within a single frame.
			if (step == 4f)
			{
				yield return new WaitForSeconds(1f);
			}
			step++;
		}
		Application.LoadLevel(1);
	}
}
