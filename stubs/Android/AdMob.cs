// Stand-ins for the Android native plugin's AdMob banner and interstitial, and its singleton base:
// no ad service here, each ad shown prints one line.
using System;
using UnityEngine;

public class AndroidAdMobBanner : MonoBehaviour {
	public void ShowBanner() {
		Console.WriteLine("[ad] banner shown");
	}
}

public abstract class SA_Singleton<T> where T : new() {
	public static readonly T instance = new T();
}

public class AndroidAdMobController : SA_Singleton<AndroidAdMobController> {
	public void StartInterstitialAd() {
		Console.WriteLine("[ad] interstitial shown");
	}
}
