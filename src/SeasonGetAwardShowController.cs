/*
 * Shows the season rewards in up to four award boxes. setData supplies the list, and Start closes
 * the panel through the share button and fills the boxes once. Currency awards take one box each
 * for non-zero gold and diamonds, and prop awards take one box showing their duration in days.
 */
using Assets.Scripts.manager;
using Assets.Scripts.tool;
using Assets.tool;
using com.obrerio.miner.pbm;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SeasonGetAwardShowController : MonoBehaviour {

    private List<SeasonAward> seasonAwards;

    // Use this for initialization
    void Start()
    {
        transform.Find("Share/Btn_Out").GetComponent<Button>().onClick.AddListener(() => { PopupManager.removeWindow(PopupWindowName.SEASON_AWARD_SHOW_PANEL); });
        initView();
    }

    private void initView()
    {
        // All four boxes are hidden first so any left unfilled stay hidden.
        for (int i = 1; i < 5; i++)
        {
            transform.Find("AwardBox" + i).gameObject.SetActive(false);
        }
        // Next box to fill. A gold award can take two boxes, one for gold and one for diamonds;
        // filling stops after the fourth box.
        int index = 1;
        for (int i = 0; i < seasonAwards.Count && index < 5; i++)
        {
            if (seasonAwards[i].award.awardType == AwardTypes.CURRENCY)
            {
                if (seasonAwards[i].award.gold != 0)
                {
                    Transform ts = transform.Find("AwardBox" + index);
                    ts.gameObject.SetActive(true);
                    ts.Find("Info").GetComponent<Text>().text = seasonAwards[i].award.gold.ToString();
                    GameObject icon = Tool.getObjectResource("Icon/icon_rewardG", ts);
                    // As first sibling, the icon is drawn beneath the box's other children, such
                    // as the Info text.
                    icon.transform.SetAsFirstSibling();
                    icon.transform.rectTransform().sizeDelta = new Vector2(150, 150);
                    index++;
                }
                // The gold entry may already have used the fourth box, so the diamond entry checks
                // index again.
                if (seasonAwards[i].award.diamond != 0 && index < 5)
                {
                    Transform ts = transform.Find("AwardBox" + index);
                    ts.gameObject.SetActive(true);
                    ts.Find("Info").GetComponent<Text>().text = seasonAwards[i].award.diamond.ToString();
                    string iconName = string.Empty;
                    // Diamond icon by amount: below 100, 100–199, 200–499, then 500 or more; e.g.
                    // 150 picks icon_rewardD.
                    if (seasonAwards[i].award.diamond < 100)
                    {
                        iconName = "icon_rewardB";
                    }
                    else if (seasonAwards[i].award.diamond < 200)
                    {
                        iconName = "icon_rewardD";
                    }
                    else if (seasonAwards[i].award.diamond < 500)
                    {
                        iconName = "icon_rewardE";
                    }
                    else
                    {
                        iconName = "icon_rewardF";
                    }
                    GameObject icon = Tool.getObjectResource("Icon/" + iconName, ts);
                    icon.transform.SetAsFirstSibling();
                    icon.transform.rectTransform().sizeDelta = new Vector2(150, 150);
                    index++;
                }
            }
            else if (seasonAwards[i].award.awardType == AwardTypes.PROP)
            {
                // No index check is needed here because the loop condition has just confirmed
                // index < 5.
                Transform ts = transform.Find("AwardBox" + index);
                ts.gameObject.SetActive(true);
                ts.Find("Info").GetComponent<Text>().text = seasonAwards[i].award.time + " day";
                GameObject icon = PropTool.getPropIcon((int)seasonAwards[i].award.propSid, ts);
                icon.transform.SetAsFirstSibling();
                icon.transform.rectTransform().sizeDelta = new Vector2(150, 150);
                index++;
            }
        }
    }

    // Update is called once per frame
    void Update () {
		
	}

    /// <summary>
    /// Must be called before Start runs, because initView reads seasonAwards there.
    /// </summary>
    public void setData(List<SeasonAward> awards)
    {
        this.seasonAwards = awards;
    }
}
