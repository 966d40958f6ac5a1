/*
 * Drives one opponent hero in a PvP battle: loads its stats by seat, attacks user heroes on a
 * repeating timer, and takes damage until destroyed. Stats come from HeroInfoManager arrays
 * indexed by seat minus one. Each attack picks a living user hero, flashes an attack sprite,
 * launches a PvpAttackOpp projectile for show, and applies damage by SendMessage 0.7 s later.
 * Incoming hits arrive through OppDamageEffect, called by user heroes and by the dragon. Every
 * path checks pvpPlayMode, so stopping play mode halts attacks and damage.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;

public class PVPHeroControlOppenent : MonoBehaviour {

	public string oppType;
	public int oppSeatNum;
	public int oppIdNum;

	private int targetUserNum;

	private tk2dSprite oppSprite;
	private int oppMaxEnergy;
	private int oppNowEnergy;
	private float attackSpeed;
	private int attackPower;
	/// <summary>
	/// 0 until the death report is sent, then 1, so the battle manager's count drops once per hero.
	/// </summary>
	private int destroyCheck;
	public tk2dTextMesh damageNumLabel;
	public tk2dUIProgressBar oppEnergybar;
	public GameObject sliderBar;
	private PvpBattleManager pvpBattleManagerScript;

	void Awake() {
		pvpBattleManagerScript = GameObject.Find("PvpBattleManager").GetComponent<PvpBattleManager>();
		oppSprite = GetComponent<tk2dSprite>();
	}

	void Start () {
		HeroSetting();

		// Staggers health bars by seat: seat 4 shows its slider after 0.4 s.
		float sliderTime = 0.1f * oppSeatNum;
		Invoke ("ShowSlider", sliderTime);

		// Each hero first aims at the user hero in the same seat number.
		targetUserNum = oppSeatNum;
		destroyCheck = 0;

		// Must follow HeroSetting, since attackSpeed is read when the repeat is scheduled; first
		// attack after 1.7 s.
		InvokeRepeating("AttackPlay", 1.7f, attackSpeed);
	}
	//슬라이더실행
	void ShowSlider() {
		sliderBar.SetActive (true);
	}

	//정보세팅
	void HeroSetting()
	{
		// oppSeatNum is 1-based; seat 1 reads index 0.
		oppIdNum = HeroInfoManager.Instance.pvpOpponentHeroMemberNum[oppSeatNum-1];

		if (oppType == "rare") {
			oppSprite.SetSprite("nhero" + oppIdNum.ToString());
		} else {
			oppSprite.SetSprite("hero" + oppIdNum.ToString());
		}

		attackSpeed = HeroInfoManager.Instance.pvpOpponentHeroSpeedNum[oppSeatNum-1];
		attackPower = HeroInfoManager.Instance.pvpOpponentHeroAttackNum[oppSeatNum-1];
		// Opponent health scales with seat rather than coming from data: seat 3 gets 24000.
		oppMaxEnergy = 8000 * oppSeatNum;
		oppNowEnergy = oppMaxEnergy;
	}


	//주인공 공격
	void AttackPlay()
	{
		if (HeroInfoManager.Instance.pvpPlayMode) {
			TargetingUserHero ();
			StartCoroutine (AttackPlaySprite ());
			AttackEffect ();
			// A zero relative jump makes the hero hop in place for 0.1 s.
			transform.DOLocalJump (new Vector3 (0f, 0, 0), 0.05f, 1, 0.1f).SetRelative ().SetEase (Ease.InOutCubic);
		}
	}


	/// <summary>
	/// Shows the "_1" attack frame for 0.1 s, then restores the idle sprite.
	/// </summary>
	private IEnumerator AttackPlaySprite() {
		if (oppType == "rare") {
			oppSprite.SetSprite ("nhero" + oppIdNum.ToString () + "_1");
		} else {
			oppSprite.SetSprite ("hero" + oppIdNum.ToString () + "_1");
		}
		yield return new WaitForSeconds (0.1f);
		if (oppType == "rare") {
			oppSprite.SetSprite ("nhero" + oppIdNum.ToString ());
		} else {
			oppSprite.SetSprite ("hero" + oppIdNum.ToString ());
		}
	}


	//공격 이펙트
	void AttackEffect() {
		float posX = base.gameObject.transform.position.x;
		float posY = base.gameObject.transform.position.y;

		Vector3 effectPosition = new Vector3(posX, posY - 0.2f, 0);
		int randNum = Random.Range(0, 4);

		// The projectile needs its target seat and hero id set here, before its Start runs on a
		// later frame.
		GameObject effect = Instantiate(pvpBattleManagerScript.oppAttackEffect, effectPosition, Quaternion.identity);
		effect.GetComponent<PvpAttackOpp>().targetSeatNum = targetUserNum;
		effect.GetComponent<PvpAttackOpp>().heroIdNum = oppIdNum;
		// Damage is delayed to roughly match the projectile's 0.8 s flight; the target is looked
		// up again then.
		Invoke("UserHeroDamage", 0.7f);


		int ranSound = Random.Range(0, 4);
		// Range(0, 4) gives 0 to 3, so the sound plays on about one attack in four.
		if (ranSound == 1) {
			SoundManager.Instance.PlaySound(SoundManager.Instance.attackCuteClip);
		}
	}

	/// <summary>
	/// Keeps the current target while it exists; otherwise takes the lowest-numbered remaining
	/// "userhero" tag from 1 to 10 and keeps that one.
	/// </summary>
	void TargetingUserHero() {
		GameObject heroPlayer = GameObject.FindGameObjectWithTag ("userhero" + targetUserNum.ToString ());
		if (heroPlayer == null) {
			for (int i = 1; i < 11; i++) {
				heroPlayer = GameObject.FindGameObjectWithTag ("userhero" + i.ToString ());
				if (heroPlayer != null) {
					targetUserNum = i;
					break;
				}
			}
		}
	}

	//상대의 주인공 데미지
	void UserHeroDamage() {
		GameObject heroPlayer = GameObject.FindGameObjectWithTag ("userhero" + targetUserNum.ToString());
		// If the target died during the 0.7 s delay, this hit is dropped.
		if( HeroInfoManager.Instance.pvpPlayMode == true && heroPlayer != null) {
			heroPlayer.SendMessage("HeroDamageEffect", attackPower);
		}
	}

	//상대방 영웅 데미지 받는 함수
	public void OppDamageEffect(int heroAttack) {
		float posX = base.gameObject.transform.position.x;
		float posY = base.gameObject.transform.position.y;
		Vector3 effectPosition = new Vector3(posX, posY, 0);

		Instantiate(pvpBattleManagerScript.damageEffect, effectPosition, Quaternion.identity);

		if (HeroInfoManager.Instance.pvpPlayMode == true) {
			OppReduceEnergy (heroAttack);
		}
	}

	//체력 감소 처리 함수
	void OppReduceEnergy(int attackNum) {
		// Energy can go below zero: 8000 minus a 9000 hit leaves -1000 and a bar value of -0.125;
		// the hero is only destroyed when the next hit finds it at or below zero.
		if (oppNowEnergy > 0) {
			oppNowEnergy = oppNowEnergy - attackNum;
			float energyPercent = (float)oppNowEnergy / (float)oppMaxEnergy;
			oppEnergybar.Value = energyPercent;
		} else if (oppNowEnergy <= 0) {
			DestroyOppenent();
		}
	}

	void DestroyOppenent()
	{
		if (destroyCheck == 0) {
			pvpBattleManagerScript.ReduceHeroAmount("opp");
			destroyCheck = 1;
		}
		Destroy(base.gameObject);
	}

	void Update () {
	}
}
