/*
 * Exercises the ordinary enemies of levels 1 to 3: the pooled T9000, Dao, Green and Ege enemies
 * held by the Camera, the wave counters kept in CameraFollow's static fields, and the scene
 * enemies found by name. The Dao and Green helpers take a pooled enemy and reset it at the hero's
 * position shifted by dx along x. The tests then step the stub engine and check velocities,
 * animator flags, the score and the air each contact costs. The counters are static, so tests set
 * the count a fresh enemy stands for before killing it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests : GameTest
{
    static EnemyDao Dao(int i, float dx)
    {
        var dao = Camera.listDao[i].GetComponent<EnemyDao>();
        dao.ResetStatusEnemy(Hero.transform.position + new Vector3(dx, 0, 0));
        return dao;
    }

    static EnemyGreen Green(float dx)
    {
        var green = Camera.EnemyGreen.GetComponent<EnemyGreen>();
        // Making the counter match the one green brought in lets later asserts expect exactly 0
        // after Die or removal.
        CameraFollow.countG = 1;
        green.ResetStatusEnemy(Hero.transform.position + new Vector3(dx, 0, 0));
        return green;
    }

    [Fact]
    public void T9000WavesOf3Or4ComeOnlyOnceTheLastIsGoneAndNotAfterShowBoss()
    {
        Level(1);
        Engine.Run(7);
        var wave = Camera.listEnemy.Where(e => e.activeSelf).Select(e => e.GetComponent<EnemyT9000>()).ToList();
        Assert.InRange(wave.Count, 3, 4);
        Assert.Equal(wave.Count, CameraFollow.countE);
        wave[0].Die();
        // Two seconds with the others still alive leave the first enemy dead, so no new wave comes
        // while others of the wave live.
        Engine.Run(2);
        Assert.True(wave[0].isDie);
        wave.Skip(1).ToList().ForEach(e => e.Die());
        Engine.Run(1.1f);
        Assert.InRange(CameraFollow.countE, 3, 4);
        // The new wave reuses the first pooled enemy, which comes back no longer dead.
        Assert.False(wave[0].isDie);
        Camera.showBoss = true;
        wave = Camera.listEnemy.Where(e => e.activeSelf).Select(e => e.GetComponent<EnemyT9000>()).ToList();
        wave.ForEach(e => e.Die());
        Engine.Run(2);
        Assert.True(wave.All(e => e.isDie));
    }

    [Fact]
    public void AReloadZeroesTheCountersSoGreenEnemiesComeAgain()
    {
        CameraFollow.countD = CameraFollow.countE = CameraFollow.countEge = 2;
        Level(3);
        // The three counters set to 2 above are back at 0 once Level(3) has loaded.
        Assert.Equal(0, CameraFollow.countD + CameraFollow.countE + CameraFollow.countEge);
        Engine.Run(7);
        Assert.Equal(1, CameraFollow.countG);
        Level(3);
        Engine.Run(7);
        Assert.True(Camera.EnemyGreen.activeSelf);
    }

    [Fact]
    public void T9000WalksToTheHeroAttacksWithin3DiesWithKnockbackAndIsReused()
    {
        Level(1);
        var t9000 = Camera.listEnemy[0].GetComponent<EnemyT9000>();
        var body = t9000.GetComponent<Rigidbody2D>();
        t9000.ResetStatusEnemy(Hero.transform.position + new Vector3(-6, 0, 0));
        CameraFollow.countE = 1;
        Engine.Run(0.04f);
        // Run(0.04f) is 2 frames; the walk speed is checked to 3 decimals.
        Assert.Equal(1.3f, body.velocity.x, 3);
        Assert.True(RunUntil(() => t9000.GetComponent<Animator>().GetBool("Attack1"), 3));
        Assert.InRange(Vector3.Distance(t9000.transform.position, Hero.transform.position), 2.9f, 3);
        t9000.Die();
        // The second Die must change nothing: the score stays 100, not 200, and the count stays 0,
        // not -1.
        t9000.Die();
        Assert.Equal((100, 0, false), (Util.score, CameraFollow.countE, t9000.top.activeSelf));
        Assert.Equal((-2, 7), (body.velocity.x, body.velocity.y));
        Engine.Run(0.2f);
        Assert.True(body.velocity.y < -5);
        t9000.ResetStatusEnemy(Vector3.zero);
        // Reset brings the pooled enemy back alive with its top object shown again.
        Assert.True(t9000.top.activeSelf && !t9000.isDie);
    }

    [Fact]
    public void DaoThrowsABladeAtTheHeroThatCosts15AndDiesOnTheSecondHit()
    {
        Level(1);
        var dao = Dao(0, -5);
        CameraFollow.countD = 1;
        // One frame runs the Dao's per-frame methods at its new place before the throw is asked
        // for.
        Engine.Step();
        dao.gameObject.SendMessage("PhiDao1");
        var blade = GameObject.Find("Dao(Clone)");
        float x = blade.transform.position.x;
        Engine.Run(0.1f);
        // The Dao stands 5 to the hero's left, and the blade moves +1 in 5 frames, towards the
        // hero.
        Assert.Equal(x + 1, blade.transform.position.x, 3);
        Assert.Equal(15, AirCost(blade, HeroCollider));
        // Destroy only queues the blade; it leaves the scene at the start of this Step.
        Engine.Step();
        Assert.Null(GameObject.Find("Dao(Clone)"));
        dao.SubHP();
        Assert.Equal(0, Util.score);
        Assert.True(dao.top.activeSelf);
        dao.SubHP();
        dao.SubHP();
        // The asserts show the Dao still alive after one SubHP and dead after three: 200 points,
        // countD at 0 and its top hidden.
        Assert.Equal((200, 0, false), (Util.score, CameraFollow.countD, dao.top.activeSelf));
    }

    [Fact]
    public void ABladeThrownAtAHeroOnTheLeftFliesLeft()
    {
        Level(1);
        var dao = Dao(1, 5);
        Engine.Step();
        dao.gameObject.SendMessage("PhiDao2");
        var blade = GameObject.Find("Dao(Clone)");
        float x = blade.transform.position.x;
        Engine.Run(0.1f);
        Assert.Equal(x - 1, blade.transform.position.x, 3);
    }

    [Fact]
    public void AThrowBlocksTheDaosAttacksFor2s()
    {
        Level(1);
        var dao = Dao(0, -6);
        Engine.Run(0.2f);
        dao.gameObject.SendMessage("PhiDao1");
        Engine.Run(0.4f);
        // Together with the 0.4 s run, this means no attack for 1.9 s after the throw, then one by
        // 2.9 s.
        Assert.False(RunUntil(() => dao.attack[0] || dao.attack[1], 1.5f));
        Assert.True(RunUntil(() => dao.attack[0] || dao.attack[1], 1));
    }

    [Fact]
    public void GreenRunsRightAttacksWithin1CostsAirOnContactAndDies()
    {
        Level(3);
        var green = Green(-3);
        Engine.Run(0.04f);
        Assert.Equal(3.9f, green.GetComponent<Rigidbody2D>().velocity.x, 3);
        Assert.True(RunUntil(() => green.GetComponent<Animator>().GetBool("Attack"), 1));
        Assert.False(green.jumpKey);
        Assert.Equal(20, AirCost(green.gameObject, HeroCollider));
        green.Die();
        green.Die();
        Assert.Equal((100, 0), (Util.score, CameraFollow.countG));
        Assert.Equal(0, AirCost(green.gameObject, HeroCollider));
        Place(green.gameObject, 19);
        Engine.Step();
        // Removal past 18 units after death deactivates the Green without taking countG below 0.
        Assert.Equal((false, 0), (green.gameObject.activeSelf, CameraFollow.countG));
    }

    [Fact]
    public void GreenJumpsOverACrouchingHeroAndIsRemovedPast18Units()
    {
        Level(3);
        Hero.Cround();
        var green = Green(-1.9f);
        // A Green 1.9 to the left of a crouching hero sets jumpKey within 0.3 s.
        Assert.True(RunUntil(() => green.jumpKey, 0.3f));
        Assert.True(green.GetComponent<BoxCollider2D>().isTrigger);
        Place(green.gameObject, 19);
        Engine.Step();
        Assert.False(green.gameObject.activeSelf);
        // Here the Green is removed while alive, so the removal itself takes countG from 1 to 0.
        Assert.Equal(0, CameraFollow.countG);
    }

    [Fact]
    public void Level2PlacesAndShowsTheEgeWaveByTheCamera()
    {
        Level(2);
        Engine.Run(7);
        Assert.Equal(3, CameraFollow.countEge);
        Assert.All(Camera.listEge, e => Assert.True(e.GetComponentInChildren<Ege1Script>().gameObject.activeInHierarchy));
        // The first Ege is placed at the camera's x, and the third at height 1.7.
        Assert.Equal(Camera.transform.position.x, Camera.listEge[0].transform.position.x, 3);
        Assert.Equal(1.7f, Camera.listEge[2].transform.position.y, 3);
    }

    [Fact]
    public void APatrolTurnsWhereTheGroundEnds()
    {
        Level(1);
        var enemy1 = GameObject.Find("Enemy1");
        Assert.True(RunUntil(() => enemy1.transform.localScale.x == -1, 0.6f));
        Assert.InRange(enemy1.transform.position.x, 19.5f, 19.55f);
        Engine.Run(1);
        // A second later it is left of 18.6, so it walks back after turning.
        Assert.True(enemy1.transform.position.x < 18.6f);
    }

    [Fact]
    public void EnemyChildrenHopsAndDiesLeavingANoObjectThatGoesAfter1s()
    {
        Level(1);
        var children = GameObject.Find("EnemyChildren");
        Assert.True(RunUntil(() => children.GetComponent<Animator>().GetBool("Attack1"), 2.1f));
        Assert.True(children.GetComponent<Rigidbody2D>().velocity.y >= 10);
        children.GetComponent<EnemyChildren>().Die();
        Engine.Run(0.1f);
        Assert.NotNull(GameObject.Find("EnemyChildren"));
        // The dead enemy is still found 0.1 s after Die, and the No clone already exists.
        Assert.NotNull(GameObject.Find("No(Clone)"));
        Engine.Run(0.15f);
        Assert.Null(GameObject.Find("EnemyChildren"));
        Engine.Run(0.9f);
        // No(Clone) appeared within the first 0.1 s and is gone by 1.15 s.
        Assert.Null(GameObject.Find("No(Clone)"));
    }

    [Fact]
    public void Enemy3JumpsAndTouchingTheHeroTakesALifeAndDestroysIt()
    {
        Level(1);
        var jumper = GameObject.Find("Enemy3");
        Assert.True(RunUntil(() => jumper.GetComponent<Rigidbody2D>().velocity.y > 0, 6.1f));
        Assert.True(jumper.GetComponent<Animator>().GetBool("Attack"));
        Touch(jumper, "OnTriggerEnter2D", Get<Collider2D>("Ground"));
        Assert.False(jumper.GetComponent<Animator>().GetBool("Attack"));
        Touch(jumper, "OnTriggerEnter2D", HeroCollider);
        Engine.Step();
        // Find returns null for the player after the Step that carries out the destroy, and heath
        // stands at 2.
        Assert.Null(GameObject.Find("Player"));
        Assert.Equal(2, Util.heath);
    }

    [Fact]
    public void AirTimerAndGamePlayControllerRunOnOnceTheHeroIsDestroyed()
    {
        Level(1);
        Touch(GameObject.Find("Enemy3"), "OnTriggerEnter2D", HeroCollider);
        Engine.Step();
        AirTimer.air = 0.01f;
        // Engine.Invoke rethrows what a called method throws, so an exception in either script's
        // per-frame code with the hero gone would fail this run. Air near 0 for 2 s costs no
        // further life.
        Engine.Run(2);
        Assert.Equal(2, Util.heath);
        Engine.Run(1);
        Assert.NotNull(GameObject.Find("Player"));
    }

    [Fact]
    public void ShooterBulletsCost10AndStopOnTheHeroOrGroundTouchingTheShooterCosts15()
    {
        Level(1);
        Assert.True(RunUntil(() => GameObject.Find("Bullet(Clone)") != null, 6.1f));
        var bullet = GameObject.Find("Bullet(Clone)");
        Assert.Equal(10, AirCost(bullet, HeroCollider));
        // The bullet is deactivated, not destroyed, so the same object reports activeSelf false.
        Assert.False(bullet.activeSelf);
        Assert.True(RunUntil(() => GameObject.Find("Bullet(Clone)") != null, 6.1f));
        bullet = GameObject.Find("Bullet(Clone)");
        Assert.Equal(0, AirCost(bullet, Get<Collider2D>("Ground")));
        Assert.False(bullet.activeSelf);
        Assert.Equal(15, AirCost(GameObject.Find("Shooter"), HeroCollider));
    }

    [Fact]
    public void MushroomBouncesTopMakesTheHeroPassAndDamageCountsOnlyTheHerosSolidCollider()
    {
        Level(1);
        var mush = GameObject.Find("Mush");
        Touch(mush, "OnTriggerEnter2D", HeroCollider);
        Assert.Equal("Up", mush.GetComponent<Animator>().state);
        Engine.Run(0.52f);
        Assert.Equal("Down", mush.GetComponent<Animator>().state);
        Touch(GameObject.Find("Animation"), "ThrowProjectTitle", null);

        Touch(GameObject.Find("Top"), "OnTriggerEnter2D", HeroCollider);
        Assert.All(Hero.CircleColliders(), c => Assert.True(c.isTrigger));
        var damage = GameObject.Find("DamageEnemy");
        Assert.Equal(0, AirCost(damage, HeroCollider));
        HeroCollider.isTrigger = false;
        Assert.Equal(5, AirCost(damage, HeroCollider));
        Hero.Jump();
        Touch(Hero.gameObject, "OnCollisionEnter2D", new Collision2D(Get<Collider2D>("Ground")));
        // After a jump and a landing on Ground, the hero's second circle collider is counted for
        // damage.
        Assert.Equal(5, AirCost(damage, Hero.CircleColliders()[1]));
        var part = new GameObject("Part") { tag = "Player" };
        part.transform.SetParent(damage.transform);
        // A Player-tagged box collider on a child of DamageEnemy costs nothing, so a Player tag
        // alone is not enough.
        Assert.Equal(0, AirCost(damage, part.AddComponent<BoxCollider2D>()));
    }
}
