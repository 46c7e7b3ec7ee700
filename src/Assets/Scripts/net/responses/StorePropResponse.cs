using Assets.Scripts.manager;
using com.obrerio.miner.pbm;

namespace Assets.Scripts.net.responses
{
    /// <summary>
    /// Group 1300: props in the store, buying and wearing. After a wear the open store list is
    /// asked for again, as its worn marks change (the server sends the new wear info itself).
    /// </summary>
    public class StorePropResponse : IResponse
    {
        public static string EVENT_WEAR_LIST = "event_wear_list";
        public static string EVENT_STORE_PORP_LIST = "event_store_porp_list";
        public static string EVENT_STORE_PORP_BUY_RESULT = "event_store_porp_buy_result";

        public void handler(object meg)
        {
            PlayerManager player = PlayerManager.getInstance();
            if (meg is ResWearInfo)
            {
                player.resWearInfo = (ResWearInfo)meg;
                EventDispatcher.Instance().DispatchEvent(EVENT_WEAR_LIST, meg);
            }
            else if (meg is ResPropList)
            {
                player.resPropList = (ResPropList)meg;
                EventDispatcher.Instance().DispatchEvent(EVENT_STORE_PORP_LIST, meg);
            }
            else if (meg is ResBuyPropResultMessage)
            {
                EventDispatcher.Instance().DispatchEvent(EVENT_STORE_PORP_BUY_RESULT, meg);
            }
            else if (meg is ResWearing && ((ResWearing)meg).result == Result.SUCCESS && player.resPropList != null)
            {
                ReqPropList req = new ReqPropList();
                req.propType = player.resPropList.propType;
                NetManager.clientSocket.WriteSend(req);
            }
        }
    }
}
