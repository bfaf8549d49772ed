/*
 * Settings panel whose toggle handlers report an analytics index to Platform.FlurrySetting, play
 * the button sound and flip or advance a GlobalData value. They then persist that value to
 * PlayerPrefs and redraw every control through RefreshButtons. RefreshButtons reads only
 * GlobalData, so Show also picks up values changed elsewhere. The music and sound handlers also
 * push the new state to the main UI controller and the button sound controller.
 */
using UnityEngine;

public class UISettings : NewUIBase
{
    public UISprite imgAutoJump;

    public UILabel autoJumpSwitch;

    public UISprite imgMusic;

    public UILabel musicSwitch;

    public UISprite imgSound;

    public UILabel soundSwitch;

    public UISprite imgReverseYAsxis;

    public UILabel reverseYAxisSwitch;

    public UISprite imgSensitivity;

    public UILabel sensitivitySwitch;

    public UISprite imgIndicator;

    public UILabel indicatorSwitch;

    public UISprite imgNotification;

    public UILabel notificationSwitch;

    public string onSpriteName;

    public string offSpriteName;

    /// <summary>
    /// Indexed by the sensitivity level's int value, so it needs an entry for each of the three
    /// levels.
    /// </summary>
    public string[] sensitivitySpriteNames;

    public TweenScale scaleTweener;

    public void ChangeIndicator()
    {
        // Each handler passes its own index: 0 auto jump, 1 music, 2 sound, 3 reverse Y, 4
        // sensitivity, 5 indicator, 7 notification.
        Platform.FlurrySetting(5);
        MonoInstance<ButtonSoundController>.instance.Play();

        GlobalData.showIndicator = !GlobalData.showIndicator;
        // Booleans are stored as 1 or 0 because PlayerPrefs only holds ints, floats and strings.
        PlayerPrefs.SetInt("ShowIndicator", GlobalData.showIndicator ? 1 : 0);
        RefreshButtons();
    }

    public void ChangeNotification()
    {
        Platform.FlurrySetting(7);
        MonoInstance<ButtonSoundController>.instance.Play();
        GlobalData.showNotification = !GlobalData.showNotification;
        PlayerPrefs.SetInt("ShowNotification", GlobalData.showNotification ? 1 : 0);
        RefreshButtons();
    }

    public void ChangeSensitivity()
    {
        Platform.FlurrySetting(4);
        MonoInstance<ButtonSoundController>.instance.Play();
        // Cycles through three levels, 0 to 1 to 2 and back: level 2 gives (2+1)%3 = 0.
        GlobalData.sensitivityLevel = (GlobalData.SensitivityLevel)(((int)GlobalData.sensitivityLevel + 1) % 3);
        // Stored as the level's int value, from 0 to 2.
        PlayerPrefs.SetInt("Sensitivity", (int)GlobalData.sensitivityLevel);

        //For sensitivity set
        PlayerPrefs.SetInt("SS", 1);
        RefreshButtons();
    }

    public void OpenCredit()
    {
        // Only plays the button sound; nothing else happens here.
        MonoInstance<ButtonSoundController>.instance.Play();
    }

    public void RefreshButtons()
    {
        imgAutoJump.spriteName = GlobalData.autoJump ? onSpriteName : offSpriteName;
        autoJumpSwitch.text = GlobalData.autoJump ? "ON" : "OFF";

        imgMusic.spriteName = GlobalData.musicSwitch ? onSpriteName : offSpriteName;
        musicSwitch.text = GlobalData.musicSwitch ? "ON" : "OFF";

        imgSound.spriteName = GlobalData.soundSwitch ? onSpriteName : offSpriteName;
        soundSwitch.text = GlobalData.soundSwitch ? "ON" : "OFF";

        imgReverseYAsxis.spriteName = GlobalData.reverseYAxis ? onSpriteName : offSpriteName;
        reverseYAxisSwitch.text = GlobalData.reverseYAxis ? "ON" : "OFF";

        imgSensitivity.spriteName = sensitivitySpriteNames[(int)GlobalData.sensitivityLevel];
        // This label shows the level's enum name instead of ON or OFF.
        sensitivitySwitch.text = GlobalData.sensitivityLevel.ToString();

        imgIndicator.spriteName = GlobalData.showIndicator ? onSpriteName : offSpriteName;
        indicatorSwitch.text = GlobalData.showIndicator ? "ON" : "OFF";

        imgNotification.spriteName = GlobalData.showNotification ? onSpriteName : offSpriteName;
        notificationSwitch.text = GlobalData.showNotification ? "ON" : "OFF";
    }

    public void ReverseYAxis()
    {
        Platform.FlurrySetting(3);
        MonoInstance<ButtonSoundController>.instance.Play();
        GlobalData.reverseYAxis = !GlobalData.reverseYAxis;
        PlayerPrefs.SetInt("Reverse_Y_Axis", GlobalData.reverseYAxis ? 1 : 0);
        RefreshButtons();
    }

    public override void Show()
    {
        base.Show();
        RefreshButtons();

        // Reset before playing so the scale animation restarts from the beginning on every open,
        // not only the first.
        scaleTweener.ResetToBeginning();
        scaleTweener.PlayForward();
    }

    public void SwitchAutoJump()
    {
        Platform.FlurrySetting(0);
        MonoInstance<ButtonSoundController>.instance.Play();
        GlobalData.autoJump = !GlobalData.autoJump;
        PlayerPrefs.SetInt("AutoJump", GlobalData.autoJump ? 1 : 0);
        RefreshButtons();
    }

    public void SwitchMusic()
    {
        Platform.FlurrySetting(1);
        MonoInstance<ButtonSoundController>.instance.Play();
        GlobalData.musicSwitch = !GlobalData.musicSwitch;
        PlayerPrefs.SetInt("Music", GlobalData.musicSwitch ? 1 : 0);
        RefreshButtons();
        MonoInstance<MainUIController>.instance.SetMusicEnable(GlobalData.musicSwitch);
        
        // Playback is only started here when music is turned on; the off case is left to
        // SetMusicEnable.
        if (GlobalData.musicSwitch) MonoInstance<MainUIController>.instance.backgroundMusic.Play();

    }

    public void SwitchSound()
    {
        Platform.FlurrySetting(2);
        GlobalData.soundSwitch = !GlobalData.soundSwitch;
        // Unlike the other handlers, the button sound plays after the sound controller has
        // received the new state.
        MonoInstance<ButtonSoundController>.instance.SetEnable(GlobalData.soundSwitch);
        MonoInstance<ButtonSoundController>.instance.Play();
        PlayerPrefs.SetInt("Sound", GlobalData.soundSwitch ? 1 : 0);
        RefreshButtons();
    }
}
