/*
 * Fills the battle result popup each time it is enabled. It reads the outcome and stage state from
 * BattleStageManager and the reward totals from GodManager, then shows the monster sprite and the
 * result text. It credits stones through CoinManager, plus rubies in one case, and schedules
 * AutoReturnToVillage to leave the battle after six seconds.
 */
using UnityEngine;

public class BattleClearPopup : MonoBehaviour {

    public UISprite resultMonsterSprite;
    public UILabel resultMent;
    public UILabel resultGetStone;
    public UILabel resultGetRuby;

    BattleStageManager battleStageManagerScript;
    GodManager godManagerScript;


    void OnEnable()
    {
        // 클래스 연결
        battleStageManagerScript = GameObject.Find("BattleStageManager").GetComponent<BattleStageManager>();
        // Both lookups need scene objects named exactly BattleStageManager and GodManager;
        // otherwise GetComponent is called on null.
        godManagerScript = GameObject.Find("GodManager").GetComponent<GodManager>();


        // 결과에 따른 클리어 팝업 데이터 세팅
        resultMonsterSprite.spriteName = "godMon" + battleStageManagerScript.godListNum;

        // 승패에 따른 리워드, 멘트 표시 차이
        if (battleStageManagerScript.battleResult == "win")
        {
            resultMent.text = "You Win!";

            // 신규 몬스터 처치 시 보상이 다름
            if (battleStageManagerScript.godClearCheck == 1)
            {
                // A clear check of 1 pays the defeat points, which BattleStageManager rolls in
                // Awake as a number from 1 to 3.
                resultGetStone.text = battleStageManagerScript.DefeatStonePoint + "";
                CoinManager.Instance.AddStones(battleStageManagerScript.DefeatStonePoint);
            }
            else if (battleStageManagerScript.godLevelNum == 30 && battleStageManagerScript.godClearCheck == 0)
            {
                // Level 30 with a clear check of 0 adds a fixed 100 rubies on top of the usual
                // rewardNumFinal stones.
                resultGetRuby.text = "100";
                resultGetStone.text = godManagerScript.rewardNumFinal + "";
                CoinManager.Instance.AddStones(godManagerScript.rewardNumFinal);
                CoinManager.Instance.AddRubys(100);
            }
            else
            {
                resultGetStone.text = godManagerScript.rewardNumFinal + "";
                CoinManager.Instance.AddStones(godManagerScript.rewardNumFinal);
            }
        }
        else
        {
            // Any result other than "win", including an unset one, pays the defeat points.
            resultGetStone.text = battleStageManagerScript.DefeatStonePoint + "";
            resultMent.text = "You Lost~";
            CoinManager.Instance.AddStones(battleStageManagerScript.DefeatStonePoint);
        }

        // 6초 뒤에 자동 리턴
        Invoke("AutoReturnToVillage", 6.0f);
    }

    // Use this for initialization
    void Start()
    {

    }


    // 자동으로 마을로 돌아가는 스크립트
    public void AutoReturnToVillage()
    {
        battleStageManagerScript.ExitBattleStage();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
