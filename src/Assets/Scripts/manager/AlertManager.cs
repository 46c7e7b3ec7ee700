/*
 * Shows a modal alert from one of two prefabs through PopupManager. It fills the alert's Title and
 * Message texts and wires OkBtn, plus CancelBtn for OKCancel, to the given callbacks; remove
 * closes the alert by the same window name.
 */
using System;
using UnityEngine.UI;

namespace Assets.Scripts.manager
{
    public class AlertManager
    {
        public enum AlertType { OK, OKCancel }

        private static string windowName(AlertType type)
        {
            return type == AlertType.OK ? PopupWindowName.ALERT_OK : PopupWindowName.ALERT_OK_CANCEL;
        }

        public static void add(AlertType type, string message, string title, Action ok, Action cancel = null)
        {
            UnityEngine.Transform alert = PopupManager.addWindow(windowName(type), true).transform;
            alert.Find("Title").GetComponent<Text>().text = title;
            alert.Find("Message").GetComponent<Text>().text = message;
            setButton(alert.Find("OkBtn").GetComponent<Button>(), ok);
            if (type == AlertType.OKCancel)
            {
                setButton(alert.Find("CancelBtn").GetComponent<Button>(), cancel);
            }
        }

        private static void setButton(Button btn, Action callback)
        {
            // addWindow hands back an alert that is already open, so old listeners are cleared
            // first; otherwise a reused alert would also run the previous callbacks.
            btn.onClick.RemoveAllListeners();
            if (callback != null)
            {
                btn.onClick.AddListener(() => callback());
            }
        }

        public static void remove(AlertType type)
        {
            PopupManager.removeWindow(windowName(type));
        }
    }
}
