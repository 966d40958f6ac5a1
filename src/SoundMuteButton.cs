/*
 * Shows the sound on/off state on an NGUI button and toggles it when the button is clicked. The
 * look is refreshed on Start, on every enable and after each click, always from StatController's
 * "SoundToggle" flag, which SoundManager.ToggleMute keeps as 1 for sound on.
 */
using UnityEngine;

public class SoundMuteButton : MonoBehaviour
{
    public UISprite soundMuteButtion;
    public UILabel soundMuteLabel;

    // Use this for initialization
    void Start()
    {
        ButtonCondition();
    }
    void OnEnable()
    {
        ButtonCondition();
    }
    void OnClick()
    {
        SoundManager.Instance.ToggleMute();
        // Refreshed after the toggle because ToggleMute has already written the new "SoundToggle"
        // value by the time it returns.
        ButtonCondition();
    }
    void ButtonCondition()
    {
        int soundToggle = StatController.instance.GetPrefsInt("SoundToggle");

        // Only a value of exactly 1 shows ON; any other value, including an unset flag, shows the
        // gray OFF state.
        if (soundToggle == 1)
        {
            soundMuteButtion.spriteName = "bt_green";
            soundMuteLabel.text = "ON";
        }
        else
        {
            soundMuteButtion.spriteName = "bt_gray_small2";
            soundMuteLabel.text = "OFF";
        }


    }
    void Update()
    {

    }
}
