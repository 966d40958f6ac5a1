// Stand-in for AdMobBanner, the banner script of the Google Mobile Ad plugin: keeps whether the banner is shown.
using UnityEngine;

public class AdMobBanner : MonoBehaviour
{
	public bool bannerShown;

	public void ShowBanner() { bannerShown = true; }

	public void HideBanner() { bannerShown = false; }
}
