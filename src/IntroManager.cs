/*
 * Drives the intro scene. Start counts app launches in ObscuredPrefs. The login button connects to
 * Google Play game services, and whether or not the connection succeeds, it then loads the Village
 * scene asynchronously while a loading animation shows. A failed connection also shows a failure
 * message; the guest popup is only toggled here.
 */
using UnityEngine;
using System.Collections;
using SA.Android.GMS.Games;
using SA.Common.Pattern;

using UnityEngine.SceneManagement;
using CodeStage.AntiCheat.ObscuredTypes;
using SA.iOS;

public class IntroManager : MonoBehaviour
{
    public GameObject loginFailMsg;
    public GameObject guestLoginPop;
    public GameObject loadingAni;

    // Use this for initialization
    void Start()
    {
        AddSaveDataCheck();
    }

    public void GuestCheckPopOpen()
    {
        guestLoginPop.SetActive(true);
    }

    public void GuestCheckPopClose()
    {
        guestLoginPop.SetActive(false);
    }

    /// <summary>
    /// The handler is added once however often login is pressed, and removed when this object goes.
    /// </summary>
    public void LoginAction()
    {
            GooglePlayConnection.ActionConnectionResultReceived -= OnAutoConnect;
            GooglePlayConnection.ActionConnectionResultReceived += OnAutoConnect;
            GooglePlayConnection.Instance.Connect();
            UM_GameServiceManager.Instance.Connect();
    }

    void OnAutoConnect(GooglePlayConnectionResult result)
    {
        // Both branches continue to Village, so a failed login does not block entry to the game.
        if (result.IsSuccess)
        {
            Debug.Log("Connected!");
            CoroutineStart();
        }
        else
        {
            // The code is only logged; the message shown is the same for every failure code.
            Debug.Log("Cnnection failed with code: " + result.code);
            loginFailMsg.SetActive(true);
            CoroutineStart();
        }
    }

    void OnDestroy()
    {
        GooglePlayConnection.ActionConnectionResultReceived -= OnAutoConnect;
    }

    public void CoroutineStart()
    {
        StartCoroutine("PreloadingScene");
        loadingAni.SetActive(true);
    }

    IEnumerator PreloadingScene()
    {
        AsyncOperation async = SceneManager.LoadSceneAsync("Village");
        yield return async;

        // Runs only after the asynchronous load has finished.
        SceneMovingAction();
    }

    void SceneMovingAction()
    {
        SceneManager.LoadScene("Village");
    }

    // 위즈건즈걸 Go 페이지로 이동
    public void GoWeaponGirl()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.raldavo.weapongirl");
    }

    /// <summary>
    /// The first launch stores 0 and each later launch adds 1, so the third launch stores 2.
    /// </summary>
    private void AddSaveDataCheck()
    {
        if (ObscuredPrefs.HasKey("PackageOpenCount"))
        {
            int checkNum = ObscuredPrefs.GetInt("PackageOpenCount");
            int addNum = checkNum + 1;
            ObscuredPrefs.SetInt("PackageOpenCount", addNum);
        }
        else
        {
            ObscuredPrefs.SetInt("PackageOpenCount", 0);
        }
    }
}
