/*
 * Moves a spawned defense enemy 8 units toward the hero and, when the move completes, damages the
 * hero and removes itself. "right" enemies move left, and any other type moves right.
 */
using UnityEngine;
using DG.Tweening;

public class EnemyObjectControll : MonoBehaviour
{
    public string enemyType;
    //자동참고 변수//
    HeroDefenseManager heroDefenseManagerScript; 
    void Awake()
    {
        heroDefenseManagerScript = GameObject.Find("HeroDefenseManager").GetComponent<HeroDefenseManager>();
    }
    // Use this for initialization
    void Start()
    {
        RandomScale();
        EffectMoving();
    }
    void RandomScale()
    {
        // The same random change, between -0.1 and 0.1, is added to x and y, so some enemies grow
        // slightly and others shrink.
        float randomValueX = Random.Range(-0.1f, 0.1f);
        gameObject.transform.DOScale(new Vector3(randomValueX, randomValueX, 0), 0.3f).SetEase(Ease.InOutQuint).SetLoops(1, LoopType.Yoyo).SetRelative();
    }
    void EffectMoving()
    {
        // This value is the move's duration, so a larger value means a slower enemy.
        float randomSpeed = Random.Range(0.9f, 1.5f);
        if (enemyType == "right")
        {
            // Reaching the end of the move counts as a hit on the hero.
            gameObject.transform.DOLocalMove(new Vector3(-8, 0, 0), randomSpeed, false).SetEase(Ease.Linear).OnComplete(DestroyEffect).SetRelative();
        }
        else
        {
            gameObject.transform.DOLocalMove(new Vector3(8, 0, 0), randomSpeed, false).SetEase(Ease.Linear).OnComplete(DestroyEffect).SetRelative();
        }
    }//EffectMoving_END
    public void DestroyEffect()
    {
        //히어로 대미지주는 부분
        heroDefenseManagerScript.HeroDamage();

        Destroy(gameObject);
    }
    // Update is called once per frame
    void Update()
    {

    }
}
