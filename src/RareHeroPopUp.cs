using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Popup for summoning rare heroes for stones, listing them, showing one hero's stats and placing
/// three heroes in town. Town slots are stored in prefs RandomRareHero1 (center), 2 (left) and 3
/// (right).
/// </summary>
public class RareHeroPopUp : MonoBehaviour {

	public GameObject rareHeroListView, rareHeroDetailView, rareHeroPositionSelector;
	
	public GameObject rareHeroResultView;
	public UISprite summonHeroSprite;
	public UILabel summonHeroNameLabel;
	public UILabel summonHeroInfoLabel;

	public UISprite[] heroImgSet;
	public UILabel d_heroLevelLabel;
	public UILabel d_heroAttackLabel;
	public UILabel d_heroEnergyLabel;
	public UILabel d_heroSpeedLabel;
	public UILabel d_heroNameLabel;
	public UILabel d_heroInfoLabel;

	public GameObject bt_shuffle_disable, bt_shuffle_enable;

	// 용자리에 배치되어 있는 스프라이트
	public UISprite inGameHeroSprite_Center;
	public UISprite inGameHeroSprite_Left;
	public UISprite inGameHeroSprite_Right;


	GameObject[]	rareHeroListObject;
	int 			rareHeroTargetNum;
	int 			detailViewRareHeroNum;

	bool 			summonIng;
	bool			secondHeroNum;
	bool			thirdHeroNum;

	public	GameObject	mentLackStone;

	// 레어히어로 매니저
	RareHeroManager		rareHeroManagerScript;



	// Use this for initialization
	void OnEnable ()
	{
		// Looked up on every enable, so a RareHeroManager object must exist in the scene whenever
		// the popup opens.
		rareHeroManagerScript = GameObject.Find("RareHeroManager").GetComponent<RareHeroManager>();
		// 용 리스트 오브젝트 사냥
		rareHeroListObject = GameObject.FindGameObjectsWithTag("rarehero_list");

		// 용사 소환하기가 가능한 상황인지 체크
		summonIng = false;

		// Runs on every open, so the shuffle button and town sprites follow the current owned-hero
		// count.
		CheckRareHeroAmount ();

	}

	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// Recounts owned heroes first, because the branch below reads activatedHeroAmount.
	/// </summary>
	void CheckRareHeroAmount()
	{
		// 레어히어로 활성화 갯수 체크
		rareHeroManagerScript.CheckRareHeroAmount ();
		
		// 레어히어로 수량이 4이상이면
		if (rareHeroManagerScript.activatedHeroAmount >= 4) {
			// Shuffle 버튼을 활성화
			SetInGameHeroSprite_max ();
			
			// Shuffling needs at least four owned heroes; with three or fewer every hero is
			// already placed, so there is nothing to choose.
			bt_shuffle_enable.SetActive (true);
			bt_shuffle_disable.SetActive (false);
		} else {
			SetInGameHeroSprite_mini ();
			
			bt_shuffle_enable.SetActive (false);
			bt_shuffle_disable.SetActive (true);
		}
	}
	
	
	/// <summary>
	/// With three or fewer heroes, slots are filled in list order. Only the count of exactly three
	/// writes the slot prefs, so with two, one or zero the stored slots stay as they were.
	/// </summary>
	void SetInGameHeroSprite_mini()
	{
		inGameHeroSprite_Center.gameObject.SetActive (true);
		inGameHeroSprite_Left.gameObject.SetActive (true);
		inGameHeroSprite_Right.gameObject.SetActive (true);
		
		
		// 보유레어히어로가 3명일때
		if (rareHeroManagerScript.activatedHeroAmount == 3) {
			// 스프라이트 출력
			inGameHeroSprite_Center.spriteName = "nhero" + rareHeroManagerScript.activatedHeroCheck [0].ToString ();
			inGameHeroSprite_Left.spriteName = "nhero" + rareHeroManagerScript.activatedHeroCheck [1].ToString ();
			inGameHeroSprite_Right.spriteName = "nhero" + rareHeroManagerScript.activatedHeroCheck [2].ToString ();

			StatController.instance.SetPrefs ("RandomRareHero1", rareHeroManagerScript.activatedHeroCheck [0]);
			StatController.instance.SetPrefs ("RandomRareHero2", rareHeroManagerScript.activatedHeroCheck [1]);
			StatController.instance.SetPrefs ("RandomRareHero3", rareHeroManagerScript.activatedHeroCheck [2]);
			
			// 보유레어히어로가 2명일때
		} else if (rareHeroManagerScript.activatedHeroAmount == 2) {
			// 스프라이트 출력
			inGameHeroSprite_Center.spriteName = "nhero" + rareHeroManagerScript.activatedHeroCheck [0].ToString ();
			inGameHeroSprite_Left.spriteName = "nhero" + rareHeroManagerScript.activatedHeroCheck [1].ToString ();
			inGameHeroSprite_Right.gameObject.SetActive (false);
			
			// 보유레어히어로가 1명일때
		} else if (rareHeroManagerScript.activatedHeroAmount == 1) {
			// 스프라이트 출력
			inGameHeroSprite_Center.spriteName = "nhero" + rareHeroManagerScript.activatedHeroCheck [0].ToString ();
			inGameHeroSprite_Left.gameObject.SetActive (false);
			inGameHeroSprite_Right.gameObject.SetActive (false);
			
			// 보유레어히어로가 0명일때
		} else {
			// 레어용사 오브젝트 비활성화
			inGameHeroSprite_Center.gameObject.SetActive (false);
			inGameHeroSprite_Left.gameObject.SetActive (false);
			inGameHeroSprite_Right.gameObject.SetActive (false);
		}
	}
	
	/// <summary>
	/// With four or more heroes, the saved slot prefs decide the sprites rather than list order.
	/// </summary>
	void SetInGameHeroSprite_max()
	{
		// 레어용사 오브젝트 활성화
		inGameHeroSprite_Center.gameObject.SetActive (true);
		inGameHeroSprite_Left.gameObject.SetActive (true);
		inGameHeroSprite_Right.gameObject.SetActive(true);
		
		ShuffleHeroSetAction ();
	}
	
	
	
	// 레어용자 자리셔플 함수
	public void ShuffleHeroSet ()
	{
		// Draws three indices until they are all different. Below three owned heroes this loop
		// never ends, so callers must keep the four-or-more check.
		secondHeroNum = true;
		
		while (secondHeroNum == true) {
			// 오우선 세명의 레어히어로 넘버를 랜덤하게 뽑음
			int targetNum_1st = Random.Range (0, rareHeroManagerScript.activatedHeroAmount);
			int	targetNum_2nd = Random.Range (0, rareHeroManagerScript.activatedHeroAmount);
			int	targetNum_3rd = Random.Range (0, rareHeroManagerScript.activatedHeroAmount);
			
			
			// 뽑힌 세명의 레어히어로 넘버가 중복이면, 반복 루프 다시 시작
			if(targetNum_1st != targetNum_2nd && targetNum_2nd != targetNum_3rd && targetNum_1st != targetNum_3rd){
				// 중복이 아니면, 인게임용사1~3의 중앙, 좌, 우 에 포지션값을 부여
				rareHeroManagerScript.inGameHeroNum_Center = rareHeroManagerScript.activatedHeroCheck[targetNum_1st];
				rareHeroManagerScript.inGameHeroNum_Left = rareHeroManagerScript.activatedHeroCheck[targetNum_2nd];
				rareHeroManagerScript.inGameHeroNum_Right = rareHeroManagerScript.activatedHeroCheck[targetNum_3rd];
				
				
				StatController.instance.SetPrefs ("RandomRareHero1", rareHeroManagerScript.inGameHeroNum_Center);
				StatController.instance.SetPrefs ("RandomRareHero2", rareHeroManagerScript.inGameHeroNum_Left);
				StatController.instance.SetPrefs ("RandomRareHero3", rareHeroManagerScript.inGameHeroNum_Right);
				
				// Fixed world position for the shuffle effect; it does not follow the sprites.
				Vector3 effectPos = new Vector3(-0.65f, 0.1f, -2.0f);
				Instantiate(rareHeroManagerScript.summonEffect, effectPos, Quaternion.identity);
				
				SoundManager.Instance.PlaySound(SoundManager.Instance.levelUpClip);
				
				secondHeroNum = false;
				break;
			}
		}
		
		// 타운레어히어로 자리 배치해주는 함수
		rareHeroManagerScript.RareHeroInTownAction ();
		
		// 랜덤하게 뽑힌 레어히어로 세명을 인게임용사 자세히 보기에서 보여줌
		ShuffleHeroSetAction ();
	}
	
	// ShuffleHeroSet 함수가 끝난 이후 액션....
	public void ShuffleHeroSetAction ()
	{
		// 인게임 용사 넘비 확인.
		rareHeroManagerScript.inGameHeroNum_Center = StatController.instance.GetPrefsInt("RandomRareHero1");
		rareHeroManagerScript.inGameHeroNum_Left = StatController.instance.GetPrefsInt("RandomRareHero2");
		rareHeroManagerScript.inGameHeroNum_Right = StatController.instance.GetPrefsInt("RandomRareHero3");
		
		// 패널의 인게임 용사의 스프라이트를 변경
		inGameHeroSprite_Center.spriteName = "nhero"+rareHeroManagerScript.inGameHeroNum_Center.ToString();
		inGameHeroSprite_Left.spriteName = "nhero"+rareHeroManagerScript.inGameHeroNum_Left.ToString();
		inGameHeroSprite_Right.spriteName = "nhero"+rareHeroManagerScript.inGameHeroNum_Right.ToString();
	}
	
	/// <summary>
	/// Costs 50 stones. A summon starts only when at least one hero type is below level 300 and no
	/// result popup is open.
	/// </summary>
	public void ClickSummonButton()
	{
		// 용사 소환에 필요한 스톤이 50개 이상인지 체크
		if ((int)CoinManager.Instance.Stones >= 50) {
			
			// 레어히어로 소환명령
			for (int i = 0; i < rareHeroManagerScript.rareHeroTypeAmount; i++) {
				// 최고레벨이 아니고, 소환명령이 가능할때
				if (HeroInfoManager.Instance.rareHeroLevelNum [i] < 300 && summonIng == false) {
					// 용사 소환하기 시작..
					summonIng = true;
					
					// 용사 소환 함수 호출
					SummonRareHero ();
					
					// The loop only checks that some hero is not yet maxed; SummonRareHero picks
					// the actual hero.
					SoundManager.Instance.PlaySound (SoundManager.Instance.hitButton);
					
					break;
				}
			}
		} else {
			ShowMentLackStone();
		}
	}
	
	void ShowMentLackStone()
	{
		// Turning the message off before on restarts its enable animation when it is tapped
		// repeatedly.
		mentLackStone.SetActive (false);
		mentLackStone.SetActive (true);
		
		// A tap within 2 seconds cancels the earlier hide, so the newer message stays its 2 seconds.
		CancelInvoke ("HideMentLackStone");
		Invoke ("HideMentLackStone", 2.0f);
	}
	void HideMentLackStone()
	{
		mentLackStone.SetActive (false);
	}

	/// <summary>
	/// Picks a random type number in 1..rareHeroTypeAmount and retries while that type is at level
	/// 300. ClickSummonButton has already checked that some type is below 300, so the retry ends.
	/// </summary>
	void SummonRareHero()
	{	
		bool okNum = true;

		while (okNum) {
			// 소환할 레어히어로 넘버 선택
			rareHeroTargetNum = Random.Range (1, rareHeroManagerScript.rareHeroTypeAmount + 1);

			Debug.Log ("Summon RareHero Num : " + rareHeroTargetNum);

			// 뽑은 레어히어로 넘버의 용사가 맥스레벨이 아닌지 체크 맥스레벨이면 다시 선택하도록 해야함.
			if (HeroInfoManager.Instance.rareHeroLevelNum [rareHeroTargetNum - 1] < 300) {
				// 레어히어로 현재 레벨 가져옴..
				int currentRareHeroLevel = StatController.instance.GetPrefsInt ("LevelRareHero" + rareHeroTargetNum.ToString ());

				// 레벨 1 상승
				int addRareHeroLevel = currentRareHeroLevel + 1;

				// 레벨 1 상승 저장
				StatController.instance.SetPrefs ("LevelRareHero" + rareHeroTargetNum.ToString (), addRareHeroLevel);

				// 레어히어로 속성 데이터 갱신
				rareHeroManagerScript.RefreshRareHeroData ();

				// ******************************** 스톤 소모 *********************************
				CoinManager.Instance.RemoveStones (50);
				// ******************************** 스톤 소모 *********************************

				StartCoroutine (ResultPopUpOpen (rareHeroTargetNum));

				// 등급리스트를 확인해 변경해주는 함수
				foreach (GameObject rareHero_list in rareHeroListObject) {
					// Each tagged list item reloads its own level display through ListInfoLoad.
					rareHero_list.SendMessage ("ListInfoLoad");
				}

				// 레어히어로 수량 체크
				CheckRareHeroAmount ();

				SoundManager.Instance.PlaySound (SoundManager.Instance.summonRareHero);

				// The level is raised and saved before stones are taken, so a failed RemoveStones
				// still leaves the level raised.
				okNum = false;
				break;
			} else {
				// 맥스 레벨일때 다시 돌아가서 명령 내림..
				Debug.Log ("각성용사 소환 명령 재호출~~~~~~~!!!!!!");
			}
		}
		Debug.Log ("------ 각성용사 소환 완료!!!!--------");
	}
	
	/// <summary>
	/// Reads the field rareHeroTargetNum rather than targetNum; both hold the same value when
	/// called from SummonRareHero.
	/// </summary>
	IEnumerator ResultPopUpOpen(int targetNum)
	{
		// 팝업 오픈되기 이전 이펙트 오픈
		Vector3 effectPosition = new Vector3 (0.0f, 0.1f, -2.0f);
		Instantiate (rareHeroManagerScript.summonEffect2, effectPosition, Quaternion.identity);
		
		// 출력할 용사의 스프라이트 로드
		summonHeroSprite.spriteName = "nhero"+rareHeroTargetNum.ToString ();

		// Short delay so the summon effect plays before the result panel covers it.
		yield return new WaitForSeconds(0.2f);
		rareHeroResultView.SetActive(true);
		
		summonHeroNameLabel.text = I2.Loc.ScriptLocalization.Get(("RareHero/r_heroname"+rareHeroTargetNum.ToString ()));
		summonHeroInfoLabel.text = I2.Loc.ScriptLocalization.Get(("RareHero/r_heroinfo"+rareHeroTargetNum.ToString ()));
	}
	
	public void ResultPopUpClose()
	{
		// Clearing summonIng here is what allows the next summon.
		summonIng = false;
		rareHeroResultView.SetActive(false);
		
		SoundManager.Instance.PlaySound (SoundManager.Instance.hitButton);

	}

	/// <summary>
	/// targetHero is 1-based, so heroImgSet and the HeroInfoManager arrays are indexed with
	/// targetHero - 1.
	/// </summary>
	public void DetailViewPopUpOpen(int targetHero)
	{
		rareHeroListView.SetActive (false);
		rareHeroDetailView.SetActive (true);
		
		detailViewRareHeroNum = targetHero;
		
		// 모든 용사 이미지를 비활성화 시킴..
		for (int i = 0; i < rareHeroManagerScript.rareHeroTypeAmount; i++) {
			heroImgSet [i].gameObject.SetActive (false);
		}
		
		// 선택한 용사의 이미지만 활성화
		heroImgSet [targetHero - 1].gameObject.SetActive (true);

		// 선택한용사의 데이터를 불러옴
		d_heroNameLabel.text = I2.Loc.ScriptLocalization.Get (("RareHero/r_heroname" + targetHero.ToString ()));
		d_heroInfoLabel.text = I2.Loc.ScriptLocalization.Get (("RareHero/r_heroinfo" + targetHero.ToString ()));
		d_heroLevelLabel.text = HeroInfoManager.Instance.rareHeroLevelNum [targetHero - 1].ToString ();
		d_heroAttackLabel.text = HeroInfoManager.Instance.rareHeroAttackNum [targetHero - 1].ToString ();
		d_heroEnergyLabel.text =  HeroInfoManager.Instance.rareHeroEnergyNum [targetHero - 1].ToString ();
		d_heroSpeedLabel.text = HeroInfoManager.Instance.rareHeroSpeedNum [targetHero - 1].ToString ();


		// 레어히어로 수량이 4이상일때... 용사 배치 버튼 활성화
		if (rareHeroManagerScript.activatedHeroAmount >= 4) {
			// 중복된 용사가 배치되어있는지 체크
			// 중복 카운트
			int checkOverlap = 0;

			// The position selector appears only when this hero is in none of the three slots, so
			// one hero cannot hold two slots.
			for (int i = 0; i < 3; i++) {
				int tempCheckNum = StatController.instance.GetPrefsInt ("RandomRareHero" + (i + 1));

				if (tempCheckNum == targetHero) {
					checkOverlap += 1;
				}
			}

			// 중복된 용사가 없을때...
			if (checkOverlap == 0) {
				Debug.Log ("자리에 배치되지 않은 용사");
				rareHeroPositionSelector.SetActive (true);
			} else {
				rareHeroPositionSelector.SetActive (false);
			}
		} else {
			rareHeroPositionSelector.SetActive (false);
		}
	}

	// 자기가 선택한 용사를 배치하는 함수
	public void SelectPostionAction(int posNum)
	{
		// 위치2 => 중앙
		if (posNum == 2) {
			// posNum follows screen order: 1 is left, 2 is center, 3 is right. Any other value
			// writes nothing.
			StatController.instance.SetPrefs ("RandomRareHero1", detailViewRareHeroNum);		// 중앙배치용사
		} else if (posNum == 1) {
			StatController.instance.SetPrefs ("RandomRareHero2", detailViewRareHeroNum);		// 좌측배치용사
		} else if (posNum == 3) {
			StatController.instance.SetPrefs ("RandomRareHero3", detailViewRareHeroNum);		// 우측배치용사
		}
	}

	public void DetailViewPopUpClose()
	{
		rareHeroListView.SetActive (true);
		rareHeroDetailView.SetActive (false);
		
		SoundManager.Instance.PlaySound (SoundManager.Instance.hitButton);
	}

	// Update is called once per frame
	void Update () {
	
	}

}
