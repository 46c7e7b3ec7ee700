/*
 * Plays match rules in the com_1 scene using the scene's own players, gold halls and buffs.
 * MatchBase loads the scene, disables every PlayerAIController, and picks the local dwarf plus two
 * players that are not acting. Tests then set gold, kills or buffs directly, call controller
 * methods, and check points, speed, dropped gold, bullets and UI.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.manager;
using com.obrerio.miner.pbm;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests.Rules
{
    public abstract class MatchBase : RulesBase
    {
        protected GameContoller gc;
        protected PlayerController me, cpu, cpu2;

        protected MatchBase()
        {
            Load("Sence/com_1");
            gc = GameObject.Find("GameController").GetComponent<GameContoller>();
            me = GameObject.Find("DwarfController").GetComponent<PlayerController>();
            GameObject.Find("BuffPoint").transform.position = new Vector3(0, -50, 0);
            List<PlayerController> idle = new List<PlayerController>();
            foreach (GameObject g in GameContoller.playerArr)
            {
                foreach (PlayerAIController ai in g.GetComponents<PlayerAIController>()) ai.enabled = false;
                if (!g.GetComponent<PlayerController>().isActing()) idle.Add(g.GetComponent<PlayerController>());
            }
            cpu = idle.First(p => p != me);
            cpu2 = idle.Last();
            // Dropped gold is cleared so that goldArr counts only what a test drops.
            GameContoller.goldArr.Clear();
        }

        protected static BuffManagerController Buff(PlayerController p) { return p.GetComponent<BuffManagerController>(); }
    }

    public class MatchRules : MatchBase
    {
        [Fact]
        public void RankingFollowsScoreAndTiesKeepOrder()
        {
            List<PlayerController> all = GameContoller.playerArr.Cast<GameObject>().Select(g => g.GetComponent<PlayerController>()).ToList();
            // Sorted ascending, the scores are 0,10,20,30,40,40,60,70,90,90. OrderBy is stable, so
            // sortPlayer must also keep playerArr order among ties.
            int[] score = { 40, 10, 90, 40, 0, 70, 20, 90, 30, 60 };
            for (int i = 0; i < all.Count; i++) all[i].TotalPoint = score[i];
            List<PlayerController> want = all.OrderBy(p => p.TotalPoint).ToList();
            Assert.Equal(want, gc.sortPlayer().Cast<GameObject>().Select(g => g.GetComponent<PlayerController>()));
            // Grade counts from the top, so index i of 10 gets grade 10 − i. Grade 6 puts me at
            // index 4, the first of the two 40s, and want[9] at grade 1.
            Assert.Equal(6, gc.getGrade(me.gameObject));
            Assert.Equal(1, gc.getGrade(want[9].gameObject));
            // The board lists the top three by grade, with NameGrade3 showing want[7]'s 70, and
            // only the leader wears the crown.
            gc.updateGarade();
            Assert.Equal(want[9].PlayerName, Text("GradeTeam/NameGrade1/Name"));
            Assert.Equal(want[8].PlayerName, Text("GradeTeam/NameGrade2/Name"));
            Assert.Equal("70", Text("GradeTeam/NameGrade3/Total"));
            Assert.Equal("6", Text("GradeTeam/MyGrade/Grade"));
            Assert.Equal(new[] { want[9] }, all.Where(p => p.transform.Find("Crown").gameObject.activeSelf));
            GameContoller.inited = false;
            Assert.Empty(gc.sortPlayer());
        }

        [Fact]
        public void HallsStopAtTheTotal()
        {
            // The scene starts with 30 halls, and 60 digs add only 45, stopping at a total of 75.
            Assert.Equal(30, GameContoller.goldHallArr.Count);
            for (int i = 0; i < 60; i++) gc.creatGoldHallAfterDig();
            Assert.Equal(75, GameContoller.goldHallArr.Count);
        }
    }

    public class WalkableRules : RulesBase
    {
        [Fact]
        public void PositionsKeepClearOfHalls()
        {
            // Halls fill every integer point of the 100 by 100 grid outside the square 0..9, so a
            // position clear of them must lie in that square at y 0.
            for (int x = -50; x < 50; x++)
                for (int z = -50; z < 50; z++)
                    if (x < 0 || x > 9 || z < 0 || z > 9) GameContoller.goldHallArr.Add(new GameObject("H") { transform = { position = new Vector3(x, 0, z) } });
            for (int i = 0; i < 10; i++)
            {
                Vector3 p = GameContoller.getWalkablePos();
                Assert.InRange(p.x, 0, 9);
                Assert.InRange(p.z, 0, 9);
                Assert.Equal(0, p.y);
            }
        }
    }

    public class GoldRules : MatchBase
    {
        [Fact]
        public void GoldClampsAndSetsScoreAndSpeed()
        {
            // Gold below zero clamps to 0, and with no gold the walk speed is 6.
            me.GoldCount = -3;
            Assert.Equal(0, me.GoldCount);
            Assert.Equal(6f, me.Walkspeed);
            // Two kills and ten gold give 50 points and slow the walk to 5.
            me.KillCount = 2;
            me.GoldCount = 10;
            Assert.Equal(50, me.TotalPoint);
            Assert.Equal(5f, me.Walkspeed, 4);
            ((PlayerData)Get(me, "PlayerData")).wearDic[PropType.BAG] = 203;
            // Wearing bag 203 and rereading the wear info changes the ten-gold speed to 6 / 1.12.
            me.initWearInfo();
            me.GoldCount = 10;
            Assert.Equal(6f / 1.12f, me.Walkspeed, 4);
            // With IsJiaSu on, speed reads 9 despite the gold and the bag.
            Buff(me).IsJiaSu = true;
            Assert.Equal(9f, me.Walkspeed);
        }

        [Fact]
        public void BulletsFollowGoldBands()
        {
            // Gold-to-bullet bands, checked at both ends: 0→0, 3→1, 5–9→2, 10→3, 15–19→4, and 20
            // or more→5.
            int[,] bands = { { 0, 0 }, { 3, 1 }, { 5, 2 }, { 9, 2 }, { 10, 3 }, { 15, 4 }, { 19, 4 }, { 20, 5 }, { 40, 5 } };
            for (int i = 0; i < bands.GetLength(0); i++)
            {
                me.GoldCount = bands[i, 0];
                Assert.Equal(bands[i, 1], me.MuchBullet);
            }
            me.GoldCount = 7;
            bool[] icons = Enumerable.Range(1, 5).Select(i => GameObject.Find("EasyTouchControlsCanvas/ShotGun/GoldIcon" + i).GetComponent<Image>().enabled).ToArray();
            Assert.Equal(new[] { true, true, false, false, false }, icons);
        }

        [Fact]
        public void ThrowCostsOneGold()
        {
            me.GoldCount = 20;
            // A throw costs one gold but fires the 5 bullets that the 20 gold allowed before it.
            me.doShoot();
            Assert.Equal(19, me.GoldCount);
            Assert.Equal(5, GameContoller.bulletArr.Count);
        }

        [Fact]
        public void HitCostsFiveGold()
        {
            cpu.GoldCount = 12;
            // At 12 gold, a hit by cpu2 costs five, which drop as five pieces; cpu lives and cpu2
            // gets the kill.
            cpu.goDeadWay(cpu2.gameObject);
            Assert.Equal(7, cpu.GoldCount);
            Assert.False(cpu.isDead);
            Assert.Equal(5, GameContoller.goldArr.Count);
            Assert.Equal(1, cpu2.KillCount);
        }

        [Fact]
        public void HitBelowFiveKillsScattersAndHalvesKills()
        {
            cpu.KillCount = 7;
            cpu.GoldCount = 4;
            // At 4 gold the hit kills. All four pieces scatter within 5.7 of the body, kills halve
            // from 7 to 3 with integer division, and the killer still gains one.
            cpu.goDeadWay(cpu2.gameObject);
            Assert.True(cpu.isDead);
            Assert.Equal(0, cpu.GoldCount);
            Assert.Equal(4, GameContoller.goldArr.Count);
            Assert.All(GameContoller.goldArr.Cast<GameObject>(), g => Assert.InRange(Vector3.Distance(g.transform.position, cpu.transform.position), 0, 5.7f));
            Assert.Equal(3, cpu.KillCount);
            Assert.Equal(1, cpu2.KillCount);
        }

        [Fact]
        public void ShieldHitDropsHalf()
        {
            cpu.GoldCount = 7;
            // A shield hit drops half of 7 rounded down, 3 pieces, and keeps 4.
            cpu.huDunDead();
            Assert.Equal(4, cpu.GoldCount);
            Assert.Equal(3, GameContoller.goldArr.Count);
        }
    }

    public class BuffRules : MatchBase
    {
        [Fact]
        public void EnergyAtMultipleOfFivePicksABuff()
        {
            BuffManagerController b = Buff(cpu);
            // A CPU gets a buff the moment energy reaches a multiple of five, but not at 3.
            b.EnergyLevel = 3;
            Assert.False(b.IsJiaSu || b.IsWuDi || b.IsHuDun);
            b.EnergyLevel = 5;
            Assert.True(b.IsJiaSu || b.IsWuDi || b.IsHuDun);
            b = Buff(me);
            // For the local player, energy 5 shows the buff UI first. The buff is applied, and
            // energy reset to 0, only within the next 32 frames.
            b.EnergyLevel = 5;
            Assert.True(GameObject.Find("EasyTouchControlsCanvas/BuffCanvs/Buff").activeSelf);
            Assert.False(b.IsJiaSu || b.IsWuDi || b.IsHuDun);
            Step(32);
            Assert.True(b.IsJiaSu || b.IsWuDi || b.IsHuDun);
            Assert.Equal(0, b.EnergyLevel);
        }

        [Fact]
        public void TimedBuffCountsDownAndEnds()
        {
            BuffManagerController b = Buff(me);
            // Buff 1 sets IsJiaSu for 15 seconds: each 30 steps take one off the display, it is
            // still on after 14 seconds, and it is off one second later with its UI hidden.
            Set(b, "curBuffId", 1);
            Call(b, "updataBuff");
            Text t = GameObject.Find("EasyTouchControlsCanvas/BuffCanvs/BuffTime").GetComponent<Text>();
            Assert.Equal("15", t.text);
            Step(30);
            Assert.Equal("14", t.text);
            Step(13 * 30);
            Assert.True(b.IsJiaSu);
            Step(31);
            Assert.False(b.IsJiaSu);
            Assert.False(GameObject.Find("EasyTouchControlsCanvas/BuffCanvs/Buff").activeSelf);
        }

        [Fact]
        public void NewTimedBuffRestartsTheCountdown()
        {
            BuffManagerController b = Buff(cpu);
            // Reapplying half a second in restarts the count. At 14.5 s after the second apply,
            // which is 15 s after the first, it is still on, and it is off 1 s later.
            Set(b, "curBuffId", 1);
            Call(b, "updataBuff");
            Step(15);
            Call(b, "updataBuff");
            Step(14 * 30 + 15);
            Assert.True(b.IsJiaSu);
            Step(30);
            Assert.False(b.IsJiaSu);
        }

        [Fact]
        public void ShieldEndsAtItsFirstHit()
        {
            BuffManagerController b = Buff(cpu);
            // Buff 4 sets IsHuDun. A frame later one effect sits under the player's Buff child,
            // and hundunEnd clears both the flag and the effect.
            Set(b, "curBuffId", 4);
            Call(b, "updataBuff");
            Assert.True(b.IsHuDun);
            Step();
            Assert.Equal(1, cpu.transform.Find("Buff").childCount);
            b.hundunEnd();
            Step();
            Assert.False(b.IsHuDun);
            Assert.Equal(0, cpu.transform.Find("Buff").childCount);
        }
    }

    public class BulletRules : MatchBase
    {
        void Hit(PlayerController target)
        {
            // Spawns a Gold bullet thrown by cpu2 and feeds OnCollisionEnter a Collision pointing
            // at target. A frame later the bullet must be destroyed, and a destroyed Unity object
            // converts to false.
            GameObject bullet = (GameObject)Object.Instantiate(Resources.Load("Gold"), new Vector3(0, 5, 0), new Quaternion(0, 0, 0, 1));
            GameContoller.bulletArr.Add(bullet);
            bullet.GetComponent<BulletController>().HitPlayer = cpu2.gameObject;
            Step();
            Collision c = new Collision();
            Set(c, "gameObject", target.gameObject);
            Call(bullet.GetComponent<BulletController>(), "OnCollisionEnter", c);
            Step();
            Assert.False(bullet);
            Assert.Empty(GameContoller.bulletArr);
        }

        [Fact]
        public void InvincibleIgnoresShieldAbsorbsElseHits()
        {
            cpu.GoldCount = 10;
            // Invincible, the hit costs nothing and the buff stays. With the shield, the hit costs
            // nothing and ends the shield. The third hit then costs the usual five.
            Buff(cpu).setWudi();
            Hit(cpu);
            Assert.Equal(10, cpu.GoldCount);
            Assert.True(Buff(cpu).IsWuDi);
            Set(Buff(cpu), "curBuffId", 4);
            Call(Buff(cpu), "updataBuff");
            Hit(cpu);
            Assert.Equal(10, cpu.GoldCount);
            Assert.False(Buff(cpu).IsHuDun);
            Hit(cpu);
            Assert.Equal(5, cpu.GoldCount);
        }
    }

    public class ReliveRules : MatchBase
    {
        [Theory]
        [InlineData(9u, false)]
        [InlineData(10u, true)]
        public void PayNeedsTheDiamonds(uint diamond, bool sent)
        {
            // Revival needs 10 diamonds: at 9 the pay button shows the notice, and at 10 it sends
            // ReqRevive.
            PlayerManager.getInstance().RoleInfo.diamond = diamond;
            GameObject go = PopupManager.addWindow(PopupWindowName.RELIVE_PANEL);
            ReliveController rc = go.GetComponent<ReliveController>();
            rc.StartCoroutine(rc.dead(me, cpu, 30));
            Step();
            go.transform.Find("BtnPay").GetComponent<Button>().onClick.Invoke();
            if (sent) Assert.NotNull(Sent<ReqRevive>());
            else Assert.Equal("你需要 10 钻石", Notice());
        }
    }
}
