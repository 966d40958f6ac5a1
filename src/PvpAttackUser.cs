/*
 * Animates one of the player's attack projectiles toward an opponent hero and removes it after a
 * second. The spawning user hero fills targetSeatNum and heroIdNum before Start, which picks the
 * sprite, locates the "opphero" object by seat, and starts jump, scale and rotate tweens together.
 * Damage is applied by the hero, not here.
 */
using UnityEngine;
using DG.Tweening;

public class PvpAttackUser : MonoBehaviour {

	public int targetSeatNum;
	public int heroIdNum;
	private float targetPosition;
	private GameObject oppObject;
	private tk2dSprite effectSprite;

	void Start () {
		effectSprite = GetComponent<tk2dSprite> ();
		SpriteChange ();

		AttackEffectAction ();
	}

	void SpriteChange() {
		// Ids 1 to 5 map to their own effect sprites; any other id picks one of four generic ones
		// at random.
		if (heroIdNum < 6) {
			effectSprite.SetSprite ("rhero_attack_effect" + heroIdNum.ToString ());
		} else {
			int ranEffect = Random.Range (1, 5);
			effectSprite.SetSprite ("hero_attack_effect" + ranEffect.ToString ());
		}
	}


	void AttackEffectAction() {

		if (HeroInfoManager.Instance.pvpPlayMode) {
			ObjectFind ();

			float otherPosX = oppObject.transform.position.x;
			float otherPosY = oppObject.transform.position.y;
			float selfPosX  = base.gameObject.transform.position.x;
			float selfPosY  = base.gameObject.transform.position.y;

			//상대방에게날아가는 포물선처리
			transform.DOJump(new Vector3(otherPosX - selfPosX, otherPosY - selfPosY - 0.3f, 0), 1.5f, 1, 0.8f)
				.SetRelative()
				.SetEase(Ease.InOutFlash);

			//맞으면 떨리는효과
			float scope = Random.Range (-0.3f, 0.6f);
			transform.DOScale(new Vector3(scope, scope, 0), 0.3f)
				.SetRelative()
				.SetEase(Ease.InOutQuint)
				.SetLoops(1, LoopType.Yoyo);

			//제자리에서 회전효과
			float rotateScope = Random.Range (-30f, -65f);
			transform.DORotate(new Vector3(0,0,rotateScope), 0.6f, RotateMode.LocalAxisAdd)
				.SetRelative()
				.SetEase(Ease.InOutQuint);

			Invoke("DestroyEffect", 1f);

		} else {
			// When play mode is off nothing animates and the object is destroyed at once.
			DestroyEffect ();
		}
	}

	void ObjectFind() {
		oppObject = GameObject.FindGameObjectWithTag ("opphero" + targetSeatNum.ToString());
	}

	private void DestroyEffect() {
		Destroy (base.gameObject);
	}

	void Update () {
	
	}
}
