using Assets.Scripts.manager;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Result screen popup for a new best match score.
/// </summary>
public class NewRecordController : MonoBehaviour {

	void Start () {
		transform.Find("Share/Btn_Out").GetComponent<Button>().onClick.AddListener(()=>{
			PopupManager.removeWindow(PopupWindowName.NEW_RECORD);
		});
	}

	public void setData(int totalPoint){
		transform.Find("Score").GetComponent<Text>().text = totalPoint.ToString();
	}
}
