using UnityEngine;
using DG.Tweening;

/// <summary>
/// Village hero made by HeroManager. While HeroInfoManager.moveCheck is "on" it takes a short
/// random step every 2.5 s; the WallManager triggers push it back inside the field. With "off" it
/// stands still.
/// </summary>
public class HeroControl : MonoBehaviour {

	void OnEnable()
	{
		InvokeRepeating("MoveAction", Random.Range(0.5f, 2.5f), 2.5f);
	}

	void OnDisable()
	{
		CancelInvoke();
	}

	void MoveAction()
	{
		if (HeroInfoManager.Instance.moveCheck == "on")
		{
			Vector3 movePosition = new Vector3(Random.Range(-0.6f, 0.6f), Random.Range(-0.6f, 0.6f), 0);
			transform.DOLocalMove(movePosition, 1.5f).SetRelative().SetEase(Ease.InOutQuad);
		}
	}
}
