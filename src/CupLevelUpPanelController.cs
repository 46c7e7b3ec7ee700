/*
 * Shows a cup popup. setData stores the cup sid, and Start, which runs later, looks up the Cup
 * record, swaps the Trophy placeholder for the loaded icon, shows the cup name and wires the
 * share-out button to close the popup.
 */
using Assets.Scripts.tool;
using DataBase;
using UnityEngine;
using UnityEngine.UI;

public class CupLevelUpPanelController : MonoBehaviour {

	private uint cupSid;

	public CupLevelUpPanelController () {}

	// Use this for initialization
	void Start () {	
		Cup cup = Cup.get ((int)cupSid);
		Tool.removeAllChild(this.transform.Find("Trophy"));
		GameObject iconClone = Tool.getObjectResource("Icon/"+cup.CupIcon,this.transform.Find("Trophy"));
		// The placeholder Image is hidden so that only the instantiated icon child is visible.
		transform.Find("Trophy").gameObject.GetComponent<Image>().enabled = false;
		transform.Find("Name").GetComponent<Text>().text = cup.Name;
		transform.Find("Share/Btn_Out").GetComponent<Button>().onClick.AddListener(()=>{
			Assets.Scripts.manager.PopupManager.removeWindow(gameObject.GetComponent<PopupPanelNameController>().panelName);
		});
	}

	// Update is called once per frame
	void Update () {
	
	}


	public void setData(uint cupSid){
		this.cupSid = cupSid;
	}
}
