using UnityEngine;
using DG.Tweening;


public class WallManager : MonoBehaviour {
    // 벽 이름 받기
    public string wallName;


    /// <summary>
    /// This runs every physics step while the collider stays in contact. A step starts a 0.7 push
    /// only when the body's last push has ended, so pushes follow one another until it leaves the
    /// trigger instead of adding up.
    /// </summary>
    void OnTriggerStay2D(Collider2D other)
    {
        if (DOTween.IsTweening(other.gameObject)) return;

        // Only the four exact names move anything; any other wallName does nothing.
        if (wallName == "top")
        {
            other.gameObject.transform.DOLocalMove(new Vector3(0, -0.7f, 0), 0.2f).SetEase(Ease.InOutCubic).SetRelative().SetId(other.gameObject);        // 지정된 capacity로 움직이는 코드
        }
        else if (wallName == "bottom")
        {
            other.gameObject.transform.DOLocalMove(new Vector3(0, 0.7f, 0), 0.2f).SetEase(Ease.InOutCubic).SetRelative().SetId(other.gameObject);        // 지정된 capacity로 움직이는 코드
        }
        else if (wallName == "right")
        {
            other.gameObject.transform.DOLocalMove(new Vector3(-0.7f, 0, 0), 0.2f).SetEase(Ease.InOutCubic).SetRelative().SetId(other.gameObject);        // 지정된 capacity로 움직이는 코드
        }
        else if(wallName == "left")
        {
            other.gameObject.transform.DOLocalMove(new Vector3(0.7f, 0, 0), 0.2f).SetEase(Ease.InOutCubic).SetRelative().SetId(other.gameObject);        // 지정된 capacity로 움직이는 코드
        }
    }
}
