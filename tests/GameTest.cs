using UnityEngine;
using Xunit;

// The game keeps static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a cleared engine with the example's scenes registered, first-run settings
/// and a fixed random seed. Hero, Camera, Air and the like read the scene's real objects.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Engine.Clear();
        Scenes.Register();
        Util.sound = Util.music = Util.level = 1;
        Util.heath = 3;
        Util.score = 0;
        Random.InitState(1);
    }

    protected static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
    protected static PlayerNew Hero => Get<PlayerNew>("Player");
    protected static Collider2D HeroCollider => Get<Collider2D>("Player");
    protected static CameraFollow Camera => Get<CameraFollow>("Main Camera");
    protected static AirTimer AirTimer => Get<AirTimer>("GamePlayController");
    protected static string Music(string name = "AuBg") => Playing(GameObject.Find(name));

    protected static string Playing(GameObject go)
    {
        var source = go.GetComponent<AudioSource>();
        return source.isPlaying ? source.clip.name : null;
    }

    /// <summary>Loads the level and runs it 0.1 s, or on past the walk-in.</summary>
    protected static void Level(int n, bool walkedIn = false)
    {
        Engine.Load("Level" + n);
        Engine.Run(walkedIn ? 5.5f : 0.1f);
    }

    protected static void Place(GameObject go, float dx, float y = -1) =>
        go.transform.position = new Vector3(Hero.transform.position.x + dx, y, 0);

    /// <summary>A contact from the host part: the target gets the other side's collider.</summary>
    protected static void Touch(GameObject target, string message, object other) => target.SendMessage(message, other);

    /// <summary>What the message to the target costs the hero in air.</summary>
    protected static float AirCost(GameObject target, Collider2D other)
    {
        float before = AirTimer.air;
        Touch(target, "OnTriggerEnter2D", other);
        return before - AirTimer.air;
    }

    /// <summary>Runs frames until the condition holds, for at most that many seconds.</summary>
    protected static bool RunUntil(System.Func<bool> condition, float seconds)
    {
        for (int i = 0; i < seconds / Engine.Frame; i++)
        {
            if (condition())
                return true;
            Engine.Step();
        }
        return condition();
    }
}
