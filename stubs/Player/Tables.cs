// Stand-in for the game's Unity scenes and prefabs: what each scene holds and what each prefab carries.
using System;
using Assets.Scripts.manager;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static class Tables
    {
        // Role models the data names (RoleModel PropMod): each has a _Fight and a _Show prefab.
        static readonly string[] Models = { "model_A", "model_B", "model_C" };
        static RuntimeAnimatorController dwarfAnim, showAnim;

        public static void Register()
        {
            var clip = (Func<string, float, AnimationClip>)((n, len) => new AnimationClip(n, len));
            dwarfAnim = new RuntimeAnimatorController("Dwarf", clip("Idle", 1f), clip("Dwarf Run", 0.8f), clip("Dwarf Throw", 0.8f), clip("Dwarf Slam", 0.7f));
            dwarfAnim.Map("Speed", "Dwarf Run");
            dwarfAnim.Map("Attack", "Dwarf Throw");
            dwarfAnim.Map("Dig", "Dwarf Slam");
            showAnim = new RuntimeAnimatorController("DwarfShow", clip("idle", 1f), clip("saoraoA", 2f), clip("saoraoB", 2f), clip("saoraoC", 2f),
                clip("saoraoD", 2f), clip("saoraoE", 2f), clip("jiesuanA", 2f), clip("jiesuanB", 2f), clip("jiesuanC", 2f));
            showAnim.defaultState = "idle";
            foreach (string j in new[] { "jiesuanA", "jiesuanB", "jiesuanC" }) showAnim.Map(j, j);

            EngineHost.Scenes["Login"] = LoginScene;
            EngineHost.Scenes["Main"] = MainScene;
            for (int i = 1; i <= 3; i++) EngineHost.Scenes["Sence/com_" + i] = MatchScene;

            var p = EngineHost.Prefabs;
            p[PopupWindowName.BUY_PANEL] = Popup<BuyPanelController>;
            p[PopupWindowName.CUP_LEVEL_UP] = Popup<CupLevelUpPanelController>;
            p[PopupWindowName.EQUIP_INFO_PANEL] = g => { Popup<EquipInfoPanelController>(g); g.AddComponent<Button>(); };
            p[PopupWindowName.LEVEL_UP_PANEL] = Popup<LevelUpController>;
            p[PopupWindowName.NEW_RECORD] = Popup<NewRecordController>;
            p[PopupWindowName.PRODUCTION_PANEL] = g => { Popup<ProductPanelController>(g); g.AddComponent<Button>(); };
            p[PopupWindowName.RECHARGE_PANEL] = Popup<RechargeController>;
            p[PopupWindowName.RELIVE_PANEL] = Popup<ReliveController>;
            p[PopupWindowName.SEASON_AWARD_SHOW_PANEL] = Popup<SeasonGetAwardShowController>;
            p[PopupWindowName.SEASON_PANEL] = Popup<SeasonPanelController>;
            p[PopupWindowName.SEASON_RULE_PANEL] = Popup<SeasonRulePanelController>;
            p[PopupWindowName.STORE_PANEL] = Popup<StoreController>;
            p[PopupWindowName.TASK_PANEL] = g =>
            {
                Popup<TaskController>(g);
                for (int i = 1; i <= 6; i++) Off(g, "Macth/Trophy/Trophy" + i + "/Active");
            };
            foreach (string n in new[] { PopupWindowName.ALERT_OK, PopupWindowName.ALERT_OK_CANCEL, PopupWindowName.LOADING_PANEL, PopupWindowName.WAITING_NET })
                p[n] = g => g.AddComponent<PopupPanelNameController>();

            p["Store/EquipItem"] = g => { g.AddComponent<EquipItemController>(); Off(g, "IsUse"); };
            p["SceneUI/QuestItem"] = g => g.AddComponent<QuestItemController>();
            p["SceneUI/SeasonAward"] = g => g.AddComponent<SeasonAwardItemController>();
            p["SceneUI/Talk"] = g => { Off(g, "Back1", "Back2", "Back3"); Ui<Text>(g, "Back3/TalkText"); g.AddComponent<TalkController>(); };
            foreach (string n in new[] { "SceneUI/Notice", "SceneUI/NoticeGreen", "SceneUI/NoticeRed" })
                p[n] = g => Ui<Text>(g, "Text");

            p["DwarfController"] = Dwarf;
            foreach (string m in Models)
            {
                p["Store/" + m + "_Fight"] = FightModel;
                p["Store/" + m + "_Show"] = g => g.AddComponent<Animator>().runtimeAnimatorController = showAnim;
            }
            p["Gold"] = g =>
            {
                g.AddComponent<Rigidbody>().mass = 20f;
                g.AddComponent<SphereCollider>().radius = 0.25f;
                g.AddComponent<BulletController>();
            };
            for (int i = 1; i <= 3; i++)
                p["MapItem/com_" + i + "_GoldHall"] = g =>
                {
                    Off(g, "Sigo");
                    var c = Child(g, "GoldHall").AddComponent<SphereCollider>();
                    c.radius = 0.8f;
                    c.center = new Vector3(0, 0.5f, 0);
                };
        }

        static void LoginScene()
        {
            PopupPanel();
            GameObject login = GameObject.Find("Login");
            Ui<Text>(login, "Result");
            Off(login, "LoginPlane", "RegisterPlane", "TapTapLoginPlane");
            foreach (string n in new[] { "LoginPlane/UserName", "LoginPlane/Password", "RegisterPlane/UserName", "RegisterPlane/Password", "RegisterPlane/PasswordAgain" })
                Ui<InputField>(login, n);
            login.AddComponent(typeof(MainController).Assembly.GetType("Assets.Scripts.login.Login"));
        }

        static void MainScene()
        {
            PopupPanel();
            GameObject front = GameObject.Find(PopupManager.CANVAS_NAME);
            Off(front, "NicknamePlane", "NoticePlane", "TeachPlane", "ControlTypePlane", "ContactPlane", "SettingPlane", "EquipPlane", "MacthPlane", "RechargePlane", "TeachPlane/Cheker/Right");
            Ui<InputField>(front, "NicknamePlane/Macth/Nickname");
            Ui<NameCheck>(front, "NicknamePlane/Macth/Nickname").InputFieldstext = Child(front, "NicknamePlane/Macth/Nickname/Text");
            Ui<TeachController>(front, "TeachPlane/Teach");
            front.AddComponent<SoundMainFind>();
            front.AddComponent<MainController>();

            GameObject rank = GameObject.Find("CanvasRank/RankPlane");
            rank.SetActive(false);
            rank.AddComponent<RankController>();

            ShowModel(GameObject.Find("Dwarf Controller/PlayerShowModel"));
            foreach (string s in new[] { "A", "B", "C", "D", "E" }) Sound(GameObject.Find("Dwarf Controller/Sound/Saorao" + s));
            Sound(GameObject.Find("Sound/BGM")).isBGM = true;
            foreach (string s in new[] { "Click1", "Click2", "Click3", "Paper" }) Sound(GameObject.Find("Sound/" + s));
        }

        static void MatchScene()
        {
            PopupPanel(true);
            // GameContoller starts before the dwarf's scripts, as the project's script order has it.
            GameObject.Find("GameController").AddComponent<GameContoller>();
            GameObject dwarf = GameObject.Find("DwarfController");
            Dwarf(dwarf);
            GameObject etc = GameObject.Find("EasyTouchControlsCanvas");
            Ui<ETCButton>(etc, "AttackBtn").onDown.AddListener(() => dwarf.GetComponent<PlayerController>().attack());
            Ui<ETCButton>(etc, "DigBtn").onDown.AddListener(() => dwarf.GetComponent<PlayerController>().dig());
            Ui<Button>(etc, "BackBtn");
            Ui<Text>(etc, "Time");
            Ui<Text>(etc, "GoldCount");
            Off(etc, "BuffCanvs/BuffBack", "BuffCanvs/Buff", "BuffCanvs/BuffTime");
            GameObject.Find("MousePoint").SetActive(false);
            GameObject.Find("TalkPos").AddComponent<UIFollow>().Follow = dwarf;
            GameObject.Find("LevelArt").AddComponent<AudioSource>();

            GameObject result = GameObject.Find("ResultCanvas/Result");
            result.SetActive(false);
            Sound(result.transform.parent.gameObject);
            Off(result, "NewRecord");
            for (int i = 1; i <= 10; i++) Off(result, "ResultGrade" + i + "/BonusNum");
            ShowModel(Child(result, "PlayerShowModel"));
        }

        // PopupPanelController, alive in every scene. Outside a match its GameObject.Find("GameController") finds
        // nothing in Unity; here it finds an inactive one, whose GameContoller never starts a match.
        static void PopupPanel(bool match = false)
        {
            GameObject.Find("PopupPanel").AddComponent<PopupPanelController>();
            if (!match) GameObject.Find("GameController").SetActive(false);
        }

        // The dwarf: the own one in a match scene and the computers' prefab.
        static void Dwarf(GameObject d)
        {
            FightModel(Child(d, "Model/model_A_Fight"));
            Off(d, "Crown", "ShotLight");
            Ui<TextMesh>(d, "OtherName/NameText");
            Ui<TextMesh>(d, "OtherName/NameShadow");
            Child(d, "LightShadow");
            Child(d, "Buff");
            var body = d.AddComponent<Rigidbody>();
            body.useGravity = false;
            var c = d.AddComponent<CapsuleCollider>();
            c.radius = 0.5f;
            c.height = 2f;
            c.center = new Vector3(0, 1, 0);
            d.AddComponent<NavMeshAgent>().speed = 6f;
            d.AddComponent<AudioListener>().enabled = false;
            d.AddComponent<BuffManagerController>();
            d.AddComponent<PlayerController>();
        }

        static void FightModel(GameObject g)
        {
            g.AddComponent<Animator>().runtimeAnimatorController = dwarfAnim;
            g.AddComponent<DwarfAnimationEvent>();
        }

        static void ShowModel(GameObject g)
        {
            Child(g, "Model");
            Child(g, "Dwarf_Shadow").AddComponent<Animator>().runtimeAnimatorController = showAnim;
            g.AddComponent<MoveMan>();
        }

        static Sound2D Sound(GameObject g)
        {
            var s = g.AddComponent<Sound2D>();
            s.sound = g.AddComponent<AudioSource>();
            return s;
        }

        static void Popup<T>(GameObject g) where T : Component
        {
            g.AddComponent<PopupPanelNameController>();
            g.AddComponent<T>();
        }

        static GameObject Child(GameObject g, string path)
        {
            return g.transform.Find(path).gameObject;
        }

        static T Ui<T>(GameObject g, string path) where T : Component
        {
            return Child(g, path).AddComponent<T>();
        }

        static void Off(GameObject g, params string[] paths)
        {
            foreach (string p in paths) Child(g, p).SetActive(false);
        }
    }
}
