/*
 * Drives the lobby through UI commands and checks what its screens show after each step. Every
 * test first enters as a named guest. Several tests then send requests straight through
 * NetManager.clientSocket to set up role data before looking at the screen. Do runs click, type
 * and wait commands in order, while Until and UntilShows wait for an answer to reach the game.
 * Most paths start under the CanvasFront root held in F; the rank canvas and the dwarf objects are
 * the exceptions. The diamond and gold amounts asserted below all count from the 100 diamonds and
 * 1000 gold a new guest is expected to start with.
 */
using System;
using Assets.Scripts;
using Assets.Scripts.manager;
using com.obrerio.miner.pbm;
using Player;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests.Jobs
{
    public class LobbyJobs : JobBase
    {
        const string F = "CanvasFront/";

        /// <summary>
        /// Sends a request the way the client would, without touching the UI, so a test can put
        /// role data in place before the lobby shows it.
        /// </summary>
        static void Send(object m) { NetManager.clientSocket.WriteSend(m); }
        /// <summary>
        /// The property calls getInstance on every use, so each assertion reads the role data as
        /// the latest answer left it.
        /// </summary>
        static PlayerManager P { get { return PlayerManager.getInstance(); } }

        [Fact]
        public void LobbyShowsRoleData()
        {
            Guest("Lobby1");
            // Buying cup 1 takes the diamonds from 100 to the 90 checked below. The won battle and
            // the quest request prepare the cup level and a quest that can be claimed.
            Send(new ReqBuyCup { sid = 1 });
            Send(new ReqBattleEnd { ranking = 1, score = 10 });
            Send(new ReqRoleQuests());
            // Waits until at least one quest can hand out its award, so the relaunch below starts
            // from that state.
            Until(() => P.RoleQuests.questData.Exists(q => q.canGetAward), 10, "finished quest");
            // Relaunching as the same guest makes the lobby build from the data set up above
            // rather than from what it loaded at first login.
            Relaunch("Lobby1");
            UntilShows(F + "CupBlack/CupLv \"Lv.1\"");
            // Waits for an Attention clone to be added under the cup block, now that a claimable
            // quest exists.
            Until(() => Commands.Lookup(F + "CupBlack/Attention/Attention(Clone)") != null, 10, "quest marker");
            // Screen is read once, so all six labels are checked against the same snapshot.
            string s = Screen;
            foreach (string t in new[] { "Name \"Lobby1\"", "GoldBlack/GoldText \"1000\"", "DiamondsBlack/DiamondsText \"90\"", "SeasonBlack/SeasonText \"第1赛季\"", "SeasonBlack/ScoreText \"未参赛\"", "CupBlack/CupName \"青铜奖杯\"" })
                Assert.Contains(F + t, s);
            // A new guest is expected to show the _A icon clones under the weapon, model, bag and
            // lantern slots.
            foreach (string w in new[] { "EquipBtn/icon_weapon_A", "Icon1/icon_model_A", "Icon2/icon_bag_A", "Icon4/icon_lantern_A" })
                Assert.NotNull(Commands.Lookup(F + w + "(Clone)"));
            // RenameForDiamonds relies on this cost: the panel shows 20, and the diamonds drop
            // from 100 to 80.
            Assert.Equal(20, GameConfig.renameNeedDiamond);
            int weapon = P.wearDic[PropType.WEAPON];
            // Puts sid 999 at the head of the stored wear list and dispatches the list again as if
            // it had just arrived. The weapon slot must keep its earlier value afterwards.
            P.resWearInfo.propSids.Insert(0, 999);
            EventDispatcher.Instance().DispatchEvent(Assets.Scripts.net.responses.StorePropResponse.EVENT_WEAR_LIST, P.resWearInfo);
            // Running 0.2 s gives the event's listeners time to act before the slot is read again.
            Run(0.2f);
            Assert.Equal(weapon, P.wearDic[PropType.WEAPON]);
        }

        [Fact]
        public void NoticePanelShowsNotice()
        {
            // The notice panel opens at once for a new guest. After it is closed, the settings
            // panel's notice button must bring back the same text.
            Guest("Notes1");
            UntilShows(F + "NoticePlane/Notice/Text \"欢迎来到矿场!第1赛季进行中");
            Do("click " + F + "NoticePlane/Notice/ButtonClose", "wait 0.2");
            Assert.DoesNotContain("NoticePlane", Screen);
            Do("click " + F + "ButtonSetting", "click " + F + "SettingPlane/Setting/ButtonNotice");
            Assert.Contains(F + "NoticePlane/Notice/Text \"欢迎来到矿场!第1赛季进行中", Screen);
        }

        [Fact]
        public void RenameForDiamonds()
        {
            Guest("Old1");
            // Opening the name editor shows the price. Typing a new name and paying takes 20
            // diamonds, 100 down to 80. The panel's closing is waited for with Until rather than
            // asserted at once.
            Do("click " + F + "Name/ButtonEditName");
            Assert.Contains(F + "NicknamePlane/Macth/PayOK/Money \"20\"", Screen);
            Do("type " + F + "NicknamePlane/Macth/Nickname New1", "click " + F + "NicknamePlane/Macth/PayOK");
            UntilShows(F + "DiamondsBlack/DiamondsText \"80\"");
            Until(() => !Shows("NicknamePlane"), 5, "panel closed");
            Assert.Contains(F + "Name \"New1\"", Screen);
        }

        [Fact]
        public void Settings()
        {
            Guest("Set1");
            // S1 is the settings panel's own path, which every button below shares.
            const string S1 = F + "SettingPlane/Setting/";
            Do("click " + F + "ButtonSetting");
            Assert.Contains(S1 + "PlayerID \"ID: " + P.RoleInfo.role_uid + "\"", Screen);
            // Clicking the On buttons turns music and sound effects off. The buttons switch to
            // their Off form and both GameConfig flags become false.
            Do("click " + S1 + "ButtonMusicOn", "click " + S1 + "ButtonSfxOn");
            Assert.Contains(S1 + "ButtonMusicOff [button]", Screen);
            Assert.Contains(S1 + "ButtonSfxOff [button]", Screen);
            Assert.False(GameConfig.isMuic || GameConfig.isSfx);
            // Muting acts on the BGM AudioSource under Dwarf Controller, and clicking
            // ButtonMusicOff unmutes it again.
            Assert.True(Ui<AudioSource>("Dwarf Controller/Sound/BGM").mute);
            Do("click " + S1 + "ButtonMusicOff");
            Assert.False(Ui<AudioSource>("Dwarf Controller/Sound/BGM").mute);
            // Choosing touch in the control type panel stores TOUCH in GameConfig.contolType, and
            // the panel is gone after the short wait.
            Do("click " + S1 + "ButtonOperatingMode", "click " + F + "ControlTypePlane/Macth/BtnTouch", "wait 0.2");
            Assert.Equal((int)GameConfig.ControlType.TOUCH, GameConfig.contolType);
            Assert.DoesNotContain("ControlTypePlane", Screen);
            // ButtonContract opens the contact panel, and its OK button closes it. The product
            // button then adds a ProductionPanel clone, which closes when clicked.
            Do("click " + S1 + "ButtonContract");
            Assert.Contains(F + "ContactPlane/Macth/BtnOk", Screen);
            Do("click " + F + "ContactPlane/Macth/BtnOk", "wait 0.2", "click " + S1 + "ButtonProduct");
            Assert.DoesNotContain("ContactPlane", Screen);
            // Closing the settings panel last checks that no panel opened from it is left on
            // screen.
            Do("wait 0.1", "click " + F + "ProductionPanel(Clone)", "wait 0.1", "click " + S1 + "ButtonClose", "wait 0.2");
            Assert.DoesNotContain("ProductionPanel", Screen);
            Assert.DoesNotContain("SettingPlane", Screen);
        }

        [Fact]
        public void Store()
        {
            Guest("Shop1");
            const string I = F + "StorePanel(Clone)/Equip/EquipScrollView/Content/EquipItem(Clone)", B = F + "BuyPanel(Clone)/Buy/";
            Do("click " + F + "EquipBtn");
            // The store list is filled asynchronously, so the test waits for the fourth item's
            // name before taking the snapshot.
            UntilShows(I + "#4/PropName \"钻石镐\"");
            string s = Screen;
            // The first item shows a LastDay label and has no BuyBtn, while #2 has a BuyBtn.
            Assert.Contains(I + "/LastDay \"永久\"", s);
            Assert.DoesNotContain(I + "/BuyBtn", s);
            Assert.Contains(I + "#2/BuyBtn/BtnText \"购  买\"", s);
            // Opens the info panel for #2 and closes it by clicking. Then it tries to buy #4 with
            // gold, which must be refused with a message.
            Do("wait 0.1", "click " + I + "#2/infoBtn", "wait 0.1");
            Assert.Contains(F + "EquipInfoPanel(Clone)/Title \"钢镐\"", Screen);
            Do("click " + F + "EquipInfoPanel(Clone)", "wait 0.1", "click " + I + "#4/BuyBtn", "wait 0.1", "click " + B + "BuyBtnGold");
            UntilShows("\"金币不足\"");
            Do("click " + B + "ButtonClose", "wait 0.1", "click " + I + "#2/BuyBtn", "wait 0.1");
            // Item #2 costs 30 diamonds. Paying with them takes 100 to 70, changes #2's LastDay
            // label and closes the buy panel.
            Assert.Contains(B + "BuyBtnPoint/Money \"30\"", Screen);
            Do("click " + B + "BuyBtnPoint");
            UntilShows(F + "DiamondsBlack/DiamondsText \"70\"");
            UntilShows(I + "#2/LastDay \"永久\"");
            Assert.DoesNotContain("BuyPanel", Screen);
            // Clicking #2's BuyBtn again wears it. The weapon icon becomes icon_weapon_B, the
            // first item gains a BuyBtn and #2 loses its own.
            Do("wait 0.1", "click " + I + "#2/BuyBtn");
            Until(() => Commands.Lookup(F + "EquipBtn/icon_weapon_B(Clone)") != null, 10, "worn weapon");
            UntilShows(I + "/BuyBtn");
            Assert.DoesNotContain(I + "#2/BuyBtn", Screen);
            // Icon2 reopens the store on another list, where #2 is bought for seven days. That
            // costs 800 gold, so the gold drops from 1000 to 200.
            Do("click " + F + "StorePanel(Clone)/Equip/ButtonClose", "wait 0.1", "click " + F + "Icon2");
            UntilShows(I + "#2/BuyBtn");
            Do("wait 0.1", "click " + I + "#2/BuyBtn", "wait 0.1", "click " + B + "Time7");
            Assert.Contains(B + "BuyBtnGold/Money \"800\"", Screen);
            Do("click " + B + "BuyBtnGold");
            UntilShows(I + "#2/LastDay \"7天\"");
            Assert.Contains(F + "GoldBlack/GoldText \"200\"", Screen);
        }

        [Fact]
        public void Trophies()
        {
            Guest("Cup1");
            // T is the task panel, which holds both the trophy list and the quest list.
            const string T = F + "TaskPanel(Clone)/Macth/";
            Do("click " + F + "CupBlack/CupBtn");
            // At the start only the first trophy offers a purchase, and the second shows as
            // locked.
            UntilShows(T + "Trophy/Trophy1/State \"点击购买\"");
            Assert.Contains(T + "Trophy/Trophy2/State \"已锁定\"", Screen);
            // Confirming the purchase takes 10 diamonds, 100 to 90.
            Do("click " + T + "Trophy/Trophy1", "click " + F + "AlertOkCancel(Clone)/OkBtn");
            UntilShows(F + "DiamondsBlack/DiamondsText \"90\"");
            UntilShows("\"操作成功\"");
            // Five won battles with four kills each are sent directly. The panel is then closed
            // and reopened so it loads the new quest state.
            for (int i = 0; i < 5; i++) Send(new ReqBattleEnd { ranking = 1, killNum = 4 });
            Do("click " + T + "ButtonClose", "wait 0.1", "click " + F + "CupBlack/CupBtn");
            UntilShows(T + "Task/TaskCup/ExpText \"0/100\"");
            Assert.Contains(T + "Task/TaskCup/Name \"青铜奖杯\"", Screen);
            // Quest item #12 is claimed. The award brings a CupLevelUpPanel with the next cup's
            // name and adds 50 diamonds, 90 to 140.
            Until(() => Shows(T + "Task/TaskPlane/QuestItems/QuestItem(Clone)#12"), 10, "quests");
            Do("wait 0.1", "click " + T + "Task/TaskPlane/QuestItems/QuestItem(Clone)#12", "wait 0.1");
            Assert.Contains(T + "Task/TaskInfo/Title \"矿王\"", Screen);
            Do("click " + T + "Task/TaskInfo/BtnAward");
            UntilShows("\"领取奖励成功!!!!!\"");
            UntilShows(F + "CupLevelUpPanel(Clone)/Name \"白银奖杯\"");
            UntilShows(F + "DiamondsBlack/DiamondsText \"140\"");
            Do("click " + F + "CupLevelUpPanel(Clone)/Share/Btn_Out", "wait 0.1");
            Assert.DoesNotContain("CupLevelUpPanel", Screen);
        }

        [Fact]
        public void Ranks()
        {
            Guest("Rank1");
            // The rank canvas lies outside CanvasFront, and ButtonWORK is off screen while it is
            // open.
            const string K = "CanvasRank/RankPlane/";
            Do("click " + F + "ButtonRank", "wait 0.2");
            UntilShows(K + "RankScrollView/RankContent/RankItem(Clone)/RoleName \"Rank1\"");
            UntilShows(K + "Self/Rank \"排名:     第1名\"");
            Assert.DoesNotContain(F + "ButtonWORK", Screen);
            Assert.Contains(K + "TitleRank \"积 分 榜\"", Screen);
            Assert.Contains(K + "Self/NickName \"昵称:     Rank1\"", Screen);
            // The first tab's score text must have exactly this colour; Assert.Equal compares all
            // four components.
            Assert.Equal(new Color(0.4392157f, 0.9137255f, 0.30980393f, 1.0f), Ui<Text>(K + "RankScrollView/RankContent/RankItem(Clone)/Score").color);
            // The gold tab shows the guest's 1000 gold, and the kill tab shows a score of 0. Each
            // tab has its own title.
            Do("click " + K + "TabGold");
            UntilShows(K + "RankScrollView/RankContent/RankItem(Clone)/Score \"1000\"");
            Assert.Contains(K + "TitleRank \"财 富 榜\"", Screen);
            Do("click " + K + "TabKill");
            UntilShows(K + "TitleRank \"击 杀 榜\"");
            UntilShows(K + "RankScrollView/RankContent/RankItem(Clone)/Score \"0\"");
            Do("click " + K + "ButtonClose", "wait 0.2");
            Assert.Contains(F + "ButtonWORK", Screen);
        }

        [Fact]
        public void Season()
        {
            Guest("Sea1");
            const string M = F + "SeasonPanel(Clone)/Macth/";
            Do("click " + F + "SeasonBlack/SeasonBtn");
            UntilShows(M + "TabRule/JoinButton/Text \"加入赛季\"");
            Assert.Contains(M + "TabRule/TotalPlayerText \"参加人数:  0\"", Screen);
            // Joining asks for confirmation and costs 20 diamonds, 100 to 80. Afterwards the join
            // button's text changes.
            Do("click " + M + "TabRule/JoinButton");
            Assert.Contains(F + "AlertOkCancel(Clone)/Message \"花费20钻石加入赛季\"", Screen);
            Do("click " + F + "AlertOkCancel(Clone)/OkBtn");
            UntilShows(M + "TabRule/JoinButton/Text \"已加入\"");
            UntilShows(F + "DiamondsBlack/DiamondsText \"80\"");
            Do("click " + M + "Tab_1");
            Assert.Contains(M + "TabRanking/YourScore/Ranking \"赛季进行中\"", Screen);
            Assert.Contains(M + "TabRanking/YourScore/Grade \"排名:1\"", Screen);
            Do("click " + M + "Tab_2");
            Assert.Contains(M + "TabAward/TopA/AwardContent/SeasonAward(Clone)#2/Info \"×2000\"", Screen);
            // Setting S.SeasonEnd one second in the past makes the reopened panel show the
            // off-season text, a ranking entry for this guest and an award button.
            S.SeasonEnd = DateTime.UtcNow.AddSeconds(-1);
            Do("click " + M + "ButtonClose", "wait 0.1", "click " + F + "SeasonBlack/SeasonBtn");
            UntilShows(M + "TabRanking/YourScore/Ranking \"休赛中\"");
            UntilShows(M + "TabRanking/RankScrollView/RankContent/SeasonRankItem(Clone)/RoleName \"Sea1\"");
            // The award button is waited for until it is enabled. Claiming shows 50 and 2000 in
            // the two award boxes and takes the diamonds from 80 to 130.
            Until(() => Ui<Button>(M + "TabRanking/YourScore/AwardButton").enabled, 10, "award button");
            Do("click " + M + "TabRanking/YourScore/AwardButton");
            UntilShows(F + "SeasonAwardShowPanel(Clone)/AwardBox1/Info \"50\"");
            Assert.Contains(F + "SeasonAwardShowPanel(Clone)/AwardBox2/Info \"2000\"", Screen);
            UntilShows(F + "DiamondsBlack/DiamondsText \"130\"");
        }

        [Fact]
        public void RechargeNotices()
        {
            Guest("Pay1");
            // Button3 only shows a message. After the panel closes, the diamonds still read the
            // starting 100.
            Do("click " + F + "ButtonRecharge", "wait 0.1", "click " + F + "RechargePanel(Clone)/Recharge/Button3");
            Assert.Contains("\"敬请期待！\"", Screen);
            Do("click " + F + "RechargePanel(Clone)/Recharge/ButtonClose", "wait 0.1");
            Assert.DoesNotContain("RechargePanel", Screen);
            Assert.Contains(F + "DiamondsBlack/DiamondsText \"100\"", Screen);
        }

        [Fact]
        public void DwarfTeases()
        {
            Guest("Tease1");
            // The show model appears after the lobby loads, so the test waits for it before taking
            // its Animator.
            Until(() => Commands.Lookup("Dwarf Controller/PlayerShowModel/Model/model_A_Show(Clone)") != null, 10, "show model");
            Animator a = Ui<Animator>("Dwarf Controller/PlayerShowModel/Model/model_A_Show(Clone)");
            // ButtonAnimatorBotton starts the saoraoE state and its sound. A top-button click
            // straight after leaves saoraoE running.
            Do("click " + F + "ButtonAnimatorBotton");
            Assert.True(a.GetCurrentAnimatorStateInfo(0).IsName("saoraoE"));
            Assert.True(Ui<AudioSource>("Dwarf Controller/Sound/SaoraoE").isPlaying);
            Do("click " + F + "ButtonAnimatorTop");
            Assert.True(a.GetCurrentAnimatorStateInfo(0).IsName("saoraoE"));
            // After 2.5 s the top button switches to saoraoD, which stops the E sound and starts
            // the D one.
            Do("wait 2.5", "click " + F + "ButtonAnimatorTop");
            Assert.True(a.GetCurrentAnimatorStateInfo(0).IsName("saoraoD"));
            Assert.False(Ui<AudioSource>("Dwarf Controller/Sound/SaoraoE").isPlaying);
            Assert.True(Ui<AudioSource>("Dwarf Controller/Sound/SaoraoD").isPlaying);
            // With sound effects turned off in settings, ButtonAnimator plays one of saoraoA, B or
            // C, and that state's AudioSource must stay silent.
            Do("wait 2.5", "click " + F + "ButtonSetting", "click " + F + "SettingPlane/Setting/ButtonSfxOn", "click " + F + "ButtonAnimator");
            // Array.Find returns null if none of the three states is current, and the next
            // assertion rejects that.
            string k = Array.Find(new[] { "A", "B", "C" }, x => a.GetCurrentAnimatorStateInfo(0).IsName("saorao" + x));
            Assert.NotNull(k);
            Assert.False(Ui<AudioSource>("Dwarf Controller/Sound/Saorao" + k).isPlaying);
        }
    }
}
