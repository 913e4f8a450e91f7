/*
 * Each test loads MainMenu and calls MainMenuController's button methods directly. The checks read
 * the saved keys, the Util values, the clip each AudioSource is playing, and the banner's state
 * through BannerView.Last. Menu looks the controller up on every use, so it follows whichever
 * scene is loaded.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    static MainMenuController Menu => Object.FindObjectOfType<MainMenuController>();

    [Fact]
    public void FirstRunSavesDefaultsPlaysMenuMusicAndShowsTheBanner2sLater()
    {
        // Zeroing the lives shows that the first run sets them to 3. The fallbacks passed to
        // GetInt differ from the expected values, so only written keys can pass.
        Util.heath = 0;
        Engine.Load("MainMenu");
        Engine.Step();
        Assert.Equal(new[] { 1, 1, 1, 3 }, new[] { PlayerPrefs.GetInt("savedSound", 2), PlayerPrefs.GetInt("savedMusic", 2), PlayerPrefs.GetInt("savedLevel", 0), PlayerPrefs.GetInt("savedHeath", 0) });
        Assert.Equal(3, Util.heath);
        Assert.Equal("floor_main", Music());
        // The banner is hidden on the first step and shown by 2 s.
        Assert.False(BannerView.Last.Shown);
        Engine.Run(2);
        Assert.True(BannerView.Last.Shown);
    }

    [Fact]
    public void SavedValuesAnOffSettingIncludedWinOverTheFirstRunDefaults()
    {
        // The saved zeros must win over the defaults, so the menu starts silent. Turning music on
        // and saving starts the menu theme.
        PlayerPrefs.SetInt("savedSound", 0);
        PlayerPrefs.SetInt("savedMusic", 0);
        PlayerPrefs.SetInt("savedLevel", 4);
        PlayerPrefs.SetInt("savedHeath", 2);
        Engine.Load("MainMenu");
        Engine.Step();
        Assert.Equal(new[] { 0, 0, 4, 2 }, new[] { Util.sound, Util.music, Util.level, Util.heath });
        Assert.Null(Music());
        Menu.ClickSetting();
        Menu.SetMusic();
        Menu.SaveSetting();
        Assert.Equal("floor_main", Music());
    }

    [Fact]
    public void SettingsToggleLabelsAndSavingAppliesThemToTheSources()
    {
        Engine.Load("MainMenu");
        Engine.Step();
        Menu.ClickSetting();
        Assert.True(Menu.pannelSetting.activeSelf);
        Assert.Equal("On", Menu.txtSound.text);
        // Each setter flips its label and its Util value together. The button clip plays only
        // while sound is 1.
        Menu.SetSound();
        Menu.SetMusic();
        Assert.Equal(("Off", "Off", 0, 0), (Menu.txtSound.text, Menu.txtMusic.text, Util.sound, Util.music));
        Get<AuButton>("AuButton").OnSoundButton();
        Assert.Null(Music("AuButton"));
        Util.sound = 1;
        Get<AuButton>("AuButton").OnSoundButton();
        // This call flips sound back to 0, so both 0s are saved, and saving stops both sources.
        Menu.SetSound();
        Menu.SaveSetting();
        Assert.False(Menu.pannelSetting.activeSelf);
        Assert.Equal((0, 0), (PlayerPrefs.GetInt("savedSound", 2), PlayerPrefs.GetInt("savedMusic", 2)));
        Assert.Null(Music());
        Assert.Null(Music("AuButton"));
        Menu.ClickSetting();
        Assert.Equal("Off", Menu.txtMusic.text);
        // Turning both on and saving starts the theme and the button clip.
        Menu.SetMusic();
        Menu.SetSound();
        Menu.SaveSetting();
        Assert.Equal("floor_main", Music());
        Assert.Equal("button", Music("AuButton"));
    }

    [Fact]
    public void PlayLoadsTheSavedLevelAndHidesTheBannerOtherButtonsNavigate()
    {
        PlayerPrefs.SetInt("savedLevel", 3);
        Engine.Load("MainMenu");
        Engine.Run(2.1f);
        Menu.ClickMoreGame();
        Assert.True(Menu.pannelMoreGame.activeSelf);
        Menu.ClickCloseMoreGame();
        Assert.False(Menu.pannelMoreGame.activeSelf);
        // PlayGame hides the banner and loads the saved Level3 on the next step.
        Menu.PlayGame();
        Assert.False(BannerView.Last.Shown);
        Engine.Step();
        Assert.Equal("Level3", Application.loadedLevelName);
        Engine.Load("MainMenu");
        Menu.BackToMenuButton();
        Engine.Step();
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Menu.QuitGame();
        Assert.True(Engine.Quit);
    }
}
