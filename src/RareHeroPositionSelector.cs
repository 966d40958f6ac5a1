/*
 * Handles a position button tap: saves the detail-view hero into this button's slot, re-places the
 * town heroes, refreshes the panel sprites and closes the detail view.
 */
using UnityEngine;

public class RareHeroPositionSelector : MonoBehaviour {


	public int	selectedPosNum;

	RareHeroPopUp	rareHeroPopUpScript;
	RareHeroManager	rareHeroManagerScript;


	void OnEnable (){
		rareHeroPopUpScript = GameObject.Find("RareHeroPopUp").GetComponent<RareHeroPopUp>();
		rareHeroManagerScript = GameObject.Find("RareHeroManager").GetComponent<RareHeroManager>();
	}

	public void PositionSelection()
	{
		SoundManager.Instance.PlaySound (SoundManager.Instance.hitButton);
		
		Debug.Log (selectedPosNum);

		rareHeroPopUpScript.SelectPostionAction (selectedPosNum);
		rareHeroManagerScript.RareHeroInTownAction ();
		// Must come after the save above, because it reloads all three slots from the saved prefs.
		rareHeroPopUpScript.ShuffleHeroSetAction ();
		rareHeroPopUpScript.DetailViewPopUpClose ();
	}

	// Update is called once per frame
	void Update () {
	
	}



}
