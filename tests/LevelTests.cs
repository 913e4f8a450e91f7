/*
 * Each test loads a scene, advances the engine by seconds or single steps, and drives the hero
 * through its public methods or through contact messages sent with Touch. It then checks the
 * hero's position, body constraints, colliders, music and UI objects. Most windows bracket a timed
 * change, so the order of the Run calls and their lengths carry the test. HeroParts returns the
 * hero's circle colliders in a fixed order (own, child 3, child 4), and the jump and crouch checks
 * index into that order.
 */
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
    /// <summary>
    /// Reads child 1 for "Bum" and child 2 for any other name, so "BumMe" resolves to child 2.
    /// </summary>
    static Vector3 Local(string name) => GameObject.Find("Player").transform.GetChild(name == "Bum" ? 1 : 2).localPosition;

    [Fact]
    public void OddLevelWaitsThenWalksLeftToZeroFreezesAndShowsTheInfoThenTheTheme()
    {
        Engine.Load("Level1");
        // At 3.06 s the hero is still between x 7.9 and 8 with the walking clip, so the odd level
        // waits before the walk-in.
        Engine.Run(3.06f);
        Assert.InRange(Hero.transform.position.x, 7.9f, 8);
        Assert.Equal("floor_walk", Music());
        // Two more seconds take the hero to x 0 or less, where X is frozen, the "Level 1" panel is
        // up and the music is silent.
        Engine.Run(2);
        Assert.True(Hero.transform.position.x <= 0);
        Assert.Equal(RigidbodyConstraints2D.FreezePositionX | RigidbodyConstraints2D.FreezeRotation, Get<Rigidbody2D>("Player").constraints);
        Assert.Equal("Level 1", Get<GamePlayController>("GamePlayController").txtInfo.text);
        Assert.NotNull(GameObject.Find("PannelInfo"));
        Assert.Null(Music());
        // After another 2 s the panel is no longer found and the theme plays.
        Engine.Run(2);
        Assert.Null(GameObject.Find("PannelInfo"));
        Assert.Equal("floor_theme", Music());
    }

    [Fact]
    public void EvenLevelWalksRightToMinus58()
    {
        // The 5.5 s walk-in leaves an even level's hero between x -58 and -57 with no horizontal
        // speed.
        Level(2, walkedIn: true);
        Assert.InRange(Hero.transform.position.x, -58, -57);
        Assert.Equal(0, Get<Rigidbody2D>("Player").velocity.x);
    }

    [Fact]
    public void MovingStoppingJumpingAndCrouching()
    {
        Level(1, walkedIn: true);
        var body = Get<Rigidbody2D>("Player");
        float x = Hero.transform.position.x;
        // Moving left for 1 s covers more than 2 units at a speed of at least 3.5 and at most
        // maxVelocity + 0.6, while the scale x stays 1. Clearing the flag turns it to -1.
        Hero.setMoveLeft(true);
        Engine.Run(1);
        Assert.True(Hero.transform.position.x < x - 2);
        Assert.InRange(-body.velocity.x, 3.5f, Hero.maxVelocity + 0.6f);
        Assert.Equal(1, Hero.transform.localScale.x);
        Hero.setMoveLeft(false);
        Engine.Run(0.5f);
        Assert.Equal(-1, Hero.transform.localScale.x);
        // After StopMoving the hero's x stays exactly the same for 0.2 s.
        Hero.StopMoving();
        x = Hero.transform.position.x;
        Engine.Run(0.2f);
        Assert.Equal(x, Hero.transform.position.x);

        // Jump turns all three colliders into triggers and gives an upward speed above 15. A
        // ground contact clears jumpKey and makes child 3's collider solid again.
        var colliders = Hero.CircleColliders();
        Hero.Jump();
        Assert.All(colliders, c => Assert.True(c.isTrigger));
        Assert.True(body.velocity.y > 15);
        Touch(Hero.gameObject, "OnCollisionEnter2D", new Collision2D(Get<Collider2D>("Ground")));
        Assert.False(Hero.jumpKey);
        Assert.False(colliders[1].isTrigger);

        // Crouching deactivates child 4's object, and a jump while crouched adds no upward speed.
        // StopPress brings the object back and clears crouch.
        Hero.Cround();
        Assert.False(colliders[2].gameObject.activeSelf);
        body.velocity = Vector3.zero;
        Hero.Jump();
        Assert.Equal(0, body.velocity.y);
        Hero.StopPress();
        Assert.True(colliders[2].gameObject.activeSelf);
        Assert.False(Hero.crouch);
    }

    [Fact]
    public void AttacksFromButtonsAndKeysEndAfterTheAttackRate()
    {
        Level(1, walkedIn: true);
        // The button attack is set within 0.2 s and cleared by 0.4 s. The Attack21 key sets the
        // second attack on the very next step.
        Hero.Input1();
        Engine.Run(0.2f);
        Assert.True(Hero.attack[0]);
        Engine.Run(0.2f);
        Assert.False(Hero.attack[0]);
        Input.Press("Attack21");
        Engine.Step();
        Assert.True(Hero.attack[1]);
        Hero.setMoveLeft(true);
        // Stopping attack, moving or jumping each leaves only the rotation frozen, never X.
        Hero.StopAttack();
        Assert.Equal(RigidbodyConstraints2D.FreezeRotation, Get<Rigidbody2D>("Player").constraints);
        Hero.StopMoving();
        Hero.StopJump();
        Assert.Equal(RigidbodyConstraints2D.FreezeRotation, Get<Rigidbody2D>("Player").constraints);
        Hero.Finish();
        Assert.Equal("floor_stage", Music());
    }

    [Fact]
    public void HitEffectsArePlacedByStateAndTheDamageOneHidesAfter015s()
    {
        // The level is loaded without the walk-in, and the ground contact is sent by hand before
        // crouching.
        Level(1);
        Touch(Hero.gameObject, "OnCollisionEnter2D", new Collision2D(Get<Collider2D>("Ground")));
        Hero.Cround();
        Hero.Input2();
        Hero.showBum(true);
        // A crouched Input2 places Bum at local y -0.4 and shows 200 points.
        Assert.Equal(-0.4f, Local("Bum").y);
        Assert.Equal("200", Get<UnityEngine.UI.Text>("PointText").text);
        Hero.StopPress();
        // The second attack is cleared by hand so that Input1 runs from a standing state, which
        // puts Bum at 0.38.
        Hero.attack[1] = false;
        Hero.Input1();
        Hero.showBum(true);
        Assert.Equal(0.38f, Local("Bum").y);
        // Hiding the effect makes GameObject.Find miss both objects, since it only finds active
        // ones.
        Hero.showBum(false);
        Assert.Null(GameObject.Find("PointText"));
        Assert.Null(GameObject.Find("Bum"));

        // The damage effect sits at 0.28 with the damage clip. It is still found at 0.1 s and gone
        // by 0.2 s.
        Hero.showBumMe(false);
        Assert.Equal(0.28f, Local("BumMe").y);
        Assert.Equal("soundDamage", Music("AuPlayer"));
        Engine.Run(0.1f);
        Assert.NotNull(GameObject.Find("BumMe"));
        Engine.Run(0.1f);
        Assert.Null(GameObject.Find("BumMe"));
    }

    [Fact]
    public void AirRunningOutKillsTheHeroTakesALifeAndReloadsTheLevel()
    {
        Level(1);
        var hero = Hero;
        // Air starts at 99.9, compared to one decimal place.
        Assert.Equal(99.9f, AirTimer.air, 1);
        // Leaving 0.05 air and running 0.1 s kills the hero with an upward speed of 7, and 2 lives
        // are kept and saved.
        AirTimer.air = 0.05f;
        Engine.Run(0.1f);
        Assert.True(hero.isDie);
        Assert.Equal(7, hero.GetComponent<Rigidbody2D>().velocity.y);
        Assert.Equal((2, 2), (Util.heath, PlayerPrefs.GetInt("savedHeath", 0)));
        // Within 0.2 s the dead hero falls faster than -5.
        Engine.Run(0.2f);
        Assert.True(hero.GetComponent<Rigidbody2D>().velocity.y < -5);
        // Three seconds later a new hero stands at x 8, and the life count is not taken again.
        Engine.Run(3);
        Assert.NotSame(hero, Hero);
        Assert.Equal(8, Hero.transform.position.x);
        Assert.Equal(2, Util.heath);
    }

    [Fact]
    public void TheLastLifePlaysGameOverAndTheMenuPutsTheLivesBackTo3()
    {
        // With one life left, emptying the air plays game over on the next step and saves 0. The
        // menu loaded 3 s later restores 3 lives.
        Util.heath = 1;
        Level(2);
        AirTimer.air = 0;
        Engine.Step();
        Assert.Equal("floor_gameOver", Music());
        Assert.Equal(0, PlayerPrefs.GetInt("savedHeath", -1));
        Engine.Run(3);
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.Equal(3, Util.heath);
    }

    [Fact]
    public void FlashEndWalksOutWithTheClearMusicThenTheNextLevelIsSavedAndLoaded()
    {
        Level(3);
        float x = Hero.transform.position.x;
        // The FlashEnd trigger starts the clear music, and the hero moves more than 1 unit left.
        // Level3 is still loaded at 2.9 s, and Level4 is loaded and saved as level 4 by 3.1 s.
        Touch(Hero.gameObject, "OnTriggerEnter2D", Get<Collider2D>("FlashEnd"));
        Assert.Equal("floor_clear", Music());
        Engine.Run(2.9f);
        Assert.True(Hero.transform.position.x < x - 1);
        Assert.Equal("Level3", Application.loadedLevelName);
        Engine.Run(0.2f);
        Assert.Equal("Level4", Application.loadedLevelName);
        Assert.Equal((4, 4), (Util.level, PlayerPrefs.GetInt("savedLevel", 0)));
    }

    [Fact]
    public void ThePrincessIsHiddenAndFinishGameLoads3sLater()
    {
        Level(5);
        // Touching the princess hides her and plays the clear clip. FinishGame loads after 3.1 s
        // and the level goes back to 1.
        Touch(Hero.gameObject, "OnCollisionEnter2D", new Collision2D(Get<Collider2D>("Princess")));
        Assert.Null(GameObject.Find("Princess"));
        Assert.Equal("floor_clear", Music());
        Engine.Run(3.1f);
        Assert.Equal("FinishGame", Application.loadedLevelName);
        Assert.Equal(1, Util.level);
    }

    [Fact]
    public void CameraFollowsTheHeroInsideTheRangeAndSetsShowBoss()
    {
        Level(1);
        // The camera copies the hero's x at -20, and StartPos sits 8 units to its right at -12.
        // With the hero at -70 the camera stays at -20 and showBoss turns on.
        Hero.transform.position = new Vector3(-20, -1, 0);
        Engine.Step();
        Assert.Equal(-20, Camera.transform.position.x);
        Assert.Equal(-12, GameObject.Find("StartPos").transform.position.x, 3);
        Assert.False(Camera.showBoss);
        Hero.transform.position = new Vector3(-70, -1, 0);
        Engine.Step();
        Assert.Equal(-20, Camera.transform.position.x);
        Assert.True(Camera.showBoss);
    }

    [Fact]
    public void Level4HidesTheBoxesOnceTheCameraIsRightOfMinus10()
    {
        Level(4);
        // The boxes are still found with the hero at -11 and are gone at -9. The camera follows
        // the hero's x, as the test above shows.
        Hero.transform.position = new Vector3(-11, -1, 0);
        Engine.Step();
        Assert.NotNull(GameObject.Find("BoxOng1"));
        Hero.transform.position = new Vector3(-9, -1, 0);
        Engine.Step();
        Assert.Null(GameObject.Find("BoxOng1"));
        Assert.Null(GameObject.Find("BoxOng2"));
    }

    [Fact]
    public void BossesStartHiddenAndLeavingFlashBossShowsTheLevelsBoss()
    {
        Level(3);
        // The boss is not found at load. The hero leaving the FlashBoss trigger shows it and sets
        // showBoss.
        Assert.Null(GameObject.Find("Boss3"));
        Touch(GameObject.Find("FlashBoss"), "OnTriggerExit2D", HeroCollider);
        Assert.NotNull(GameObject.Find("Boss3"));
        Assert.True(Camera.showBoss);
    }
}

static class HeroParts
{
    /// <summary>The hero's collider and those of its children 3 and 4.</summary>
    public static CircleCollider2D[] CircleColliders(this PlayerNew hero) => new[]
    {
        hero.GetComponent<CircleCollider2D>(),
        hero.transform.GetChild(3).GetComponent<CircleCollider2D>(),
        hero.transform.GetChild(4).GetComponent<CircleCollider2D>(),
    };
}
