/*
 * Flies a dragon sprite onto the battlefield, breathes fire on every opponent hero, then flies it
 * off and destroys it. Start begins a relative tween whose completion calls AttackAction. That
 * method plays the fire clip and sound, starts a coroutine that scatters ten fire effects, hooks
 * the animator's completion callback and applies damage at once. When the fire clip ends, the
 * callback switches to the fly clip and tweens the dragon further before Destroy. The effect
 * prefabs come from the shared PvpBattleManager found in Awake.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;

public class Dracarys : MonoBehaviour {

	private tk2dSpriteAnimator anim;
	private PvpBattleManager pvpBattleManagerScript;

	void Awake() {
		// Needs a scene object named exactly "PvpBattleManager"; FireEffect reads its fireEffect
		// array.
		pvpBattleManagerScript = GameObject.Find("PvpBattleManager").GetComponent<PvpBattleManager>();
		anim = GetComponent<tk2dSpriteAnimator>();
		
	}

	// Use this for initialization
	void Start () {
		DragonMoving();
	}

	//드라곤날리기
	private void DragonMoving() {
		// The move is relative: the dragon ends 10 units right and 0.7 down from wherever it was
		// placed, after one second.
		this.gameObject.transform.DOLocalMove(new Vector3(10, -0.7f, 0), 1.0f)
			.SetRelative()
			.SetEase(Ease.InOutQuad)
			.OnComplete(AttackAction);
	}

	//불뿜기 공격 실행
	private void AttackAction() {
		anim.Play ("DracarysFire");
		SoundManager.Instance.PlaySound (SoundManager.Instance.dragonFireClip);

		StartCoroutine(FireEffect());

		// The callback is set after Play but only fires when the fire clip finishes, so
		// HitCompleteDelegate runs once the breath animation is over.
		anim.AnimationCompleted = HitCompleteDelegate;

		// Damage lands as the fire starts, not when the visual effects reach their targets.
		OppDamageByDragon();


	}

	//드래곤 불뿜기 공격
	void OppDamageByDragon() {

		// Opponent tags run from "opphero1" to "opphero10"; seats with no object are skipped by
		// the null check.
		for(int i = 0; i < 10; i++) {
		GameObject oppPlayer = GameObject.FindGameObjectWithTag ("opphero" + (i + 1));

		// Integer Random.Range excludes the upper bound, so each hero takes between 5000 and 49999
		// damage, drawn separately per seat.
		int oppAttac = Random.Range (5000,50000);

		if (HeroInfoManager.Instance.pvpPlayMode && oppPlayer != null) {
			oppPlayer.SendMessage ("OppDamageEffect", oppAttac);
		}
		}
	}

	/// <summary>
	/// Spawns ten effects at fixed world positions, mostly 0.1 s apart, finishing in under a second
	/// while the dragon is still present.
	/// </summary>
	private IEnumerator FireEffect() {
		Vector3 effectPosition1 = new Vector3(2,1,0);
		// Range(0, 5) yields 0 to 4, so fireEffect must hold at least five prefabs.
		int ranNum1 = Random.Range(0, 5);
		Instantiate(pvpBattleManagerScript.fireEffect[ranNum1], effectPosition1, Quaternion.identity);
		yield return new WaitForSeconds(0.1f);
		Vector3 effectPosition2 = new Vector3(2.6f, -0.2f, 0);
		int ranNum2 = Random.Range(0, 5);
		Instantiate(pvpBattleManagerScript.fireEffect[ranNum2], effectPosition2, Quaternion.identity);
		yield return new WaitForSeconds(0.1f);
		Vector3 effectPosition3 = new Vector3(5.6f, -2.2f, 0);
		int ranNum3 = Random.Range(0, 5);
		Instantiate(pvpBattleManagerScript.fireEffect[ranNum3], effectPosition3, Quaternion.identity);
		yield return new WaitForSeconds(0.1f);
		Vector3 effectPosition4 = new Vector3(3.5f, 1.8f, 0);
		int ranNum4 = Random.Range(0, 5);
		Instantiate(pvpBattleManagerScript.fireEffect[ranNum4], effectPosition4, Quaternion.identity);
		yield return new WaitForSeconds(0.1f);
		Vector3 effectPosition5 = new Vector3(4.6f, 2.1f, 0);
		int ranNum5 = Random.Range(0, 5);
		Instantiate(pvpBattleManagerScript.fireEffect[ranNum5], effectPosition5, Quaternion.identity);

		Vector3 effectPosition6 = new Vector3(3f,1,0);
		int ranNum6 = Random.Range(0, 5);
		Instantiate(pvpBattleManagerScript.fireEffect[ranNum6], effectPosition6, Quaternion.identity);
		yield return new WaitForSeconds(0.1f);
		Vector3 effectPosition7 = new Vector3(4.6f, 0 , 0);
		int ranNum7 = Random.Range(0, 5);
		Instantiate(pvpBattleManagerScript.fireEffect[ranNum7], effectPosition7, Quaternion.identity);
		yield return new WaitForSeconds(0.1f);
		Vector3 effectPosition8 = new Vector3(4.2f, -0.4f , 0);
		int ranNum8 = Random.Range(0, 5);
		Instantiate(pvpBattleManagerScript.fireEffect[ranNum8], effectPosition8, Quaternion.identity);
		yield return new WaitForSeconds(0.1f);
		Vector3 effectPosition9 = new Vector3(1.8f, -2.2f , 0);
		int ranNum9 = Random.Range(0, 5);
		Instantiate(pvpBattleManagerScript.fireEffect[ranNum9], effectPosition9, Quaternion.identity);
		yield return new WaitForSeconds(0.1f);
		Vector3 effectPosition10 = new Vector3(1.6f, -1.5f , 0);
		int ranNum10 = Random.Range(0, 5);
		Instantiate(pvpBattleManagerScript.fireEffect[ranNum10], effectPosition10, Quaternion.identity);
	}

	/// <summary>
	/// Signature matches tk2dSpriteAnimator.AnimationCompleted; it starts the exit sequence.
	/// </summary>
	void HitCompleteDelegate(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip) {
		anim.Stop();
		anim.Play("DracarysFly");
		DisappearDragon();
	}

	//드라곤 날아가기
	private void DisappearDragon() {
		// Relative again: another 9 units right and 0.7 up, then the object is destroyed on
		// completion.
		this.gameObject.transform.DOLocalMove(new Vector3(9, 0.7f, 0), 1.0f)
			.SetRelative()
			.SetEase(Ease.InOutQuad)
			.OnComplete(DestroyObject);
	}

	//드래곤 파괴
	void DestroyObject() { 
		Destroy (this.gameObject);
	}

	// Update is called once per frame
	void Update () {
	
	}
}
