/*
 * Shows a quest marker. setQuest binds the Quest record and shows the closed sprite, and
 * setQuestData then picks a sprite from the player's progress. A click enlarges the marker to 1.5x
 * and dispatches EVENT_QUESTITEM_CLICK with the Quest record as the event value.
 */
using UnityEngine;
using com.obrerio.miner.pbm;
using UnityEngine.UI;
using Assets.Scripts.events;
using Assets.Scripts.tool;
using Assets.Scripts.manager;

public class QuestItemController : MonoBehaviour
{

	public static string EVENT_QUESTITEM_CLICK = "EVENT_QUESTITEM_CLICK";

	public Sprite spriteClose;
	public Sprite spriteCur;
	public Sprite spriteFinish;
	public Sprite spriteCanAward;

	public QuestData questData;
	public DataBase.Quest quest;

	// Use this for initialization
	void Start ()
	{
		gameObject.GetComponent<Button> ().onClick.AddListener (() => {
			transform.localScale = new Vector3 (1.5f, 1.5f, 1.5f);
			EventDispatcher.Instance ().DispatchEvent (EVENT_QUESTITEM_CLICK, quest);
		});
	}

	// Update is called once per frame
	void Update ()
	{
	
	}

	public void setQuest(DataBase.Quest quest){
		this.quest = quest;
		setIcon (0);
	}

	public void setQuestData (QuestData questData){
		this.questData = questData;
		// The award state wins over the finished state. A quest that is finished and has an award
		// waiting gets sprite 3, not 2.
		if (questData.canGetAward) {
			setIcon(3);
		} else if(questData.finish){
			setIcon(2);
		} else {
			setIcon(1);
		}
	}

	/// <summary>
	/// Types 0 to 3 map to closed, current, finished and can-award; any other value leaves the
	/// sprite unchanged.
	/// </summary>
	public void setIcon(int type){
		if (type == 0) {
			gameObject.GetComponent<Image>().overrideSprite = spriteClose;
		}else if (type == 1) {
			gameObject.GetComponent<Image>().overrideSprite = spriteCur;
		}else if (type == 2) {
			gameObject.GetComponent<Image>().overrideSprite = spriteFinish;
		}else if (type == 3) {
			gameObject.GetComponent<Image>().overrideSprite = spriteCanAward;
		}
	}
}
