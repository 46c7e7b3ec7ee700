/*
 * Drives one prop entry in the store list. StoreController fills propType, propData, propSid and
 * every Store row for this prop, then calls setType to choose the state and the button look. In
 * the EQUIP state the action button sends a wear request for the owned prop. In the BUY state it
 * opens the buy popup and hands it all of this prop's store entries. INUSE hides the button.
 */
using System.Collections.Generic;
using Assets.Scripts.manager;
using Assets.Scripts.net.responses;
using Assets.tool;
using com.obrerio.miner.pbm;
using DataBase;
using UnityEngine;
using UnityEngine.UI;
using GameConst = Assets.Scripts.GameConst;
using Assets.Scripts.tool;
public class EquipItemController : MonoBehaviour {

	/// <summary>
	/// 道具等状态，TYPE_EQUIP未装备，TYPE_BUY未购买，TYPE_INUSE已装备
	/// </summary>
	public string itemState = TYPE_EQUIP;

	public static string TYPE_EQUIP = "EQUIP";
	public static string TYPE_BUY = "BUY";
	public static string TYPE_INUSE = "INUSE";

	public PropType propType;
	private GameObject buyPanelPre;
	public PropData propData;

    public int propSid;

    /// <summary>
    /// One entry per duration on sale for this prop; StoreController adds each matching Store row
    /// here.
    /// </summary>
    public List<DataBase.Store> storeList = new List<DataBase.Store>();

	// Use this for initialization
	void Start () {
		buyPanelPre = (GameObject)Resources.Load ("SceneUI/BuyPlane");
		initBtnListener ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void addStoreData(DataBase.Store storeData){
		storeList.Add (storeData);
	}

	private void initBtnListener(){
		transform.Find ("BuyBtn").gameObject.GetComponent<Button> ().onClick.AddListener (() =>
        {
			buy();
        });
        transform.Find("infoBtn").gameObject.GetComponent<Button>().onClick.AddListener(() =>
        {
            showInfo();
        });
	}

    private void showInfo() {
        GameObject panelClone = PopupManager.addWindow(PopupWindowName.EQUIP_INFO_PANEL, true, null);
        panelClone.GetComponent<EquipInfoPanelController>().initData(this.propSid);
    }


	private void buy(){
        Debug.Log("itemState:"+itemState);
		// Nothing happens in the INUSE state, and setType hides the button for that state anyway.
		if (itemState == TYPE_EQUIP) {
			ReqWearing reqWear = new ReqWearing();
			reqWear.propType = this.propType;
			reqWear.propUid = propData.propUid;
			NetManager.clientSocket.WriteSend(reqWear);
		} else if (itemState == TYPE_BUY) {
			Transform pt = GameObject.Find("CanvasFront").transform;
			GameObject panelClone = PopupManager.addWindow(PopupWindowName.BUY_PANEL, true, null);
			panelClone.transform.localPosition = Vector3.zero;
			// The buy popup is stretched to a full 1920x1080 area.
			panelClone.transform.rectTransform().sizeDelta = new Vector2(1920, 1080);
            panelClone.GetComponent<BuyPanelController>().initStoreData(storeList);
		}
	}

	public void setType(string type){
		this.itemState = type;
		if (type == TYPE_BUY) {
            transform.FindChild("BuyBtn/BtnText").gameObject.GetComponent<Text>().text = "购  买";
            transform.FindChild("BuyBtn/BtnText").gameObject.GetComponent<Text>().color = GameConst.COLOR_GREEN;
            // The remaining-time label is hidden because the player does not own this prop.
            transform.FindChild("LastDay").gameObject.SetActive(false);
		} else if (type == TYPE_EQUIP) {
			// remainTime reads propData, so this state needs a non-null propData; StoreController
			// picks EQUIP and INUSE only when it has found one.
			transform.FindChild("LastDay").gameObject.GetComponent<Text>().text = remainTime();
		} else if (type == TYPE_INUSE) {
            transform.FindChild("BuyBtn").gameObject.SetActive(false);
            transform.FindChild("IsUse").gameObject.SetActive (true);
			transform.FindChild("LastDay").gameObject.GetComponent<Text>().text = remainTime();
		}
	}

	private string remainTime(){
		string returnStr;
        // An expiryDate of -1 means the prop never expires and shows "永久"; any other value is
        // shown as days, so 3 gives "3天".
        if (this.propData.expiryDate != -1)
        {
            returnStr = this.propData.expiryDate + "天";
        }
        else {
            returnStr = "永久";
        }
		
		return returnStr;
	}
}
