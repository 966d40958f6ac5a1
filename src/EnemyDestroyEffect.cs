/*
 * Knock-away animation for a defeated enemy. It jumps sideways on a random arc, pulses its scale,
 * spins, and destroys itself when the jump completes. A destroyType of "right" sends it right with
 * a negative (clockwise) spin, and any other value mirrors both.
 */
using UnityEngine;
using DG.Tweening;

public class EnemyDestroyEffect : MonoBehaviour
{
    public string destroyType;
    // Use this for initialization
    void Start()
    {
        DestroyMotion();
    }
    void DestroyMotion()
    {       
        if(destroyType=="right")
        {
            // The jump covers 3 to 8 units sideways with a peak height of 3 to 5, over one second.
            float randomValueX = Random.Range(3f, 8f);
            float randomValueY = Random.Range(3f, 5f);
            // The destroy is tied to the one-second jump, which outlasts the 0.3 s scale and the
            // 0.5 s spin.
            gameObject.transform.DOJump(new Vector3(randomValueX, 0, 0), randomValueY, 1, 1f, false).SetEase(Ease.OutCubic).SetRelative().OnComplete(DestroyEffect);

            float randomValue2X = Random.Range(0f, 2f);
            // The relative scale adds the same random amount, between 0 and 2, to x and y, and
            // adds nothing to z.
            gameObject.transform.DOScale(new Vector3(randomValue2X, randomValue2X, 0), 0.3f).SetEase(Ease.InOutQuint).SetLoops(1, LoopType.Yoyo).SetRelative();

            float randomValue3X = Random.Range(-500f, -900f);
            gameObject.transform.DORotate(new Vector3(0, 0, randomValue3X), 0.5f, RotateMode.LocalAxisAdd).SetEase(Ease.InOutQuint).SetRelative();
        }
        else
        {
            float randomValueX = Random.Range(-3f, -8f);
            float randomValueY = Random.Range(3f, 5f);
            // This mirrors the right branch: the jump goes left and the spin is positive.
            gameObject.transform.DOJump(new Vector3(randomValueX, 0, 0), randomValueY, 1, 1f, false).SetEase(Ease.OutCubic).SetRelative().OnComplete(DestroyEffect);

            float randomValue2X = Random.Range(0f, 2f);
            gameObject.transform.DOScale(new Vector3(randomValue2X, randomValue2X, 0), 0.3f).SetEase(Ease.InOutQuint).SetLoops(1, LoopType.Yoyo).SetRelative();
            float randomValue3X = Random.Range(500f, 900f);
            gameObject.transform.DORotate(new Vector3(0, 0, randomValue3X), 0.5f, RotateMode.LocalAxisAdd).SetEase(Ease.InOutQuint).SetRelative();
        }
    }
    void DestroyEffect()
    {
        Destroy(this.gameObject);
    }
    // Update is called once per frame
    void Update()
    {

    }
}//class..
