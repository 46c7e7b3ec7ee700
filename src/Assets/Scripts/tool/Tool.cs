/*
 * Static helpers for the UI and game code: loading Resources prefabs, clearing children, and
 * loading a scene behind the loading popup. They also show timed text and picture notices on the
 * front or touch-control canvas, server result messages, weighted random picks and UTC millisecond
 * times. The green and red HUD notices each keep their last object so a new call replaces it.
 */
using System.Collections;
using Assets.Scripts.manager;
using com.obrerio.miner.pbm;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Assets.Scripts.tool
{
    public static class Tool
    {
        public static bool isLoading = false;

        //提示颜色: 0 成功, 1 普通, 2 警告
        private static Color[] NOTICE_COLORS = { GameConst.COLOR_GREEN, GameConst.COLOR_YELLOW, GameConst.COLOR_RED };
        //服务器结果提示, 按 Result 的值排列
        private static string[] RESULT_STRS = {
            "操作成功", "操作失败", "非法操作", "服务器错误", "角色已创建", "名字已存在",
            "金币不足", "钻石不足", "长度超出限制", "请先领取奖励", "赛季未开启" };
        private static GameObject greenObj;
        private static GameObject redObj;

        public static RectTransform rectTransform(this Transform transform)
        {
            return transform as RectTransform;
        }

        public static GameObject getObjectResource(string path, Transform parent)
        {
            // Resources.Load gives null for an unknown path, and Instantiate then throws, so each
            // path must name an asset in a Resources folder.
            return Object.Instantiate(Resources.Load(path), parent) as GameObject;
        }

        public static void removeAllChild(Transform transform)
        {
            for (int i = transform.childCount - 1; i >= 0; i--)
            {
                Object.Destroy(transform.GetChild(i).gameObject);
            }
        }

        /// <summary>
        /// Shows the loading window and loads the scene; the new scene's Start clears both.
        /// </summary>
        public static IEnumerator loadScene(string name)
        {
            isLoading = true;
            // The popup is kept by name, so a second call before the new scene clears it reuses
            // the same window.
            PopupManager.addWindow(PopupWindowName.LOADING_PANEL, true);
            yield return SceneManager.LoadSceneAsync(name);
        }

        private static GameObject notice(string path, string text, Transform parent, float seconds)
        {
            GameObject go = getObjectResource(path, parent);
            go.GetComponentInChildren<Text>().text = text;
            Object.Destroy(go, seconds);
            return go;
        }

        public static void noticeStandard(string text, Transform parent = null, int type = 1, float seconds = 2f)
        {
            if (parent == null)
            {
                parent = GameObject.Find(PopupManager.CANVAS_NAME).transform;
            }
            notice("SceneUI/Notice", text, parent, seconds).GetComponentInChildren<Text>().color = NOTICE_COLORS[type];
        }

        public static void serverNoticeStandard(Result result, bool showSuccess = false)
        {
            if (result != Result.SUCCESS || showSuccess)
            {
                // The Result value indexes RESULT_STRS directly, so every Result needs an entry;
                // success shows with notice type 0 and any failure with type 2.
                noticeStandard(RESULT_STRS[(int)result], null, result == Result.SUCCESS ? 0 : 2);
            }
        }

        //战斗界面提示: show 为 false 时清除
        private static GameObject hudNotice(GameObject old, string path, string text, float seconds, bool show)
        {
            if (old != null)
            {
                // Unity's != treats a notice already removed by its timer as null, so it is not
                // destroyed twice.
                Object.Destroy(old);
            }
            return show ? notice(path, text, GameObject.Find("EasyTouchControlsCanvas").transform, seconds) : null;
        }

        public static void greenNotice(string text, float seconds, bool show)
        {
            greenObj = hudNotice(greenObj, "SceneUI/NoticeGreen", text, seconds, show);
        }

        public static void redNotice(string text, float seconds, bool show)
        {
            redObj = hudNotice(redObj, "SceneUI/NoticeRed", text, seconds, show);
        }

        public static void picNotice(string path, float y)
        {
            GameObject go = getObjectResource(path, GameObject.Find("EasyTouchControlsCanvas").transform);
            go.transform.localPosition = new Vector3(0, y, 0);
            Object.Destroy(go, 2f);
        }

        /// <summary>
        /// Picks a row of {value, weight} by its weight and returns its value.
        /// </summary>
        public static int quzhongRandom(int[,] arr)
        {
            int total = 0;
            for (int i = 0; i < arr.GetLength(0); i++)
            {
                total += arr[i, 1];
            }
            // Range with int bounds excludes the top, so r runs from 0 to total-1. For example,
            // rows {7,1},{9,3} give a total of 4; r 0 picks 7, and r 1 to 3 pick 9.
            int r = UnityEngine.Random.Range(0, total);
            for (int i = 0; i < arr.GetLength(0); i++)
            {
                r -= arr[i, 1];
                if (r < 0)
                {
                    return arr[i, 0];
                }
            }
            // Reached when no weight takes r below zero, as when every weight is 0.
            return arr[0, 0];
        }

        //1970-01-01 UTC 起的毫秒数
        public static long toGMTTime(System.DateTime time)
        {
            // Fractions of a millisecond are cut off by the cast to long.
            return (long)(time.ToUniversalTime() - new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc)).TotalMilliseconds;
        }
    }
}
