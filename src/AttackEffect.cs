/*
 * Plays a one-second hit flourish on a freshly spawned effect object and then removes it. Start
 * records the spawn x, and a single pass starts a relative jump, a short scale pulse and a spin
 * before scheduling the destroy.
 */
using UnityEngine;
using DG.Tweening;

public class AttackEffect : MonoBehaviour {
    float targetXposition;

    // Use this for initialization
    void Start () {
        targetXposition = gameObject.transform.position.x;
        AttackEffectAction();
    }
    void AttackEffectAction()
    {
        // The relative offset is 3.5 minus the spawn x, so the jump always ends at world x 3.5.
        // For example, spawning at x=1.2 gives an offset of 2.3.
        float randomValueX = 3.5f + (targetXposition * -1);
        gameObject.transform.DOJump(new Vector3(randomValueX, 0, 0), 1.5f, 1, 1f, false).SetEase(Ease.InOutFlash).SetRelative();

        float randomValue2X = Random.Range(1f,1.2f);
        gameObject.transform.DOScale(new Vector3(randomValue2X, randomValue2X, 0), 0.3f).SetEase(Ease.InOutQuint).SetLoops(1, LoopType.Yoyo).SetRelative();

        float randomValue3X = Random.Range(-30f, -65f);
        gameObject.transform.DORotate(new Vector3(0, 0, randomValue3X), 0.6f, RotateMode.LocalAxisAdd).SetEase(Ease.InOutQuint).SetRelative();

        // The one-second delay matches the jump duration, so the object disappears as the jump
        // lands.
        Invoke("DestroyEffect", 1f);
    }
    void DestroyEffect()
    {
        Destroy(this.gameObject);
    }
    // Update is called once per frame
    void Update () {
		
	}
}//class..
