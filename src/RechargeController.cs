/*
 * Wires the recharge popup: the close button removes the panel through PopupManager, and each
 * purchase button shows a standard notice.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.manager;
using Assets.Scripts;
using Assets.Scripts.tool;

public class RechargeController : MonoBehaviour {

	// Use this for initialization
	void Start () {

        transform.Find("Recharge/ButtonClose").GetComponent<Button>().onClick.AddListener(() => { PopupManager.removeWindow(PopupWindowName.RECHARGE_PANEL); });
        // Buttons are named Button1 through Button6.
        for (int i = 1; i < 7; i++)
        {
            transform.Find("Recharge/Button" + i).GetComponent<Button>().onClick.AddListener(delegate () { Tool.noticeStandard("敬请期待！"); });
        }

    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
