/*
 * Runs a one-shot attack effect on Start: the object's scale shifts by a random relative amount
 * from -0.4 to 0.2 while it slides 12 units left over 1.4 seconds.
 */
using UnityEngine;
using DG.Tweening;

public class BattleAttackGod : MonoBehaviour
{
    void Start()
    {
        RandomScale();
        EffectMoving();
    }

    private void RandomScale()
    {
        float randomSize = Random.Range(-0.4f, 0.2f);
        this.gameObject.transform.DOScale(new Vector3(randomSize, randomSize, 0), 0.3f).SetEase(Ease.InOutQuint).SetLoops(1, LoopType.Yoyo).SetRelative();
    }

    private void EffectMoving()
    {
        this.gameObject.transform.DOLocalMove(new Vector3(-12, 0, 0), 1.4f).SetEase(Ease.InOutFlash).SetRelative();

        // Destruction at 1.5 seconds comes after the 1.4 second slide has ended.
        Invoke("DestroyEffect", 1.5f);
    }

    public void DestroyEffect()
    {
        Destroy(gameObject);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
