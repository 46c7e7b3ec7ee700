/*
 * Drives a three-tab popup for cup quests: a task tab, a trophy tab and a rules tab. Start wires
 * the buttons and dispatcher listeners, then sends four requests: the cup list, the current cup,
 * the role quests and (via turn) nothing more. It opens the task tab only when a current cup with
 * a nonzero sid is already cached in PlayerManager. Server replies arrive as dispatcher events,
 * and their handlers redraw only the tab that is visible; other tabs are redrawn from the cached
 * PlayerManager data when turn switches to them. Quest items, the selected quest's award strip and
 * the trophy slots are all rebuilt from prefabs on each refresh.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using com.obrerio.miner.pbm;
using Assets.Scripts.net.responses;
using Assets.Scripts.manager;
using DataBase;
using Assets.Scripts.tool;
using Assets.Scripts;
using Assets.Scripts.components;
using Assets.tool;

/// <summary>
/// The panel's buttons, tabs and trophy slots are found by child paths under "Macth", so renaming
/// those objects breaks the lookups.
/// </summary>
public class TaskController : MonoBehaviour {
    Transform tabTask;
    Transform tabTrophy;
    Transform tabRule;
    /// <summary>
    /// Built in Start; its curIndex is what the event handlers check to decide whether a reply
    /// should redraw anything now.
    /// </summary>
    TabComponent tab;

    public Sprite enableSprite;
    public Sprite disableSprite;
    /// <summary>
    /// Local positions of the twelve TaskPiont anchors, read once on the first task-tab draw and
    /// reused for every later rebuild.
    /// </summary>
    List<Vector3> posQuestItemList=new List<Vector3>();
    /// <summary>
    /// Local positions of the four award template slots, read once before those templates are
    /// cleared from the Awards container.
    /// </summary>
    List<Vector3> posAwardList=new List<Vector3>();
    /// <summary>
    /// Maps quest Sid to its spawned item; it is replaced with a fresh dictionary on each task-tab
    /// rebuild, so it only holds items from the latest draw.
    /// </summary>
    Dictionary<int,GameObject> questItemDic=new Dictionary<int, GameObject>();
    /// <summary>
    /// Sid of the buyable cup whose slot was tapped last; buy() sends this value when the alert is
    /// confirmed.
    /// </summary>
    uint canbuySid;
    /// <summary>
    /// Item of the quest picked most recently; the award button reads it when clicked, not when it
    /// is wired.
    /// </summary>
    GameObject curQuestItem;
    void Start() {
        tabTask = transform.Find("Macth/Task");
        tabTrophy = transform.Find("Macth/Trophy");
        tabRule = transform.Find("Macth/Rule");

        Dictionary<int,Transform> tableDic=new Dictionary<int, Transform>();
        tableDic.Add(0,tabTask);
        tableDic.Add(1,tabTrophy);
        tableDic.Add(2,tabRule);

        Dictionary<int,GameObject> tableBtnDic=new Dictionary<int, GameObject>();
        tableBtnDic.Add(0,transform.Find("Macth/Tab_1").gameObject);
        tableBtnDic.Add(1,transform.Find("Macth/Tab_2").gameObject);
        tableBtnDic.Add(2,transform.Find("Macth/Tab_3").gameObject);

        // Indices 0, 1 and 2 must match in both dictionaries, and turn uses the same indices to
        // pick a tab.
        tab = new TabComponent( tableDic, tableBtnDic, enableSprite, disableSprite);

        // Listeners are registered before the requests are sent, so replies that come back for
        // these requests reach the handlers.
        initEventListener ();
        sendReqCupList ();
        sendCurCup ();
        sendReqQuestList ();

        // The choice uses whatever current-cup reply is already cached, since the request sent
        // just above has not been answered yet; with no active cup the trophy tab opens so a cup
        // can be bought.
        if(PlayerManager.getInstance().resCurrentCupInfo!=null&&PlayerManager.getInstance().resCurrentCupInfo.cupdata!=null&&PlayerManager.getInstance().resCurrentCupInfo.cupdata.sid>0){
            turn(0);
        }else{
            turn(1);
        }
    }

    private void initEventListener(){
        // Close removes this window through PopupManager, which leads to OnDestroy and the removal
        // of every dispatcher listener.
        transform.Find ("Macth/ButtonClose").gameObject.GetComponent<Button> ().onClick.AddListener (delegate {
            PopupManager.removeWindow(PopupWindowName.TASK_PANEL);
        });
        transform.Find ("Macth/Tab_1").gameObject.GetComponent<Button> ().onClick.AddListener (delegate {
            turn(0);
        });
        transform.Find ("Macth/Tab_2").gameObject.GetComponent<Button> ().onClick.AddListener (delegate {
            turn(1);
        });
        transform.Find ("Macth/Tab_3").gameObject.GetComponent<Button> ().onClick.AddListener (delegate {
            turn(2);
        });

        // Each of these seven registrations has a matching removal in removeEventListener; adding
        // one here without adding it there leaves a handler pointing at a destroyed panel.
        EventDispatcher.Instance().RegistEventListener(TaskResponse.EVENT_CUP_BUY_RESULT, buyResultHandler);
        EventDispatcher.Instance().RegistEventListener(TaskResponse.EVENT_CUP_INFOLIST, cupInfoListHandler);
        EventDispatcher.Instance().RegistEventListener(TaskResponse.EVENT_CUR_CUP_INFO, cupCurrentHandler);
        EventDispatcher.Instance().RegistEventListener(QuestResponse.QUEST_ROLE_QUESTS, questsHandler);
        EventDispatcher.Instance().RegistEventListener(QuestItemController.EVENT_QUESTITEM_CLICK,questItemClick);
        EventDispatcher.Instance().RegistEventListener(AwardResponse.EVENT_AWARD_GET,awardGetHandler);
        EventDispatcher.Instance ().RegistEventListener (TaskResponse.EVENT_CUP_LEVEL_UP, cupLevelUpHandler);
    }

    private void removeEventListener(){
        EventDispatcher.Instance().removeEventListener(TaskResponse.EVENT_CUP_BUY_RESULT, buyResultHandler);
        EventDispatcher.Instance().removeEventListener(TaskResponse.EVENT_CUP_INFOLIST, cupInfoListHandler);
        EventDispatcher.Instance().removeEventListener(TaskResponse.EVENT_CUR_CUP_INFO, cupCurrentHandler);
        EventDispatcher.Instance().removeEventListener(QuestResponse.QUEST_ROLE_QUESTS, questsHandler);
        EventDispatcher.Instance().removeEventListener(QuestItemController.EVENT_QUESTITEM_CLICK,questItemClick);
        EventDispatcher.Instance().removeEventListener(AwardResponse.EVENT_AWARD_GET,awardGetHandler);
        EventDispatcher.Instance().removeEventListener(TaskResponse.EVENT_CUP_LEVEL_UP, cupLevelUpHandler);
    }
    /// <summary>
    /// Selecting a tab also redraws it from cached data; the rules tab has no dynamic content, and
    /// an index outside 0..2 does nothing.
    /// </summary>
    private void turn(int index){
        switch(index){
        case 0:
            tab.setTableIndex(0);
            initCurCupView ();
            initTaskItemsView ();
            break;
        case 1:
            tab.setTableIndex(1);
            initCupView ();
            break;
        case 2:
            tab.setTableIndex(2);
            break;
        }
    }

    /// <summary>
    /// Opens the level-up popup and passes it the sid from the event.
    /// </summary>
    private void cupLevelUpHandler(EventBase eb){
        ResCupLevelUp resCupLevelUp = eb.eventValue as ResCupLevelUp;
        GameObject go = PopupManager.addWindow (PopupWindowName.CUP_LEVEL_UP, false, null);
        go.GetComponent<CupLevelUpPanelController> ().setData (resCupLevelUp.sid);
    }


    /// <summary>
    /// After a successful claim, the quest list, the current cup and the cup list are all requested
    /// again, because the claim can change quest state, cup exp and cup availability; the notice is
    /// shown for 3 seconds.
    /// </summary>
    private void awardGetHandler(EventBase eb){
        ResSendAwardByQuest res = eb.eventValue as ResSendAwardByQuest;
        if(res.result==Result.SUCCESS){
            sendReqQuestList();
            sendCurCup ();
            sendReqCupList();
            Tool.noticeStandard("领取奖励成功!!!!!",transform,0,3f);
        }
    }

    /// <summary>
    /// Raised by a quest item when tapped; the payload is the quest config, which is then shown in
    /// the info panel.
    /// </summary>
    private void questItemClick(EventBase eb){
        Quest quest = eb.eventValue as Quest;
        initCurQuestInfo (quest);
    }

    /// <summary>
    /// initTaskItemsView itself returns early unless the task tab is showing, so this reply only
    /// redraws when it is visible.
    /// </summary>
    private void questsHandler(EventBase eb){
        if(PlayerManager.getInstance().RoleQuests!=null){
            initTaskItemsView();
        }
    }




    private void buyResultHandler(EventBase eb){
        ResBuyCup resBuyCup = eb.eventValue as ResBuyCup;
        // The result code is always shown as a notice, whether it is 0 or not.
        Tool.serverNoticeStandard (resBuyCup.result, true);
        // Buying a cup changes the current cup, its quest set and the trophy list, so all three
        // are requested again.
        if(resBuyCup.result==0){
            sendCurCup ();
            sendReqQuestList ();
            sendReqCupList ();
        }
    }

    /// <summary>
    /// The reply is read from PlayerManager by initCupView rather than from the event payload, so
    /// only a visible trophy tab is redrawn here.
    /// </summary>
    private void cupInfoListHandler(EventBase eb){
        ResCupInfo resCupInfo = eb.eventValue as ResCupInfo;
        if(tab.curIndex==1){
            initCupView ();
        }
    }
    private void cupCurrentHandler(EventBase eb){
        ResCurrentCupInfo res = eb.eventValue as ResCurrentCupInfo;
        // A reply without cup data leaves the current view unchanged.
        if (res.cupdata!=null) {
            if(tab.curIndex==0){
                initCurCupView();
            }
        }
    }
    /// <summary>
    /// The send helpers below only write a request; results come back later through the dispatcher
    /// handlers.
    /// </summary>
    private void sendCurCup(){
        ReqCurrentCupInfo req = new ReqCurrentCupInfo ();
        NetManager.clientSocket.WriteSend (req); 
    }
    private void sendReqCupList(){
        ReqCupInfo req = new ReqCupInfo ();
        NetManager.clientSocket.WriteSend (req); 
    }
    private void sendReqQuestList() { 
        ReqRoleQuests req = new ReqRoleQuests();
        NetManager.clientSocket.WriteSend(req);
    }
    private void buyCup(uint sid){
        ReqBuyCup req = new ReqBuyCup ();
        req.sid = sid;
        NetManager.clientSocket.WriteSend (req); 
    }
    /// <summary>
    /// Ticks the shared dispatcher once per frame while this panel exists.
    /// </summary>
    void Update() {
        EventDispatcher.Instance().OnTick();
    }
    /// <summary>
    /// Linear search of the award config table by Sid; it returns null when no entry matches.
    /// </summary>
    AwardCfg getAward(int sid){
        for(int i=0;i<AwardCfg.Count;i++){
            if(AwardCfg.get(i).Sid==sid){
                return AwardCfg.get(i);
            }
        }
        return null;
    }
    /// <summary>
    /// Highlights the chosen quest, rewires the award button and rebuilds the award strip. The
    /// selected item is scaled to 1.3 and every other item is reset to 1, so calling this again
    /// moves the highlight.
    /// </summary>
    void initCurQuestInfo(Quest quest){
        Debug.Log ("initQuestInfo :"+quest.Sid);
        foreach(KeyValuePair<int,GameObject> kp in questItemDic){
            if(kp.Key!=quest.Sid){
                kp.Value.transform.localScale=new Vector3(1f,1f,1f);
            }else{
                kp.Value.transform.localScale=new Vector3(1.3f,1.3f,1.3f);
                curQuestItem=kp.Value;
            }
        }

        Transform taskInfo = tabTask.Find ("TaskInfo");
        if (taskInfo != null) {
            // Clearing the listeners first keeps one claim request per click, even though this
            // method runs on every selection.
            taskInfo.Find ("BtnAward").gameObject.GetComponent<Button> ().onClick.RemoveAllListeners ();
            taskInfo.Find ("BtnAward").gameObject.GetComponent<Button> ().onClick.AddListener (delegate {
                ReqSendAwardByQuest req = new ReqSendAwardByQuest ();
                // The uid is read from curQuestItem when the button is clicked, so it claims for
                // the quest that is highlighted at that moment.
                req.QuestUid = (uint)curQuestItem.GetComponent<QuestItemController> ().questData.uid;
                NetManager.clientSocket.WriteSend (req);
            });
        }

        if (curQuestItem!=null) {
            QuestData questData = curQuestItem.GetComponent<QuestItemController>().questData;
            // The award button is shown only when the selected quest's server data says its award
            // can be claimed.
            if(questData.canGetAward){
                taskInfo.Find ("BtnAward").gameObject.SetActive (true);
            }else{
                taskInfo.Find ("BtnAward").gameObject.SetActive (false);
            }
        }else{
            taskInfo.Find ("BtnAward").gameObject.SetActive (false);
        }

        taskInfo.Find("Info").gameObject.GetComponent<Text> ().text =quest.QuestDsc;
        taskInfo.Find("Title").gameObject.GetComponent<Text> ().text = quest.Name;


        int index = 0;
        // The template positions are captured before removeAllChild clears Awards, because the
        // templates are children of that container.
        if(posAwardList.Count==0){
            for(int i=0;i<4;i++){
                posAwardList.Add(taskInfo.Find("Awards/QuestAwardItem"+(i+1)).transform.localPosition);
            }
        }
        Transform awardItems = taskInfo.Find ("Awards");
        Tool.removeAllChild (awardItems);
        GameObject goExp = null;

        // Each award entry adds at most one slot per gold, diamond or prop value and moves index
        // on by one. Exp from all entries is merged into one shared item: entries with CupExp 20
        // and 30 give a single exp slot reading 50.
        for(int i=0;i<quest.AwardSid.Length;i++){
            AwardCfg award = getAward(quest.AwardSid[i]);
            if(award.AwardType=="CURRENCY"){
                if(award.Gold!=0){
                    GameObject goldItem= Tool.getObjectResource("SceneUI/QuestAwardItem",awardItems);
                    GameObject goIcon=Tool.getObjectResource("Icon/icon_gold",goldItem.transform);
                    goIcon.transform.position=goldItem.transform.Find("IconPoint").position;
                    goIcon.transform.rectTransform().sizeDelta=new Vector2(90f,90f);
                    goldItem.transform.Find("IconPoint").gameObject.SetActive(false);
                    goldItem.transform.Find("IconInfo").gameObject.GetComponent<Text>().text=award.Gold.ToString();
                    goldItem.transform.localPosition=posAwardList[index];
                    index++;
                }
                if(award.Diamond!=0){
                    GameObject diamondItem= Tool.getObjectResource("SceneUI/QuestAwardItem",awardItems);
                    GameObject goIcon=Tool.getObjectResource("Icon/icon_diamond",diamondItem.transform);
                    goIcon.transform.position=diamondItem.transform.Find("IconPoint").position;
                    goIcon.transform.rectTransform().sizeDelta=new Vector2(90f,90f);
                    diamondItem.transform.Find("IconPoint").gameObject.SetActive(false);
                    diamondItem.transform.Find("IconInfo").gameObject.GetComponent<Text>().text=award.Diamond.ToString();
                    diamondItem.transform.localPosition=posAwardList[index];
                    index++;
                }
                if(award.CupExp!=0){
                    // When an exp item already exists, its displayed number is parsed, the new exp
                    // is added and the sum is written back instead of spawning another slot.
                    if(goExp!=null){
                        goExp.transform.Find("IconInfo").gameObject.GetComponent<Text>().text=
                            (int.Parse(goExp.transform.Find("IconInfo").gameObject.GetComponent<Text>().text)+award.CupExp).ToString();
                    }else{
                        GameObject expItem= Tool.getObjectResource("SceneUI/QuestAwardItem",awardItems);
                        GameObject goIcon=Tool.getObjectResource("Icon/icon_exp",expItem.transform);
                        goIcon.transform.position=expItem.transform.Find("IconPoint").position;
                        goIcon.transform.rectTransform().sizeDelta=new Vector2(90f,90f);
                        expItem.transform.Find("IconPoint").gameObject.SetActive(false);
                        expItem.transform.Find("IconInfo").gameObject.GetComponent<Text>().text=award.CupExp.ToString();
                        expItem.transform.localPosition=posAwardList[index];
                        goExp=expItem;
                        index++;
                    }

                }
            }else if(award.AwardType=="PROP"){
                if(award.PropSid!=0){
                    GameObject propItem= Tool.getObjectResource("SceneUI/QuestAwardItem",awardItems);
                    string iconName=PropTool.getConfigByPropid("icon",award.PropSid);
                    GameObject goIcon=Tool.getObjectResource("Icon/"+iconName,propItem.transform);
                    goIcon.transform.position=propItem.transform.Find("IconPoint").position;
                    goIcon.transform.rectTransform().sizeDelta=new Vector2(90f,90f);
                    propItem.transform.Find("IconPoint").gameObject.SetActive(false);
                    // Prop awards show their Time value with a " Day" suffix rather than a count.
                    propItem.transform.Find("IconInfo").gameObject.GetComponent<Text>().text=award.Time.ToString()+" Day";
                    propItem.transform.localPosition=posAwardList[index];
                    index++;
                }
                // Exp given with a prop goes into the same shared exp item that currency awards
                // use.
                if(award.CupExp!=0){
                    if(goExp!=null){
                        goExp.transform.Find("IconInfo").gameObject.GetComponent<Text>().text=
                            (int.Parse(goExp.transform.Find("IconInfo").gameObject.GetComponent<Text>().text)+award.CupExp).ToString();
                    }else{
                        GameObject expItem= Tool.getObjectResource("SceneUI/QuestAwardItem",awardItems);
                        GameObject goIcon=Tool.getObjectResource("Icon/icon_exp",expItem.transform);
                        goIcon.transform.position=expItem.transform.Find("IconPoint").position;
                        goIcon.transform.rectTransform().sizeDelta=new Vector2(90f,90f);
                        expItem.transform.Find("IconPoint").gameObject.SetActive(false);
                        expItem.transform.Find("IconInfo").gameObject.GetComponent<Text>().text=award.CupExp.ToString();
                        expItem.transform.localPosition=posAwardList[index];
                        goExp=expItem;
                        index++;
                    }

                }
            }
        }
    }
    /// <summary>
    /// With an active cup, the panel shows its level, name and progress. For example, exp 30
    /// against NeedExp 120 reads "30/120" with a fill of 0.25. With none, it previews the first
    /// buyable cup at zero progress.
    /// </summary>
    void initCurCupView(){
        if(PlayerManager.getInstance().resCurrentCupInfo!=null&&
            PlayerManager.getInstance().resCurrentCupInfo.cupdata!=null&&
            PlayerManager.getInstance().resCurrentCupInfo.cupdata.sid!=0){
            CupData cupData=PlayerManager.getInstance().resCurrentCupInfo.cupdata;
            Cup cup =Cup.get((int)cupData.sid);

            Transform ta = tabTask.Find ("TaskCup");
            ta.Find ("Level").gameObject.GetComponent<Text> ().text = "Lv."+cup.CupLevel;
            ta.Find ("Name").gameObject.GetComponent<Text> ().text =cup.Name;
            ta.Find ("ExpText").gameObject.GetComponent<Text> ().text =cupData.exp+"/"+cup.NeedExp;
            ta.Find ("Exp").gameObject.GetComponent<Image> ().fillAmount = (float)cupData.exp / (float)cup.NeedExp;
            // The old icon is removed before the new one is spawned, and the background Image is
            // hidden so that only the spawned icon is visible.
            Tool.removeAllChild(ta.Find ("Icon"));
            GameObject cupIcon= Tool.getObjectResource("Icon/"+cup.CupIcon,ta.Find ("Icon"));
            cupIcon.transform.localPosition =new Vector3(0,0,0);
            ta.Find ("Icon").gameObject.GetComponent<Image> ().enabled = false;
        }else{
            // getCanBuyCupSid returns 0 when the cup list is not cached or no cup is buyable.
            int sid = getCanBuyCupSid ();
            Cup cup2 =Cup.get(sid);

            Transform ta = tabTask.Find ("TaskCup");
            ta.Find ("Level").gameObject.GetComponent<Text> ().text = "Lv."+cup2.CupLevel;
            ta.Find ("Name").gameObject.GetComponent<Text> ().text =cup2.Name;
            ta.Find ("ExpText").gameObject.GetComponent<Text> ().text ="0"+"/"+cup2.NeedExp;
            ta.Find ("Exp").gameObject.GetComponent<Image> ().fillAmount =0;

            Tool.removeAllChild(ta.Find ("Icon"));
            GameObject cupIcon= Tool.getObjectResource("Icon/"+cup2.CupIcon,ta.Find ("Icon"));
            cupIcon.transform.localPosition =new Vector3(0,0,0);
            ta.Find ("Icon").gameObject.GetComponent<Image> ().enabled = false;

        }
    }


    /// <summary>
    /// Rebuilds every quest item from the quest config table and places them on the cached anchors
    /// in table order. It then applies the player's quest data and reselects, so the selection ends
    /// on the last quest that counts as active.
    /// </summary>
    void initTaskItemsView(){
        Debug.Log ("initTaskItemsView");
        if(tab.curIndex!=0){
            return;
        }
        if(posQuestItemList.Count==0){
            // The anchors are named TaskPiont1 through TaskPiont12, and item i goes to anchor i+1.
            for(int i=0;i<12;i++){
                posQuestItemList.Add(tabTask.Find("TaskPlane/QuestItems/TaskPiont"+(i+1)).localPosition);
            }
        }

        Transform tf = tabTask.Find ("TaskPlane/QuestItems");
        Tool.removeAllChild (tf);
        questItemDic=new Dictionary<int, GameObject>();

        for(int i=0;i<Quest.Count;i++){
            Quest quest=Quest.get(i);
            GameObject go=Tool.getObjectResource("SceneUI/QuestItem",tf);
            go.transform.localPosition=posQuestItemList[i];
            go.GetComponent<QuestItemController>().setQuest(quest);
            questItemDic.Add(quest.Sid,go);

            // The first config quest is selected as a default, so the info panel is filled even
            // when no player quest data is cached.
            if(i==0){
                initCurQuestInfo(quest);
            }
        }

        // For each server quest, selection moves to it if it is unfinished, or finished with a
        // claimable award. Given A (finished, nothing to claim), B (unfinished) and C (claimable),
        // the final selection is C.
        if(PlayerManager.getInstance().RoleQuests!=null){
            List<QuestData> datalist=PlayerManager.getInstance().RoleQuests.questData;
            for(int i=0;i<datalist.Count;i++){
                QuestData questdata=datalist[i];
                questItemDic[(int)questdata.sid].GetComponent<QuestItemController>().setQuestData(questdata);
                if(!questItemDic[(int)questdata.sid].GetComponent<QuestItemController>().questData.finish){
                    initCurQuestInfo(questItemDic[(int)questdata.sid].GetComponent<QuestItemController>().quest);
                }else{
                    if(questItemDic[(int)questdata.sid].GetComponent<QuestItemController>().questData.canGetAward){
                         initCurQuestInfo(questItemDic[(int)questdata.sid].GetComponent<QuestItemController>().quest);
                    }
                }
                
            }
        }

    }




    /// <summary>
    /// Returns the first buyable cup in server list order, not the cheapest or lowest level.
    /// </summary>
    int getCanBuyCupSid(){
        if(PlayerManager.getInstance().resCupInfo!=null){
            List<CupData> cups=PlayerManager.getInstance().resCupInfo.cups;
            for(int i=0;i<cups.Count;i++){
                CupData cup=cups[i];
                if(cup.canBuy){
                    return (int)cup.sid;
                }
            }
        }
        return 0;
    }

    /// <summary>
    /// Fills slot Trophy(i+1) for the i-th cup in the cached list, so the number of slots must
    /// cover the list length. Slots whose sid has no icon prefab keep whatever icon they had.
    /// </summary>
    void initCupView(){

        if(PlayerManager.getInstance().resCupInfo!=null){
            List<CupData> cups=PlayerManager.getInstance().resCupInfo.cups;


            for(int i=0;i<cups.Count;i++){
                CupData cup=cups[i];
                Cup cmd = Cup.get ((int)cup.sid);
                Transform ta = tabTrophy.Find ("Trophy"+(i+1));
                ta.Find ("Level").gameObject.GetComponent<Text> ().text ="Lv."+cmd.CupLevel;
                ta.Find ("Name").gameObject.GetComponent<Text> ().text =cmd.Name;
                GameObject iconPrefab = (GameObject)Resources.Load ("Icon/"+cmd.CupIcon);
                if (iconPrefab!=null) {
                    Tool.removeAllChild(ta.Find ("Icon"));
                    GameObject cupIcon= Tool.getObjectResource("Icon/"+cmd.CupIcon,ta.Find ("Icon"));
                    cupIcon.transform.localPosition = Vector3.zero;
                    ta.Find ("Icon").gameObject.GetComponent<Image> ().enabled = false;
                }


                // Listeners are cleared and the active marker is hidden on every redraw, so
                // repeated refreshes do not stack click handlers or leave stale markers.
                ta.gameObject.GetComponent<Button> ().onClick.RemoveAllListeners();
                ta.Find ("Active").gameObject.SetActive (false);

                // The states are checked in priority order: buyable, then equipped, then expired,
                // and otherwise locked. A cup flagged both buyable and equipped is drawn as
                // buyable.
                if(cup.canBuy){
                    ta.gameObject.GetComponent<Image> ().color = GameConst.COLOR_GREEN1;
                    ta.Find ("State").gameObject.GetComponent<Text> ().text ="点击购买";
                    ta.Find ("State").gameObject.GetComponent<Text> ().color = GameConst.COLOR_GREEN;
                    // The tapped cup's sid is stored when its slot is clicked; buy() sends that
                    // stored sid.
                    ta.gameObject.GetComponent<Button> ().onClick.AddListener (delegate {
                        Debug.Log ("btn clidk  "+i);
                        canbuySid = cup.sid;
                        AlertManager.add(AlertManager.AlertType.OKCancel, "花费"+cmd.Price+"钻石激活奖杯任务", "购  买",buy,canel);
                    });
                }else if (cup.equip) {
                    ta.gameObject.GetComponent<Image> ().color = new Color (0xff / 255f, 0xc3 / 255f, 0x00 / 255f, 1);
                    ta.Find ("State").gameObject.GetComponent<Text> ().text ="进行中";
                    ta.Find ("State").gameObject.GetComponent<Text> ().color = GameConst.COLOR_GREEN;
                    ta.Find ("Active").gameObject.SetActive (true);

                    // Tapping the equipped cup jumps to the task tab to show its quests.
                    ta.gameObject.GetComponent<Button> ().onClick.AddListener (delegate {
                        turn(0);
                    });
                } else if (cup.timeout) {
                    ta.gameObject.GetComponent<Image> ().color = new Color (0x8f / 255f, 0x58 / 255f, 0x26 / 255f, 0.8f);
                    ta.Find ("State").gameObject.GetComponent<Text> ().text ="已过期";
                    ta.Find ("State").gameObject.GetComponent<Text> ().color = GameConst.COLOR_PALE;
                } else {
                    ta.gameObject.GetComponent<Image> ().color = new Color (0x8f / 255f, 0x58 / 255f, 0x26 / 255f, 0.8f);
                    ta.Find ("State").gameObject.GetComponent<Text> ().text ="已锁定";
                    ta.Find ("State").gameObject.GetComponent<Text> ().color = GameConst.COLOR_PALE;
                }
            }
        }
    }


    /// <summary>
    /// Confirm callback for the purchase alert: it sends the stored sid and then closes the alert.
    /// The result arrives in buyResultHandler.
    /// </summary>
    private void buy(){
        buyCup (canbuySid);
        AlertManager.remove (AlertManager.AlertType.OKCancel);
    }
    /// <summary>
    /// Cancel callback: it closes the alert without sending anything, and canbuySid keeps its last
    /// value.
    /// </summary>
    private void canel(){
        AlertManager.remove (AlertManager.AlertType.OKCancel);
    }




    /// <summary>
    /// Detaches the dispatcher handlers when the panel is destroyed, so later events do not reach a
    /// destroyed object.
    /// </summary>
    void OnDestroy() {
        removeEventListener();
    }
}
