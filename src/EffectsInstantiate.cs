using UnityEngine;

public class EffectsInstantiate : MonoBehaviour
{
    public string sortingLayerName = "Effects";
    public int sortingOrder = 0;
    public bool unDestroyCheck;
    public float destroyTime = 0.6f;        // 이펙트 삭제 시간

    /// <summary>
    /// A Renderer is required on this object.
    /// </summary>
    void Awake()
    {
        GetComponent<Renderer>().sortingLayerName = sortingLayerName;
        GetComponent<Renderer>().sortingOrder = sortingOrder;
    }

    // Use this for initialization
    void Start()
    {
        // 위치가 바뀌지 않고 똑같은 자리를 계속 공격하는 이펙트들은 일정 시간이 지나면 삭제함
        if (unDestroyCheck == false)
        {
            // With the default of 0.6 the effect lives 0.6 seconds of scaled time, so it vanishes
            // faster at double game speed.
            Destroy(gameObject, destroyTime);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
