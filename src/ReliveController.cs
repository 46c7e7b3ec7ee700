/*
 * Runs the death panel: dead stores the victim, killer and score, waits two seconds and, unless
 * the game is over, shows the panel and starts a one-second countdown. When the countdown runs out
 * the player revives for free. The pay button instead sends a revive request if the player has
 * enough diamonds, and a successful reply on the relive event closes the panel the same way. Start
 * fills the labels and hides the panel, and OnDestroy removes the event listener.
 */
using System.Collections;
using com.obrerio.miner.pbm;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts;
using Assets.Scripts.net.responses;
using Assets.Scripts.manager;
using Assets.Scripts.tool;

public class ReliveController : MonoBehaviour
{
    private PlayerController playerCon;
    private int timeLeft;
    private int reliveDiamand = GameConfig.reviveNeedDiamond;
    private Text timeLab;
    private Text scoreLab;
    private Text hitName;

    private PlayerController playerConself;
    private PlayerController hitPlayer;
    private int totalPoint;

    // Use this for initialization
    void Start()
    {
        Debug.Log("ReliveController.init");

        timeLab = gameObject.transform.FindChild("Countdown").gameObject.GetComponent<Text>();
        scoreLab = gameObject.transform.FindChild("ScoreText").gameObject.GetComponent<Text>();
        hitName = gameObject.transform.FindChild("HitName").gameObject.GetComponent<Text>();
        gameObject.transform.FindChild("BtnPay/text").gameObject.GetComponent<Text>().text = reliveDiamand.ToString();
        // relive and reliveHandler use playerCon, copied here from playerConself, and the killer
        // label reads hitPlayer, so dead has to set both before Start runs.
        playerCon = playerConself;
        scoreLab.text = totalPoint.ToString();
        hitName.text = "你被<color=#FF3030FF>  " + hitPlayer.PlayerName + "  </color>击杀";
        gameObject.transform.FindChild("BtnPay").gameObject.GetComponent<Button>().onClick.AddListener(() =>
        {
            relive(true);
        });
        initEventListener();
        gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        EventDispatcher.Instance().OnTick();
    }

    void initEventListener()
    {
        EventDispatcher.Instance().RegistEventListener(BattleResponse.EVENT_RELIVE_RESULT, reliveHandler);
    }

    void removeEventListener()
    {
        EventDispatcher.Instance().removeEventListener(BattleResponse.EVENT_RELIVE_RESULT, reliveHandler);
    }

    void reliveHandler(EventBase eb)
    {
        ResReviveResult result = eb.eventValue as ResReviveResult;
        if (result.result == Result.SUCCESS)
        {
            PopupManager.removeWindow(PopupWindowName.RELIVE_PANEL);
            playerCon.relive();
            CancelInvoke();
        }
        else
        {
            Tool.serverNoticeStandard(result.result, false);
        }
    }

    public IEnumerator dead(PlayerController playerConself, PlayerController hitPlayer, int totalPoint)
    {
        this.playerConself = playerConself;
        this.hitPlayer = hitPlayer;
        this.totalPoint = totalPoint;
        timeLeft = 5;
        yield return new WaitForSeconds(2);
        if (!GameContoller.isGameover)
        {
            // timeReduce runs at once and then every second until relive or reliveHandler calls
            // CancelInvoke.
            InvokeRepeating("timeReduce", 0f, 1f);
            gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// With timeLeft at 5 it shows 5, 4, 3, 2, 1 over the first five calls; on the sixth call
    /// timeLeft is 0, so the player revives for free.
    /// </summary>
    void timeReduce()
    {
        if (timeLeft > 0)
        {
            timeLab.text = timeLeft.ToString();
        }
        else
        {
            relive();
        }
        timeLeft--;
    }

    void relive(bool isPay = false)
    {
        // The countdown keeps running while a paid revive waits for its reply, so it can still end
        // in a free revive.
        if (isPay)
        {
            if(PlayerManager.getInstance().RoleInfo.diamond >= reliveDiamand)
            { 
                ReqRevive reqRevive = new ReqRevive();
                NetManager.clientSocket.WriteSend(reqRevive);
            }
            else
            {
                Tool.noticeStandard("你需要 "+reliveDiamand+" 钻石");
            }
        }
        else
        {
            PopupManager.removeWindow(PopupWindowName.RELIVE_PANEL);
            playerCon.relive();
            CancelInvoke();
        }
    }

    void OnDestroy()
    {
        removeEventListener();
    }
}
