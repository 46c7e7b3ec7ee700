/*
 * Shows one tab panel at a time and gives its button enableSprite, while every other button gets
 * disableSprite. The caller builds both dictionaries and passes them in, and setTableIndex then
 * walks them by key.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Assets.Scripts.components
{
    class TabComponent
    {
        private Dictionary<int, Transform> tabDic = new Dictionary<int, Transform>();
        private Dictionary<int, GameObject> tabBtn = new Dictionary<int, GameObject>();

        private Sprite enableSprite;
        private Sprite disableSprite;

        /// <summary>
        /// Starts at -1 so that the first setTableIndex call, even with index 0, is never skipped
        /// by the same-index check.
        /// </summary>
        public int curIndex=-1;

        public TabComponent(Dictionary<int, Transform> tabDic, Dictionary<int, GameObject> tabBtn,Sprite enableSprite,Sprite disableSprite) 
        {
            this.tabDic = tabDic;
            this.tabBtn = tabBtn;
            this.enableSprite = enableSprite;
            this.disableSprite = disableSprite;
        }

        public void setTableIndex(int index=0)
        {
            if(curIndex==index)
            {
                return;
            }

            // Keys are read as 0 to Count-1, so both dictionaries need exactly those keys, with
            // tabBtn holding at least as many as tabDic. With four tabs, index 2 shows tab 2 and
            // hides tabs 0, 1 and 3.
            for (int i = 0; i < tabDic.Count; i++)
            {
                if (i == index)
                {
                    tabDic[i].gameObject.SetActive(true);
                    tabBtn[i].GetComponent<UnityEngine.UI.Image>().overrideSprite = enableSprite;

                }
                else
                {
                    tabDic[i].gameObject.SetActive(false);
                    tabBtn[i].GetComponent<UnityEngine.UI.Image>().overrideSprite = disableSprite;
                }
            }
            curIndex = index;
        }

    }
}
