/*
 * Holds one season award and, when its info button is clicked, opens the equipment info popup for
 * the award's prop sid.
 */
using com.obrerio.miner.pbm;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.manager;
using Assets.Scripts;

public class SeasonAwardItemController : MonoBehaviour {

    private SeasonAward seasonAward;

    // Use this for initialization
    void Start()
    {
        transform.Find("ButtonInfo").GetComponent<Button>().onClick.AddListener(() => {
            GameObject equipInfoPanel = PopupManager.addWindow(PopupWindowName.EQUIP_INFO_PANEL);
            // Reads seasonAward at click time, so setData must have been called by then.
            equipInfoPanel.GetComponent<EquipInfoPanelController>().initData((int)seasonAward.award.propSid);
        });
    }

    // Update is called once per frame
    void Update () {

    }

    public void setData(SeasonAward seasonAward)
    {
        this.seasonAward = seasonAward;
    }
}
