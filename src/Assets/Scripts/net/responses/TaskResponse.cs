/*
 * Routes cup replies. The cup list and current cup are stored on PlayerManager before their events
 * are queued, while buy and level-up replies are only queued for OnTick.
 */
using Assets.Scripts.manager;
using com.obrerio.miner.pbm;

namespace Assets.Scripts.net.responses
{
    /// <summary>
    /// Group 1400: trophies (cups).
    /// </summary>
    public class TaskResponse : IResponse
    {
        public static string EVENT_CUP_BUY_RESULT = "event_cup_buy_result";
        public static string EVENT_CUP_INFOLIST = "event_cup_infolist";
        public static string EVENT_CUR_CUP_INFO = "event_cur_cup_info";
        public static string EVENT_CUP_LEVEL_UP = "event_cup_level_up";

        public void handler(object meg)
        {
            if (meg is ResBuyCup)
            {
                EventDispatcher.Instance().DispatchEvent(EVENT_CUP_BUY_RESULT, meg);
            }
            else if (meg is ResCupInfo)
            {
                // Each reply replaces the stored list whole; nothing is merged with the previous
                // one.
                PlayerManager.getInstance().resCupInfo = (ResCupInfo)meg;
                EventDispatcher.Instance().DispatchEvent(EVENT_CUP_INFOLIST, meg);
            }
            else if (meg is ResCurrentCupInfo)
            {
                PlayerManager.getInstance().resCurrentCupInfo = (ResCurrentCupInfo)meg;
                EventDispatcher.Instance().DispatchEvent(EVENT_CUR_CUP_INFO, meg);
            }
            else if (meg is ResCupLevelUp)
            {
                // A level-up reply is not stored, so only listeners registered when OnTick
                // delivers it will see it.
                EventDispatcher.Instance().DispatchEvent(EVENT_CUP_LEVEL_UP, meg);
            }
        }
    }
}
