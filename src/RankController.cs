/*
 * Shows a leaderboard panel with three tabs (score, gold, kills) and a summary of the local
 * player's own ranks, tier badge and progress. Listeners registered in Awake receive the player's
 * own ranks, the rank list and role info from the shared EventDispatcher, which Update ticks every
 * frame. Tab buttons only change curTabIndex; Update sees it differ from lastTabIndex, requests
 * that tab's list and clears the old rows. A received list is stored, drawn by Update on the next
 * frame and then emptied, so each response is drawn once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using com.obrerio.miner.pbm;
using Assets.Scripts.tool;
using Assets.Scripts;
using Assets.Scripts.net.responses;
using Assets.Scripts.manager;
using System;

public class RankController : MonoBehaviour {

    private GameObject title;

    private GameObject rankItemPre;

    private GameObject tabPoint;
    private GameObject tabGold;
    private GameObject tabKill;

    public Sprite spriteOpen;
    public Sprite spriteClose;
    public Sprite spriteScore;
    public Sprite spriteGold;
    public Sprite spriteKill;

    /// <summary>
    /// Selected tab: 0 score, 1 gold, 2 kills. lastTabIndex starts at -1 so the first Update always
    /// loads a tab.
    /// </summary>
    private int curTabIndex = 0;
    private int lastTabIndex = -1;

    /// <summary>
    /// Rows received from the server; a non-empty list means a rebuild is pending, and addRankItem
    /// clears it after drawing.
    /// </summary>
    private List<ScoreRank> list;

    /// <summary>
    /// Own rank in each category, set by rankSelfHanler; initSelfInfo reads it, so it must be set
    /// before the role info event is handled.
    /// </summary>
    private ResRoleRank resRoleRank;

    private Boolean isHaveSendRoleMessage = false;

    /// <summary>
    /// Listeners are registered in Awake, ahead of the own-rank request sent in Start; OnDestroy
    /// removes them.
    /// </summary>
    void Awake()
    {
        Debug.Log("rankcontroller Awake");
        initEventLinster();
    }

	// Use this for initialization
	void Start () {
        Debug.Log("rankcontroller start");
        rankItemPre = (GameObject)Resources.Load("SceneUI/RankItem");
        title = transform.FindChild("TitleRank").gameObject;
        tabPoint = transform.FindChild("TabPoint").gameObject;
        tabGold = transform.FindChild("TabGold").gameObject;
        tabKill = transform.FindChild("TabKill").gameObject;
        initBtnListener();
        // The own-rank request goes out once per Start; list requests are sent later from
        // updataTab.
        ReqRoleRank req = new ReqRoleRank();
        NetManager.clientSocket.WriteSend(req);
    }

    /// <summary>
    /// Fills the Self panel from PlayerManager's role info and resRoleRank; a category rank of 0
    /// shows the unranked label instead of a position.
    /// </summary>
    private void initSelfInfo()
    {
        Transform self = transform.Find("Self");
        self.Find("NickName").gameObject.GetComponent<Text>().text = "昵称:     " + PlayerManager.getInstance().RoleInfo.role_name;
        self.Find("ID").gameObject.GetComponent<Text>().text = "ID:     " + PlayerManager.getInstance().RoleInfo.role_uid;
        self.Find("Rank").gameObject.GetComponent<Text>().text = "排名:     " + (resRoleRank.scoreRank != 0 ? "第" + resRoleRank.scoreRank + "名" : "未上榜");
        self.Find("Gold").gameObject.GetComponent<Text>().text = "财富:     " + PlayerManager.getInstance().RoleInfo.gold + (resRoleRank.goldRank != 0 ? "(第" + resRoleRank.goldRank + "名)" : "(未上榜)");
        self.Find("Kill").gameObject.GetComponent<Text>().text = "击杀:     " + PlayerManager.getInstance().RoleInfo.accumulateKill + (resRoleRank.killRank != 0 ? "(第" + resRoleRank.killRank + "名)" : "(未上榜)");
       
        int rankSid = (int)PlayerManager.getInstance().RoleInfo.rankSid;
        Debug.Log(rankSid);
        DataBase.Ranking ranking = DataBase.Ranking.getBySid(rankSid);

        self.Find("Title").gameObject.GetComponent<Text>().text = ranking.Display;
        Tool.removeAllChild(self.Find("Icon"));
        GameObject ins = Tool.getObjectResource("Icon/" + ranking.BadgeIcon, self.Find("Icon"));
        // One scale per group of three rank sids, so rankSid must stay between 1 and 18 for level
        // to index it.
        float[] scale = { 0.4f, 0.5f, 0.6f, 0.8f, 1, 1 };
        ins.transform.Find("1").gameObject.SetActive(false);
        ins.transform.Find("2").gameObject.SetActive(false);
        ins.transform.Find("3").gameObject.SetActive(false);
        // Worked example: rankSid 7 gives level 2 (scale 0.6) and mol 1; within a group, sids 1,
        // 2, 3 show badge children "3", "2", "1" respectively.
        int level = (rankSid - 1) / 3;
        int mol = rankSid % 3;
        // A MaxScore of -1 marks a tier with no upper bound; that branch fills the bar completely
        // and leaves the badge at its loaded scale with all three children hidden.
        if (ranking.MaxScore != -1)
        {
            // Progress toward the next tier, e.g. 150 accumulated against a MaxScore of 300 fills
            // half the bar.
            self.Find("Exp").gameObject.GetComponent<Image>().fillAmount = (float)PlayerManager.getInstance().RoleInfo.accumulateScore / (float)ranking.MaxScore;
            self.Find("Score").gameObject.GetComponent<Text>().text = PlayerManager.getInstance().RoleInfo.accumulateScore + "/" + ranking.MaxScore;
            ins.transform.localScale = new Vector3(scale[level], scale[level], scale[level]);
            if (mol == 0)
            {
                ins.transform.Find("1").gameObject.SetActive(true);
            }
            else if (mol == 1)
            {
                ins.transform.Find("3").gameObject.SetActive(true);
            }
            else if (mol == 2)
            {
                ins.transform.Find("2").gameObject.SetActive(true);
            }
        }
        else
        {
            self.Find("Exp").gameObject.GetComponent<Image>().fillAmount = (float)ranking.MinScore / (float)ranking.MinScore;
            self.Find("Score").gameObject.GetComponent<Text>().text = ranking.MinScore + "/" + ranking.MinScore;
        }
        
    }

	// Update is called once per frame
	void Update () {
        // Ticks the shared EventDispatcher once per frame from this panel.
        EventDispatcher.Instance().OnTick();
        // A non-empty list means a response has not been drawn yet; addRankItem clears it, so the
        // rows are built once per response.
        if (list != null && list.Count > 0)
        {
            StartCoroutine(setData());
        }
        // Tab clicks and OnEnable only change curTabIndex or lastTabIndex; the actual reload
        // happens here.
        if (curTabIndex != lastTabIndex)
        {
            updataTab();
        }
	}

    /// <summary>
    /// Each button only records its index; clicking the tab already shown leaves curTabIndex
    /// unchanged, so nothing is re-requested.
    /// </summary>
    private void initBtnListener()
    {
        tabPoint.GetComponent<Button>().onClick.AddListener(() => 
        {
            if (curTabIndex != 0)
            {
                curTabIndex = 0;
            }
        });
        tabGold.GetComponent<Button>().onClick.AddListener(() =>
        {
            if (curTabIndex != 1)
            {
                curTabIndex = 1;
            }
        });
        tabKill.GetComponent<Button>().onClick.AddListener(() =>
        {
            if (curTabIndex != 2)
            {
                curTabIndex = 2;
            }
        });
    }

    /// <summary>
    /// Resets every tab to the closed sprite, then opens the chosen one, sets the title and
    /// requests that list. Setting lastTabIndex stops Update from calling this again, and the old
    /// rows are removed right away so they are not shown while the reply is pending.
    /// </summary>
    private void updataTab()
    {
        tabPoint.GetComponent<Image>().overrideSprite = spriteClose;
        tabGold.GetComponent<Image>().overrideSprite = spriteClose;
        tabKill.GetComponent<Image>().overrideSprite = spriteClose;
        switch (curTabIndex)
        {
            case 0:
                getRank(RankType.SCORE);
                tabPoint.GetComponent<Image>().overrideSprite = spriteOpen;
                title.GetComponent<Text>().text = "积 分 榜";
                break;
            case 1:
                getRank(RankType.GOLD);
                tabGold.GetComponent<Image>().overrideSprite = spriteOpen;
                title.GetComponent<Text>().text = "财 富 榜";
                break;
            case 2:
                getRank(RankType.KILL);
                tabKill.GetComponent<Image>().overrideSprite = spriteOpen;
                title.GetComponent<Text>().text = "击 杀 榜";
                break;
        }
        lastTabIndex = curTabIndex;
        GameObject content = transform.FindChild("RankScrollView/RankContent").gameObject;
        Tool.removeAllChild(content.transform);
        Debug.Log(curTabIndex);

    }

    private void initEventLinster()
    {
        EventDispatcher.Instance().RegistEventListener(RoleBaseInfoResponse.EVENT_ROLE_INFO, roleInfoHandle);
        EventDispatcher.Instance().RegistEventListener(RankResponse.EVENT_RANK_LIST, scoreHanler);
        EventDispatcher.Instance().RegistEventListener(RankResponse.EVENT_RANK_SELF, rankSelfHanler);
    }

    private void removeEventLinster()
    {
        EventDispatcher.Instance().removeEventListener(RoleBaseInfoResponse.EVENT_ROLE_INFO, roleInfoHandle);
        EventDispatcher.Instance().removeEventListener(RankResponse.EVENT_RANK_LIST, scoreHanler);
        EventDispatcher.Instance().removeEventListener(RankResponse.EVENT_RANK_SELF, rankSelfHanler);
    }

    /// <summary>
    /// Stores the own-rank reply; the cast yields null for any other payload type.
    /// </summary>
    private void rankSelfHanler(EventBase eb)
    {
        resRoleRank = eb.eventValue as ResRoleRank;
    }


    private void roleInfoHandle(EventBase eb)
    {
        Debug.Log("roleInfoHandle");
        initSelfInfo();
    }

    /// <summary>
    /// Closes the waiting popup opened by getRank and keeps the list for Update to draw; a reply of
    /// another type still closes the popup but leaves list unchanged.
    /// </summary>
    private void scoreHanler(EventBase eb)
    {
        PopupManager.removeWindow(PopupWindowName.WAITING_NET);
        ResScoreRanklist rsr = eb.eventValue as ResScoreRanklist;
        if (rsr != null)
        {
            list = rsr.scoreRanklist;
        }
    }

    /// <summary>
    /// Reopening the panel returns to the score tab and forces a reload, because -1 never equals
    /// curTabIndex.
    /// </summary>
    void OnEnable()
    {
        Debug.Log("rankcontroller OnEnable");
        curTabIndex = 0;
        lastTabIndex = -1;
    }

    /// <summary>
    /// Shows the waiting popup, sends the list request with the chosen type, then asks for fresh
    /// role info, whose reply rebuilds the Self panel through roleInfoHandle.
    /// </summary>
    private void getRank(RankType type = RankType.SCORE)
    {
        PopupManager.addWindow(PopupWindowName.WAITING_NET, true);
        ResScoreRanklist req = new ResScoreRanklist();
        req.rankType = type;
        NetManager.clientSocket.WriteSend(req);
        getRoleInfo();
    }

    private void getRoleInfo()
    {
        ReqRoleInfoMessage req = new ReqRoleInfoMessage();
        NetManager.clientSocket.WriteSend(req);
        isHaveSendRoleMessage = true;
    }

    /// <summary>
    /// Draws all rows in the current frame before yielding, so the coroutine adds no delay.
    /// </summary>
    IEnumerator setData()
    {
        addRankItem();
        yield return null;
    }

    /// <summary>
    /// Rebuilds the scroll content from list: content height starts at 0 and grows by 100 per row,
    /// e.g. 5 rows give 500.
    /// </summary>
    private void addRankItem()
    {
        GameObject content = transform.FindChild("RankScrollView/RankContent").gameObject;
        GameObject rankScroll = transform.FindChild("RankScrollView").gameObject;
        Tool.removeAllChild(content.transform);
        Vector2 size = content.transform.rectTransform().sizeDelta;
        content.transform.rectTransform().sizeDelta = new Vector2(size.x, 0);
        // The row icon follows the tab that is selected when the list is drawn.
        Sprite sp = null;
        switch (curTabIndex)
        {
            case 0:
                sp = spriteScore;
                break;
            case 1:
                sp = spriteGold;
                break;
            case 2:
                sp = spriteKill;
                break;
        }
        for (int i = 0; i < list.Count; i++)
        {
            size = content.transform.rectTransform().sizeDelta;
            GameObject rankItem = Instantiate(this.rankItemPre, content.transform) as GameObject;
            rankItem.transform.localScale = new Vector3(1, 1, 1);
            rankItem.transform.FindChild("RankNum").gameObject.GetComponent<Text>().text = (list[i].ranknum).ToString();
            rankItem.transform.FindChild("RoleName").gameObject.GetComponent<Text>().text = list[i].roleName.ToString();
            rankItem.transform.FindChild("Score").gameObject.GetComponent<Text>().text = list[i].score.ToString();
            rankItem.transform.FindChild("Icon").gameObject.GetComponent<Image>().overrideSprite = sp;
            // The local player's row is highlighted by turning every Text in it green.
            if (list[i].roleUid == PlayerManager.getInstance().RoleInfo.role_uid)
            {
                Text[] ts = rankItem.transform.GetComponentsInChildren<Text>();
                foreach(Text t in ts)
                {
                    t.color = GameConst.COLOR_GREEN;
                }
            }


            // Only the score tab shows each row's tier badge, scaled to 0.18, with the same sid %
            // 3 child choice as the Self panel.
            if (curTabIndex == 0)
            {
                int sid = (int)list[i].sid;
                DataBase.Ranking ranking = DataBase.Ranking.getBySid(sid);
                Transform iconRankTs = rankItem.transform.Find("IconRank");
                iconRankTs.gameObject.GetComponent<Image>().enabled = false;
                Tool.removeAllChild(iconRankTs);
                GameObject ins = Tool.getObjectResource("Icon/" + ranking.BadgeIcon, iconRankTs);
                ins.transform.localScale = new Vector3(0.18f, 0.18f, 0.18f);
                ins.transform.Find("1").gameObject.SetActive(false);
                ins.transform.Find("2").gameObject.SetActive(false);
                ins.transform.Find("3").gameObject.SetActive(false);
                int mol = sid % 3;
                if (ranking.MaxScore != -1)
                {
                    if (mol == 0)
                    {
                        ins.transform.Find("1").gameObject.SetActive(true);
                    }
                    else if (mol == 1)
                    {
                        ins.transform.Find("3").gameObject.SetActive(true);
                    }
                    else if (mol == 2)
                    {
                        ins.transform.Find("2").gameObject.SetActive(true);
                    }
                }
            }
            content.transform.rectTransform().sizeDelta = new Vector2(size.x, size.y + 100);

        }
        // Moves content back to y 0 so the new list starts at the top.
        content.transform.localPosition = new Vector3(content.transform.localPosition.x, 0, 0);
        // Emptying the list stops Update from drawing it again on the next frame.
        list.Clear();
    }

    void OnDestroy()
    {
        // Unregisters the listeners added in Awake so the dispatcher no longer calls into a
        // destroyed panel.
        removeEventLinster();
    }

    void OnApplicationQuit()
    {
        Debug.Log("RankController OnApplicationQuit");
        // Stops networking through NetManager when the application quits.
        NetManager.getIntance().stopNet();
    }
}
