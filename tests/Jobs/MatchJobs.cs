/*
 * Plays matches against the computer dwarfs by stepping the engine in fixed frames and tapping
 * world positions. It then checks the match screens and what is reported afterwards. ToMatch and
 * Start take a guest from the lobby through the control choice and the tutorial pages until the
 * timer shows 2:59. Play advances game time 1/30 s per step and calls a callback roughly every two
 * seconds until a condition holds. It fails if the match ends first. Me, Computers and P read live
 * game state on every use.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using Assets.Scripts;
using Assets.Scripts.manager;
using Assets.Scripts.tool;
using com.obrerio.miner.pbm;
using Player;
using UnityEngine;
using Xunit;

namespace Tests.Jobs
{
    public class MatchJobs : JobBase
    {
        const string F = "CanvasFront/", E = "EasyTouchControlsCanvas/", R = "ResultCanvas/Result/";

        static PlayerManager P { get { return PlayerManager.getInstance(); } }
        /// <summary>
        /// The dwarf is looked up by object name on each use, not cached.
        /// </summary>
        static PlayerController Me { get { return Commands.Lookup("DwarfController").GetComponent<PlayerController>(); } }
        /// <summary>
        /// The first entry of playerArr is skipped as the own dwarf. In the ten-player match
        /// checked in StartingAMatch, that leaves nine computers.
        /// </summary>
        static PlayerController[] Computers { get { return GameContoller.playerArr.Cast<GameObject>().Skip(1).Select(g => g.GetComponent<PlayerController>()).ToArray(); } }

        /// <summary>
        /// A position maps to mouse coordinates through x and z, each with one decimal in invariant
        /// culture. For example, (3.14, 0, -2.06) becomes "3.1 -2.1" whatever the machine's locale.
        /// </summary>
        static string At(Vector3 p) { return string.Format(CultureInfo.InvariantCulture, "{0:0.0} {1:0.0}", p.x, p.z); }

        /// <summary>
        /// A tap presses and releases at one spot with 0.1 s between, then waits 0.05 s more.
        /// </summary>
        void Tap(Vector3 p) { Do("mouse " + At(p) + " down", "wait 0.1", "mouse " + At(p) + " up", "wait 0.05"); }

        // Lobby to a running match: picks the control type and goes through the tutorial's pages.
        void ToMatch(string name)
        {
            Guest(name);
            Start();
        }

        void Start(string control = "BtnTouch", string what = "match start")
        {
            Do("click " + F + "ButtonWORK", "wait 0.2");
            // The control type panel is clicked through only when it is on screen. Three
            // ButtonRight clicks reach the tutorial page that holds StartBtn.
            if (Shows(F + "ControlTypePlane")) Do("click " + F + "ControlTypePlane/Macth/" + control, "wait 0.3");
            for (int i = 0; i < 3; i++) Do("click " + F + "TeachPlane/ButtonRight");
            Do("click " + F + "TeachPlane/StartBtn");
            Until(() => Shows(E + "Time \"2:59\""), 10, what);
        }

        // Steps game time (taps each 2 s) until cond holds; fails if the match ends first.
        void Play(Func<bool> cond, Action every2s, string what)
        {
            // t counts game seconds. every2s fires on steps where t % 2 is below one frame: at t =
            // 0 and near each later multiple of 2.
            int n = 0;
            for (float t = 0; !cond(); t += 1 / 30f)
            {
                Assert.False(GameContoller.isGameover, "match over before " + what + "\n" + C.Screen(true));
                if (every2s != null && t % 2 < 1 / 30f) every2s();
                EngineHost.Step(1 / 30f);
                // Every tenth step sleeps 1 ms, briefly giving up the thread between frames.
                if (++n % 10 == 0) System.Threading.Thread.Sleep(1);
            }
        }

        void DigNearest()
        {
            // Picks the gold hall nearest the own dwarf. It taps only when the dwarf is alive and
            // idle and a hall exists.
            GameObject h = GameContoller.goldHallArr.Cast<GameObject>().OrderBy(g => Vector3.Distance(g.transform.position, Me.transform.position)).FirstOrDefault();
            if (!Me.isDead && !Me.isActing() && h != null) Tap(h.transform.position);
        }

        [Fact]
        public void StartingAMatch()
        {
            Record();
            Guest("Go1");
            Do("click " + F + "ButtonWORK", "wait 0.2");
            Assert.Contains(F + "ControlTypePlane/Macth/BtnTouch [button]", Screen);
            // Joystick is picked here, unlike the BtnTouch that Start uses by default, and the
            // stored control type must follow.
            Do("click " + F + "ControlTypePlane/Macth/BtnJoystick", "wait 0.3");
            Assert.DoesNotContain("ControlTypePlane", Screen);
            Assert.Equal((int)GameConfig.ControlType.JOYSTICK, GameConfig.contolType);
            Assert.Contains(F + "TeachPlane/ButtonRight", Screen);
            // Before the pages are turned, ButtonRight shows and StartBtn does not. On the last
            // page ButtonRight is gone and ButtonLeft remains.
            Assert.DoesNotContain("TeachPlane/StartBtn", Screen);
            for (int i = 0; i < 3; i++) Do("click " + F + "TeachPlane/ButtonRight");
            Assert.DoesNotContain("TeachPlane/ButtonRight", Screen);
            Assert.Contains(F + "TeachPlane/ButtonLeft", Screen);
            // After Cheker is clicked and the match starts, both the tutorial flag and the
            // first-game flag read false from the config file.
            Do("click " + F + "TeachPlane/Cheker", "click " + F + "TeachPlane/StartBtn");
            UntilShows(E + "Time \"2:59\"");
            Assert.Equal("com_1", GameConfig.mapName);
            Assert.Equal("false", FileTool.readFileProp(Application.persistentDataPath, FileTool.WRITE_READ_CONFIG_NAME, FileTool.IS_CAN_SHOW_TEACH_PAENEL));
            Assert.Equal("false", FileTool.readFileProp(Application.persistentDataPath, FileTool.WRITE_READ_CONFIG_NAME, FileTool.IS_FIRST_GAME));
            // A first match loads com_1, logs pveComplete for it, sends ReqBattleBegin and holds
            // ten players.
            Until(() => S.Logs.ToArray().Any(l => l.StartsWith("/gamelog/common/pveComplete?") && l.Contains("pveName=Sence/com_1")), 5, "match log");
            Until(() => Sent.Any(m => m is ReqBattleBegin), 5, "battle begin");
            Assert.True(Shows(E + "AttackBtn [etc-button]"), Screen);
            Assert.Equal(10, GameContoller.playerArr.Count);
        }

        [Fact]
        public void AMatchPlayed()
        {
            ToMatch("Play1");
            Play(() => Me.GoldCount >= 2, DigNearest, "digging");
            Assert.Contains(E + "GoldCount \"" + Me.GoldCount + "\"", Screen);
            int before = Me.GoldCount;
            // before is refreshed on every callback. When a bullet whose HitPlayer is the own
            // dwarf appears, before still holds the gold from just before that throw, so the drop
            // must be exactly one.
            Play(() => GameContoller.bulletArr.Cast<GameObject>().Any(b => b.GetComponent<BulletController>().HitPlayer == Me.gameObject), () =>
            {
                Vector3 p = Me.transform.position, q = p + new Vector3(6, 0, 0);
                before = Me.GoldCount;
                // With no gold the dwarf digs. Otherwise it presses at its own position and drags
                // 6 units along x.
                if (before == 0) DigNearest();
                else if (!Me.isActing() && !Me.isDead) Do("mouse " + At(p) + " down", "wait 0.1", "mouse " + At(q) + " down", "wait 0.1", "mouse " + At(q) + " up");
            }, "own throw");
            Assert.Equal(before - 1, Me.GoldCount);
            Play(() => Computers.Any(c => c.GoldCount > 0) && Computers.Any(c => c.KillCount > 0), null, "computers dig and hit");
            // Tapping the origin every two seconds while alive must raise EnergyLevel to 5, after
            // which the Buff node exists.
            Play(() => Me.GetComponent<BuffManagerController>().EnergyLevel == 5, () => { if (!Me.isDead) Tap(Vector3.zero); }, "buff");
            Assert.NotNull(Commands.Lookup(E + "BuffCanvs/Buff"));
            Action lure = () =>
            {
                // Taps the living computer with the most gold. First throws if every computer is
                // dead.
                PlayerController c = Computers.Where(x => !x.isDead).OrderByDescending(x => x.GoldCount).First();
                if (!Me.isDead) Tap(c.transform.position);
            };
            Play(() => Me.isDead, lure, "own death");
            Play(() => Shows(F + "RelivePanel(Clone)/Countdown"), null, "relive panel");
            Assert.Matches("RelivePanel\\(Clone\\)/HitName \"你被  \\S+  击杀\"", Screen);
            // Waiting out the countdown relives the dwarf with IsWuDi set and the panel gone. The
            // second death ends by paying 10 diamonds, 100 to 90.
            Play(() => !Me.isDead, null, "relive by waiting");
            Assert.True(Me.GetComponent<BuffManagerController>().IsWuDi);
            Assert.DoesNotContain("RelivePanel", Screen);
            Play(() => Me.isDead, lure, "second death");
            Play(() => Shows(F + "RelivePanel(Clone)/BtnPay/text \"10\""), null, "relive panel");
            Do("click " + F + "RelivePanel(Clone)/BtnPay");
            Until(() => !Me.isDead, 5, "paid relive");
            Until(() => P.RoleInfo.diamond == 90, 5, "diamonds paid");
            Assert.False(Shows("RelivePanel"));
        }

        [Fact]
        public void MatchEnd()
        {
            Guest("End1");
            NetManager.clientSocket.WriteSend(new ReqBattleEnd { score = 99 });
            NetManager.clientSocket.WriteSend(new ReqJoinSeasonMessage());
            NetManager.clientSocket.WriteSend(new ReqRoleInfo());
            NetManager.clientSocket.WriteSend(new ReqRoleInfoMessage());
            // A battle end with score 99, a season join and two role info requests give a known
            // accumulated score before any match.
            Until(() => P.RoleInfo.accumulateScore == 99 && P.isJoinSeason, 5, "setup");
            int score = 0, rank = 0, reward = 0;
            for (int round = 0; score == 0; round++)
            {
                // The own dwarf may end a match with nothing (dead at the whistle): then it plays another after a restart
                // (a second match in one run fails, see LeavingEarly).
                Assert.True(round < 3, "no score in three matches");
                if (round > 0) Relaunch("End1");
                Start();
                Play(() => GameContoller.isGameover, () =>
                {
                    // Below 8 gold the dwarf digs. Otherwise it taps the corner whose nearest
                    // computer is farthest away.
                    if (Me.GoldCount < 8) { DigNearest(); return; }
                    Vector3[] corners = { new Vector3(45, 0, 45), new Vector3(-45, 0, 45), new Vector3(45, 0, -45), new Vector3(-45, 0, -45) };
                    if (!Me.isDead && !Me.isActing()) Tap(corners.OrderByDescending(c => Computers.Min(x => Vector3.Distance(x.transform.position, c))).First());
                }, "end");
                Assert.DoesNotContain(E + "Time", Screen);
                Run(5);
                score = Me.TotalPoint;
                // rank is the first of ResultGrade1 to ResultGrade10 whose Name shows this guest;
                // First throws if none does.
                rank = Enumerable.Range(1, 10).First(i => Shows(R + "ResultGrade" + i + "/Name \"End1\""));
                // Gold per rank is 50, 20 and 5 for the first three places and 0 otherwise,
                // through ElementAtOrDefault. It adds up over rounds: rank 4 then rank 2 gives 0 +
                // 20 = 20.
                reward += new[] { 50, 20, 5 }.ElementAtOrDefault(rank - 1);
            }
            Assert.Contains(R + "ResultGrade" + rank + "/PointsNum \"" + score + "\"", Screen);
            Assert.Contains(R + "ResultGrade10/Name", Screen);
            Assert.Contains(F + "NewRecordPanel(Clone)/Score \"" + score + "\"", Screen);
            Assert.Contains(F + "LevelUpPanel(Clone)/Name \"青铜 II\"", Screen);
            // Season points per rank are 20, 15 and 10, then -5 for ranks 4 to 10. For example,
            // rank 5 reads index 4, which is -5.
            Assert.Contains(R + "Season/Num \"" + new[] { 20, 15, 10 }.Concat(Enumerable.Repeat(-5, 7)).ElementAt(rank - 1) + "\"", Screen);
            Do("wait 0.1", "click " + F + "NewRecordPanel(Clone)/Share/Btn_Out", "click " + F + "LevelUpPanel(Clone)/Share/Btn_Out", "click " + R + "Season/Btn", "wait 0.1");
            Assert.Contains(F + "SeasonRulePanel(Clone)/BtnClose", Screen);
            Do("click " + F + "SeasonRulePanel(Clone)/BtnClose", "wait 0.1", "click " + R + "BtnBack");
            UntilShows(F + "ButtonWORK");
            // Back in the lobby, the last round's score is added to the 99 set up earlier, and the
            // gold shows 1000 plus the summed reward.
            Until(() => P.RoleInfo.accumulateScore == 99 + score, 5, "result reported");
            UntilShows(F + "GoldBlack/GoldText \"" + (1000 + reward) + "\"");
        }

        [Fact]
        public void LeavingEarly()
        {
            ToMatch("Quit1");
            Do("click " + E + "BackBtn");
            Assert.Contains(F + "AlertOkCancel(Clone)/Message \"中途退出将失去所有奖励!!!\"", Screen);
            Do("click " + F + "AlertOkCancel(Clone)/CancelBtn", "wait 1");
            // After cancelling, the match keeps running: a second later the timer still starts
            // with 2:5.
            Assert.Contains(E + "Time \"2:5", Screen);
            Assert.DoesNotContain("AlertOkCancel", Screen);
            Do("click " + E + "BackBtn", "click " + F + "AlertOkCancel(Clone)/OkBtn");
            UntilShows(F + "ButtonWORK");
            // Leaving with OK returns to the lobby and empties playerArr. The best score stays 0
            // and the gold stays 1000.
            Assert.Empty(GameContoller.playerArr);
            NetManager.clientSocket.WriteSend(new ReqRoleInfoMessage());
            Run(0.5f);
            Until(() => P.RoleInfo.maxScore == 0 && P.RoleInfo.gold == 1000, 5, "nothing reported");
            Start(what: "a new match after leaving; FAULT: GameContoller.inited stays true from the last match, so "
                + "GameContoller.Start -> createPlayer -> PlayerController.initWearInfo -> updateGarade reads gameGrade before Start sets it (NullReference)");
        }

        [Fact]
        public void LostConnectionGoesBackToLogin()
        {
            Guest("Net1");
            // Calling S.Stop in the lobby brings up the network alert, and its OK button returns
            // to the TapTap login plane.
            S.Stop();
            UntilShows(F + "AlertOk(Clone)/Message \"网络异常，请检查你的网络。\"");
            Do("click " + F + "AlertOk(Clone)/OkBtn", "wait 2");
            Assert.Contains("Login/TapTapLoginPlane/ButtonLogin", Screen);
            Assert.DoesNotContain("ButtonWORK", Screen);
        }

        [Fact]
        public void WalkableGrid()
        {
            // The expected string is four groups of four comma-separated values, each group
            // followed by an underscore.
            Assert.Equal("0,0,1,1_0,0,1,1_1,1,1,1_1,1,1,1_", GameContoller.GetCurSceneRoadList(new Vector2(48, 48), new Vector2(52, 52)));
        }
    }
}
