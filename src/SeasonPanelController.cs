/*
 * Drives a three-tab season popup with ranking, awards and rules tabs. Start wires the tab and
 * close buttons, registers the season event handlers, then sends requests for season info, the
 * player's season role info and the ranking. Each response arrives as a dispatcher event, pumped
 * from Update. The handlers cache what they need in fields or read PlayerManager's cached
 * responses, then redraw whichever tab is affected. Rank cutoffs built from the season info let
 * rows and claimed awards without a server-given award level still be placed in one of the four
 * award tiers.
 */
using UnityEngine;
using Assets.Scripts.tool;
using UnityEngine.UI;
using com.obrerio.miner.pbm;
using Assets.Scripts.net.responses;
using Assets.Scripts.manager;
using System.Collections.Generic;
using Assets.Scripts.components;
using Assets.tool;

public class SeasonPanelController : MonoBehaviour {

    /// <summary>
    /// Content panes for tab indices 0, 1 and 2, found in Start and handed to TabComponent together
    /// with the matching tab buttons.
    /// </summary>
    private Transform tabRanking;
    private Transform tabAward;
    private Transform tabRule;
    private TabComponent tab;
    /// <summary>
    /// Tab button sprites for the selected and unselected states, passed straight to TabComponent.
    /// </summary>
    public Sprite enableSprite;
    public Sprite disableSprite;
    /// <summary>
    /// Rank row icons for award levels 1, 2 and 3; levels 4 and -1 hide the icon instead.
    /// </summary>
    public Sprite firstSprite;
    public Sprite secondSprite;
    public Sprite thirdSprite;
    /// <summary>
    /// Materials that make the award and join buttons look disabled (gray) or active.
    /// </summary>
    public  Material matGray;
    public  Material matNomal;


    /// <summary>
    /// Null until the first ranking response, so the ranking view draws no rows before then.
    /// </summary>
    List<RoleInfo> rankList = null;

    /// <summary>
    /// Participant count from the season info, shown on the rules tab and used to scale the rank
    /// cutoffs.
    /// </summary>
    int totalJoinPlayer;
    /// <summary>
    /// Four rank cutoffs indexed by award level minus one. They stay null until seasonInfoHandler
    /// runs.
    /// </summary>
    int [] rankingSetps;

    /// <summary>
    /// Award entries from the season info. A level may appear in several entries, one per reward.
    /// </summary>
    List<SeasonAward> seasonAwards;

	// Use this for initialization
	void Start () {
        tabRanking = transform.Find("Macth/TabRanking");
        tabAward = transform.Find("Macth/TabAward");
        tabRule = transform.Find("Macth/TabRule");

        // Keys 0 to 2 must match the indices that turn() passes to setTableIndex.
        Dictionary<int, Transform> tabDict = new Dictionary<int, Transform>();
        tabDict.Add(0, tabRanking);
        tabDict.Add(1, tabAward);
        tabDict.Add(2, tabRule);

        Dictionary<int,GameObject> tabBtnDict = new Dictionary<int,GameObject>();
        tabBtnDict.Add(0,transform.Find("Macth/Tab_1").gameObject);
        tabBtnDict.Add(1, transform.Find("Macth/Tab_2").gameObject);
        tabBtnDict.Add(2, transform.Find("Macth/Tab_3").gameObject);

        tab = new TabComponent(tabDict, tabBtnDict,enableSprite,disableSprite);


        transform.Find("Macth/ButtonClose").gameObject.GetComponent<Button>().onClick.AddListener(delegate() {
            PopupManager.removeWindow(PopupWindowName.SEASON_PANEL); 
        });
        transform.Find("Macth/Tab_1").gameObject.GetComponent<Button>().onClick.AddListener(delegate() {
            turn(0); 
        });


        transform.Find("Macth/Tab_2").gameObject.GetComponent<Button>().onClick.AddListener(delegate()
        {
            turn(1);
        });

        transform.Find("Macth/Tab_3").gameObject.GetComponent<Button>().onClick.AddListener(delegate()
        {
            turn(2);
        });
        // Handlers are registered before any request is sent, so no response can come back before
        // something is listening.
        initEventListener();
        // Opens on the rules tab, where the join button is, if the cached flag says the player has
        // not joined. seasonRoleInfoHandler later corrects the flag from the server's answer.
        if (!PlayerManager.getInstance().isJoinSeason)
        {
            turn(2);
        }
        else
        {
            turn(0);
        }

       // The three responses come back as separate events and each handler redraws only its part,
       // so arrival order only changes which data is visible first.
       ReqSeasonInfo reqInfo = new ReqSeasonInfo();
       NetManager.clientSocket.WriteSend(reqInfo);

       ReqRoleInfo req = new ReqRoleInfo();
       NetManager.clientSocket.WriteSend(req);

       ReqSeasonRank reqSeasonRank = new ReqSeasonRank();
       NetManager.clientSocket.WriteSend(reqSeasonRank);
	}

    /// <summary>
    /// Selects the pane, then rebuilds its contents from the cached data. An index outside 0 to 2
    /// does nothing.
    /// </summary>
    private void turn(int index)
    {
        switch (index)
        {
            case 0:
                tab.setTableIndex(0);
                updataRankingView();
                break;
            case 1:
                tab.setTableIndex(1);
                updataAwardView();
                break;
            case 2:
                tab.setTableIndex(2);
                updataRuleView();
                break;
        }
    }



    /// <summary>
    /// Redraws the ranking tab in three independent parts. The season header and the player's own
    /// score are skipped while their cached responses are null. The rank list is always cleared,
    /// and is refilled only once rankList is set.
    /// </summary>
    private void updataRankingView()
    {
        if (PlayerManager.getInstance().resSeasonInfo != null)
        {
            ResSeasonInfo resSeasonInfo = PlayerManager.getInstance().resSeasonInfo;
            // The countdown label shows the season end date as sent, wrapped in rich-text color
            // tags.
            transform.Find("Macth/TabRanking/YourScore/CountDown").GetComponent<Text>().text = "Count down:  <color=#ffeb63>" + resSeasonInfo.endDate + "</color>";
            if (resSeasonInfo.status == SeasonStatus.OPEN)
            {
                transform.Find("Macth/TabRanking/YourScore/Ranking").GetComponent<Text>().text = "赛季进行中";
            }
            else
            {
                transform.Find("Macth/TabRanking/YourScore/Ranking").GetComponent<Text>().text = "休赛中";
            }

            transform.Find("Macth/Plane/TitleText").GetComponent<Text>().text = "第"+resSeasonInfo.seasonId+"赛季";
        }

        if (PlayerManager.getInstance().resSeasonRoleInfo != null)
        {
            ResRoleInfo resRoleInfo = PlayerManager.getInstance().resSeasonRoleInfo;
            // A role uid of zero or below means the player has not joined. This view updates
            // isJoinSeason by the same rule as seasonRoleInfoHandler.
            if (resRoleInfo.roleInfo.roleUid <= 0)
            {
                PlayerManager.getInstance().isJoinSeason = false;
                transform.Find("Macth/TabRanking/YourScore/Score").GetComponent<Text>().text = "得分: 未参赛";
            }
            else
            {
                PlayerManager.getInstance().isJoinSeason = true;
                transform.Find("Macth/TabRanking/YourScore/Score").GetComponent<Text>().text = "得分:"+resRoleInfo.roleInfo.score;
            }
            Debug.Log("resRoleInfo.roleInfo.haveAward:"+resRoleInfo.roleInfo.haveAward);
            // Listeners are cleared first because this method runs on every role info or ranking
            // response. Without this, each redraw would add one more claim request per click.
            transform.Find("Macth/TabRanking/YourScore/AwardButton").GetComponent<Button>().onClick.RemoveAllListeners();
            // With an award pending the button is shown normally and sends the claim request;
            // seasonAwardHandler handles the reply. Otherwise it is grayed and disabled.
            if (resRoleInfo.roleInfo.haveAward)
            {
                transform.Find("Macth/TabRanking/YourScore/AwardButton").GetComponent<Image>().material = matNomal;
                transform.Find("Macth/TabRanking/YourScore/AwardButton").GetComponent<Button>().enabled = true;
                transform.Find("Macth/TabRanking/YourScore/AwardButton").GetComponent<Button>().onClick.AddListener(delegate() {

                    ReqGetAward req = new ReqGetAward();
                    NetManager.clientSocket.WriteSend(req);
                });

            }
            else {
                transform.Find("Macth/TabRanking/YourScore/AwardButton").GetComponent<Image>().material = matGray;
                transform.Find("Macth/TabRanking/YourScore/AwardButton").GetComponent<Button>().enabled = false;
                transform.Find("Macth/TabRanking/YourScore/AwardButton").GetComponent<Button>().onClick.AddListener(delegate() {
                     Tool.noticeStandard("该赛季结束后才可以领取奖励", null, 2, 2f);
                });
            }

            transform.Find("Macth/TabRanking/YourScore/Grade").GetComponent<Text>().text = "排名:"+resRoleInfo.roleInfo.index.ToString();
        }



        GameObject rankContent = transform.FindChild("Macth/TabRanking/RankScrollView/RankContent").gameObject;
        // The content height is reset to zero and grows by 100 for each row, so the scroll area
        // fits the list. Three rows give a height of 300.
        Tool.removeAllChild(rankContent.transform);
        Vector2 vec = rankContent.transform.rectTransform().sizeDelta;
        rankContent.transform.rectTransform().sizeDelta = new Vector2(vec.x, 0);
        if (rankList != null)
        {
            for (int i = 0; i < rankList.Count;i++ )
            {
                vec = rankContent.transform.rectTransform().sizeDelta;
                GameObject item = Tool.getObjectResource("SceneUI/SeasonRankItem",rankContent.transform);
                rankContent.transform.rectTransform().sizeDelta = new Vector2(vec.x, vec.y + 100);
                item.transform.Find("RankNum").gameObject.GetComponent<Text>().text = rankList[i].index.ToString();
                item.transform.Find("RoleName").gameObject.GetComponent<Text>().text = rankList[i].roleName;
                item.transform.Find("Score").gameObject.GetComponent<Text>().text = rankList[i].score.ToString();
                // A nonzero awardLevel from the server wins. Otherwise the tier comes from the
                // row's rank and the cutoffs, so this path needs season info to have arrived.
                int level = 0;
                if (rankList[i].awardLevel != 0)
                {
                    level = rankList[i].awardLevel;
                }
                else
                {
                    level = getLevelByRanknum(rankList[i].index);
                }
                if (level == 1)
                {
                    item.transform.Find("Icon").gameObject.GetComponent<Image>().overrideSprite = firstSprite;
                }
                else if (level == 2)
                {
                    item.transform.Find("Icon").gameObject.GetComponent<Image>().overrideSprite = secondSprite;
                }
                else if (level == 3)
                {
                    item.transform.Find("Icon").gameObject.GetComponent<Image>().overrideSprite = thirdSprite;
                }
                else if (level == -1 || level == 4)
                {
                    item.transform.Find("Icon").gameObject.GetComponent<Image>().enabled = false;
                }
            }
        }
    }
    /// <summary>
    /// Needs rankingSetps, which seasonInfoHandler builds. All four cutoffs are checked, so the
    /// result is 1 to 4, or -1 past the last cutoff. With cutoffs {21, 51, 101, 201}, rank 21
    /// gives 1, rank 22 gives 2, rank 150 gives 4 and rank 250 gives -1.
    /// </summary>
    private int getLevelByRanknum(uint ranknum) {
        for (int i = 0; i < rankingSetps.Length; i++)
        {
            if (ranknum <= rankingSetps[i])
            {
                return i + 1;
            }
        }
        return -1;
    }

    /// <summary>
    /// Rebuilds the four award columns only after season info has filled seasonAwards. Each column
    /// is cleared and shrunk to zero height, then every reward adds a 150-unit item to the column
    /// of its level.
    /// </summary>
    private void updataAwardView()
    {
        if (seasonAwards != null)
        {
            List<Transform> trList = new List<Transform>();
            trList.Add(transform.Find("Macth/TabAward/TopA/AwardContent"));
            trList.Add(transform.Find("Macth/TabAward/TopB/AwardContent"));
            trList.Add(transform.Find("Macth/TabAward/TopC/AwardContent"));
            trList.Add(transform.Find("Macth/TabAward/TopD/AwardContent"));
            for (int i = 0; i < trList.Count; i++)
            {
                Tool.removeAllChild(trList[i]);
                Vector2 oldvec = trList[i].rectTransform().sizeDelta;
                trList[i].rectTransform().sizeDelta = new Vector2(oldvec.x, 0);
            }
            for (int i = 0; i < seasonAwards.Count; i++)
            {
                // An award's level must be 1 to 4 to pick a column; TopA holds level 1 and TopD
                // holds level 4.
                Transform tr = trList[(int)seasonAwards[i].level - 1];
                //非道具奖励
                if (seasonAwards[i].award.awardType == AwardTypes.CURRENCY)
                {
                    if (seasonAwards[i].award.gold != 0)
                    {
                        GameObject item = Tool.getObjectResource("SceneUI/SeasonAward", tr);
                        item.transform.Find("Icon").gameObject.GetComponent<Image>().enabled = false;
                        item.transform.Find("ButtonInfo").gameObject.SetActive(false);
                        GameObject icon = Tool.getObjectResource("Icon/icon_rewardG", item.transform.Find("Icon"));
                        icon.transform.rectTransform().sizeDelta = new Vector2(150, 150);
                        item.transform.Find("Info").GetComponent<Text>().text = "×" + seasonAwards[i].award.gold;
                        tr.rectTransform().sizeDelta = new Vector2(tr.rectTransform().sizeDelta.x, tr.rectTransform().sizeDelta.y + 150);
                    }

                    if (seasonAwards[i].award.diamond != 0)
                    {
                        GameObject item = Tool.getObjectResource("SceneUI/SeasonAward", tr);
                        item.transform.Find("Icon").gameObject.GetComponent<Image>().enabled = false;
                        item.transform.Find("ButtonInfo").gameObject.SetActive(false);
                        item.transform.Find("Info").GetComponent<Text>().text = "×" + seasonAwards[i].award.diamond;
                        string iconName = string.Empty;
                        // The diamond icon grows with the amount: under 100 uses B, under 200 uses
                        // D, under 500 uses E, otherwise F. For example, 150 diamonds shows
                        // icon_rewardD.
                        if (seasonAwards[i].award.diamond < 100)
                        {
                            iconName = "icon_rewardB";
                        }
                        else if (seasonAwards[i].award.diamond < 200)
                        {
                            iconName = "icon_rewardD";
                        }
                        else if (seasonAwards[i].award.diamond < 500)
                        {
                            iconName = "icon_rewardE";
                        }
                        else
                        {
                            iconName = "icon_rewardF";
                        }
                        GameObject icon = Tool.getObjectResource("Icon/" + iconName, item.transform.Find("Icon"));
                        icon.transform.rectTransform().sizeDelta = new Vector2(150, 150);
                        tr.rectTransform().sizeDelta = new Vector2(tr.rectTransform().sizeDelta.x, tr.rectTransform().sizeDelta.y + 150);
                    }
                }
                else if (seasonAwards[i].award.awardType == AwardTypes.PROP)
                {
                    // Prop rewards get the award data on the item's own controller, unlike
                    // currency items, which also hide ButtonInfo. The label shows the prop's
                    // duration in days.
                    GameObject item = Tool.getObjectResource("SceneUI/SeasonAward", tr);
                    item.GetComponent<SeasonAwardItemController>().setData(seasonAwards[i]);
                    item.transform.Find("Icon").gameObject.GetComponent<Image>().enabled = false;
                    GameObject icon = PropTool.getPropIcon((int)seasonAwards[i].award.propSid, item.transform.Find("Icon"));
                    icon.transform.rectTransform().sizeDelta = new Vector2(150, 150);
                    item.transform.Find("Info").GetComponent<Text>().text = "×" + seasonAwards[i].award.time + "Day";
                    tr.rectTransform().sizeDelta = new Vector2(tr.rectTransform().sizeDelta.x, tr.rectTransform().sizeDelta.y + 150);
                }
            }
        }
    }

    /// <summary>
    /// Draws the rules tab from the cached season info and does nothing while it is null. The join
    /// button's listeners are cleared first. Only an open season that the player has not yet joined
    /// re-enables the button and gives it a click action. Each other known status grays it out with
    /// a status label.
    /// </summary>
    private void updataRuleView()
    {

        Transform tr = transform.Find("Macth/TabRule");
        if (PlayerManager.getInstance().resSeasonInfo != null)
        {

            tr.Find("SeaonIndexText").GetComponent<Text>().text = "第" + PlayerManager.getInstance().resSeasonInfo.seasonId + "赛季";
            tr.Find("TotalPlayerText").GetComponent<Text>().text = "参加人数:  " + totalJoinPlayer;
            Text text = tr.Find("CloseTimeText").GetComponent<Text>();
            transform.Find("Macth/TabRule/JoinButton").gameObject.GetComponent<Button>().onClick.RemoveAllListeners();

            if (PlayerManager.getInstance().resSeasonInfo.status == SeasonStatus.OPEN)
            {

                if (!PlayerManager.getInstance().isJoinSeason)
                {
                    text.text = "开始时间:  "+PlayerManager.getInstance().resSeasonInfo.beginDate;
                    transform.Find("Macth/TabRule/JoinButton/Text").GetComponent<Text>().text = "加入赛季";
                    transform.Find("Macth/TabRule/JoinButton").GetComponent<Image>().material = matNomal;
                    transform.Find("Macth/TabRule/JoinButton").gameObject.GetComponent<Button>().enabled = true;
                   
                    // Clicking does not join right away. It opens an OK/Cancel alert that shows
                    // the diamond cost; OK runs buy and Cancel runs canel.
                    transform.Find("Macth/TabRule/JoinButton").gameObject.GetComponent<Button>().onClick.AddListener(delegate {
                        AlertManager.add(AlertManager.AlertType.OKCancel, "花费"+PlayerManager.getInstance().resSeasonInfo.joinMoney+"钻石加入赛季", "购  买",buy,canel);
                    });
                }
                else
                {
                    text.text = "结束时间:  " + PlayerManager.getInstance().resSeasonInfo.endDate;
                    transform.Find("Macth/TabRule/JoinButton/Text").GetComponent<Text>().text = "已加入";
                    transform.Find("Macth/TabRule/JoinButton").GetComponent<Image>().material = matGray;
                    transform.Find("Macth/TabRule/JoinButton").gameObject.GetComponent<Button>().enabled = false;
                }

            }
            else if (PlayerManager.getInstance().resSeasonInfo.status == SeasonStatus.CLOSE)
            {
                text.text = "结束时间:  " + PlayerManager.getInstance().resSeasonInfo.endDate;
                transform.Find("Macth/TabRule/JoinButton/Text").GetComponent<Text>().text = "已结束";
                transform.Find("Macth/TabRule/JoinButton").GetComponent<Image>().material = matGray;
                transform.Find("Macth/TabRule/JoinButton").gameObject.GetComponent<Button>().enabled = false;
            }
            else if (PlayerManager.getInstance().resSeasonInfo.status == SeasonStatus.STAND_BY)
            {
                text.text = "开始时间:  " + PlayerManager.getInstance().resSeasonInfo.beginDate;
                transform.Find("Macth/TabRule/JoinButton/Text").GetComponent<Text>().text = "未开启";
                transform.Find("Macth/TabRule/JoinButton").GetComponent<Image>().material = matGray;
                transform.Find("Macth/TabRule/JoinButton").gameObject.GetComponent<Button>().enabled = false;
            }
        }
    }

    /// <summary>
    /// Sends the join request and closes the alert. Success or failure is reported later to
    /// seasonJoinHandler.
    /// </summary>
    private void buy()
    {
        ReqJoinSeasonMessage msg = new ReqJoinSeasonMessage();
        NetManager.clientSocket.WriteSend(msg);
        AlertManager.remove(AlertManager.AlertType.OKCancel);
    }
    private void canel()
    {
        AlertManager.remove(AlertManager.AlertType.OKCancel);
    }

    private void initEventListener()
    {
        EventDispatcher.Instance().RegistEventListener(SeasonResponse.EVENT_SEASON_INFO, new EventDispatcher.EventCallback(seasonInfoHandler));
        EventDispatcher.Instance().RegistEventListener(SeasonResponse.EVENT_SEASON_ROLEINFO, new EventDispatcher.EventCallback(seasonRoleInfoHandler));
        EventDispatcher.Instance().RegistEventListener(SeasonResponse.EVENT_SEASON_RANKING, new EventDispatcher.EventCallback(seasonRankingHandler));
        EventDispatcher.Instance().RegistEventListener(SeasonResponse.EVENT_SEASON_JOIN, new EventDispatcher.EventCallback(seasonJoinHandler));
        EventDispatcher.Instance().RegistEventListener(SeasonResponse.EVENT_SEASON_AWARD, new EventDispatcher.EventCallback(seasonAwardHandler));
    }

    /// <summary>
    /// Each call builds a new delegate. A C# delegate for the same method on the same instance
    /// compares equal to the registered one.
    /// </summary>
    private void removeEventListener()
    {
        EventDispatcher.Instance().removeEventListener(SeasonResponse.EVENT_SEASON_INFO, new EventDispatcher.EventCallback(seasonInfoHandler));
        EventDispatcher.Instance().removeEventListener(SeasonResponse.EVENT_SEASON_ROLEINFO, new EventDispatcher.EventCallback(seasonRoleInfoHandler));
        EventDispatcher.Instance().removeEventListener(SeasonResponse.EVENT_SEASON_RANKING, new EventDispatcher.EventCallback(seasonRankingHandler));
        EventDispatcher.Instance().removeEventListener(SeasonResponse.EVENT_SEASON_JOIN, new EventDispatcher.EventCallback(seasonJoinHandler));
        EventDispatcher.Instance().removeEventListener(SeasonResponse.EVENT_SEASON_AWARD, new EventDispatcher.EventCallback(seasonAwardHandler));
    }

    /// <summary>
    /// Ticks the shared dispatcher every frame while this panel exists; the handlers here are
    /// registered with that same instance.
    /// </summary>
    void Update()
    {
        EventDispatcher.Instance().OnTick();
		
    }

    /// <summary>
    /// Reports the claim result. On success it opens the award popup with every reward of the
    /// player's tier, then asks for role info again to refresh haveAward and the claim button.
    /// </summary>
    private void seasonAwardHandler(EventBase eb)
    {
        ResGetAward resGetAward = eb.eventValue as ResGetAward;
        Tool.serverNoticeStandard(resGetAward.result, true);
        if (resGetAward.result == Result.SUCCESS)
        {
            GameObject go = PopupManager.addWindow(PopupWindowName.SEASON_AWARD_SHOW_PANEL, true);
            // The tier follows the same rule as the rank rows: the server's awardLevel if nonzero,
            // otherwise from the rank. With cutoffs {21, 51, 101, 201}, rank 30 gives level 2, so
            // all level-2 entries are shown.
            int level;
            if (PlayerManager.getInstance().resSeasonRoleInfo.roleInfo.awardLevel == 0)
            {
                level = getLevelByRanknum(PlayerManager.getInstance().resSeasonRoleInfo.roleInfo.index);
            }
            else
            {
                level = PlayerManager.getInstance().resSeasonRoleInfo.roleInfo.awardLevel;
            }
            List<SeasonAward> awardList = new List<SeasonAward>();
            for (int i = 0; i < seasonAwards.Count; i++)
            {
                if (seasonAwards[i].level == level)
                {
                    awardList.Add(seasonAwards[i]);
                }
            }
            go.GetComponent<SeasonGetAwardShowController>().setData(awardList);


            ReqRoleInfo req = new ReqRoleInfo();
            NetManager.clientSocket.WriteSend(req);
        }
    }

    /// <summary>
    /// After the notice, a failed join stops here. A successful join refreshes role info, season
    /// info and a ReqRoleInfoMessage, so the score, join state and button update.
    /// </summary>
    private void seasonJoinHandler(EventBase eb)
    {
        ResJoinSeasonMessage res = eb.eventValue as ResJoinSeasonMessage;
        Tool.serverNoticeStandard(res.result, true);
        if (res.result != Result.SUCCESS)
        {
            return;
        }
        else
        {
            ReqRoleInfo req = new ReqRoleInfo();
            NetManager.clientSocket.WriteSend(req);

            ReqSeasonInfo reqInfo = new ReqSeasonInfo();
            NetManager.clientSocket.WriteSend(reqInfo);

            ReqRoleInfoMessage reqMsg = new ReqRoleInfoMessage();
            NetManager.clientSocket.WriteSend(reqMsg);
        }


    }

    /// <summary>
    /// Reads the cached season info in PlayerManager rather than the event payload, and rebuilds
    /// the award list, participant count and rank cutoffs from it.
    /// </summary>
    private void seasonInfoHandler(EventBase eb)
    {
        if (PlayerManager.getInstance().resSeasonInfo != null)
        {
            
            ResSeasonInfo resSeasonInfo = PlayerManager.getInstance().resSeasonInfo;
            seasonAwards = PlayerManager.getInstance().resSeasonInfo.seasonAward;
            totalJoinPlayer = (int)resSeasonInfo.joinCount;
            // A new array is built on each call, so cutoffs from an earlier season info never
            // carry over.
            rankingSetps = new int[4];
           for (int i = 0; i < seasonAwards.Count;i++ )
            {
                // Only the first entry of each level sets its cutoff, because a level has one
                // entry per reward. A level with no entries keeps 0, which no rank above 0 can
                // meet, so the lookup moves on to the next level.
                if (rankingSetps[seasonAwards[i].level - 1] == 0)
                {
                    // Cutoff = floor(players × endPercent / 100) + 1. With 200 players, endPercent
                    // 10 gives 20 + 1 = 21 and endPercent 25 gives 51.
                    rankingSetps[seasonAwards[i].level - 1] = (int)( totalJoinPlayer * (seasonAwards[i].endPercent / 100f))+1;
                }
            }
            // A visible rules or awards tab is redrawn here (the ranking tab by the responses that
            // follow); the other tabs read the new data when turn() shows them.
            if (tab.curIndex == 2)
            {
                updataRuleView();
            }
            else if (tab.curIndex == 1)
            {
                updataAwardView();
            }
        }
    }
    /// <summary>
    /// Sets isJoinSeason from the cached role info, then redraws the ranking or rules tab,
    /// whichever is showing. The awards tab does not depend on role data.
    /// </summary>
    private void seasonRoleInfoHandler(EventBase eb)
    {
        if (PlayerManager.getInstance().resSeasonRoleInfo != null)
        {
            ResRoleInfo res = PlayerManager.getInstance().resSeasonRoleInfo;
            if (res.roleInfo.roleUid <= 0)
            {
                PlayerManager.getInstance().isJoinSeason = false;
            }
            else
            {
                PlayerManager.getInstance().isJoinSeason = true;
            }
            if (tab.curIndex == 0)
            {
                updataRankingView();
            }
            else if (tab.curIndex == 2)
            {
                updataRuleView();
            }
        }
    }

    /// <summary>
    /// Replaces the cached list with the response's entries and redraws the ranking pane whichever
    /// tab is currently visible.
    /// </summary>
    private void seasonRankingHandler(EventBase eb)
    {
        ResSeasonRank resSeasonRank = eb.eventValue as ResSeasonRank;
        rankList = resSeasonRank.roleInfo;
        updataRankingView();
    }

    /// <summary>
    /// Removes the handlers so the shared dispatcher stops calling into this panel once it has been
    /// destroyed.
    /// </summary>
    void OnDestroy()
    {
        removeEventListener();
    }
}
