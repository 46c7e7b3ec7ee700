/*
 * Keeps live popups in a static name-to-object map. addWindow instantiates the named prefab under
 * the given parent, or under the CanvasFront object, only when no live window has that name;
 * otherwise it returns the existing one. removeWindow destroys the window and forgets its name.
 */
using System.Collections.Generic;
using Assets.Scripts.tool;
using UnityEngine;

namespace Assets.Scripts.manager
{
    /// <summary>
    /// One window per name, made from the prefab the name gives.
    /// </summary>
    public class PopupManager
    {
        public const string CANVAS_NAME = "CanvasFront";
        private static Dictionary<string, GameObject> windows = new Dictionary<string, GameObject>();

        public static GameObject addWindow(string name, bool modal = false, Transform parent = null)
        {
            GameObject go = getWindow(name);
            if (go == null)
            {
                // With no parent given and no CanvasFront object in the scene, this throws.
                go = Tool.getObjectResource(name, parent != null ? parent : GameObject.Find(CANVAS_NAME).transform);
                go.GetComponent<PopupPanelNameController>().panelName = name;
                windows[name] = go;
            }
            return go;
        }

        public static void removeWindow(string name)
        {
            GameObject go = getWindow(name);
            if (go != null)
            {
                Object.Destroy(go);
            }
            windows.Remove(name);
        }

        //已销毁的窗口(如切换场景后)返回 null
        public static GameObject getWindow(string name)
        {
            GameObject go;
            windows.TryGetValue(name, out go);
            // Unity's overloaded != turns a destroyed entry into a real null, so callers can use
            // plain null checks.
            return go != null ? go : null;
        }
    }
}
