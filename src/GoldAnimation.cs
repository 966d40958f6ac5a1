/*
 * Plays a one-shot pickup effect for a spawned coin or ruby. Start launches a random DOTween jump
 * and a scale pulse, picks a sound, and schedules the object's own destruction one second later.
 */
using UnityEngine;
using DG.Tweening;

public class GoldAnimation : MonoBehaviour
{
    public string pointType;
    
    // Use this for initialization
    void Start ()
    {
        CoinAction();
        // Any pointType other than exactly "gold", including null, plays the ruby clip.
        if(pointType == "gold")
        {
            SoundManager.Instance.PlaySound(SoundManager.Instance.coinSoundClip);
        }
        else
        {
            SoundManager.Instance.PlaySound(SoundManager.Instance.rubySoundClip);
        }
    }

    void CoinAction()
    {
        float jumpX = Random.Range(-2f, 2f);
        float jumpY = Random.Range(-0f, -1.5f);
        float randomTime = Random.Range(0.5f, 1.5f);
        gameObject.transform.DOJump(new Vector3(jumpX, jumpY, 0f), randomTime, 1, 1f).SetEase(Ease.InOutQuad).SetRelative();

        // The scale offset from -0.3 to 0.5 is applied relatively, so the coin may briefly shrink.
        // With two Yoyo loops of 0.3 s, it goes out and comes back to its starting scale after 0.6
        // s.
        float scaleXY = Random.Range(-0.3f, 0.5f);
        gameObject.transform.DOScale(new Vector3(scaleXY, scaleXY, 0f), 0.3f).SetEase(Ease.InOutQuint).SetLoops(2, LoopType.Yoyo).SetRelative();

        Invoke("DestroyCoin", 1f);
    }

    void DestroyCoin()
    {
        Destroy(gameObject);
    }

    // Update is called once per frame
    void Update ()
    {
	
	}
}
