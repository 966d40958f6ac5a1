/*
 * Floats a damage label upward with an ease-out and destroys it one second after Start. Slime
 * targets rise 0.8 over 0.6 s, and any other target rises 0.5 over 0.5 s.
 */
using UnityEngine;
using DG.Tweening;

public class DamageTextObject : MonoBehaviour {
    public string targetType;
	// Use this for initialization
	void Start () {
        LabelMotion();
        // Both motions finish before this one-second destroy runs.
        Invoke("DestroyDamageLabel", 1f);

    }
    void LabelMotion()
    {
        if (targetType == "slime")
        {
            gameObject.transform.DOMove(new Vector3(0, 0.8f, 0), 0.6f, false).SetEase(Ease.OutCirc).SetRelative();
        }
        else
        {
            gameObject.transform.DOMove(new Vector3(0, 0.5f, 0), 0.5f, false).SetEase(Ease.OutCirc).SetRelative();
        }
    }//LabelMotion_END
    void DestroyDamageLabel()
    {
        Destroy(this.gameObject);
    }
    // Update is called once per frame
    void Update () {
		
	}
}
