using UnityEngine;
using DG.Tweening;


public class WallManager : MonoBehaviour {
    // 벽 이름 받기
    public string wallName;


    /// <summary>
    /// This runs every physics step while the collider stays in contact, and each call stacks
    /// another 0.7 tween. That keeps pushing the object back inside until it leaves the trigger.
    /// </summary>
    void OnTriggerStay2D(Collider2D other)
    {
        // Only the four exact names move anything; any other wallName does nothing.
        if (wallName == "top")
        {
            other.gameObject.transform.DOLocalMove(new Vector3(0, -0.7f, 0), 0.2f).SetEase(Ease.InOutCubic).SetRelative();        // 지정된 capacity로 움직이는 코드
        }
        else if (wallName == "bottom")
        {
            other.gameObject.transform.DOLocalMove(new Vector3(0, 0.7f, 0), 0.2f).SetEase(Ease.InOutCubic).SetRelative();        // 지정된 capacity로 움직이는 코드
        }
        else if (wallName == "right")
        {
            other.gameObject.transform.DOLocalMove(new Vector3(-0.7f, 0, 0), 0.2f).SetEase(Ease.InOutCubic).SetRelative();        // 지정된 capacity로 움직이는 코드
        }
        else if(wallName == "left")
        {
            other.gameObject.transform.DOLocalMove(new Vector3(0.7f, 0, 0), 0.2f).SetEase(Ease.InOutCubic).SetRelative();        // 지정된 capacity로 움직이는 코드
        }
    }
}
