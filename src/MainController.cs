/*
 * Drives the main menu screen. On Start it looks up its UI children, opens either the
 * role-creation panel or the notice panel on a first visit, hooks button and dispatcher listeners,
 * loads the binary config tables once per run and plays a flying-gold reward after a finished
 * match. Config loading counts down one coroutine per table in loadSucc, and only when all of them
 * have landed does reqRoleWear send the batch of server requests; on later visits the static
 * hasReadConfig lets Start send them directly. Server replies arrive as dispatcher events whose
 * handlers redraw gold, season, cup, quest and worn-item widgets from PlayerManager. Starting a
 * match runs startNewGame, startNewGameSetp1 and startNewGameSetp2, which picks a map, loads it
 * and tells the server a battle began.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.UI;
using System.IO;
using System.Collections.Generic;
using Assets.Scripts.manager;
using DataBase;
using Assets.Scripts.net;
using Assets.Scripts.login;
using Assets.Scripts;
using Assets.Scripts.events;
using Assets.Scripts.net.responses;
using Assets.Scripts.tool;
using Assets.tool;
using com.obrerio.miner.pbm;

/// <summary>
/// Expects to sit on a UI root with children named as in Start, such as FPS, Name,
/// GoldBlack/GoldText and EquipBtn. Transform.Find returns null for a missing child, and the
/// .gameObject access that follows then throws.
/// </summary>
public class MainController : MonoBehaviour
{  
    /// <summary>
    /// The coin prefab and the instances spawned from it are set only in Start when
    /// GameContoller.isGameover is true, so palyAnim and removeAnim run only after that setup.
    /// </summary>
    private GameObject rewardGoldPreAnim;
    private ArrayList animationArr;
    private Text totalGoldText;
    private Text totalDiamondText;

    /// <summary>
    /// Starts true so Update copies the role name and currency into the UI once RoleInfo exists,
    /// then drops to false. roleInfoHandler can set it true again to repeat that copy.
    /// </summary>
    private bool isRoleInfo = true;
    /// <summary>
    /// Static, so it survives scene reloads. The config tables are read once per application run,
    /// and later visits to this screen skip readConfig.
    /// </summary>
    private static bool hasReadConfig = false;
    /// <summary>
    /// Delay in seconds used by every Invoke that opens, closes or continues a panel after a button
    /// click.
    /// </summary>
    public float time = 0.1f; 
    private GameObject manShow;
    private GameObject createPanel;

    private GameObject namePanel;
    private GameObject weaponBtn;
    private GameObject roleModelBtn;
    private GameObject bagBtn;
    private GameObject lanternBtn;

    /// <summary>
    /// Set by createEndHandler and consumed by Update, which hides the nickname panel and opens the
    /// notice on the next frame.
    /// </summary>
    private bool isCreateRloeEnd = false;
    private bool isRloeNameRepeat = false;
    private bool isGoldUpdata = false;
    /// <summary>
    /// Guards startNewGameSetp2 so repeated clicks load the fight scene only once per instance;
    /// Start resets it to false.
    /// </summary>
    private bool isStartLoadFight = false;
    /// <summary>
    /// Name typed in the rename panel, kept until renameHandler reports success and writes it into
    /// RoleInfo.
    /// </summary>
    private string newNameStr;
    /// <summary>
    /// Static, so a successful role creation still lets reqRoleWear send its requests on later
    /// visits to this screen even when LoginResult is not SUCCESS.
    /// </summary>
    static bool createRoleSuccess = false;

    void Awake()
    {
        // Runs before Start, so the frame rate cap is in place before any UI work.
        Application.targetFrameRate = GameConst.INIT_FRAME_RATE;
    }

    // Use this for initialization
    void Start ()
    {
        // Clears the global loading flag and closes the loading popup when this screen starts.
        Tool.isLoading = false;
        PopupManager.removeWindow(PopupWindowName.LOADING_PANEL);
        isStartLoadFight = false;
        manShow = GameObject.Find("Dwarf Controller");
        FPS = transform.Find("FPS").gameObject;
        namePanel = transform.Find("Name").gameObject;
        totalGoldText = transform.Find("GoldBlack/GoldText").gameObject.GetComponent<Text>();
        totalDiamondText = transform.Find("DiamondsBlack/DiamondsText").gameObject.GetComponent<Text>();
        weaponBtn = transform.Find("EquipBtn").gameObject;
        roleModelBtn = transform.Find("Icon1").gameObject;
        bagBtn = transform.Find("Icon2").gameObject;
        lanternBtn = transform.Find("Icon4").gameObject;

        // Only when GameContoller has not been inited. A login that reports ROLE_CREATED opens the
        // nickname panel in create mode; any other case, including a null LoginResult, opens the
        // notice panel.
        if (!GameContoller.inited)
        {
            if (PlayerManager.getInstance().LoginResult != null &&
                PlayerManager.getInstance().LoginResult.login_result == Result.ROLE_CREATED)
            {
                openCreatRole();
            }
            else
            {
                openNotice();
            }
        }

        // Button listeners and dispatcher listeners are attached on every Start; OnDestroy removes
        // the dispatcher ones.
        initLinstener();
        initEventLinster();

        // On the first visit this starts the config coroutines, whose completion in loadSucc sends
        // the server requests. Until hasReadConfig is set, the reqRoleWear call below sends
        // nothing.
        if (!hasReadConfig)
        {
            readConfig();
        }

        // After a match, spawns one flying coin per reward gold, up to ten. Example: rewardGold 25
        // gives goldNum 10, coins at 0.07 s steps up to 0.70 s, and removeAnim at 0.07*9+0.75 =
        // 1.38 s destroys them all. A reward of 0 spawns none, and removeAnim still runs at 0.68 s
        // over an empty list.
        if (GameContoller.isGameover)
        {

            rewardGoldPreAnim = (GameObject)Resources.Load("SceneUI/UIFlyGold");

            animationArr = new ArrayList();


            int goldNum;
            if (GameContoller.rewardGold <= 10)
            {
                goldNum = GameContoller.rewardGold;
            }
            else
            {
                goldNum = 10;
            }
            for (int i = 1; i <= goldNum; i++)
            {
                Invoke("palyAnim", 0.07f * i);

            }
            Invoke("removeAnim", 0.07f * (goldNum - 1) + 0.75f);
        }

        // Shows any currency already held in RoleInfo, then tries to send the request batch, which
        // needs both a usable login and loaded config.
        updataGold();
        reqRoleWear();
    }

    /// <summary>
    /// Writes gold and diamonds from RoleInfo into the two texts. It does nothing while RoleInfo or
    /// either text is still null, so calls made before Start has found the texts change nothing.
    /// </summary>
    private void updataGold()
    {
        if (PlayerManager.getInstance().RoleInfo != null && totalGoldText != null && totalDiamondText !=null)
        {
            totalGoldText.text = PlayerManager.getInstance().RoleInfo.gold.ToString();
            totalDiamondText.text = PlayerManager.getInstance().RoleInfo.diamond.ToString();
        }
    }

    /// <summary>
    /// Sends nine requests in one batch, but only when login succeeded or a role was created in
    /// this run, and only once the config tables are loaded. It is called from Start, loadSucc and
    /// createEndHandler, so whichever of those runs after both conditions hold sends the batch.
    /// Each further qualifying call sends it again.
    /// </summary>
    private void reqRoleWear()
    {
        if (PlayerManager.getInstance().LoginResult.login_result == Result.SUCCESS || createRoleSuccess)
        {
            if (hasReadConfig)
            {
               ReqWearInfo wearPcket = new ReqWearInfo();
                NetManager.clientSocket.WriteSend(wearPcket);

                ReqGameNotice reqGameNotice = new ReqGameNotice();
                NetManager.clientSocket.WriteSend(reqGameNotice);

                ReqCupInfo reqCupInfo = new ReqCupInfo();
                NetManager.clientSocket.WriteSend(reqCupInfo);

                ReqCurrentCupInfo reqCurrentCupInfo = new ReqCurrentCupInfo();
                NetManager.clientSocket.WriteSend(reqCurrentCupInfo);

                ReqSeasonInfo reqSeasonInfo = new ReqSeasonInfo();
                NetManager.clientSocket.WriteSend(reqSeasonInfo);

                ReqRoleInfo reqRoleInfo = new ReqRoleInfo();
                NetManager.clientSocket.WriteSend(reqRoleInfo);

                ReqRoleQuests reqRoleQuests = new ReqRoleQuests();
                NetManager.clientSocket.WriteSend(reqRoleQuests);

                // The score ranking is requested with a ResScoreRanklist object whose rankType
                // selects the score list.
                ResScoreRanklist resScoreRanklist = new ResScoreRanklist();
                resScoreRanklist.rankType = RankType.SCORE;
                NetManager.clientSocket.WriteSend(resScoreRanklist);

                ReqRoleInfoMessage reqRoleInfoMessage = new ReqRoleInfoMessage();
                NetManager.clientSocket.WriteSend(reqRoleInfoMessage);
            }
           
        }
    }

    // Update is called once per frame
    public float f_UpdateInterval = 0.5f;

    /// <summary>
    /// Measures frames per second over windows of at least f_UpdateInterval real seconds. For
    /// example, 31 frames counted when 0.52 s have passed gives 59.62. The label is rewritten every
    /// frame with the last figure, formatted to two decimals.
    /// </summary>
    void Update()
    {

        ++i_Frames;
        if (Time.realtimeSinceStartup > f_LastInterval + f_UpdateInterval)
        {
            f_Fps = i_Frames / (Time.realtimeSinceStartup - f_LastInterval);
            i_Frames = 0;
            f_LastInterval = Time.realtimeSinceStartup;
        }

        if (FPS != null)
        {
            FPS.GetComponent<Text>().text = "FPS:" + f_Fps.ToString("f2");
        }  

        // Ticks the shared dispatcher every frame; the handlers in this class are registered with
        // that same dispatcher.
        EventDispatcher.Instance().OnTick();

        // createEndHandler only sets the flag. The swap from the nickname panel to the notice
        // happens here on the next frame, and the flag is cleared so the swap runs once.
        if (isCreateRloeEnd)
        {
            createPanel.SetActive(false);
            openNotice();
            isCreateRloeEnd = false;
        }

        // Shows the duplicate-name notice once each time the flag is set, then clears the flag.
        if (isRloeNameRepeat)
        {
            Tool.noticeStandard("名字已存在!!!!!", transform, 2, 3f);
            isRloeNameRepeat = false;
        }

        // On the first frame RoleInfo is available, copies the role name to the Name text and
        // refreshes currency, then waits for isRoleInfo to be set again.
        if (PlayerManager.getInstance().RoleInfo != null && isRoleInfo)
        {
            transform.FindChild("Name").GetComponent<Text>().text = PlayerManager.getInstance().RoleInfo.role_name;
            updataGold();
            isRoleInfo = false;
        }

        
    }

    IEnumerator readSteam(string fileName,bool isSystemConfig = false)
    {
        string filepath = Application.streamingAssetsPath;
        string fileAddress = filepath + "/" + fileName;

        WWW www = new WWW(fileAddress);
        yield return www;
        // An error is only logged. The file is processed below only if the download reports a
        // progress of 1; otherwise loadSucc is not called for it, totalConfig cannot reach zero
        // and hasReadConfig stays false.
        if (www.error != null)
        {
            Debug.Log(www.error);
        }
        if (www.progress == 1)
        {
            if (isSystemConfig)
            {
                FileTool.readSystemConfig(www.text);
            }
            else
            {
                MemoryStream ms = new MemoryStream();
                ms.Write(www.bytes, 0, www.bytes.Length);
                // Rewinds the stream so the reader starts at the first byte written.
                ms.Position = 0;
                BinaryReader s_reader = new BinaryReader(ms);
                loadSucc(fileName, s_reader);
            }
           
        
            www.Dispose();
        }
    }

    /// <summary>
    /// Called once per table file. It hands the reader to the table's public s_reader field by
    /// reflection. When the last expected file arrives, it calls initData on every table, marks the
    /// config read and sends the request batch. Each table class therefore needs a field named
    /// s_reader and a parameterless initData; if either is missing, GetField or GetMethod returns
    /// null and the call throws.
    /// </summary>
    private void loadSucc(string fileName, BinaryReader s_reader)
    {
        // Counts down from the table count set in readConfig, so with 11 tables the eleventh call
        // reaches zero. The system config file never comes through here and is not counted.
        totalConfig --;
        if (cfgReadDic[fileName] != null)
        {
            cfgReadDic[fileName].GetType().GetField("s_reader").SetValue(cfgReadDic[fileName], s_reader);
        }

        if (totalConfig <= 0)
        {
            // All tables are initialised together, in dictionary order, only after every reader
            // has been assigned.
            foreach (var dataBase in cfgReadDic.Values)
            {
                dataBase.GetType().GetMethod("initData").Invoke(dataBase, null);
            }

            hasReadConfig = true;
            reqRoleWear();
        }
    }

    /// <summary>
    /// Maps each file name under StreamingAssets to the singleton table that reads it; the keys are
    /// also the names of the files requested.
    /// </summary>
    private Dictionary<string, object> cfgReadDic = new Dictionary<string, object>();
    private int totalConfig;

    /// <summary>
    /// Registers the eleven tables and sets the countdown to their number before any coroutine
    /// starts. It then starts one read per table plus one for the system config, and reads the
    /// local flags synchronously.
    /// </summary>
    private void readConfig()
    {
        cfgReadDic.Add("Weapon.bin", Weapon.getInstance());
        cfgReadDic.Add("Award.bin", AwardCfg.getInstance());
        cfgReadDic.Add("Bag.bin", Bag.getInstance());
        cfgReadDic.Add("Cup.bin", Cup.getInstance());
        cfgReadDic.Add("Lantern.bin", Lantern.getInstance());
        cfgReadDic.Add("Quest.bin", Quest.getInstance());
        cfgReadDic.Add("QuestTarget.bin", QuestTarget.getInstance());
        cfgReadDic.Add("RoleModel.bin", RoleModel.getInstance());
        cfgReadDic.Add("store.bin", Store.getInstance());
        cfgReadDic.Add("Ranking.bin", Ranking.getInstance());
        cfgReadDic.Add("AIConfig.bin", AIConfig.getInstance());

        totalConfig = cfgReadDic.Count;
        foreach (var key in cfgReadDic.Keys)
        {
            StartCoroutine(readSteam(key));
        }

        StartCoroutine(readSteam(FileTool.READ_CONFIG_NAME, true));

        readLocal();
        Debug.Log(Application.persistentDataPath);
    }

    /// <summary>
    /// Reads two flags from the local prop file. Only the exact string "false" turns a flag off;
    /// any other value, such as "False" or "0", leaves it on.
    /// </summary>
    private void readLocal()
    {
        string isCanShowTeachPanel = FileTool.readFileProp(Application.persistentDataPath, FileTool.WRITE_READ_CONFIG_NAME, FileTool.IS_CAN_SHOW_TEACH_PAENEL);
        string isFirstGame = FileTool.readFileProp(Application.persistentDataPath, FileTool.WRITE_READ_CONFIG_NAME, FileTool.IS_FIRST_GAME);

        int canShow;
        if (isCanShowTeachPanel == "false")
        {
            canShow = 0;
        }
        else
        {
            canShow = 1;
        }
        GameConfig.isCanShowTeachPanel = (canShow == 0) ? false : true;

        int firstGame;
        if (isFirstGame == "false")
        {
            firstGame = 0;
        }
        else
        {
            firstGame = 1;
        }

        GameConfig.isFirstGame = (firstGame == 0) ? false : true;
    }

    /// <summary>
    /// Raised at the end of updataWear so listeners elsewhere can react to the worn items. Because
    /// it is static, subscribers need no reference to this component.
    /// </summary>
    public static event MyEventArgs.MyHandler upDataHoeHandler;

    /// <summary>
    /// Registers ten dispatcher handlers. removeEventLinster removes the same ten pairs, so both
    /// lists must change together or a handler is left registered after this object is destroyed.
    /// </summary>
    private void initEventLinster()
    {
       
        EventDispatcher.Instance().RegistEventListener(StorePropResponse.EVENT_WEAR_LIST, wearListHanler);
        EventDispatcher.Instance().RegistEventListener(RoleBaseInfoResponse.EVENT_CREATE_ROLE_RESULT, createEndHandler);
        EventDispatcher.Instance().RegistEventListener(RoleBaseInfoResponse.EVENT_RENAME_RESULT, renameHandler);

        EventDispatcher.Instance().RegistEventListener(TaskResponse.EVENT_CUP_INFOLIST, cupListHandler);
        EventDispatcher.Instance().RegistEventListener(RoleBaseInfoResponse.EVENT_UPDATA_CURRENCY, currencyUpdataHandler);

        EventDispatcher.Instance().RegistEventListener(SeasonResponse.EVENT_SEASON_INFO, seasonInfoHandler);
        EventDispatcher.Instance().RegistEventListener(SeasonResponse.EVENT_SEASON_ROLEINFO, seasonRoleInfoHandler);

        EventDispatcher.Instance().RegistEventListener(QuestResponse.QUEST_ROLE_QUESTS, questsHandler);

        EventDispatcher.Instance().RegistEventListener(RoleBaseInfoResponse.EVENT_NOTICE_URL, noticeUrlHandler);


        EventDispatcher.Instance().RegistEventListener(RoleBaseInfoResponse.EVENT_ROLE_INFO, roleInfoHandle);
    }

    private void removeEventLinster()
    {
        EventDispatcher.Instance().removeEventListener(StorePropResponse.EVENT_WEAR_LIST, wearListHanler);
        EventDispatcher.Instance().removeEventListener(RoleBaseInfoResponse.EVENT_CREATE_ROLE_RESULT, createEndHandler);
        EventDispatcher.Instance().removeEventListener(RoleBaseInfoResponse.EVENT_RENAME_RESULT, renameHandler);

        EventDispatcher.Instance().removeEventListener(TaskResponse.EVENT_CUP_INFOLIST, cupListHandler);
        EventDispatcher.Instance().removeEventListener(RoleBaseInfoResponse.EVENT_UPDATA_CURRENCY, currencyUpdataHandler);

        EventDispatcher.Instance().removeEventListener(SeasonResponse.EVENT_SEASON_INFO, seasonInfoHandler);
        EventDispatcher.Instance().removeEventListener(SeasonResponse.EVENT_SEASON_ROLEINFO, seasonRoleInfoHandler);

        EventDispatcher.Instance().removeEventListener(QuestResponse.QUEST_ROLE_QUESTS, questsHandler);

        EventDispatcher.Instance().removeEventListener(RoleBaseInfoResponse.EVENT_NOTICE_URL, noticeUrlHandler);

        EventDispatcher.Instance().removeEventListener(RoleBaseInfoResponse.EVENT_ROLE_INFO, roleInfoHandle);
    }

    private void roleInfoHandle(EventBase eb)
    {
        updataGold();
    }

    /// <summary>
    /// A notice reply with a non-empty url triggers an HTTP POST with no headers, whose body goes
    /// to getHttpNoticeResult. A null or wrong-typed event value is ignored.
    /// </summary>
    void noticeUrlHandler(EventBase eb)
    {
        ResGameNotice data = eb.eventValue as ResGameNotice;
        if (data != null && data.url != string.Empty)
        {
            Debug.Log(data.url);
            Dictionary<string, string> headers = new Dictionary<string, string>();
            StartCoroutine(ClientHttp.getInstance().POST(data.url, headers, getHttpNoticeResult));
        }
    }

    /// <summary>
    /// Applies the fetched notice only while the notice panel is open. Otherwise the text is
    /// dropped and noticeStr keeps its old value, so openNotice requests it again if it is still
    /// empty. The body must parse as JSON with data.content.
    /// </summary>
    void getHttpNoticeResult(string result)
    {
        if (transform.Find("NoticePlane").gameObject.activeSelf)
        {
            NoticeResult noticeResultData = JsonUtility.FromJson<NoticeResult>(result);
            GameConfig.noticeStr = noticeResultData.data.content;
            transform.Find("NoticePlane/Notice/Text").GetComponent<Text>().text = GameConfig.noticeStr;
        }       
    }

    /// <summary>
    /// Rebuilds the quest marker. It clears the Attention holder and adds a single marker if at
    /// least one quest can have its award collected; the break stops after the first such quest, so
    /// one call adds at most one marker.
    /// </summary>
    void questsHandler(EventBase eb)
    {
        if (PlayerManager.getInstance().RoleQuests != null)
        {
            List<QuestData> list = PlayerManager.getInstance().RoleQuests.questData;
            Transform fatherTransform = null;
            fatherTransform = transform.Find("CupBlack/Attention");
            Tool.removeAllChild(fatherTransform);
            for (int i = 0; i < list.Count; i++)
            {
                QuestData item = list[i];
                if (item.canGetAward)
                {
                    Tool.getObjectResource("SceneUI/Attention", fatherTransform);
                    break;
                }
            }
        }            
    }

    /// <summary>
    /// Shows the season id inside a fixed label; nothing changes while the season info is still
    /// null.
    /// </summary>
    void seasonInfoHandler(EventBase eb)
    {
        Transform fatherTransform = null;
        fatherTransform = transform.Find("SeasonBlack");
        if (PlayerManager.getInstance().resSeasonInfo!= null)
        {
            ResSeasonInfo info = PlayerManager.getInstance().resSeasonInfo;

            fatherTransform.Find("SeasonText").GetComponent<Text>().text = "第" + info.seasonId + "赛季";
        }
    }

    /// <summary>
    /// A roleUid of zero or less means the role has not joined the current season, so the flag goes
    /// false and the score text shows an animated label instead of a number. Any positive uid
    /// stores true and shows the score with the animation off.
    /// </summary>
    void seasonRoleInfoHandler(EventBase eb)
    {
        Transform fatherTransform = null;
        fatherTransform = transform.Find("SeasonBlack");
        if (PlayerManager.getInstance().resSeasonRoleInfo != null)
        {
            ResRoleInfo info = PlayerManager.getInstance().resSeasonRoleInfo;

            if (info.roleInfo.roleUid <= 0)
            {
                PlayerManager.getInstance().isJoinSeason = false;
                fatherTransform.Find("ScoreText").GetComponent<Animation>().enabled = true;
                fatherTransform.Find("ScoreText").GetComponent<Text>().text = "<color=#7AE84EFF>未参赛</color>";
            }
            else
            {
                PlayerManager.getInstance().isJoinSeason = true;
                fatherTransform.Find("ScoreText").GetComponent<Animation>().enabled = false;
                fatherTransform.Find("ScoreText").GetComponent<Text>().text = info.roleInfo.score.ToString();
            }
        }
    }

    void currencyUpdataHandler(EventBase eb)
    {
        updataGold();
    }

    /// <summary>
    /// Each cup is either shown or skipped: canBuy wins over equip, and a cup with neither flag is
    /// skipped. All shown cups write to the same CupBlack widgets, so the last matching cup in the
    /// list stays on screen. Example: for the list [equipped cup, buyable cup], the second cup's
    /// name and the new-task label remain.
    /// </summary>
    void cupListHandler(EventBase eb)
    {
        if (PlayerManager.getInstance().resCupInfo != null)
        {
            List<CupData> list = PlayerManager.getInstance().resCupInfo.cups;

            for (int i = 0; i < list.Count; i++)
            {
                CupData item = list[i];
                Cup cup = DataBase.Cup.get((int)item.sid);
                Transform fatherTransform = null;
                fatherTransform = transform.Find("CupBlack");
                string cupLvStr = string.Empty;
                if (item.canBuy)
                {
                    fatherTransform.Find("CupLv").gameObject.GetComponent<Animation>().enabled = true;
                    cupLvStr = "<color=#7AE84EFF>新任务</color>";
                }
                else if (item.equip)
                {
                    fatherTransform.Find("CupLv").gameObject.GetComponent<Animation>().enabled = false;
                    cupLvStr = "Lv." + cup.CupLevel;
                }
                else
                {
                    continue;
                }
                fatherTransform.Find("CupName").gameObject.GetComponent<Text>().text = cup.Name;
                fatherTransform.Find("CupLv").gameObject.GetComponent<Text>().text = cupLvStr;

                // Replaces the old icon, sizes the new one to the slot and hides the slot's
                // placeholder image.
                Tool.removeAllChild(fatherTransform.Find("CupBtn/Icon"));
                GameObject icon = Tool.getObjectResource("Icon/" + cup.CupIcon, fatherTransform.Find("CupBtn/Icon"));
                icon.transform.rectTransform().sizeDelta = fatherTransform.Find("CupBtn/Icon").rectTransform().sizeDelta;
                fatherTransform.Find("CupBtn/Icon").gameObject.GetComponent<Image>().enabled = false;
            }
        }
    }

    void wearListHanler(EventBase eb)
    {
        updataWear();

    }


    /// <summary>
    /// For each worn prop id, the config type string is compared with each PropType name to pick
    /// the matching menu button. wearDic records the id under that type, and the button's child
    /// icon is replaced. A later id of the same type overwrites the earlier one. After the loop,
    /// the static upDataHoeHandler is raised with empty args.
    /// </summary>
    private void updataWear()
    {
        List<uint> propSids = PlayerManager.getInstance().resWearInfo.propSids;
        
        for (int i = 0; i < propSids.Count; i++)
        {
            // An id whose type matches no slot is skipped below.
            PropType type = PropType.WEAPON;

            GameObject btn = null;
            if (PropTool.getConfigByPropid("type", (int)propSids[i]) == PropType.WEAPON.ToString())
            {
                type = PropType.WEAPON;
                btn = weaponBtn;
              
            }
            else if (PropTool.getConfigByPropid("type", (int)propSids[i]) == PropType.BAG.ToString())
            {
                type = PropType.BAG;
                btn = bagBtn;
            }
            else if (PropTool.getConfigByPropid("type", (int)propSids[i]) == PropType.LANTERN.ToString())
            {
                type = PropType.LANTERN;
                btn = lanternBtn;
            }
            else if (PropTool.getConfigByPropid("type", (int)propSids[i]) == PropType.ROLE_MODEL.ToString())
            {
                type = PropType.ROLE_MODEL;
                btn = roleModelBtn;
                string propMod = PropTool.getConfigByPropid("propMod", (int)propSids[i]);
                Debug.Log(propMod);
            }
            else
            {
                Debug.Log("list[i] id is not prop");
                continue;
            }
             PlayerManager.getInstance().wearDic[type] = (int)propSids[i];

            Tool.removeAllChild(btn.transform);
            GameObject prop = Tool.getObjectResource("Icon/" + PropTool.getConfigByPropid("icon", (int)propSids[i]), btn.transform);
            // Places the icon 20 units above the button's centre in its local space.
            prop.transform.localPosition = new Vector3(0, 20);
        }


        MyEventArgs e = new MyEventArgs(null);
        upDataHoeHandler(this, e);
    }



    /// <summary>
    /// A modify_result of 0 counts as success: the panel closes and the saved newNameStr becomes
    /// the role name in RoleInfo, GameConst and the Name text. The server notice is shown for every
    /// result, success or not.
    /// </summary>
    void renameHandler(EventBase eb)
    {
        ResModifyRoleNameResultMessage result = eb.eventValue as ResModifyRoleNameResultMessage;
        if ((int)result.modify_result == 0)
        {
            createPanel.SetActive(false);
            PlayerManager.getInstance().RoleInfo.role_name = newNameStr;
            GameConst.MY_NAME = newNameStr;
            namePanel.GetComponent<Text>().text = PlayerManager.getInstance().RoleInfo.role_name;
        }
        Tool.serverNoticeStandard(result.modify_result);
    }

    /// <summary>
    /// On success this only sets flags, leaving the panel swap to Update. It then calls
    /// reqRoleWear, which sends the batch now if config is loaded, or later from loadSucc if it is
    /// not.
    /// </summary>
    void createEndHandler(EventBase eb)
    {
        ResCreateResultMessage result = eb.eventValue as ResCreateResultMessage;
        if (result.create_result == Result.SUCCESS)
        {
            isCreateRloeEnd = true;
            createRoleSuccess = true;
            reqRoleWear();
        }
        Tool.serverNoticeStandard(result.create_result);
    }

    /// <summary>
    /// Sets isRoleInfo so the next Update rewrites the name and currency. It has the MyEventArgs
    /// handler shape, not the dispatcher shape.
    /// </summary>
    void roleInfoHandler(System.Object sender, MyEventArgs e)
    {
        isRoleInfo = true;
        Debug.Log("roleinfo event recive");
    }

    /// <summary>
    /// Wires the menu buttons. Match start, rank and the other delayed actions go through Invoke
    /// with a method name and the time delay, so renaming those methods breaks them without a
    /// compile error. The four equipment buttons each stop the showcase fight animation and open
    /// the store popup set to one prop type.
    /// </summary>
    void initLinstener()
    {
        transform.Find("ButtonWORK").gameObject.GetComponent<Button>().onClick.AddListener(() => { Invoke("startNewGame", time); });
        transform.Find("ButtonSetting").gameObject.GetComponent<Button>().onClick.AddListener(() => { SettingBtnHandler(); });
        transform.Find("SeasonBlack/SeasonBtn").gameObject.GetComponent<Button>().onClick.AddListener(() => { SeasonBtnHandler(); });
        transform.Find("ButtonRank").gameObject.GetComponent<Button>().onClick.AddListener(() => {
            Invoke("RankButtonHandler", time);
            manShow.transform.Find("PlayerShowModel").GetComponent<MoveMan>().OpenPanl();
        });
        transform.Find("ButtonRecharge").gameObject.GetComponent<Button>().onClick.AddListener(() => { RechargeBtnHandler(); });
        transform.Find("ButtonAnimator").gameObject.GetComponent<Button>().onClick.AddListener(() => { manAnimator(1); });
        transform.Find("ButtonAnimatorBotton").gameObject.GetComponent<Button>().onClick.AddListener(() => { manAnimator(2); });
        transform.Find("ButtonAnimatorTop").gameObject.GetComponent<Button>().onClick.AddListener(() => { manAnimator(3); });
        transform.Find("Name/ButtonEditName").gameObject.GetComponent<Button>().onClick.AddListener(() => { renameBtn(); });
        transform.Find("CupBlack/CupBtn").gameObject.GetComponent<Button>().onClick.AddListener(() => { PopupManager.addWindow(PopupWindowName.TASK_PANEL, true); });

        transform.Find("EquipBtn").gameObject.GetComponent<Button>().onClick.AddListener(() =>
         {
             stopFightAnimtor();
             GameObject storePanel = PopupManager.addWindow(PopupWindowName.STORE_PANEL, true);
             storePanel.GetComponent<StoreController>().propType = PropType.WEAPON;
             storePanel.GetComponent<StoreController>().setTitle("Weapon");
         });

        transform.Find("Icon1").gameObject.GetComponent<Button>().onClick.AddListener(() =>
        {
            stopFightAnimtor();
            GameObject storePanel = PopupManager.addWindow(PopupWindowName.STORE_PANEL, true);
            storePanel.GetComponent<StoreController>().propType = PropType.ROLE_MODEL;
            storePanel.GetComponent<StoreController>().setTitle("Role");
        });

        transform.Find("Icon2").gameObject.GetComponent<Button>().onClick.AddListener(() =>
        {
            stopFightAnimtor();
            GameObject storePanel = PopupManager.addWindow(PopupWindowName.STORE_PANEL, true);
            storePanel.GetComponent<StoreController>().propType = PropType.BAG;
            storePanel.GetComponent<StoreController>().setTitle("Bag");
        });
        transform.Find("Icon4").gameObject.GetComponent<Button>().onClick.AddListener(() =>
        {
            stopFightAnimtor();
            GameObject storePanel = PopupManager.addWindow(PopupWindowName.STORE_PANEL, true);
            storePanel.GetComponent<StoreController>().propType = PropType.LANTERN;
            storePanel.GetComponent<StoreController>().setTitle("Lantern");
        });
       
    }

    /// <summary>
    /// Opens the shared nickname panel in rename mode: the paid confirm and cancel buttons show,
    /// the create button hides, the price shows renameNeedDiamond and the input is cleared.
    /// Listeners are cleared before each add, so reopening the panel does not stack them.
    /// </summary>
    void renameBtn()
    {
        createPanel = transform.Find("NicknamePlane").gameObject;
        createPanel.SetActive(true);
        transform.Find("NicknamePlane/Macth/PayOK").gameObject.SetActive(true);
        transform.Find("NicknamePlane/Macth/PayCancle").gameObject.SetActive(true);
        transform.Find("NicknamePlane/Macth/BtnOk").gameObject.SetActive(false);
        //price
        transform.Find("NicknamePlane/Macth/PayOK/Money").gameObject.GetComponent<Text>().text = GameConfig.renameNeedDiamond.ToString();

        transform.Find("NicknamePlane/Macth/Nickname").GetComponent<InputField>().text = string.Empty;
        transform.Find("NicknamePlane/Macth/PayOK").gameObject.GetComponent<Button>().onClick.RemoveAllListeners();
        transform.Find("NicknamePlane/Macth/PayOK").gameObject.GetComponent<Button>().onClick.AddListener(() =>
        {
            InputField inputfieldName = transform.Find("NicknamePlane/Macth/Nickname").GetComponent<InputField>();

            if (!checkNameText(inputfieldName.text))
            {
                return;
            }

            // Kept so renameHandler can apply the name once the server accepts it.
            newNameStr = inputfieldName.text;

            ReqModifyRoleNameMessage reqModifyRoleNameMessage = new ReqModifyRoleNameMessage();
            reqModifyRoleNameMessage.new_role_name = inputfieldName.text;
            NetManager.clientSocket.WriteSend(reqModifyRoleNameMessage);
        });

        transform.Find("NicknamePlane/Macth/PayCancle").gameObject.GetComponent<Button>().onClick.RemoveAllListeners();
        transform.Find("NicknamePlane/Macth/PayCancle").gameObject.GetComponent<Button>().onClick.AddListener(() =>
        {
            createPanel.SetActive(false);
        });
    }
    /// <summary>
    /// Rejects an empty name and any name that starts or ends with a space, showing a notice in
    /// either case. Example: " Bob" fails and "Bo b" passes. Only the space character is checked,
    /// not other whitespace.
    /// </summary>
    bool checkNameText(string str)
    {
        if (str != string.Empty)
        {

            if (str.StartsWith(" ") || str.EndsWith(" "))
            {
                Tool.noticeStandard("不能以空格开头或者空格结尾", null, 2, 3f);

                return false;
            }
            return true;
        }
        else
        {
            Tool.noticeStandard(" 昵称不能为空 !!!", null, 2, 3f);
            return false;
        }
    }

    /// <summary>
    /// Opens the same nickname panel in create mode, showing only the plain confirm button. Its
    /// click sends the create request only while the login result is still ROLE_CREATED, using the
    /// typed name and the account id from the login data.
    /// </summary>
    void openCreatRole()
    {
        createPanel = transform.Find("NicknamePlane").gameObject;
        createPanel.SetActive(true);
        transform.Find("NicknamePlane/Macth/PayOK").gameObject.SetActive(false);
        transform.Find("NicknamePlane/Macth/PayCancle").gameObject.SetActive(false);
        transform.Find("NicknamePlane/Macth/BtnOk").gameObject.SetActive(true);
        transform.Find("NicknamePlane/Macth/BtnOk").gameObject.GetComponent<Button>().onClick.AddListener(() =>
        {

            if (PlayerManager.getInstance().LoginResult.login_result == Result.ROLE_CREATED)
            {
                // The name is read from the input's child Text component rather than from
                // InputField.text, unlike the rename path.
                Text textName = transform.Find("NicknamePlane/Macth/Nickname/Text").gameObject.GetComponent<Text>();

                if (!checkNameText(textName.text))
                {
                    return;
                }

                ReqCreateRoleMessage reqCreateRoleMessage = new ReqCreateRoleMessage();
                reqCreateRoleMessage.role_name = textName.text;
                reqCreateRoleMessage.user_id = PlayerManager.getInstance().LoginDataCenter.data.accountId;

                NetManager.clientSocket.WriteSend(reqCreateRoleMessage);
            }

        });
    }

    /// <summary>
    /// Either choice stores the control type, closes the panel after the delay and then continues
    /// to startNewGameSetp1.
    /// </summary>
    void openControlTypeSetting()
    {
        GameObject controlType = transform.Find("ControlTypePlane").gameObject;
        controlType.SetActive(true);

        transform.Find("ControlTypePlane/Macth/BtnTouch").gameObject.GetComponent<Button>().onClick.RemoveAllListeners();
        transform.Find("ControlTypePlane/Macth/BtnTouch").gameObject.GetComponent<Button>().onClick.AddListener(() =>
        {
            GameConfig.contolType = (int)GameConfig.ControlType.TOUCH;
            Invoke("OperatingModeCloseHandler", time);
            Invoke("startNewGameSetp1", time);
        });
        transform.Find("ControlTypePlane/Macth/BtnJoystick").gameObject.GetComponent<Button>().onClick.RemoveAllListeners();
        transform.Find("ControlTypePlane/Macth/BtnJoystick").gameObject.GetComponent<Button>().onClick.AddListener(() =>
        {
            GameConfig.contolType = (int)GameConfig.ControlType.JOYSTICK;
            Invoke("OperatingModeCloseHandler", time);
            Invoke("startNewGameSetp1", time);
        });
    }

    /// <summary>
    /// While isHaveShowControlSelect is false, this shows the control choice, which carries on to
    /// step 1 by itself. Once the flag is set, calls go straight to step 1.
    /// </summary>
    void startNewGame()
    {
        if (!GameConfig.isHaveShowControlSelect)
        {
            openControlTypeSetting();
            GameConfig.isHaveShowControlSelect = true;
        }
        else
        {
            startNewGameSetp1();
        }    
    }

    /// <summary>
    /// Shows the tutorial panel when allowed and waits for its start button; otherwise it goes
    /// straight to step 2.
    /// </summary>
    void startNewGameSetp1()
    {
        if (GameConfig.isCanShowTeachPanel)
        {
            transform.Find("TeachPlane").gameObject.SetActive(true);
            transform.Find("TeachPlane/Teach").GetComponent<TeachController>().updataControlType();
            transform.Find("TeachPlane/StartBtn").gameObject.GetComponent<Button>().onClick.AddListener(() =>
            {
                startNewGameSetp2();
                transform.Find("TeachPlane").gameObject.SetActive(false);
            });
        }
        else
        {
            startNewGameSetp2();
        }
    }

    /// <summary>
    /// Only the first call after Start gets past the guard. A first game uses Random.Range(1, 2),
    /// whose integer upper bound is exclusive, so value is always 1 and com_1 loads. Later games
    /// draw 1 to 6: values 1 to 3 give com_1, 4 and 5 give com_2, and 6 gives com_3, so com_1 comes
    /// up half the time.
    /// </summary>
    void startNewGameSetp2()
    {

        if (!isStartLoadFight)
        {
            isStartLoadFight = true;
        }
        else
        {
            return;
        }
        int value;
        if (GameConfig.isFirstGame)
        {
            value = UnityEngine.Random.Range(1, 2);
        }
        else
        {
            value = UnityEngine.Random.Range(1, 7);
        }      

        string sceneStr = string.Empty;
        switch (value)
        {
            case 1:
                sceneStr = "Sence/com_1";
                GameConfig.mapName = "com_1";
                break;
            case 2:
                sceneStr = "Sence/com_1";
                GameConfig.mapName = "com_1";
                break;
            case 3:
                sceneStr = "Sence/com_1";
                GameConfig.mapName = "com_1";
                break;
            case 4:
                sceneStr = "Sence/com_2";
                GameConfig.mapName = "com_2";
                break;
            case 5:
                sceneStr = "Sence/com_2";
                GameConfig.mapName = "com_2";
                break;
            case 6:
                sceneStr = "Sence/com_3";
                GameConfig.mapName = "com_3";
                break;
        }

        // The log request, the scene load and the battle-begin request are all started here, and
        // then the game-over flag is cleared.
        startGameLog(sceneStr);

        StartCoroutine(Tool.loadScene(sceneStr));

        ReqBattleBegin reqBattleBegin = new ReqBattleBegin();
        NetManager.clientSocket.WriteSend(reqBattleBegin);

        GameContoller.isGameover = false;
        // The first-game flag is cleared in memory and written to the local file as the
        // IS_FIRST_GAME key with "false", so readLocal keeps it off on later runs.
        if (GameConfig.isFirstGame)
        {
            GameConfig.isFirstGame = false;
            ArrayList list = new ArrayList();
            string isFirstGame = GameConfig.isFirstGame ? "true" : "false";
            list.Add(FileTool.IS_FIRST_GAME + ":" + isFirstGame);
            FileTool.WriteFileSingle(Application.persistentDataPath, FileTool.WRITE_READ_CONFIG_NAME, list);
        }
    }

    /// <summary>
    /// Sends a GET to the game-log endpoint with the match details as headers and no callback. Most
    /// fields are fixed values; only the role id, name, account id, map path and time vary.
    /// secondTime is Tool.toGMTTime of the current time divided by 1000.
    /// </summary>
    private void startGameLog(string pveName)
    {
        Dictionary<string, string>  logHeaders = new Dictionary<string, string>();
        logHeaders.Add("roleUid", PlayerManager.getInstance().RoleInfo.role_uid.ToString());
        logHeaders.Add("roleName", PlayerManager.getInstance().RoleInfo.role_name);
        logHeaders.Add("accountId", PlayerManager.getInstance().RoleInfo.user_id.ToString());
        logHeaders.Add("roleLevel", "1");
        logHeaders.Add("capacity", "1");
        logHeaders.Add("pveId", "1");
        logHeaders.Add("pveName", pveName);
        logHeaders.Add("type", "1");
        logHeaders.Add("operator", "taptap");
        logHeaders.Add("serverArea", "1");
        logHeaders.Add("serverName", "1");
        logHeaders.Add("secondTime", (Tool.toGMTTime(System.DateTime.Now) / 1000).ToString());
        logHeaders.Add("timezone", "GMT%2b8");


        StartCoroutine(ClientHttp.getInstance().GET(Login.logPath + "/gamelog/common/pveComplete", logHeaders, null));
    }

    /// <summary>
    /// Shows the rank panel on its own canvas and hides this menu. The close button is rebound each
    /// time, so one click runs RankCloseHandler once.
    /// </summary>
    void RankButtonHandler()
    {
        GameObject canvasRank = GameObject.Find("CanvasRank");
        canvasRank.transform.Find("RankPlane").gameObject.SetActive(true);
        this.gameObject.SetActive(false);
        canvasRank.transform.Find("RankPlane/ButtonClose").gameObject.GetComponent<Button>().onClick.RemoveAllListeners();
        canvasRank.transform.Find("RankPlane/ButtonClose").gameObject.GetComponent<Button>().onClick.AddListener(() => { Invoke("RankCloseHandler", time); });
    }
    /// <summary>
    /// Restores the menu and closes the showcase model's panel that the rank button opened.
    /// </summary>
    void RankCloseHandler()
    {
        if (GameObject.Find("CanvasRank").transform.Find("RankPlane"))
        {
            GameObject.Find("CanvasRank").transform.Find("RankPlane").gameObject.SetActive(false);
        }
        this.transform.gameObject.SetActive(true);
        manShow.transform.Find("PlayerShowModel").GetComponent<MoveMan>().ClosePanl();
    }

    void SeasonBtnHandler()
    {
        PopupManager.addWindow(PopupWindowName.SEASON_PANEL, true);
    }

    void MacthCloseHandler()
    {
        if (transform.Find("MacthPlane") != null)
        {
            transform.Find("MacthPlane").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Opens the equipment panel and rebinds its close button to EquipCloseHandler after the delay.
    /// </summary>
    void EquipBtnHandler()
    {
        transform.Find("EquipPlane").gameObject.SetActive(true);
        transform.Find("EquipPlane/Equip/ButtonClose").gameObject.GetComponent<Button>().onClick.RemoveAllListeners();
        transform.Find("EquipPlane/Equip/ButtonClose").gameObject.GetComponent<Button>().onClick.AddListener(() => { Invoke("EquipCloseHandler", time); });
    }

    void EquipCloseHandler()
    {
        if (transform.Find("EquipPlane") != null)
        {
            transform.Find("EquipPlane").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the notice panel. With no cached text, it shows a waiting message and asks the server
    /// for the notice; noticeUrlHandler and getHttpNoticeResult then fill in the text if the panel
    /// is still open. Cached text is shown straight away.
    /// </summary>
    void openNotice()
    {
        transform.Find("NoticePlane").gameObject.SetActive(true);

        if (GameConfig.noticeStr == string.Empty)
        {
            transform.Find("NoticePlane/Notice/Text").GetComponent<Text>().text = "请稍等...";
            ReqGameNotice reqGameNotice = new ReqGameNotice();
            NetManager.clientSocket.WriteSend(reqGameNotice);
        }
        else
        {
            transform.Find("NoticePlane/Notice/Text").GetComponent<Text>().text = GameConfig.noticeStr;
        }


        transform.Find("NoticePlane/Notice/ButtonClose").gameObject.GetComponent<Button>().onClick.RemoveAllListeners();
        transform.Find("NoticePlane/Notice/ButtonClose").gameObject.GetComponent<Button>().onClick.AddListener(() =>
         { Invoke("noticeCloseHandler", time); });
    }

    void noticeCloseHandler()
    {
        if (transform.Find("NoticePlane") != null)
        {
            transform.Find("NoticePlane").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Uses the same control panel as openControlTypeSetting but is reached from settings. A choice
    /// here only stores the type and closes the panel, without starting a match.
    /// </summary>
    void openOperatingMode()
    {
        GameObject controlType = transform.Find("ControlTypePlane").gameObject;
        controlType.SetActive(true);

        transform.Find("ControlTypePlane/Macth/BtnTouch").gameObject.GetComponent<Button>().onClick.RemoveAllListeners();
        transform.Find("ControlTypePlane/Macth/BtnTouch").gameObject.GetComponent<Button>().onClick.AddListener(() =>
        {
            GameConfig.contolType = (int)GameConfig.ControlType.TOUCH;
            Invoke("OperatingModeCloseHandler", time);
        });
        transform.Find("ControlTypePlane/Macth/BtnJoystick").gameObject.GetComponent<Button>().onClick.RemoveAllListeners();
        transform.Find("ControlTypePlane/Macth/BtnJoystick").gameObject.GetComponent<Button>().onClick.AddListener(() =>
        {
            GameConfig.contolType = (int)GameConfig.ControlType.JOYSTICK;
            Invoke("OperatingModeCloseHandler", time);
        });
    }

    void OperatingModeCloseHandler()
    {
        if (this.transform.Find("ControlTypePlane") != null)
        {
            this.transform.Find("ControlTypePlane").gameObject.SetActive(false);
        }
    }

    void openContact()
    {
        transform.Find("ContactPlane").gameObject.SetActive(true);

        transform.Find("ContactPlane/Macth/BtnOk").gameObject.GetComponent<Button>().onClick.RemoveAllListeners();
        transform.Find("ContactPlane/Macth/BtnOk").gameObject.GetComponent<Button>().onClick.AddListener(() =>
        {
            Invoke("contactCloseHandler", time);
        });
    }

    void contactCloseHandler()
    {
        if (transform.Find("ContactPlane") != null)
        {
            transform.Find("ContactPlane").gameObject.SetActive(false);
        }
    }

    void RechargeBtnHandler()
    {
      PopupManager.addWindow(PopupWindowName.RECHARGE_PANEL, true);
    }

    void RechargeCloseHandler()
    {
        if (transform.Find("RechargePlane") != null)
        {
            transform.Find("RechargePlane").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Opens settings and shows the player id. Each on/off pair shows the button for the current
    /// GameConfig state; clicking one flips the flag and swaps the pair. The music pair also calls
    /// MuicSoundPlay on the BGM Sound2D after changing the flag.
    /// </summary>
    void SettingBtnHandler()
    {
        GameObject setting = transform.Find("SettingPlane").gameObject;

        GameObject btnMusicOn = setting.transform.FindChild("Setting/ButtonMusicOn").gameObject;
        GameObject btnMusicOff = setting.transform.FindChild("Setting/ButtonMusicOff").gameObject;

        GameObject btnSfxOn = setting.transform.FindChild("Setting/ButtonSfxOn").gameObject;
        GameObject btnSfxOff = setting.transform.FindChild("Setting/ButtonSfxOff").gameObject;

        GameObject btnNotice = setting.transform.FindChild("Setting/ButtonNotice").gameObject;
        GameObject btnOperatingMode = setting.transform.FindChild("Setting/ButtonOperatingMode").gameObject;
        GameObject btnContact = setting.transform.FindChild("Setting/ButtonContract").gameObject;

        setting.SetActive(true);
        setting.transform.Find("Setting/PlayerID").GetComponent<Text>().text = "ID: " + PlayerManager.getInstance().RoleInfo.role_uid; 
        transform.Find("SettingPlane/Setting/ButtonClose").gameObject.GetComponent<Button>().onClick.RemoveAllListeners();
        transform.Find("SettingPlane/Setting/ButtonClose").gameObject.GetComponent<Button>().onClick.AddListener(() => { Invoke("SettingCloseHandler", time); });

        if (GameConfig.isMuic)
        {
            btnMusicOn.SetActive(true);
            btnMusicOff.SetActive(false);
        }
        else
        {
            btnMusicOn.SetActive(false);
            btnMusicOff.SetActive(true);
        }

        if (GameConfig.isSfx)
        {
            btnSfxOn.SetActive(true);
            btnSfxOff.SetActive(false);
        }
        else
        {
            btnSfxOn.SetActive(false);
            btnSfxOff.SetActive(true);
        }

        // These listeners are added again on every open of the settings panel, so the old ones are
        // removed first and each click runs its handler once.
        btnMusicOn.GetComponent<Button>().onClick.RemoveAllListeners();
        btnMusicOn.GetComponent<Button>().onClick.AddListener(() =>
        {
            btnMusicOn.SetActive(false);
            btnMusicOff.SetActive(true);
            GameConfig.isMuic = false;
            GameObject.Find("Sound/BGM").gameObject.GetComponent<Sound2D>().MuicSoundPlay();
        });

        btnMusicOff.GetComponent<Button>().onClick.RemoveAllListeners();
        btnMusicOff.GetComponent<Button>().onClick.AddListener(() =>
        {
            btnMusicOn.SetActive(true);
            btnMusicOff.SetActive(false);
            GameConfig.isMuic = true;
            GameObject.Find("Sound/BGM").gameObject.GetComponent<Sound2D>().MuicSoundPlay();
        });

        btnSfxOn.GetComponent<Button>().onClick.RemoveAllListeners();
        btnSfxOn.GetComponent<Button>().onClick.AddListener(() =>
        {
            btnSfxOn.SetActive(false);
            btnSfxOff.SetActive(true);
            GameConfig.isSfx = false;
        });

        btnSfxOff.GetComponent<Button>().onClick.RemoveAllListeners();
        btnSfxOff.GetComponent<Button>().onClick.AddListener(() =>
        {
            btnSfxOn.SetActive(true);
            btnSfxOff.SetActive(false);
            GameConfig.isSfx = true;
    });

        btnNotice.GetComponent<Button>().onClick.RemoveAllListeners();
        btnNotice.GetComponent<Button>().onClick.AddListener(() =>
        {
            openNotice();
        });

        btnOperatingMode.GetComponent<Button>().onClick.RemoveAllListeners();
        btnOperatingMode.GetComponent<Button>().onClick.AddListener(() =>
        {
            openOperatingMode();
        });

        btnContact.GetComponent<Button>().onClick.RemoveAllListeners();
        btnContact.GetComponent<Button>().onClick.AddListener(() =>
        {
            openContact();
        });

        transform.Find("SettingPlane/Setting/ButtonProduct").GetComponent<Button>().onClick.RemoveAllListeners();
        transform.Find("SettingPlane/Setting/ButtonProduct").GetComponent<Button>().onClick.AddListener(() =>
        {
            PopupManager.addWindow(PopupWindowName.PRODUCTION_PANEL, true);
        });
    }

    void SettingCloseHandler()
    {
        if (transform.Find("SettingPlane") != null)
        {
            transform.Find("SettingPlane").gameObject.SetActive(false);
        }
    }

    private void stopFightAnimtor()
    {
        manShow.transform.Find("PlayerShowModel").GetComponent<MoveMan>().stopFightAnimtor();
    }

    public void manAnimator(int state = 1)
    {
        manShow.transform.Find("PlayerShowModel").GetComponent<MoveMan>().manAnimator(state);
    }

    /// <summary>
    /// Each coin is made a child of this menu and kept in animationArr for removeAnim; the gold
    /// text is refreshed 0.75 s after each spawn.
    /// </summary>
    private void palyAnim()
    {
        animationArr.Add(Instantiate(rewardGoldPreAnim, this.transform));
        Invoke("goldAdd", 0.75f);
    }

    private void goldAdd()
    {
        updataGold();
    }

    /// <summary>
    /// Destroys every spawned coin and refreshes the gold text one last time.
    /// </summary>
    private void removeAnim()
    {
        foreach (GameObject coin in animationArr)
        {

            Destroy(coin);
        }
        updataGold();
    }

    /// <summary>
    /// State for the FPS counter in Update: the real time the current window began, the frames
    /// counted in it and the last computed rate.
    /// </summary>
    private float  f_LastInterval;   // Last interval end time   
    private int i_Frames = 0; // Frames during this interval   
    private float f_Fps; // Fps figure   
    private GameObject FPS;

    /// <summary>
    /// Unregisters the dispatcher handlers so the shared dispatcher does not call into this
    /// destroyed component.
    /// </summary>
    void OnDestroy()
    {
        removeEventLinster();
        Debug.Log("mainc OnDestroy");
    }

    /// <summary>
    /// Stops networking when the application quits.
    /// </summary>
    void OnApplicationQuit()
    {
        Debug.Log("mainc OnApplicationQuit");
        NetManager.getIntance().stopNet();
    }
}
