/*
 * Drives one of the player's heroes in a PvP battle, mirroring the opponent controller with sides
 * swapped. Seat-indexed stats, including max energy, come from HeroInfoManager's pvpMyHero arrays.
 * On a repeating timer it picks a living opponent, flashes an attack frame, launches a
 * PvpAttackUser projectile and, 0.7 s later, sends OppDamageEffect to that opponent. Opponents hit
 * back through HeroDamageEffect, and at zero energy the hero reports its loss to PvpBattleManager
 * and is destroyed.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;

public class PVPHeroControlUser : MonoBehaviour {

	public string heroType;
	public int heroSeatNum;
	public int heroIdNum;

	private int targetOppNum;

	private tk2dSprite heroSprite;
	private int heroMaxEnergy;
	private int heroNowEnergy;
	private float attackSpeed;
	private int attackPower;
	/// <summary>
	/// Set to 1 after the first loss report so ReduceHeroAmount("user") is not repeated.
	/// </summary>
	private int destroyCheck;
	public tk2dTextMesh damageNumLabel;
	public tk2dUIProgressBar heroEnergybar;
	public GameObject sliderBar;
	private PvpBattleManager pvpBattleManagerScript;

	void Awake() {
		pvpBattleManagerScript = GameObject.Find("PvpBattleManager").GetComponent<PvpBattleManager>();
		heroSprite = GetComponent<tk2dSprite>();
	}

	void Start () {
		HeroSetting();

		// Seat 2 shows its health bar after 0.2 s, giving a staggered reveal.
		float sliderTime = 0.1f * heroSeatNum;
		Invoke ("ShowSlider", sliderTime);
		// Starts by targeting the opponent in the same seat number.
		targetOppNum = heroSeatNum;
		destroyCheck = 0;
		// attackSpeed is set by HeroSetting just above, so this order must stay; the first attack
		// comes after 1.7 s.
		InvokeRepeating("AttackPlay", 1.7f, attackSpeed);
	}

	//슬라이더실행
	void ShowSlider() {
		sliderBar.SetActive (true);
	}

	//정보세팅
	void HeroSetting()
	{
		// heroSeatNum is 1-based; all four stat arrays use heroSeatNum - 1.
		heroIdNum = HeroInfoManager.Instance.pvpMyHeroMemberNum[heroSeatNum-1];

		if (heroType == "rare") {
			heroSprite.SetSprite("nhero" + heroIdNum.ToString());
		} else {
			heroSprite.SetSprite("hero" + heroIdNum.ToString());
		}

		attackSpeed = HeroInfoManager.Instance.pvpMyHeroSpeedNum[heroSeatNum-1];
		attackPower = HeroInfoManager.Instance.pvpMyHeroAttackNum[heroSeatNum-1];
		// Unlike opponents, user hero health comes from stored data rather than a seat formula.
		heroMaxEnergy = HeroInfoManager.Instance.pvpMyHeroEnergyNum[heroSeatNum-1];
		heroNowEnergy = heroMaxEnergy;
	}


	//주인공 공격
	void AttackPlay()
	{
		if (HeroInfoManager.Instance.pvpPlayMode) {
			TargetingOppHero ();
			StartCoroutine (AttackPlaySprite ());
			AttackEffect ();
			// A zero relative offset makes a short in-place hop, 0.05 high over 0.1 s.
			transform.DOLocalJump (new Vector3 (0f, 0, 0), 0.05f, 1, 0.1f).SetRelative ().SetEase (Ease.InOutCubic);
		}
	}


	/// <summary>
	/// Rare heroes use "nhero" sprites, others "hero"; "_1" is the attack frame held for 0.1 s.
	/// </summary>
	private IEnumerator AttackPlaySprite() {
		if (heroType == "rare") {
			heroSprite.SetSprite ("nhero" + heroIdNum.ToString () + "_1");
		} else {
			heroSprite.SetSprite ("hero" + heroIdNum.ToString () + "_1");
		}
		yield return new WaitForSeconds (0.1f);
		if (heroType == "rare") {
			heroSprite.SetSprite ("nhero" + heroIdNum.ToString ());
		} else {
			heroSprite.SetSprite ("hero" + heroIdNum.ToString ());
		}
	}


	//공격 이펙트
	void AttackEffect() {
		float posX = base.gameObject.transform.position.x;
		float posY = base.gameObject.transform.position.y;

		Vector3 effectPosition = new Vector3(posX, posY - 0.2f, 0);
		int randNum = Random.Range(0, 4);


		// targetSeatNum and heroIdNum must be set now, since the projectile reads them in its
		// Start.
		GameObject effect = Instantiate(pvpBattleManagerScript.userAttackEffect, effectPosition, Quaternion.identity);
		effect.GetComponent<PvpAttackUser>().targetSeatNum = targetOppNum;
		effect.GetComponent<PvpAttackUser>().heroIdNum = heroIdNum;
		// The damage call is timed near the 0.8 s projectile flight and re-finds its target when
		// it runs.
		Invoke("OppenentDamage", 0.7f);


		int ranSound = Random.Range(0, 4);
		// One in four attacks (value 1 of 0 to 3) plays the attack sound.
		if (ranSound == 1) {
			SoundManager.Instance.PlaySound(SoundManager.Instance.attackCuteClip);
		}
	}

	/// <summary>
	/// Falls back to the lowest-numbered existing "opphero" tag from 1 to 10 only when the current
	/// target is gone.
	/// </summary>
	void TargetingOppHero() {
		GameObject oppPlayer = GameObject.FindGameObjectWithTag ("opphero" + targetOppNum.ToString ());
		if (oppPlayer == null) {
			for (int i = 1; i < 11; i++) {
				oppPlayer = GameObject.FindGameObjectWithTag ("opphero" + i.ToString ());
				if (oppPlayer != null) {
					targetOppNum = i;
					break;
				}
			}
		}
	}

	//상대의 주인공 데미지
	void OppenentDamage() {
		GameObject oppPlayer = GameObject.FindGameObjectWithTag ("opphero" + targetOppNum.ToString());
		if( HeroInfoManager.Instance.pvpPlayMode == true && oppPlayer != null) {
			oppPlayer.SendMessage("OppDamageEffect", attackPower);
		}
	}

	//영웅 데미지 받는 함수
	void HeroDamageEffect(int oppAttack) {
		float posX = base.gameObject.transform.position.x;
		float posY = base.gameObject.transform.position.y;
		Vector3 effectPosition = new Vector3(posX, posY, 0);

		Instantiate(pvpBattleManagerScript.damageEffect, effectPosition, Quaternion.identity);

		if (HeroInfoManager.Instance.pvpPlayMode == true) {
			HeroReduceEnergy (oppAttack);
		}
	}

	//체력 감소 처리 함수
	void HeroReduceEnergy(int attackNum) {
		// A hit that drops energy to zero or below only updates the bar; the next hit triggers
		// DestroyHero.
		if (heroNowEnergy > 0) {
			heroNowEnergy = heroNowEnergy - attackNum;
			float energyPercent = (float)heroNowEnergy / (float)heroMaxEnergy;
			heroEnergybar.Value = energyPercent;
		} else if (heroNowEnergy <= 0) {
			DestroyHero();
		}
	}

	void DestroyHero() {

		if (destroyCheck == 0) {
			pvpBattleManagerScript.ReduceHeroAmount ("user");
			destroyCheck = 1;
		}

		Destroy(base.gameObject);
	}


	void Update () {
	}
}
