/*
 * Sends the player back to the Login scene when the socket-close event fires. It registers its
 * listener on the shared EventDispatcher in Start, pumps the dispatcher each frame and unregisters
 * in OnDestroy.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Assets.Scripts.manager;

public class PopupPanelController : MonoBehaviour
{
    public static string EVENT_SOKET_CLOSE = "event_soket_close";

    // Use this for initialization
    void Start()
    {
        initEventListener();
    }
	
    // Update is called once per frame
    void Update()
    {
        EventDispatcher.Instance().OnTick();
    }

    void initEventListener()
    {
        EventDispatcher.Instance().RegistEventListener(EVENT_SOKET_CLOSE, soketCloseHandler);
    }

    void reoveEventListener()
    {
        EventDispatcher.Instance().removeEventListener(EVENT_SOKET_CLOSE, soketCloseHandler);
    }

    /// <summary>
    /// Marks the game over first, so a pending relive countdown in ReliveController.dead does not
    /// open, then runs GameController's back handler if one is in the scene and shows an alert
    /// whose OK reloads Login.
    /// </summary>
    void soketCloseHandler(EventBase eb)
    {
        GameContoller.isGameover = true;
        GameObject controller = GameObject.Find("GameController");
        if (controller != null)
        {
            controller.GetComponent<GameContoller>().btnBackHandler(false);
        }
        AlertManager.add(AlertManager.AlertType.OK, "网络异常，请检查你的网络。", "提 示", reLogin, null);
    }

    void reLogin()
    {
        AlertManager.remove(AlertManager.AlertType.OK);
        SceneManager.LoadScene("Login");
    }

    void OnDestroy()
    {
        reoveEventListener();
    }


}
