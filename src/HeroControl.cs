using UnityEngine;
using DG.Tweening;

/// <summary>
/// Village hero made by HeroManager. While HeroInfoManager.moveCheck is "on" it takes a short
/// random step every 2.5 s; the WallManager triggers push it back inside the field. With "off" it
/// stands still. A touched hero follows the pointer; released onto another hero of its tier, the
/// two evolve into one hero of the next tier, or the final-hero popup opens at the last tier.
/// While a popup is open (HeroInfoManager.dontTouchHeroes) a touch does nothing.
/// </summary>
public class HeroControl : MonoBehaviour {

	bool dragging;

	HeroManager heroManagerScript;
	NavigationManager navigationManagerScript;

	void Awake()
	{
		heroManagerScript = GameObject.Find("HeroManager").GetComponent<HeroManager>();
		navigationManagerScript = GameObject.Find("NavigationManager").GetComponent<NavigationManager>();
	}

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
		if (HeroInfoManager.Instance.moveCheck == "on" && !dragging)
		{
			Vector3 movePosition = new Vector3(Random.Range(-0.6f, 0.6f), Random.Range(-0.6f, 0.6f), 0);
			transform.DOLocalMove(movePosition, 1.5f).SetRelative().SetEase(Ease.InOutQuad);
		}
	}

	void OnMouseDown()
	{
		if (HeroInfoManager.Instance.dontTouchHeroes) return;
		dragging = true;
		DOTween.Kill(transform);
	}

	void OnMouseDrag()
	{
		if (!dragging) return;
		Vector3 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		transform.position = new Vector3(point.x, point.y, transform.position.z);
	}

	// Dropped where its box overlaps another hero of the same tag; anywhere else it stays.
	void OnMouseUp()
	{
		if (!dragging) return;
		dragging = false;
		Vector2 size = GetComponent<BoxCollider2D>().size;
		foreach (GameObject other in GameObject.FindGameObjectsWithTag(tag))
		{
			Vector3 d = other.transform.position - transform.position;
			if (other != gameObject && Mathf.Abs(d.x) < size.x && Mathf.Abs(d.y) < size.y)
			{
				EvolutionWith(other);
				break;
			}
		}
	}

	void EvolutionWith(GameObject other)
	{
		int heroNum = int.Parse(tag.Substring("hero".Length));
		if (heroNum < heroManagerScript.limitHeroNum)
		{
			Destroy(other);
			Destroy(gameObject);
			heroManagerScript.evolutionHeroAmount = 2;
			heroManagerScript.evolutionSourceNum = heroNum;
			heroManagerScript.evolutionTargetNum = heroNum + 1;
			heroManagerScript.EvolutionHeroes();
		}
		else
		{
			navigationManagerScript.OpenFinalHeroPop();
		}
	}
}
