/*
 * Fills a prop info popup from config lookups by prop id: the title, the description and a freshly
 * loaded icon. A click on the panel's own Button closes it.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.tool;
using Assets.Scripts.manager;
using Assets.Scripts.tool;

public class EquipInfoPanelController : MonoBehaviour {

	// Use this for initialization
	void Start () {

		GetComponent<Button>().onClick.AddListener(() =>
        {
			PopupManager.removeWindow(PopupWindowName.EQUIP_INFO_PANEL);
		});		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void initData(int propId){
        transform.Find("Title").GetComponent<Text>().text = PropTool.getConfigByPropid("name", propId);
		transform.Find("Info").GetComponent<Text>().text = PropTool.getConfigByPropid("propDsc", propId);
        Transform tf = transform.Find("Icon");
		// The Icon's own Image is hidden and its old children are cleared before the new icon is
		// attached.
		tf.GetComponent<Image>().enabled = false;
        Tool.removeAllChild(tf);
        PropTool.getPropIcon(propId, tf);
    }


}
