/*
 * Builds each scene in code when Engine loads its name. Register maps names to builders, and each
 * builder creates objects through the stacked helpers Make, Box and Body before wiring the fields
 * the scripts read. Private fields are filled by reflection through Set. Sound gives each public
 * AudioClip field a blank clip carrying the field's name. A level puts its spawn templates under
 * an inactive Prefabs root, then adds the hero, camera, ground, a boss picked by level number, the
 * end marker and a fixed set of enemies, with start points mirrored for odd and even levels.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's part: each scene built from the game's real classes, with the names, tags, layers,
/// children and field values that the scripts look up or are wired to. Audio clips are blank
/// placeholders named after their fields; there is no art. The tests build their scenes with these
/// builders too.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Engine.Scenes["MainMenu"] = MainMenu;
        for (int n = 1; n <= 5; n++)
        {
            // The lambda must capture a fresh copy. Captured directly, n is one variable shared by
            // every lambda, and after the loop each builder would build level 6.
            int level = n;
            Engine.Scenes["Level" + n] = () => Level(level);
        }
        // FinishGame is an empty scene, so loading it only changes loadedLevelName.
        Engine.Scenes["FinishGame"] = () => { };
    }

    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, string tag = "Untagged", bool active = true)
    {
        var go = new GameObject(name) { tag = tag };
        // Passing false keeps local values as given, so the position set next is relative to the
        // parent. With no parent it is a world position.
        go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        // The active flag is set last, after the tag and position. Children added later under an
        // inactive object, such as Prefabs, take their own flag from their own Make call.
        go.SetActive(active);
        return go;
    }

    /// <summary>A GameObject with a collider, solid or trigger.</summary>
    static GameObject Box(string name, Transform parent = null, float x = 0, float y = 0, string tag = "Untagged", bool trigger = false)
    {
        var go = Make(name, parent, x, y, tag);
        // A trigger box reaches scripts as OnTriggerEnter2D and a solid one as OnCollisionEnter2D,
        // which is how Program delivers FlashEnd and the Princess.
        go.AddComponent<BoxCollider2D>().isTrigger = trigger;
        return go;
    }

    /// <summary>An enemy's body: a Rigidbody2D, a solid box and an Animator.</summary>
    static GameObject Body(string name, Transform parent = null, float x = 0, float y = 0, string tag = "Untagged")
    {
        var go = Box(name, parent, x, y, tag);
        // Only rotation is frozen, so the body still moves on both axes by its velocity.
        go.AddComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeRotation;
        go.AddComponent<Animator>();
        return go;
    }

    /// <summary>Sets a [SerializeField] field that the scene, not the code, fills in.</summary>
    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);

    /// <summary>The two ground probes of a patrol, in front of it.</summary>
    static void Probes(object script, GameObject go)
    {
        // Offsets are local. StartPos sits 0.5 ahead and EndPos 0.5 ahead and 1.5 lower, which
        // puts it inside the ground for a body standing at y -1.
        Set(script, "startPos", Make("StartPos", go.transform, 0.5f).transform);
        Set(script, "endPos", Make("EndPos", go.transform, 0.5f, -1.5f).transform);
    }

    /// <summary>A sound script with its AudioSource and a blank clip for each clip field.</summary>
    static T Sound<T>(GameObject go) where T : MonoBehaviour
    {
        go.AddComponent<AudioSource>();
        var sound = go.AddComponent<T>();
        // GetFields with no flags returns only public fields, so a private AudioClip field stays
        // null.
        foreach (var f in typeof(T).GetFields())
            if (f.FieldType == typeof(AudioClip))
                f.SetValue(sound, new AudioClip(f.Name));
        return sound;
    }

    static void MainMenu()
    {
        Make("SocialManager").AddComponent<SocialManager>();
        var bg = Make("AuBg");
        var auBg = Sound<AuBg>(bg);
        auBg.isMain = true;
        // The background source is given the menu clip, so Music reports "floor_main" once it
        // plays.
        bg.GetComponent<AudioSource>().clip = auBg.floor_main;
        var button = Make("AuButton");
        var auButton = Sound<AuButton>(button);
        button.GetComponent<AudioSource>().clip = auButton.button;
        var menu = Make("MainMenuController").AddComponent<MainMenuController>();
        menu.pannelSetting = Make("PannelSetting", active: false);
        menu.txtSound = Make("TxtSound", menu.pannelSetting.transform).AddComponent<Text>();
        menu.txtMusic = Make("TxtMusic", menu.pannelSetting.transform).AddComponent<Text>();
        menu.pannelMoreGame = Make("PannelMoreGame", active: false);
        menu.obBg = bg;
        menu.obButton = button;
    }

    /// <summary>
    /// Odd levels are played leftwards from x 8, even levels rightwards from x -66. The ground runs
    /// from x -80 to 20 with its top at y -2.
    /// </summary>
    static void Level(int n)
    {
        bool odd = n % 2 == 1;
        // The spawn templates given to CameraFollow, the bosses and the shooter are all built
        // under this inactive root.
        var prefabs = Make("Prefabs", active: false);

        var gp = Make("GamePlayController");
        var controller = gp.AddComponent<GamePlayController>();
        controller.LevelCurrent = n;
        controller.pannelInfo = Make("PannelInfo", active: false);
        controller.txtInfo = Make("TxtInfo", controller.pannelInfo.transform).AddComponent<Text>();
        gp.AddComponent<AirTimer>();

        var auPlayer = Make("AuPlayer");
        Sound<AuPlayer>(auPlayer);
        var auBg = Make("AuBg");
        Sound<AuBg>(auBg);

        // The ground's centre is at y -3 and it is 2 tall, so its top is at -2 and a hero at y -1
        // stands above it.
        var player = Make("Player", x: odd ? 8 : -66, y: -1, tag: "Player");
        player.AddComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeRotation;
        player.AddComponent<CircleCollider2D>();
        var animation = Make("Animation", player.transform);
        animation.AddComponent<Animator>().enabled = false;
        animation.AddComponent<EventHolder>();
        var bum = Make("Bum", player.transform, active: false);
        var bumMe = Make("BumMe", player.transform, active: false);
        // Both extra circles carry the Player tag, 0.3 above and below the centre, so contacts on
        // either reach as the hero's.
        Make("CirCol1", player.transform, 0, 0.3f, "Player").AddComponent<CircleCollider2D>();
        Make("CirCol2", player.transform, 0, -0.3f, "Player").AddComponent<CircleCollider2D>();
        var noObject = Make("No", prefabs.transform);
        noObject.AddComponent<NoScript>();
        var hero = player.AddComponent<PlayerNew>();
        hero.pointTextPlug = Make("PointText").AddComponent<Text>();
        hero.noObject = noObject;
        hero.bum = bum;
        hero.bumMe = bumMe;
        hero.obAuPlayer = auPlayer;
        hero.obAuBackground = auBg;
        hero.GPController = gp;

        // The camera starts at one end of its range, minX -58 to maxX 0. Its StartPos at camX + 8
        // matches the hero's start: 8 on odd levels and -58 + 8 = -66 on even ones.
        float camX = odd ? 0 : -58;
        var camera = Make("Main Camera", x: camX);
        // Make always sets z to 0, so the camera's z of -10 has to be set afterwards.
        camera.transform.localPosition = new Vector3(camX, 0, -10);
        var follow = camera.AddComponent<CameraFollow>();
        // startPos is private on CameraFollow, so it goes through Set.
        Set(follow, "startPos", Make("StartPos", x: camX + 8, y: -1).transform);
        follow.minX = -58;
        follow.maxX = 0;
        follow.listDao = new List<GameObject>();
        follow.listEge = new List<GameObject>();
        var t9000 = Body("T9000", prefabs.transform, tag: "T9000");
        t9000.AddComponent<EnemyT9000>().top = Make("Top", t9000.transform);
        follow.prefab = t9000;
        var blade = Box("Dao", prefabs.transform, trigger: true);
        blade.AddComponent<DaoMove>();
        var dao = Body("EnemyDao", prefabs.transform, tag: "Dao");
        var enemyDao = dao.AddComponent<EnemyDao>();
        enemyDao.dao = blade;
        enemyDao.top = Make("Top", dao.transform);
        Set(enemyDao, "startPos", Make("StartPos", dao.transform, 0.5f).transform);
        follow.prefabDao = dao;
        var green = Body("Green", prefabs.transform, tag: "Green");
        green.AddComponent<EnemyGreen>();
        follow.prefabGreen = green;
        var ege1 = Make("Ege1", prefabs.transform);
        Body("Ege", ege1.transform).AddComponent<Ege1Script>();
        follow.pfEge1 = ege1;
        var ege2 = Body("Ege2", prefabs.transform);
        ege2.AddComponent<Ege2Script>();
        follow.pfEge2 = ege2;
        var ege3 = Make("Ege3", prefabs.transform);
        Body("Ege", ege3.transform).AddComponent<Ege3Script>();
        follow.pfEge3 = ege3;

        var ground = Box("Ground", x: -30, y: -3, tag: "Ground");
        // Centred at x -30 and 100 wide, the ground runs from -80 to 20.
        ground.GetComponent<BoxCollider2D>().size = new Vector2(100, 2);
        // The stub numbers a layer name when it is first asked for. Linecast then tests the ground
        // against a mask built from that number.
        ground.layer = LayerMask.NameToLayer("GroundNew");

        // The boss marker sits just before the boss in the walking direction. Odd levels have it
        // at -44 with the boss at -50, even levels at -6 with the boss at 0.
        var flash = Box("FlashBoss", x: odd ? -44 : -6, tag: "FlashBoss", trigger: true).AddComponent<Flash>();
        var boss = Body("Boss" + n, x: odd ? -50 : 0, y: -1, tag: "Boss" + n);
        var box = Box("BoxChanBoss", boss.transform, trigger: true);
        // Only levels 1 to 5 are registered, so the default case builds the boss for level 5.
        switch (n)
        {
            case 1:
                var boss1 = boss.AddComponent<Boss1>();
                boss1.player = player;
                boss1.BoxChanBoss = box;
                Probes(boss1, boss);
                flash.Boss = boss;
                break;
            case 2:
                var bumerang = boss.AddComponent<BumerangScript>();
                bumerang.BoxChanBoss = box;
                Box("BumeRang", boss.transform, tag: "BumeRang", trigger: true);
                bumerang.bume = Box("Rang", prefabs.transform, trigger: true);
                bumerang.bume.AddComponent<RangScript>();
                flash.Bumerang = boss;
                break;
            case 3:
                var boss3 = boss.AddComponent<Boss3>();
                boss3.player = player;
                boss3.BoxChanBoss = box;
                flash.Boss3 = boss;
                break;
            case 4:
                var boss4 = boss.AddComponent<Boss4>();
                boss4.player = player;
                boss4.BoxChanBoss = box;
                boss4.bom = Box("Bom", prefabs.transform, trigger: true);
                boss4.bom.AddComponent<Animator>();
                boss4.bom.AddComponent<BomBoss>();
                flash.Boss4 = boss;
                break;
            default:
                var boss5 = boss.AddComponent<Boss5>();
                boss5.player = player;
                boss5.BoxChanBoss = box;
                boss5.obSoundB = Make("AuBoss");
                Sound<AuBoss>(boss5.obSoundB);
                flash.Boss5 = boss;
                break;
        }
        // Odd levels end at x -56, past the boss on the left, and even ones at x 5, past the boss
        // on the right. Level 5 ends at a solid Princess instead of a trigger.
        if (n < 5)
            Box("FlashEnd", x: odd ? -56 : 5, tag: "FlashEnd", trigger: true);
        else
            Box("Princess", x: -56, y: -1, tag: "Princess");
        if (n == 4)
        {
            // Only level 4 gets these two solid boxes, side by side at x -12 and -11.
            Box("BoxOng1", x: -12, y: -1);
            Box("BoxOng2", x: -11, y: -1);
        }

        // These enemies sit at the same x on every level, whatever the walking direction.
        var enemy1 = Body("Enemy1", x: 19, y: -1);
        Probes(enemy1.AddComponent<Enemy1Script>(), enemy1);
        var children = Body("EnemyChildren", x: -79, y: -1);
        // The negative x scale mirrors this enemy, which stands at the ground's far left edge.
        children.transform.localScale = new Vector3(-1, 1, 1);
        var enemyChildren = children.AddComponent<EnemyChildren>();
        enemyChildren.noObject = noObject;
        Probes(enemyChildren, children);
        Body("Enemy3", x: -20, y: -1).AddComponent<Enemy3Script>();
        var bullet = Box("Bullet", prefabs.transform, trigger: true);
        bullet.AddComponent<BulletScript>();
        // bullet is a private field on ShooterScript, so it goes through Set and gets the template
        // under Prefabs.
        Set(Box("Shooter", x: -30, y: -1, trigger: true).AddComponent<ShooterScript>(), "bullet", bullet);
        var mush = Box("Mush", x: -10, y: -1.5f, trigger: true);
        mush.AddComponent<Animator>();
        mush.AddComponent<Bouncer>();
        Box("Top", x: -25, y: 0, trigger: true).AddComponent<Top>();
        Box("DamageEnemy", x: -35, y: -1, trigger: true).AddComponent<DamageEnemy>();
    }
}
