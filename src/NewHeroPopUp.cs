using UnityEngine;
using DG.Tweening;

public class NewHeroPopUp : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	void OnEnable () {

		// Replays on every enable; z is 0, so only width and height pulse.
		transform.DOPunchScale(new Vector3(0.2F, 0.2F, 0), 0.8F).SetEase(Ease.InOutCubic);

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
