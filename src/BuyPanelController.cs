/*
 * Shows a purchase popup for one prop that may be offered as permanent (ActiveTime -1) or for 7
 * days, and sends a buy request in diamonds or gold over the client socket. initStoreData must run
 * before Start, because Start reads storeList to enable the duration buttons and pick the default
 * one. The chosen duration is kept in timeType, and updataView turns it into the Store entry held
 * in store, which buy() then sends. The buy-result event only sets buyResultFlag, and the next
 * Update reads it and closes the popup on success.
 */
using System.Collections.Generic;
using Assets.Scripts.events;
using Assets.Scripts.manager;
using com.obrerio.miner.pbm;
using DataBase;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.tool;
using Assets.Scripts.net.responses;

public class BuyPanelController : MonoBehaviour {

	public Sprite spriteTimeOk;
	public Sprite spriteTimeNomal;
	/// <summary>
	/// Selected duration, either -1 or 7, matched against Store.ActiveTime in updataView.
	/// </summary>
	private int timeType;
	private Currency buyType;
	/// <summary>
	/// Entry for the selected duration; written by updataView and read by buy(). It stays null if
	/// no entry has ever matched.
	/// </summary>
	private DataBase.Store store;
	List<DataBase.Store> storeList = new List<DataBase.Store> ();

	/// <summary>
	/// 2购买结果失败，0初始状态,1购买成功
	/// </summary>
	private int buyResultFlag;

	// Use this for initialization
	void Start () {
		initTimeBtnView ();
		initEventListener ();
	}

	private void initTimeBtnView(){
		// Both duration buttons start non-interactable, and only durations found in storeList
		// switch them back on, so a prop sold in one duration leaves the other button dead.
		transform.Find ("Buy/Time-1").GetComponent<Button> ().interactable = false;
		transform.Find ("Buy/Time7").GetComponent<Button> ().interactable = false;
        for (int i = 0; i < storeList.Count; i++)
        {
            Store s = storeList[i];
            switch (s.ActiveTime) {
            case -1:
                {
                    transform.Find("Buy/Time-1").GetComponent<Button>().enabled = true;
                    transform.Find("Buy/Time-1").GetComponent<Button>().interactable = true;
                    transform.Find("Buy/Time-1")
                             .GetComponent<Button>()
                             .onClick.AddListener(() =>
                               {
                                   transform.Find("Buy/Time-1").GetComponent<Image>().overrideSprite = spriteTimeOk;
                                   transform.Find("Buy/Time7").GetComponent<Image>().overrideSprite = spriteTimeNomal;
                                   timeType = -1;
                                   updataView();
                               });
                } break;
            case 7:
                {
                    transform.Find("Buy/Time7").GetComponent<Button>().enabled = true;
                    transform.Find("Buy/Time7").GetComponent<Button>().interactable = true;
                    transform.Find("Buy/Time7")
                             .GetComponent<Button>()
                             .onClick.AddListener(() =>
                               {
                                   transform.Find("Buy/Time-1").GetComponent<Image>().overrideSprite = spriteTimeNomal;
                                   transform.Find("Buy/Time7").GetComponent<Image>().overrideSprite = spriteTimeOk;
                                   timeType = 7;
                                   updataView();
                               });
                } break;
            }
        }
        //默认显示永久的道具
        bool permanent = storeList.Exists(s => s.ActiveTime == -1);
        // When any permanent entry exists it is highlighted and selected; otherwise the 7-day
        // button is highlighted and timeType becomes 7.
        transform.Find("Buy/Time-1").GetComponent<Image>().overrideSprite = permanent ? spriteTimeOk : spriteTimeNomal;
        transform.Find("Buy/Time7").GetComponent<Image>().overrideSprite = permanent ? spriteTimeNomal : spriteTimeOk;
        timeType = permanent ? -1 : 7;
        updataView();

	}

	private void initEventListener(){
		// Registered here and removed in OnDestroy, so the handler lives only as long as the
		// panel.
		EventDispatcher.Instance ().RegistEventListener (StorePropResponse.EVENT_STORE_PORP_BUY_RESULT, buyResultHanlder);
		transform.Find("Buy/ButtonClose").GetComponent<Button>().onClick.AddListener(() =>
        {
			PopupManager.removeWindow(PopupWindowName.BUY_PANEL);
        });
		transform.Find("Buy/BuyBtnPoint").GetComponent<Button>().onClick.AddListener(() =>
        {
			buyType = Currency.DIAMOND;
			buy();
        });
		transform.Find("Buy/BuyBtnGold").GetComponent<Button>().onClick.AddListener(() =>
        {
			buyType = Currency.GOLD;
			buy();
        });
		
	}

	private void removeEventListener(){
		EventDispatcher.Instance ().removeEventListener (StorePropResponse.EVENT_STORE_PORP_BUY_RESULT, buyResultHanlder);
		transform.Find("Buy/ButtonClose").GetComponent<Button>().onClick.RemoveAllListeners();
	}

	private void buyResultHanlder (EventBase eb){
		// The result arrives as the event's value; it is cast with as, so a value of another type
		// becomes null here.
		ResBuyPropResultMessage resMsg = eb.eventValue as ResBuyPropResultMessage;
		if (resMsg.modify_result == Result.SUCCESS) {
			// Only a flag is set; Update reads it on the next frame and closes the window there.
			buyResultFlag = 1;
		} else {
			buyResultFlag = 2;
		}
		Tool.serverNoticeStandard (resMsg.modify_result,true);
	}


	private void updataView(){
		// Takes the first entry whose ActiveTime equals timeType. If none matches, store keeps its
		// earlier value, so the prices shown may belong to another duration.
		foreach (Store t in storeList){
			if(t.ActiveTime == timeType){
				store = t;	
				break;
			}
		}
		transform.Find("Buy/BuyBtnPoint/Money").gameObject.GetComponent<Text>().text = store.PriceDiamond.ToString();
		transform.Find("Buy/BuyBtnGold/Money").gameObject.GetComponent<Text>().text = store.PriceGold.ToString();
	}

    /// <summary>
    /// 设置道具库
    /// </summary>
    /// <param name="list"></param>
    public void initStoreData(List<DataBase.Store> list) {
        // Kept by reference; it must be set before Start runs, because Start builds the buttons
        // from this list.
        storeList = list;
    }

	private void buy(){
		ReqBuyProp reqBuyProp = new ReqBuyProp ();
		reqBuyProp.currency = buyType;
		// The request pairs the currency from the clicked button with the sid of the entry that
		// updataView selected.
		reqBuyProp.sid = uint.Parse (store.Sid.ToString ());
		NetManager.clientSocket.WriteSend (reqBuyProp);
	}

	// Update is called once per frame
	void Update () {
		// On success the popup closes; on failure the flag is reset and the popup stays open for
		// another try.
		if (buyResultFlag == 1) {
			buyResultFlag = 0;
			PopupManager.removeWindow (PopupWindowName.BUY_PANEL);
		} else if (buyResultFlag == 2) {
			buyResultFlag = 0;
		}
	}

	void OnDestroy(){
		removeEventListener ();
	}
}
