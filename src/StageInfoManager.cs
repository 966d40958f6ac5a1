/*
 * Keeps one persistent object that holds stage and dungeon numbers shared across scenes. Awake
 * keeps the first instance and destroys later copies; Start loads the cleared dungeon floor from
 * StatController's "ClearDungeonStage" entry.
 */
using UnityEngine;

public class StageInfoManager : MonoBehaviour
{
    public static StageInfoManager Instance;

    public int floorNum;
    public int clearFloorNum;

    public int godListNum;
    public int godLevelNum;

    void Awake()
    {
        if (Instance)
        {
            DestroyImmediate(gameObject);
        }
        else
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    // Use this for initialization
    void Start()
    {
        DungeonStageNumLoad();
    }

    /// <summary>
    /// Public so the cleared floor can be reloaded from prefs after it changes.
    /// </summary>
    public void DungeonStageNumLoad()
    {
        clearFloorNum = StatController.instance.GetPrefsInt("ClearDungeonStage");

    }

    // Update is called once per frame
    void Update()
    {

    }

}
