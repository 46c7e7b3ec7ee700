/*
 * Runs the store panel for one PropType. Each time it is enabled it raises isUpdata, and the next
 * Update sends a ReqPropList request. The prop-list response event then makes upDataView rebuild
 * the horizontal list from the Store table, with one EquipItem per PropId. Each item is marked
 * buy, equip or in-use by checking the player's owned props. For the equipped prop,
 * PlayerManager's wearDic is updated and the static upDataHoeHandler event is raised. Update also
 * ticks the EventDispatcher every frame.
 */
using System.Collections.Generic;
using Assets.Scripts.manager;
using Assets.Scripts.net.responses;
using Assets.tool;
using com.obrerio.miner.pbm;
using DataBase;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.tool;
using Assets.Scripts.events;

public class StoreController : MonoBehaviour {

	private GameObject equipItemPre;

	/// <summary>
	/// Set in OnEnable and cleared in Update, so each enable sends exactly one list request, and it
	/// goes out from Update.
	/// </summary>
	private bool isUpdata = false;
	private bool isServerPropList = false;

	public PropType propType;

	/// <summary>
	/// Static, so it is shared by every StoreController; upDataHoeHandler adds and removes
	/// subscribers.
	/// </summary>
	private static MyEventArgs.MyHandler eh;

	public void Start () {
		Debug.Log("void Start"+propType);
		equipItemPre = (GameObject)Resources.Load ("Store/EquipItem");
		initBtnListener ();
		initEventListener ();
	}

	public void setTitle(string titleStr){
		transform.Find("Equip/Title").gameObject.GetComponent<Text>().text = titleStr;
	}
	
	// Update is called once per frame
	void Update () {
		// The dispatcher is ticked from here every frame while this panel is active.
		EventDispatcher.Instance().OnTick();
		if (isUpdata) {
			this.isUpdata = false;
			reqData();
		}
	}

	private void initEventListener(){
		EventDispatcher.Instance().RegistEventListener(StorePropResponse.EVENT_STORE_PORP_LIST,propListHandler);
	}

	private void removeEventListener(){
		EventDispatcher.Instance().removeEventListener(StorePropResponse.EVENT_STORE_PORP_LIST,propListHandler);
	}
	#region  websocket hanlder

	private void propListHandler(EventBase eb){
		upDataView ();
	}

	#endregion

	private void reqData(){
		ReqPropList reqPropList  = new ReqPropList ();
		reqPropList.propType = propType;
		NetManager.clientSocket.WriteSend (reqPropList);
	}

	void OnEnable(){
		Debug.Log ("StoreController OnEnable");
		this.isUpdata = true;
	}

	private void initBtnListener(){
        transform.Find("Equip/ButtonClose").gameObject.GetComponent<Button>().onClick.AddListener(() =>
        {
            PopupManager.removeWindow(PopupWindowName.STORE_PANEL);
		});
	}

	private void upDataView(){
		//清空scrollview列表
        GameObject content = transform.FindChild("Equip/EquipScrollView/Content").gameObject;
        // Old items are removed and the content width is reset to 0, because each new item below
        // widens it again.
        Tool.removeAllChild(content.transform);
        Vector2 contentSize = content.transform.rectTransform().sizeDelta;
        content.transform.rectTransform().sizeDelta = new Vector2(0, contentSize.y);
        List<DataBase.Store> shopListTemp = new List<Store>();
        List<GameObject> goList = new List<GameObject>();
		// Scans the whole Store table. For rows A (permanent), A (7 days) and B, two items are
		// built, and the item for A holds both of its rows.
		for (int i = 0; i < DataBase.Store.Count; i++) {
			if (propType.ToString() == DataBase.Store.get(i).PropType) {
                bool isExisting = false;
                // shopListTemp and goList are filled together, so index j points to the item built
                // for shopListTemp[j].
                for (int j = 0; j < shopListTemp.Count; j++) {
                    Store st = DataBase.Store.get(i);
                    if (st.PropId == shopListTemp[j].PropId) {
                        goList[j].GetComponent<EquipItemController>().addStoreData(DataBase.Store.get(i));
                        isExisting = true;
                        break;
                    }
                }
                if (isExisting) {
                    continue;
                }
				contentSize = content.transform.rectTransform().sizeDelta;
				GameObject equipItemClone = (GameObject)Instantiate (equipItemPre,content.transform);
                shopListTemp.Add(DataBase.Store.get(i));
                goList.Add(equipItemClone);
				equipItemClone.GetComponent<EquipItemController>().propType = this.propType;
				equipItemClone.GetComponent<EquipItemController>().addStoreData(DataBase.Store.get(i));
				PropData propData = getPropDataByPropid(DataBase.Store.get(i).PropId);
				equipItemClone.GetComponent<EquipItemController>().propData = propData;
				equipItemClone.GetComponent<EquipItemController>().propSid = DataBase.Store.get(i).PropId;
				equipItemClone.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
                // Each new item adds 450 to the width, so three items give a content width of
                // 1350.
                content.transform.rectTransform().sizeDelta = new Vector2(contentSize.x + 450, contentSize.y);
                equipItemClone.transform.FindChild("PropName").gameObject.GetComponent<Text>().text = PropTool.getConfigByPropid("name", DataBase.Store.get(i).PropId);
                string iconName = PropTool.getConfigByPropid("icon", DataBase.Store.get(i).PropId);
                //加载icon
				GameObject iconClone = Tool.getObjectResource("Icon/" + iconName,equipItemClone.transform);
				iconClone.transform.localPosition = new Vector3(0,95,0);
                //显示按钮状态
				if(propData == null){
                    equipItemClone.GetComponent<EquipItemController>().setType(EquipItemController.TYPE_BUY);
				}else if(propData.equip){
					equipItemClone.GetComponent<EquipItemController>().setType(EquipItemController.TYPE_INUSE);
                    PlayerManager.getInstance().wearDic[propType] = DataBase.Store.get(i).PropId;
                    MyEventArgs mea = new MyEventArgs (null);
					// eh is invoked without a null check, so at least one handler must be
					// subscribed before an equipped prop is listed.
					eh(this,mea);
				}else{
					equipItemClone.GetComponent<EquipItemController>().setType(EquipItemController.TYPE_EQUIP);
				}
                
			}
		}
    }

	/// <summary>
	/// 通过prop表的ID得到ResProplist
	/// </summary>
	private PropData getPropDataByPropid(int propSid){
		// Linear search that returns the first owned prop with this sid, or null when the player
		// owns none.
		List<PropData> props = PlayerManager.getInstance ().resPropList.props;
		foreach (PropData propData in props) {
			if(propData.propSid == propSid){
                return propData;
			}
		}
        return null;
	}

	private void updataPropList(){

	}

	void OnDestroy(){
		removeEventListener ();
	}

	//自定义换装事件
	public static event MyEventArgs.MyHandler upDataHoeHandler {
		// Synchronized on a static accessor locks on the type, so subscribing and unsubscribing
		// from different threads do not interleave.
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		add{ eh +=value;}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		remove{eh -=value;}
	}
}
