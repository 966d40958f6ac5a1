/*
 * Plays a one-shot rival attack effect on Start: the object hops 4 units left in local space while
 * its scale shifts by a random amount, and it is destroyed after one second, when the hop ends.
 */
using UnityEngine;
using DG.Tweening;

public class AttackEffectRival : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        AttackEffectAction();
    }

    private void AttackEffectAction()
    {
        this.gameObject.transform.DOLocalJump(new Vector3(-4, 0, 0), 1, 1, 1.0f, false).SetEase(Ease.InOutFlash).SetRelative();

        float randomSize = Random.Range(-0.3f, 0.3f);
        this.gameObject.transform.DOScale(new Vector3(randomSize, randomSize, 0), 0.3f).SetEase(Ease.InOutQuint).SetLoops(1, LoopType.Yoyo).SetRelative();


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
