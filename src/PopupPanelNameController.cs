using UnityEngine;

/// <summary>
/// Holds a panel name set in the Inspector. It has no behaviour of its own.
/// </summary>
public class PopupPanelNameController : MonoBehaviour {
    public string panelName = string.Empty;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnDestroy()
    {

    }
}
