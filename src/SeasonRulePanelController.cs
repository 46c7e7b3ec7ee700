using UnityEngine;
using Assets.Scripts.manager;

public class SeasonRulePanelController : MonoBehaviour {

	// Use this for initialization
	void Start () {

        // Closes the rules popup through PopupManager when the close button is tapped.
        transform.Find("BtnClose").GetComponent<UnityEngine.UI.Button>().onClick.AddListener(delegate
        {
            PopupManager.removeWindow(PopupWindowName.SEASON_RULE_PANEL);
        });
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
