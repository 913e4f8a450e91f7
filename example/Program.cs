/*
 * Runs the game with no player. Register must run before the first Engine.Load so that the scene
 * names resolve. Each later step advances frames with Engine.Step or Engine.Run and then prints
 * state through Menu or Level. Both printers look objects up by name every time, so they read
 * whichever scene is loaded at that moment and fail if it lacks one of those objects. The ad and
 * social results come from static fields that the stubbed SDKs fill in, such as FB.Events and
 * BannerView.Last.
 */
using System;
using System.Linq;
using Facebook.Unity;
using GoogleMobileAds.Api;
using UnityEngine;

/// <summary>
/// The start: loads MainMenu, uses the menu as a player would, then plays the level while pressing
/// the hero's buttons. Each step prints what happened, read from the game's state. A level number
/// given as argument is saved as the level that Play loads.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        Scenes.Register();
        // The value is written before MainMenu loads, so anything that reads savedLevel when the
        // menu starts already sees it. An argument that is not a number makes int.Parse throw
        // before any scene exists.
        if (args.Length > 0)
            PlayerPrefs.SetInt("savedLevel", int.Parse(args[0]));
        Engine.Load("MainMenu");
        Engine.Run(3);
        Menu("menu started");
        // FB.Events[0] throws if nothing logged an event during the first three runs, and a null
        // BannerView.Last throws here too.
        Console.WriteLine($"== social: OneSignal started with app {OneSignal.AppId}, Facebook initialized {FB.IsInitialized}, " +
            $"event {FB.Events[0].name} \"{FB.Events[0].parameters[AppEventParameterName.Description]}\", banner unit {BannerView.Last.AdUnitId} " +
            $"at {BannerView.Last.Position} with {BannerView.Last.Request.TestDevices.Count} test devices");
        var social = SocialManager.Instance;
        // Request comes before show because the stub's IsLoaded is true only once LoadAd has
        // received a request.
        social.RequestInterstitial();
        social.ShowInterstitialAds();
        social.DestroyInterstitialAds();
        Console.WriteLine($"== interstitial requested, shown and destroyed: unit {InterstitialAd.Last.AdUnitId}, shown {InterstitialAd.Last.Shown}, destroyed {InterstitialAd.Last.Destroyed}");
        var menu = UnityEngine.Object.FindObjectOfType<MainMenuController>();
        menu.ClickSetting();
        menu.SetSound();
        menu.SetMusic();
        menu.SaveSetting();
        Menu("sound and music switched off and saved");
        // The same four calls run a second time, each switch flips back, and the saved values
        // return to the first ones.
        menu.ClickSetting();
        menu.SetSound();
        menu.SetMusic();
        menu.SaveSetting();
        Menu("sound and music switched on and saved");

        menu.PlayGame();
        // LoadLevel only takes effect at the end of a frame. The first step swaps the scene and
        // the second gives the new scene a frame before Level looks up its objects.
        Engine.Step();
        Engine.Step();
        Level("Play pressed");
        Engine.Run(3);
        Level("the hero waited 3 s");
        Engine.Run(1.5f);
        Level("the hero walked in");
        Engine.Run(2);
        Level("the level info was shown for 2 s");

        var hero = GameObject.Find("Player").GetComponent<PlayerNew>();
        // The hero walks toward the level's end, which lies to the left on odd levels (start x 8)
        // and to the right on even ones (start x -66). For example, level 2 gives odd false, so
        // the hero walks right.
        bool odd = Util.level % 2 == 1;
        hero.setMoveLeft(odd);
        Engine.Run(2);
        hero.StopMoving();
        Level(odd ? "the hero walked left for 2 s" : "the hero walked right for 2 s");
        hero.Jump();
        Engine.Run(0.2f);
        Level("the hero jumped");
        // The engine's physics would bring the hero back down onto the ground and report the contact.
        hero.transform.position = new Vector3(hero.transform.position.x, -1, 0);
        // The stub body keeps moving by its velocity every frame, so the jump's velocity must be
        // cleared or the hero would drift off the ground.
        hero.GetComponent<Rigidbody2D>().velocity = Vector3.zero;
        hero.gameObject.SendMessage("OnTriggerEnter2D", GameObject.Find("Ground").GetComponent<Collider2D>());
        hero.Input1();
        // A pressed button reads as down only in the frame after the press, so the Engine.Step
        // below is needed before the attack shows.
        Input.Press("Attack21");
        Engine.Step();
        Level($"the hero landed and attacked: Attack1 {hero.attack[0]}, Attack2 {hero.attack[1]}");
        Engine.Run(5);
        Level("5 s of play");

        // The host part reports the hero reaching the level's end.
        if (Util.level == 5)
        {
            // Only level 5 has a Princess instead of a FlashEnd, and it is solid, so it arrives as
            // a collision rather than a trigger.
            hero.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(GameObject.Find("Princess").GetComponent<Collider2D>()));
            Level("the hero reached the Princess");
            Engine.Run(3);
            Console.WriteLine($"== 3 s later: scene {Application.loadedLevelName}");
            return 0;
        }
        hero.gameObject.SendMessage("OnTriggerEnter2D", GameObject.Find("FlashEnd").GetComponent<Collider2D>());
        Level("the hero reached FlashEnd");
        // GamePlayController waits 3 s after the end is reached before saving LevelCurrent + 1 and
        // loading it, so 3.1 s is just past that wait. Level 2, for example, then prints saved
        // level 3.
        Engine.Run(3.1f);
        Level($"3 s later, saved level {PlayerPrefs.GetInt("savedLevel", 0)}");
        Engine.Run(7);
        Level("7 s into the level");
        // Air starts at 100 and loses 1 a second plus any hits. At 0.02 s a frame, that can take
        // up to about 5000 steps.
        while (GameObject.Find("GamePlayController").GetComponent<AirTimer>().air > 0)
            Engine.Step();
        Level($"the air ran out: hero dead {GameObject.Find("Player").GetComponent<PlayerNew>().isDie}, saved lives {PlayerPrefs.GetInt("savedHeath", 0)}");
        // The hero's death waits 3 s before the level reloads or the game returns to MainMenu.
        Engine.Run(3.1f);
        Level("3 s later the level restarted");
        social.DestroyBanner();
        Console.WriteLine($"== banner destroyed {BannerView.Last.Destroyed}");
        return 0;
    }

    /// <summary>
    /// A source counts as playing only if Play was called while it held a clip, so a silent scene
    /// prints "none".
    /// </summary>
    static string Music()
    {
        var source = UnityEngine.Object.FindObjectOfType<AuBg>().GetComponent<AudioSource>();
        return source.isPlaying ? source.clip.name : "none";
    }

    /// <summary>
    /// A saved setting that was never written prints its default of 2. A null BannerView.Last
    /// prints as empty.
    /// </summary>
    static void Menu(string step) =>
        Console.WriteLine($"== {step}: scene {Application.loadedLevelName}, sound {Util.sound}, music {Util.music}, level {Util.level}, " +
            $"lives {Util.heath}, saved sound {PlayerPrefs.GetInt("savedSound", 2)}, saved music {PlayerPrefs.GetInt("savedMusic", 2)}, " +
            $"music playing {Music()}, banner shown {BannerView.Last?.Shown}");

    static void Level(string step)
    {
        var camera = GameObject.Find("Main Camera");
        var follow = camera.GetComponent<CameraFollow>();
        // EnemyGreen is one object added to the three lists. Null entries and objects switched off
        // are left out of the count.
        var enemies = follow.listEnemy.Concat(follow.listDao).Concat(follow.listEge).Append(follow.EnemyGreen)
            .Count(e => e != null && e.activeSelf);
        var info = GameObject.Find("GamePlayController").GetComponent<GamePlayController>();
        Console.WriteLine($"== {step}: scene {Application.loadedLevelName}, hero at {GameObject.Find("Player").transform.position}, " +
            $"camera x {camera.transform.position.x:0.##}, air {info.GetComponent<AirTimer>().air:0.#}, " +
            $"lives {Util.heath}, info {(info.pannelInfo.activeSelf ? info.txtInfo.text : "hidden")}, enemies active {enemies}, boss shown {follow.showBoss}, music playing {Music()}");
    }
}
