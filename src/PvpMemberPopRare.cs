/*
 * Rare hero picker: on enable it hides every slot, then lists owned rare heroes (level above zero)
 * that are not in seats 1-5, writing their 1-based ids to PvpManager.remainRareHeroMemberNum and
 * showing one slot per id.
 */
using UnityEngine;

public class PvpMemberPopRare : MonoBehaviour
{
	public GameObject[] remainHeroObject;
	
	private PvpManager pvpManagerScript;
	
	void OnEnable ()
	{
		pvpManagerScript = GameObject.Find ("PvpManager").GetComponent <PvpManager> ();
		
		ResetList ();
	}
	
	private void ResetList ()
	{
		for (int i = 0; i < remainHeroObject.Length; i++) {
			remainHeroObject [i].SetActive (false);  
		}
		CheckRemainMember ();
	}
	
	private void CheckRemainMember ()
	{
		int rareHeroAmount = HeroInfoManager.Instance.rareHeroTypeAmount;  
		int remainHeroAmount = rareHeroAmount - 5;
		int loopCntm = 0;
		//remain number save
		pvpManagerScript.remainRareHeroMemberNum = new int[remainHeroAmount];
		
		for (int i = 0; i < rareHeroAmount; i++) {
			if (loopCntm >= remainHeroAmount) {
				break;
			}
			
			int j;
			int checkCntm = 0;

			if (HeroInfoManager.Instance.rareHeroLevelNum [i] > 0) {
				j = i + 1;
				for (int k = 0; k < 5; k++) {
					if (j == pvpManagerScript.pvpHeroMemberNum [k]) {
						checkCntm = checkCntm + 1;
					}
				}
				if (checkCntm == 0) {
					pvpManagerScript.remainRareHeroMemberNum [loopCntm] = j;
					remainHeroObject [loopCntm].SetActive (true);
					loopCntm = loopCntm + 1;
				}
			} 
		}
	}
	
	void Update ()
	{
	}
}
