/*
 * Shows a move-option toggle only when the saved flag moveItemActivate equals 1, and switches the
 * option between "on" and "off". OnOffUiRefresh is the single place that updates the sprite and
 * label, saves "moveOnOff" through StatController and mirrors the value into
 * HeroInfoManager.moveCheck.
 */
using UnityEngine;

public class MoveManager : MonoBehaviour {
	public GameObject iconMoveController;
	public UISprite iconSprite;
	public UILabel iconConditionLabel;
	public int activateCheckNum;
	public string onOffCondition;


	// Use this for initialization
	void Start () {
		ActivationCheck();
	}

	public void ActivationCheck(){

		activateCheckNum = StatController.instance.GetPrefsInt("moveItemActivate");

		onOffCondition = StatController.instance.GetPrefsString("moveOnOff");
		// This raw saved value is overwritten right after by OnOffUiRefresh, which normalizes it
		// to "on" or "off".
		HeroInfoManager.Instance.moveCheck = onOffCondition;

		if(activateCheckNum == 1){
			iconMoveController.SetActive(true);
		}else {
			iconMoveController.SetActive(false);
		}

		OnOffUiRefresh();
	}

	public void MoveOnOff(){

		// Any value other than "on", including an empty or unset one, becomes "on" on the next
		// tap.
		if(onOffCondition == "on"){
			onOffCondition = "off";
			OnOffUiRefresh();
		}else{
			onOffCondition = "on";
			OnOffUiRefresh();
		}
		SoundManager.Instance.PlaySound(SoundManager.Instance.hitButton);

	}

	private void OnOffUiRefresh(){

		// Anything not exactly "on" is treated as off and saved back as "off".
		if(onOffCondition == "on"){
			iconSprite.spriteName = "icon_move_on";
			iconConditionLabel.text = I2.Loc.ScriptLocalization.Get("Items/move_on");
			StatController.instance.SetPrefs("moveOnOff", "on");
			HeroInfoManager.Instance.moveCheck = "on";
		}else{
			iconSprite.spriteName = "icon_move_off";
			iconConditionLabel.text = I2.Loc.ScriptLocalization.Get("Items/move_off");
			StatController.instance.SetPrefs("moveOnOff", "off");
			HeroInfoManager.Instance.moveCheck = "off";
		}

	}
		
	// Update is called once per frame
	void Update () {
		
	}


}
