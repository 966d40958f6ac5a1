/*
 * Animates a hero attack effect from Start: it jumps the object to world x 4.2 with a random scale
 * bump and tilt, then sets its z lower by a random 0.5 to 2.5, and destroys it after one second.
 */
using UnityEngine;
using DG.Tweening;

public class BattleAttackHero : MonoBehaviour
{
    float targetXposition;

    tk2dSprite effectSprite;

    // Use this for initialization
    void Start()
    {
        // Must be read before AttackEffectAction runs, because that method uses it to aim the
        // jump.
        targetXposition = gameObject.transform.position.x;
        AttackEffectAction();
        
        effectSprite = gameObject.GetComponent<tk2dSprite>();

        float randomDepth = Random.Range(0.5f, 2.5f);

        // Each effect gets a different random z, so overlapping effects sit at different depths.
        Vector3 attackEffectDepth = new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z-randomDepth);
              effectSprite.transform.position = attackEffectDepth;
    }

    private void AttackEffectAction()
    {
        // This relative offset lands the jump at world x 4.2 from any start point: starting from x
        // = -1.0, the offset is 5.2.
        float xvalue = 4.2f + -targetXposition;
        this.gameObject.transform.DOJump(new Vector3(xvalue, 0, 0), 1.5f, 1, 1.0f, false).SetEase(Ease.InOutFlash).SetRelative();

        float randomSize = Random.Range(1.0f, 1.2f);
        this.gameObject.transform.DOScale(new Vector3(randomSize, randomSize, 0), 0.3f).SetEase(Ease.InOutQuint).SetLoops(1, LoopType.Yoyo).SetRelative();

        float randomAngle = Random.Range(-30f, -65f);
        this.gameObject.transform.DORotate(new Vector3(0, 0, randomAngle), 0.6f, RotateMode.LocalAxisAdd).SetEase(Ease.InOutQuint).SetRelative();

        Invoke("DestroyEffect", 1.0f);

    }

    private void DestroyEffect()
    {
        Destroy(gameObject);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
