using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;




public class DefenseStageManager : MonoBehaviour
{
    public UILabel goldLabel, rubyLabel;
    public GameObject coverObject;
    public GameObject gameOverPopup;
    // Use this for initialization
    void Start()
    {
    }
    public void CoverOpen()
    {
        coverObject.SetActive(true);
    }
    public void CoverClose()
    {
        coverObject.SetActive(false);
    }
    public void GameOverOpen()
    {
        gameOverPopup.SetActive(true);
    }
    public void GameOverClose()
    {
        gameOverPopup.SetActive(false);
    }
    /// <summary>
    /// Reads CoinManager totals and casts them to int before formatting.
    /// </summary>
    private void RefreshPointLabel()
    {
        //골드와 루비에 상단에 표시//
        int isCoin = ((int)CoinManager.Instance.Coins);
        goldLabel.text = GetCommaText(isCoin);

        int isRuby = ((int)CoinManager.Instance.Rubys);
        rubyLabel.text = GetCommaText(isRuby);
        //골드와 루비에 상단에 표시 -끝//
    }
    /// <summary>
    /// The "#,##0" format prints "0" for zero, so an empty wallet shows 0;
    /// 1234567 becomes "1,234,567".
    /// </summary>
    public string GetCommaText(int number)
    {
        return string.Format("{0:#,##0}", number);
    }
    public void GoVillage()
    {
        SceneManager.LoadScene("Village");
    }
    // Update is called once per frame
    void Update()
    {
        // Refreshed every frame, so the labels follow any change without further calls.
        RefreshPointLabel();
    }//Update..
}
