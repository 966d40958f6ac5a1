using UnityEngine;
using DG.Tweening;

public class RewardRuby : MonoBehaviour {
	private ItemUpgradeManager itemUpgradeManagerScript;

	// Use this for initialization
	void Awake () {
		itemUpgradeManagerScript = GameObject.Find("ItemUpgradeManager").GetComponent<ItemUpgradeManager>();
	}

	// Use this for initialization
	void Start () {
	
		RewardScaleMotion();
	}

	void RewardScaleMotion(){
		// Adds 0.1 to the scale and yoyos 100 loops, 50 pulses of 0.6 s each way, then stops.
		transform.DOScale(0.1f, 0.6f).SetRelative().SetEase(Ease.InOutQuad).SetLoops(100, LoopType.Yoyo);

	}

	void OnMouseDown () {
		// A tap while the reward is on its way does nothing, so the ruby pays and flies off once.
		if (IsInvoking("RewardAction")) return;
		
		transform.DOLocalMove(new Vector3(4.0F, 3.1F, 0), 0.7F).SetRelative().SetEase(Ease.InOutQuad);
		
		// Reward fires after 0.7 s, the same length as the fly-off tween, so it lands when the
		// move ends.
		Invoke("RewardAction", 0.7F);  
		SoundManager.Instance.PlaySound(SoundManager.Instance.getRubyClip); 
	}

	void RewardAction(){
		itemUpgradeManagerScript.AutoRubyRewardAction();
	}

	// Update is called once per frame
	void Update () {
	
	}



}
