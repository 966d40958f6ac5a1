/*
 * Animates one opponent attack projectile from its spawn point to a user hero, then destroys it.
 * The spawning hero sets targetSeatNum and heroIdNum right after Instantiate, and Start reads them
 * to choose a sprite and find the target. Flight, scale and spin run as three concurrent DOTween
 * tweens; this object applies no damage itself.
 */
using UnityEngine;
using DG.Tweening;

public class PvpAttackOpp : MonoBehaviour {

	public int targetSeatNum;
	public int heroIdNum;
	private float targetPosition;
	private GameObject heroObject;
	private tk2dSprite effectSprite;

	void Start () {
		effectSprite = GetComponent<tk2dSprite> ();
		SpriteChange ();

		AttackEffectAction ();
	}

	void SpriteChange() {
		// Hero ids below 6 have their own effect sprite; others get a random one of
		// "hero_attack_effect1" to 4, since Range(1, 5) excludes 5.
		if (heroIdNum < 6) {
			effectSprite.SetSprite ("rhero_attack_effect" + heroIdNum.ToString ());
		} else {
			int ranEffect = Random.Range (1, 5);
			effectSprite.SetSprite ("hero_attack_effect" + ranEffect.ToString ());
		}
	}


	void AttackEffectAction() {

		// Outside play mode the projectile is removed immediately.
		if (HeroInfoManager.Instance.pvpPlayMode) {
			ObjectFind ();

			float ownPosX = heroObject.transform.position.x;
			float ownPosY = heroObject.transform.position.y;
			float selfPosX  = base.gameObject.transform.position.x;
			float selfPosY  = base.gameObject.transform.position.y;

			//상대방에게날아가는 포물선처리
			transform.DOJump(new Vector3(ownPosX - selfPosX, ownPosY - selfPosY - 0.3f, 0), 1.5f, 1, 0.8f)
				.SetRelative()
				.SetEase(Ease.InOutFlash);

			//맞으면 떨리는효과
			float scope = Random.Range (-0.3f, 0.6f);
			// The scale change is random, between -0.3 and 0.6 added to the current scale, over
			// 0.3 s.
			transform.DOScale(new Vector3(scope, scope, 0), 0.3f)
				.SetRelative()
				.SetEase(Ease.InOutQuint)
				.SetLoops(1, LoopType.Yoyo);

			//제자리에서 회전효과
			float rotateScope = Random.Range (-30f, -65f);
			// Random.Range returns a value between the two bounds either way, so the spin adds 30
			// to 65 degrees clockwise.
			transform.DORotate(new Vector3(0,0,rotateScope), 0.6f, RotateMode.LocalAxisAdd)
				.SetRelative()
				.SetEase(Ease.InOutQuint);

			// Removal at 1 s comes just after the 0.8 s jump ends.
			Invoke("DestroyEffect", 1f);

		} else {
			DestroyEffect ();
		}
	}

	void ObjectFind() {
		heroObject = GameObject.FindGameObjectWithTag ("userhero" + targetSeatNum.ToString());
	}

	private void DestroyEffect() {
		Destroy (base.gameObject);
	}

	void Update () {
	
	}
}
