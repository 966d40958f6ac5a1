/*
 * Basic hero picker: on enable it hides every list slot, then lists each basic hero id from 1 to
 * heroesGetNum that is not already in seats 6-10, storing the ids in
 * PvpManager.remainBasicHeroMemberNum and showing one slot per id.
 */
using UnityEngine;

public class PvpMemberPopBasic : MonoBehaviour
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
		int basicHeroAmount = HeroInfoManager.Instance.heroesGetNum;  
		// Five basic seats are filled, so heroesGetNum - 5 ids remain; with 8 heroes and seats
		// holding 8, 7, 6, 5 and 4, the list is 1, 2 and 3.
		int remainHeroAmount = basicHeroAmount - 5;
		int loopCntm = 0;
		
		//remain number save
		pvpManagerScript.remainBasicHeroMemberNum = new int[remainHeroAmount];
		
		for (int i = 0; i < basicHeroAmount; i++) {
			if (loopCntm >= remainHeroAmount) {
				break;
			}
			
			int j;
			int checkCntm = 0;
			j = i + 1;
			for (int k = 5; k < 10; k++) {
				if (j == pvpManagerScript.pvpHeroMemberNum [k]) {
					checkCntm = checkCntm + 1;
				}
			}
			if (checkCntm == 0) {
				pvpManagerScript.remainBasicHeroMemberNum [loopCntm] = j;
				remainHeroObject [loopCntm].SetActive (true);  
				loopCntm = loopCntm + 1; 
			}
		}
	}
	
	void Update ()
	{
	}
}
