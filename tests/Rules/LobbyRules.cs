/*
 * Drives lobby and menu screens and checks what they show or send: name checks and match start,
 * season ranking and awards, cup buying and quest awards, store time options, login messages,
 * nickname filtering, tutorial paging and sound switches. Most tests open a window through
 * PopupManager or load a scene, put server data into PlayerManager and raise the matching
 * EventDispatcher event. They then advance frames with Step and read text, sprites and active
 * flags from widgets found by path. Outgoing requests are read back with Sent, and popup notices
 * with Notice.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts;
using Assets.Scripts.manager;
using Assets.Scripts.net.responses;
using Assets.Scripts.tool;
using com.obrerio.miner.pbm;
using DataBase;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests.Rules
{
    public class MainRules : RulesBase
    {
        /// <summary>
        /// Empty names and names with a space at either end are refused with their notice. A space
        /// inside the name is accepted and leaves no notice.
        /// </summary>
        [Theory]
        [InlineData("", false, " 昵称不能为空 !!!")]
        [InlineData(" Bob", false, "不能以空格开头或者空格结尾")]
        [InlineData("Bob ", false, "不能以空格开头或者空格结尾")]
        [InlineData("B ob", true, null)]
        public void NameCheck(string name, bool ok, string notice)
        {
            MainController mc = new GameObject(PopupManager.CANVAS_NAME).AddComponent<MainController>();
            Assert.Equal(ok, Call(mc, "checkNameText", name));
            Assert.Equal(notice, Notice());
        }

        [Fact]
        public void MatchStartsOnce()
        {
            MainController mc = new GameObject(PopupManager.CANVAS_NAME).AddComponent<MainController>();
            // The first start sends ReqBattleBegin, picks map com_1 and clears the first-game flag
            // both in GameConfig and in the saved config file.
            Call(mc, "startNewGameSetp2");
            Assert.NotNull(Sent<ReqBattleBegin>());
            Assert.Equal("com_1", GameConfig.mapName);
            Assert.False(GameConfig.isFirstGame);
            Assert.Equal("false", FileTool.readFileProp(Application.persistentDataPath, FileTool.WRITE_READ_CONFIG_NAME, FileTool.IS_FIRST_GAME));
            // With mapName reset, a second call leaves it empty, so the start work runs only once.
            GameConfig.mapName = "";
            Call(mc, "startNewGameSetp2");
            Assert.Equal("", GameConfig.mapName);
        }
    }

    public class SeasonRules : RulesBase
    {
        /// <summary>
        /// Gold is level × 100, so the level-4 award later shows as 400.
        /// </summary>
        static SeasonAward Award(uint level, uint percent) { return new SeasonAward { level = level, endPercent = percent, award = new Award { awardType = AwardTypes.CURRENCY, gold = level * 100 } }; }
        static RoleInfo Role(uint index, int awardLevel = 0) { return new RoleInfo { index = index, awardLevel = awardLevel, roleName = "r" + index }; }

        [Fact]
        public void RankBandsFromJoinCountAndPercents()
        {
            GameObject panel = PopupManager.addWindow(PopupWindowName.SEASON_PANEL, true);
            Step();
            ResSeasonInfo info = new ResSeasonInfo { joinCount = 200 };
            // Five awards for 200 joined players, with level 1 listed twice, at 10 and at 90
            // percent.
            info.seasonAward.AddRange(new[] { Award(1, 10), Award(2, 25), Award(1, 90), Award(3, 50), Award(4, 100) });
            PlayerManager.getInstance().resSeasonInfo = info;
            EventDispatcher.Instance().DispatchEvent(SeasonResponse.EVENT_SEASON_INFO, info);
            ResSeasonRank rank = new ResSeasonRank();
            // The expected icons fit the integer percent rank × 100 / 200: 21 gives 10 (level 1),
            // 22 gives 11 and 51 gives 25 (level 2), 101 gives 50 (level 3), and 102 gives 51
            // (level 4). The second level-1 entry at 90 does not claim rank 102.
            rank.roleInfo.AddRange(new[] { Role(21), Role(22), Role(51), Role(101), Role(102), Role(5, 3), Role(150, 2) });
            EventDispatcher.Instance().DispatchEvent(SeasonResponse.EVENT_SEASON_RANKING, rank);
            Step(2);
            Transform rows = panel.transform.Find("Macth/TabRanking/RankScrollView/RankContent");
            Assert.Equal(7, rows.childCount);
            Image[] icons = Enumerable.Range(0, 7).Select(i => rows.GetChild(i).Find("Icon").GetComponent<Image>()).ToArray();
            // Level 4 has no icon, so its sprite is null and the Image is disabled. Roles 5 and
            // 150 show the third and second icons, matching their awardLevel rather than the band
            // their rank alone would give.
            Assert.Equal(new[] { "firstSprite", "secondSprite", "secondSprite", "thirdSprite", null, "thirdSprite", "secondSprite" }, icons.Select(i => i.overrideSprite?.name));
            Assert.False(icons[4].enabled);
            Assert.True(icons[3].enabled);
            // Claiming with the role at rank 102 opens the award window, where AwardBox1 shows
            // 400, the gold of the level-4 award.
            PlayerManager.getInstance().resSeasonRoleInfo = new ResRoleInfo { roleInfo = Role(102) };
            EventDispatcher.Instance().DispatchEvent(SeasonResponse.EVENT_SEASON_AWARD, new ResGetAward { result = Result.SUCCESS });
            Step(2);
            Transform box = PopupManager.getWindow(PopupWindowName.SEASON_AWARD_SHOW_PANEL).transform.Find("AwardBox1");
            Assert.True(box.gameObject.activeSelf);
            Assert.Equal("400", box.Find("Info").GetComponent<Text>().text);
        }

        /// <summary>
        /// The join button follows whichever of season info and role info arrived last. With only
        /// an open season it offers to join; once role info with a roleUid arrives it reads as
        /// joined and the button is disabled.
        /// </summary>
        [Fact]
        public void RulesTabFollowsTheRoleInfoThatComesLast()
        {
            GameObject panel = PopupManager.addWindow(PopupWindowName.SEASON_PANEL, true);
            Step();
            Transform join = panel.transform.Find("Macth/TabRule/JoinButton");
            ResSeasonInfo info = new ResSeasonInfo { status = SeasonStatus.OPEN };
            PlayerManager.getInstance().resSeasonInfo = info;
            EventDispatcher.Instance().DispatchEvent(SeasonResponse.EVENT_SEASON_INFO, info);
            Step();
            Assert.Equal("加入赛季", join.Find("Text").GetComponent<Text>().text);
            PlayerManager.getInstance().resSeasonRoleInfo = new ResRoleInfo { roleInfo = new RoleInfo { roleUid = 7 } };
            EventDispatcher.Instance().DispatchEvent(SeasonResponse.EVENT_SEASON_ROLEINFO, PlayerManager.getInstance().resSeasonRoleInfo);
            Step();
            Assert.Equal("已加入", join.Find("Text").GetComponent<Text>().text);
            Assert.False(join.GetComponent<Button>().enabled);
        }
    }

    public class TaskRules : RulesBase
    {
        static CupData Cup(uint sid, bool canBuy = false, bool timeout = false) { return new CupData { sid = sid, canBuy = canBuy, timeout = timeout }; }

        [Fact]
        public void PreviewsAndBuysTheBuyableCup()
        {
            ResCupInfo cups = new ResCupInfo();
            // Cup 1 is timed out and cups 2 and 3 are buyable, and Trophy2 shows the buy prompt.
            cups.cups.AddRange(new[] { Cup(1, timeout: true), Cup(2, true), Cup(3, true) });
            PlayerManager.getInstance().resCupInfo = cups;
            GameObject panel = PopupManager.addWindow(PopupWindowName.TASK_PANEL, true);
            Step();
            Assert.Equal("点击购买", panel.transform.Find("Macth/Trophy/Trophy2/State").GetComponent<Text>().text);
            // The task tab previews cup 2, the first buyable cup, showing its name from the Cup
            // table and 0 of 200 experience.
            panel.transform.Find("Macth/Tab_1").GetComponent<Button>().onClick.Invoke();
            Assert.Equal(DataBase.Cup.get(2).Name, panel.transform.Find("Macth/Task/TaskCup/Name").GetComponent<Text>().text);
            Assert.Equal("0/200", panel.transform.Find("Macth/Task/TaskCup/ExpText").GetComponent<Text>().text);
            // Buying goes through an ok/cancel alert, and pressing OK sends ReqBuyCup for sid 2.
            panel.transform.Find("Macth/Trophy/Trophy2").GetComponent<Button>().onClick.Invoke();
            Step();
            PopupManager.getWindow(PopupWindowName.ALERT_OK_CANCEL).transform.Find("OkBtn").GetComponent<Button>().onClick.Invoke();
            Assert.Equal(2u, Sent<ReqBuyCup>().sid);
        }

        [Fact]
        public void CupExpOfAllAwardsMergesIntoOneIcon()
        {
            GameObject panel = PopupManager.addWindow(PopupWindowName.TASK_PANEL, true);
            Step();
            Quest q = new Quest();
            // The quest is built empty, and its sid and award sids are set by field name.
            Set(q, "m_sid", 99);
            Set(q, "m_awardSid", new[] { 6, 1, 2 });
            EventDispatcher.Instance().DispatchEvent(QuestItemController.EVENT_QUESTITEM_CLICK, q);
            Step(2);
            Transform awards = panel.transform.Find("Macth/Task/TaskInfo/Awards");
            string[] shown = Enumerable.Range(0, awards.childCount).Select(i => awards.GetChild(i).Find("IconInfo").GetComponent<Text>().text).ToArray();
            // Three award sids produce four icons, so one award can add more than one icon, while
            // the cup experience from all of them shares a single icon.
            Assert.Equal(new[] { "7 Day", "90", "200", "500" }, shown);
        }
    }

    public class StoreRules : RulesBase
    {
        [Fact]
        public void TimeOptionPicksItsRow()
        {
            GameObject panel = PopupManager.addWindow(PopupWindowName.BUY_PANEL, true);
            // With rows 1 and 2 offered, the panel opens on the first row's prices: 30 points and
            // 3000 gold.
            panel.GetComponent<BuyPanelController>().initStoreData(new List<Store> { Store.get(1), Store.get(2) });
            Step();
            Assert.Equal("30", panel.transform.Find("Buy/BuyBtnPoint/Money").GetComponent<Text>().text);
            Assert.Equal("3000", panel.transform.Find("Buy/BuyBtnGold/Money").GetComponent<Text>().text);
            // Picking the seven-day option switches both prices to the other row, 8 and 800, and
            // marks Time7 with the selected sprite.
            panel.transform.Find("Buy/Time7").GetComponent<Button>().onClick.Invoke();
            Assert.Equal("8", panel.transform.Find("Buy/BuyBtnPoint/Money").GetComponent<Text>().text);
            Assert.Equal("800", panel.transform.Find("Buy/BuyBtnGold/Money").GetComponent<Text>().text);
            Assert.Equal("spriteTimeOk", panel.transform.Find("Buy/Time7").GetComponent<Image>().overrideSprite.name);
            panel.transform.Find("Buy/BuyBtnGold").GetComponent<Button>().onClick.Invoke();
            ReqBuyProp req = Sent<ReqBuyProp>();
            Assert.Equal(3u, req.sid);
            Assert.Equal(Currency.GOLD, req.currency);
        }

        [Fact]
        public void MissingTimeOptionStaysOff()
        {
            GameObject panel = PopupManager.addWindow(PopupWindowName.BUY_PANEL, true);
            // With only row 0, the seven-day button is disabled while Time-1 stays usable, so each
            // option follows the rows actually given.
            panel.GetComponent<BuyPanelController>().initStoreData(new List<Store> { Store.get(0) });
            Step();
            Assert.False(panel.transform.Find("Buy/Time7").GetComponent<Button>().interactable);
            Assert.True(panel.transform.Find("Buy/Time-1").GetComponent<Button>().interactable);
        }

        [Fact]
        public void OnlySevenDaysOpensOnSevenDays()
        {
            GameObject panel = PopupManager.addWindow(PopupWindowName.BUY_PANEL, true);
            // With only row 2, the panel starts on seven days at 800 gold and Time-1 is off.
            panel.GetComponent<BuyPanelController>().initStoreData(new List<Store> { Store.get(2) });
            Step();
            Assert.Equal("800", panel.transform.Find("Buy/BuyBtnGold/Money").GetComponent<Text>().text);
            Assert.Equal("spriteTimeOk", panel.transform.Find("Buy/Time7").GetComponent<Image>().overrideSprite.name);
            Assert.False(panel.transform.Find("Buy/Time-1").GetComponent<Button>().interactable);
        }

        /// <summary>
        /// A positive expiryDate shows as that many days, and -1 shows the permanent label.
        /// </summary>
        [Theory]
        [InlineData(5, "5天")]
        [InlineData(-1, "永久")]
        public void EquipItemShowsRemainingDays(int expiry, string shown)
        {
            GameObject item = (GameObject)Object.Instantiate(Resources.Load("Store/EquipItem"));
            EquipItemController eic = item.GetComponent<EquipItemController>();
            eic.propData = new PropData { expiryDate = expiry };
            eic.setType(EquipItemController.TYPE_EQUIP);
            Assert.Equal(shown, item.transform.Find("LastDay").GetComponent<Text>().text);
        }
    }

    public class LoginRules : RulesBase
    {
        GameObject login;

        /// <summary>
        /// Clears the socket and the last login result before loading the Login scene, so each test
        /// starts without a connection or an earlier answer.
        /// </summary>
        void Open()
        {
            NetManager.clientSocket = null;
            PlayerManager.getInstance().LoginResult = null;
            Load("Login");
            login = GameObject.Find("Login");
        }

        void Click(string path) { login.transform.Find(path).GetComponent<Button>().onClick.Invoke(); }
        void Enter(string path, string text) { login.transform.Find(path).GetComponent<InputField>().text = text; }

        [Theory]
        [InlineData(4, "请求被拒绝")]
        [InlineData(5, "用户名密码不正确")]
        [InlineData(7, "请等待")]
        [InlineData(8, "注册时用户名密码格式错误,6-16个字符")]
        [InlineData(9, "用户已存在")]
        [InlineData(11, "登录验证出错")]
        [InlineData(3, "请重新登录。。")]
        public void StateMessages(int state, string shown)
        {
            Open();
            // loginResult takes JSON with only the state field set, and each state puts its own
            // text into Login/Result.
            Call(login.GetComponent(Type("Assets.Scripts.login.Login")), "loginResult", "{\"state\":" + state + "}");
            Assert.Equal(shown, Text("Login/Result"));
        }

        [Fact]
        public void RegisterAndLoginChecks()
        {
            Open();
            // An empty user name is refused at login, and again at register while both passwords
            // match.
            Enter("LoginPlane/UserName", "");
            Click("LoginPlane/ButtonLogin");
            Assert.Equal("用户名不能为空", Text("Login/Result"));
            Click("LoginPlane/ButtonRegister");
            Assert.True(login.transform.Find("RegisterPlane").gameObject.activeSelf);
            Enter("RegisterPlane/Password", "secret1");
            Enter("RegisterPlane/PasswordAgain", "secret1");
            Click("RegisterPlane/ButtonRegister");
            Assert.Equal("用户名不能为空", Text("Login/Result"));
            // With a name entered and differing passwords, register reports the mismatch instead.
            Enter("RegisterPlane/UserName", "miner7");
            Enter("RegisterPlane/PasswordAgain", "secret2");
            Click("RegisterPlane/ButtonRegister");
            Assert.Equal("两次密码输入不一致", Text("Login/Result"));
        }
    }

    public class NameCheckRules : RulesBase
    {
        [Fact]
        public void StripsCharactersOutsideTheBasicPlane()
        {
            GameObject go = new GameObject("Nickname");
            InputField input = go.AddComponent<InputField>();
            go.AddComponent<NameCheck>();
            // U+1F600 lies outside the Basic Multilingual Plane and takes a surrogate pair in a C#
            // string. After two frames it is removed and the characters around it are kept.
            input.text = "矿\U0001F600工a";
            Step(2);
            Assert.Equal("矿工a", input.text);
        }
    }

    public class TeachRules : RulesBase
    {
        TeachController tc;
        GameObject plane;

        public TeachRules()
        {
            // TeachController is added to the scene's Teach object, and one frame is stepped
            // before each test.
            tc = GameObject.Find("CanvasFront/TeachPlane/Teach").AddComponent<TeachController>();
            plane = GameObject.Find("CanvasFront/TeachPlane");
            Step();
        }

        bool On(string path) { return plane.transform.Find(path).gameObject.activeSelf; }
        void Click(string path) { plane.transform.Find(path).GetComponent<Button>().onClick.Invoke(); }

        [Fact]
        public void ArrowsAndStartFollowThePage()
        {
            // Page one hides both the left arrow and the start button.
            Assert.False(On("ButtonLeft"));
            Assert.False(On("StartBtn"));
            // Four right clicks reach the last page: the right arrow hides, start and Cheker show,
            // and after 60 frames the scrollbar rests exactly at 0.985.
            for (int i = 0; i < 4; i++) Click("ButtonRight");
            Assert.False(On("ButtonRight"));
            Assert.True(On("StartBtn"));
            Assert.True(On("Cheker"));
            Step(60);
            Assert.Equal(0.985f, tc.m_Scrollbar.value);
            // One page back shows both arrows, hides start and settles at 0.669.
            Click("ButtonLeft");
            Assert.True(On("ButtonLeft") && On("ButtonRight"));
            Assert.False(On("StartBtn"));
            Step(60);
            Assert.Equal(0.669f, tc.m_Scrollbar.value);
        }

        [Fact]
        public void DragReleaseSnapsToAPage()
        {
            Step(60);
            // Releasing a drag at 0.2 or at 0.32 snaps to 0.347 within 60 frames, and that page
            // shows the left arrow.
            tc.m_Scrollbar.value = 0.2f;
            tc.OnPointerUp();
            Step(60);
            Assert.Equal(0.347f, tc.m_Scrollbar.value);
            tc.m_Scrollbar.value = 0.32f;
            tc.OnPointerUp();
            Step(60);
            Assert.Equal(0.347f, tc.m_Scrollbar.value);
            Assert.True(On("ButtonLeft"));
        }
    }

    public class SoundRules : RulesBase
    {
        static Sound2D Make(bool bgm)
        {
            GameObject go = new GameObject("Sound");
            Sound2D s = go.AddComponent<Sound2D>();
            s.sound = go.AddComponent<AudioSource>();
            s.isBGM = bgm;
            s.playAwake = !bgm;
            return s;
        }

        [Fact]
        public void MusicPlaysMutedWhenOff()
        {
            // With music off the track still plays, but muted. Turning music on and calling
            // MuicSoundPlay unmutes it.
            GameConfig.isMuic = false;
            Sound2D s = Make(true);
            Step();
            Assert.True(s.sound.isPlaying && s.sound.mute);
            GameConfig.isMuic = true;
            s.MuicSoundPlay();
            Assert.False(s.sound.mute);
        }

        [Fact]
        public void EffectsPlayOnlyWhenOn()
        {
            Sound2D s = Make(false);
            Step();
            Assert.True(s.sound.isPlaying);
            s.sound.Stop();
            // With effects off, EffectSoundPlay does not start the stopped clip; with them on it
            // does. GameConfig flags are static, which is why isSfx is set back to true.
            GameConfig.isSfx = false;
            s.EffectSoundPlay();
            Assert.False(s.sound.isPlaying);
            GameConfig.isSfx = true;
            s.EffectSoundPlay();
            Assert.True(s.sound.isPlaying);
        }
    }
}
