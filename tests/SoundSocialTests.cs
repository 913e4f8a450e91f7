/*
 * The audio components play or stop their clips according to the sound and music flags in Util.
 * SocialManager configures the OneSignal, Facebook and ads types from the FacebookSettings arrays,
 * which the tests read instead of literal values. FB's activation count and event list are reset
 * before they are checked.
 */
using System.Linq;
using Facebook.Unity;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

public class SoundSocialTests : GameTest
{
    [Fact]
    public void EachClipPlaysOnlyWhileItsSettingIsOnOffSoundStopsAndOnSoundReplays()
    {
        Level(5);
        var player = Get<AuPlayer>("AuPlayer");
        // With sound 0 a clip does not start. OffSound stops the current clip, and OnSound plays
        // the last one, soundJump, again.
        Util.sound = 0;
        player.OnSoundKick();
        Assert.Null(Music("AuPlayer"));
        Util.sound = 1;
        player.OnSoundJump();
        Assert.Equal("soundJump", Music("AuPlayer"));
        player.OffSound();
        Assert.Null(Music("AuPlayer"));
        player.OnSound();
        Assert.Equal("soundJump", Music("AuPlayer"));
        Get<AuBoss>("AuBoss").OnSoundCheet();
        Assert.Equal("soundCheet", Music("AuBoss"));
        // With music 0, the clear call leaves level 5's floor_start playing.
        Util.music = 0;
        Get<AuBg>("AuBg").OnSoundFloorClear();
        Assert.Equal("floor_start", Music());
    }

    [Fact]
    public void SocialManagerReadsTheSettingsStartsTheSdksAndDrivesTheAds()
    {
        // These resets make the counts below start from zero.
        FB.IsInitialized = false;
        FB.Events.Clear();
        FB.Activations = 0;
        PlayerPrefs.SetInt("savedLevel", 3);
        Engine.Load("MainMenu");
        Engine.Step();
        var labels = FacebookSettings.AppLabels;
        // OneSignal takes label 1 as its app id and AppIds[1] as its project number, with in-app
        // alerts on.
        Assert.Equal((labels[1], FacebookSettings.AppIds[1], true), (OneSignal.AppId, OneSignal.GoogleProjectNumber, OneSignal.InAppAlerts));
        Assert.Equal(1, FB.Activations);
        // Exactly one event is logged: the tutorial-completed event described as "Level 3", taken
        // from the saved level.
        var (name, parameters) = FB.Events.Single();
        Assert.Equal((AppEventName.CompletedTutorial, "Level 3"), (name, parameters[AppEventParameterName.Description]));
        var banner = BannerView.Last;
        // Both ads carry four test devices. The banner uses label 3 at the bottom, and the
        // interstitial uses label 2.
        Assert.Equal((labels[3], AdPosition.Bottom, 4), (banner.AdUnitId, banner.Position, banner.Request.TestDevices.Count));
        var social = SocialManager.Instance;
        var ad = social.RequestInterstitial();
        Assert.Equal((labels[2], 4), (ad.AdUnitId, ad.Request.TestDevices.Distinct().Count()));
        social.ShowInterstitialAds();
        social.DestroyInterstitialAds();
        social.DestroyBanner();
        Assert.True(ad.Shown && ad.Destroyed && banner.Destroyed);
        // Hiding Unity pauses time to 0, and showing it again sets 1.
        FB.OnHideUnity(false);
        Assert.Equal(0, Time.timeScale);
        FB.OnHideUnity(true);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void OneSocialManagerIsKeptAcrossScenesAndASecondDestroysItself()
    {
        FB.IsInitialized = false;
        FB.Activations = 0;
        Engine.Load("MainMenu");
        Engine.Run(1);
        var social = SocialManager.Instance;
        var ids = (OneSignal.AppId, OneSignal.GoogleProjectNumber);
        Get<MainMenuController>("MainMenuController").PlayGame();
        Engine.Run(1);
        // After a round trip through a level, the ids are unchanged and Facebook was activated
        // once.
        Application.LoadLevel("MainMenu");
        Engine.Run(1);
        Assert.Equal(ids, (OneSignal.AppId, OneSignal.GoogleProjectNumber));
        Assert.Equal(1, FB.Activations);
        // A second manager is destroyed by its next step. The == null check relies on Unity's
        // destroyed-object equality, and the first manager stays Instance.
        var second = new GameObject("SocialManager").AddComponent<SocialManager>();
        Engine.Step();
        Assert.True(second == null);
        Assert.True(social != null);
        Assert.Same(social, SocialManager.Instance);
    }
}
