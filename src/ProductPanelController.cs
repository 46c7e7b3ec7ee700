using UnityEngine;
using Assets.Scripts.manager;

public class ProductPanelController : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // The whole popup is a button, so tapping anywhere on it closes it.
        GetComponent<UnityEngine.UI.Button>().onClick.AddListener(delegate
        {
            PopupManager.removeWindow(PopupWindowName.PRODUCTION_PANEL);
        });
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
