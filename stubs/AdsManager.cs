// Stand-in for the ad service, not a real one: it shows no ad, and prints each request as "ad METHOD".
using System;

public class AdsManager
{
	public static readonly AdsManager Instance = new AdsManager();

	public void ShowInterstitial() => Ask(nameof(ShowInterstitial));
	public void ShowUnityAdd() => Ask(nameof(ShowUnityAdd));
	public void ShowHeyzappAmob() => Ask(nameof(ShowHeyzappAmob));
	public void ShowHeyzappadd() => Ask(nameof(ShowHeyzappadd));
	public void ShowStartApp() => Ask(nameof(ShowStartApp));

	static void Ask(string method)
	{
		Console.WriteLine("ad " + method);
	}
}
