using Assets.Scripts.manager;
using Assets.Scripts.tool;
using DataBase;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Result screen popup for a new rank tier: badge, tier name and score. setData may run again
/// while the window is open, so it fills the view itself.
/// </summary>
public class LevelUpController : MonoBehaviour {

	void Start () {
		transform.Find("Share/Btn_Out").GetComponent<Button>().onClick.AddListener(()=>{
			PopupManager.removeWindow(PopupWindowName.LEVEL_UP_PANEL);
		});
	}

	public void setData(Ranking ranking, uint accumulateScore){
		Transform iconTran = transform.Find("Icon");
		iconTran.gameObject.GetComponent<Image>().enabled = false;
		Tool.removeAllChild(iconTran);
		GameObject icon = Tool.getObjectResource("Icon/" + ranking.BadgeIcon, iconTran);
		icon.transform.Find("1").gameObject.SetActive(false);
		icon.transform.Find("2").gameObject.SetActive(false);
		icon.transform.Find("3").gameObject.SetActive(false);
		transform.Find("Name").GetComponent<Text>().text = ranking.Display;
		// The sub-step marker as on the result screen: sid%3 0 shows "1", 1 shows "3", 2 shows "2".
		if (ranking.MaxScore != -1) {
			int subStep = ranking.Sid % 3;
			icon.transform.Find(subStep == 0 ? "1" : subStep == 1 ? "3" : "2").gameObject.SetActive(true);
			transform.Find("Score").GetComponent<Text>().text = accumulateScore + "/" + ranking.MaxScore;
		} else {
			transform.Find("Score").GetComponent<Text>().text = ranking.MinScore + "/" + ranking.MinScore;
		}
	}
}
