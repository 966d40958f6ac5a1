using UnityEngine;

public class PvpLauncher : MonoBehaviour {


	ServerDataManager serverDataManagerScript;

	NavigationManager navigationManagerScript;


	void Awake () {
		// 다음 씬 이동을 절차적으로 처리하기 위한 네비게이션 스크립트를 호출
		navigationManagerScript = GameObject.Find ("NavigationManager").GetComponent<NavigationManager> ();
		serverDataManagerScript = GameObject.Find ("ServerDataManager").GetComponent<ServerDataManager> ();
	}

	// Use this for initialization
	void Start () {

	}



	/// <summary>
	/// Dueling opens only with at least five normal heroes and at least five rare heroes; otherwise
	/// the condition popup is shown.
	/// </summary>
	public void HeroCountCheck()
	{
		// 용사의 숫자 체크
		if(HeroInfoManager.Instance.heroesGetNum >= 5 && HeroInfoManager.Instance.rareHeroGetAmount >= 5){
			SaveDataCheck ();
		} else {
			// 용사가 다섯마리보다 작을때 pvpCondition 팝업
			navigationManagerScript.OpenPvpCondition();
		}
	}


	void SaveDataCheck()
	{
		serverDataManagerScript.PvpEnterButton ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}


}
