/*
 * Shows one lineup seat in the lounge: on enable it looks up the hero id for its 1-based seat and
 * sets the sprite, and a tap records the seat on PvpManager, opens the rare or basic picker and
 * moves the selection arrow.
 */
using UnityEngine;

public class PvpHeroListObj : MonoBehaviour
{
	public string pvpHeroType;
	public int pvpHeroSitNum;
	public int pvpHeroChaNum;
	public UISprite pvpHeroSprite;
	public GameObject selectedMark;
	private Vector3 arrowPosition;
	private PvpManager pvpManagerScript;
	
	void OnEnable ()
	{
		pvpManagerScript = GameObject.Find ("PvpManager").GetComponent <PvpManager> ();
		
		ResetHeroSetting ();
		
	}
	
	private void ResetHeroSetting ()
	{
		pvpHeroChaNum = pvpManagerScript.pvpHeroMemberNum [pvpHeroSitNum - 1];
		
		if (pvpHeroType == "rare") {
			// Rare seats use the "nhero" sprite prefix and others "hero", so hero id 3 gives
			// "nhero3" or "hero3".
			pvpHeroSprite.spriteName = "nhero" + (pvpHeroChaNum).ToString ();
		} else {
			pvpHeroSprite.spriteName = "hero" + (pvpHeroChaNum).ToString ();
		}
	}
	
	public void HeroMemberChange ()
	{
		pvpManagerScript.nowSelectedSeatNum = pvpHeroSitNum;
		
		if (pvpHeroType == "rare") {
			pvpManagerScript.OpenRareHeroPop ();
		} else {
			pvpManagerScript.OpenBasicHeroPop ();
		}
		NowSelectedHeroArrow ();
		
	}
	
	private void NowSelectedHeroArrow ()
	{
		GameObject arrow = GameObject.FindGameObjectWithTag ("arrow");
		Destroy (arrow);
		
		int tempNum = pvpHeroSitNum - 1;
		// The top row (y 1.4) holds seats 1-5 and the bottom row (y 0.1) seats 6-10, with the same
		// five x columns; seat 7 maps to index 6, so the arrow goes to (-4.7, 0.1).
		float[] arrowX = new float[10] {-5.9f, -4.7f, -3.7f, -2.5f, -1.4f, -5.9f, -4.7f, -3.7f, -2.5f, -1.4f};
		float[] arrowY = new float[10] {1.4f, 1.4f, 1.4f, 1.4f, 1.4f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f}; 
		
		Vector3 arrowVector = new Vector3 (arrowX [tempNum], arrowY [tempNum], 0f);
		Instantiate (pvpManagerScript.arrowObject, arrowVector, Quaternion.identity);
		
	}
	
	void Update ()
	{
	}
}
