/*
 * Drives each boss level through the stub engine. Level loads it, Boss fires the FlashBoss exit
 * trigger and places the named boss beside the hero, and the tests then advance whole frames with
 * Engine.Run and Engine.Step, call boss methods by name with SendMessage, and read velocities,
 * positions, animator flags and the score. Engine.Run(s) runs Math.Round(s / 0.02) frames, so 0.1
 * s is 5 frames and 0.16 s is 8. A destroyed object only leaves at the start of the next Step,
 * which is why a Step sits between a hit and each Assert.Null.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class BossTests : GameTest
{
    /// <summary>Shows the level's boss through the FlashBoss trigger and places it beside the hero.</summary>
    static GameObject Boss(int n, float dx)
    {
        Touch(GameObject.Find("FlashBoss"), "OnTriggerExit2D", HeroCollider);
        var boss = GameObject.Find("Boss" + n);
        Place(boss, dx);
        return boss;
    }

    [Theory]
    [InlineData(1)]
    [InlineData(3)]
    public void MeleeBossApproachesAttacksIsHeldOffByEventAttackAndDies(int n)
    {
        Level(n, walkedIn: true);
        var boss = Boss(n, -5);
        var body = boss.GetComponent<Rigidbody2D>();
        // Only bosses 1 and 3 come through the InlineData, so the ternary needs no other case;
        // every later check reads the attack flags through this one reference.
        var attack = n == 1 ? boss.GetComponent<Boss1>().attack : boss.GetComponent<Boss3>().attack;
        Engine.Run(0.1f);
        Assert.Equal(1.95f, body.velocity.x, 3);
        Assert.True(RunUntil(() => attack[0] || attack[1], 3));
        boss.SendMessage("EventAttack");
        Engine.Run(0.4f);
        // Run(0.4f) first spends 20 frames, so the false result covers roughly 0.4 to 2.9 s after
        // EventAttack with neither attack flag set.
        Assert.False(RunUntil(() => attack[0] || attack[1], 2.5f));
        boss.SendMessage("OneHit");
        Assert.NotNull(GameObject.Find("Bum"));
        Engine.Run(0.2f);
        // GameObject.Find only sees active, undestroyed objects, so the null shows Bum was
        // destroyed or deactivated within 10 frames.
        Assert.Null(GameObject.Find("Bum"));
        boss.SendMessage("Die");
        Assert.Equal(3000, Util.score);
        Assert.Null(GameObject.Find("BoxChanBoss"));
        // The tuple compare is exact, with no tolerance, on both velocity parts.
        Assert.Equal((-2, 7), (body.velocity.x, body.velocity.y));
    }

    [Fact]
    public void BoomerangBossKeepsItsDistanceAndItsBoomerangFliesOutAndBack()
    {
        Level(2, walkedIn: true);
        var boss = Boss(2, 2);
        Engine.Run(0.3f);
        Assert.True(boss.transform.position.x - Hero.transform.position.x > 2.2f);
        boss.SendMessage("PhiBumeRang");
        var rang = GameObject.Find("Rang(Clone)");
        Assert.Equal(-1, rang.transform.localScale.x);
        float x = rang.transform.position.x;
        Engine.Run(1);
        Assert.Equal(x - 3, rang.transform.position.x, 3);
        Assert.Equal(300, rang.transform.localRotation.z, 2);
        Engine.Run(2);
        // After 3 s in all, the boomerang is within 0.1 of the x it had at 1 s.
        Assert.InRange(rang.transform.position.x, x - 3.1f, x - 2.9f);
        Assert.Equal(30, AirCost(rang, HeroCollider));
        Engine.Step();
        Assert.Null(GameObject.Find("Rang(Clone)"));
        boss.SendMessage("PhiBumeRang2");
        Touch(GameObject.Find("Rang(Clone)"), "OnTriggerEnter2D", Get<Collider2D>("BumeRang"));
        Engine.Step();
        Assert.Null(GameObject.Find("Rang(Clone)"));
    }

    [Fact]
    public void Boss4sBombTurnsBackAfter2sAndTheBossReappears3PastTheHero()
    {
        Level(4, walkedIn: true);
        var boss = Boss(4, 4);
        boss.SendMessage("PhiBom");
        var bom = GameObject.Find("Bom(Clone)");
        Assert.Equal(-1, bom.transform.localScale.x);
        float x = bom.transform.position.x;
        Engine.Run(2.5f);
        Assert.Equal(1, bom.transform.localScale.x);
        Assert.InRange(bom.transform.position.x, x - 4.6f, x - 4.4f);
        Assert.Equal(30, AirCost(bom, HeroCollider));
        x = bom.transform.position.x;
        Engine.Run(0.1f);
        // An unchanged x over 5 frames after the hit shows the bomb stops moving once it has
        // struck the hero.
        Assert.Equal(x, bom.transform.position.x);
        Touch(bom, "OnTriggerEnter2D", Get<Collider2D>("Boss4"));
        Engine.Step();
        Assert.Null(GameObject.Find("Bom(Clone)"));
        boss.SendMessage("AttackHide");
        Engine.Run(0.16f);
        Assert.Equal(Hero.transform.position.x - 3, boss.transform.position.x, 3);
    }

    [Fact]
    public void Boss5PunchesKicksCrouchesBlocksAndStepsBack()
    {
        Level(5, walkedIn: true);
        var boss = Boss(5, -1.8f);
        var anim = boss.GetComponent<Animator>();
        var body = boss.GetComponent<Rigidbody2D>();
        var seen = new HashSet<string>();
        RunUntil(() =>
        {
            foreach (var action in new[] { "Attack1", "Kick", "Cround" })
                if (anim.GetBool(action))
                    seen.Add(action);
            // Block counts only when the animator flag, the trigger collider and the frozen X
            // position all hold in the same frame.
            if (anim.GetBool("Block") && boss.GetComponent<BoxCollider2D>().isTrigger && body.constraints.HasFlag(RigidbodyConstraints2D.FreezePositionX))
                seen.Add("Block");
            if (body.velocity.x < -1)
                seen.Add("Back");
            return seen.Count == 5;
        }, 20);
        // RunUntil's result is ignored above, so this count assert is what reports a failure.
        Assert.Equal(5, seen.Count);
        Assert.True(RunUntil(() => anim.GetBool("Block"), 20));
        boss.SendMessage("Die");
        Engine.Run(0.5f);
        Assert.True(boss.GetComponent<BoxCollider2D>().isTrigger);
        Assert.Equal(-2, body.velocity.x);
    }
}
