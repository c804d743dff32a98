// Stand-in for the Admob and ZenmenoUnity ad plug-ins: prints the ad that would show.
using UnityEngine;

public class Admob : MonoBehaviour
{
	public void ShowInterstitial()
	{
		print("ad: interstitial");
	}
}

public class ZenmenoUnity : MonoBehaviour
{
	public void ShowAds()
	{
		print("ad: more games");
	}

	public void ShowExitAds()
	{
		print("ad: exit");
		Application.Quit();
	}
}
