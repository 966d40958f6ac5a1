using UnityEngine;

public class EffectsInside : MonoBehaviour
{
    public string sortingLayerName = "Effects2";
    public int sortingOrder = 10;

    /// <summary>
    /// Set in Awake so the layer applies before the first frame is drawn.
    /// </summary>
    void Awake()
    {
        // Fails if the object has no Renderer component.
        GetComponent<Renderer>().sortingLayerName = sortingLayerName;
        GetComponent<Renderer>().sortingOrder = sortingOrder;
    }

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Nothing shown calls this method.
    /// </summary>
    private void EffectHidden()
    {
        gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
