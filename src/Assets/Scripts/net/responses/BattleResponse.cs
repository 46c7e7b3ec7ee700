/*
 * Queues a ResReviveResult reply under EVENT_RELIVE_RESULT for EventDispatcher's OnTick; any other
 * message routed here is dropped and nothing is stored.
 */
using Assets.Scripts.manager;
using com.obrerio.miner.pbm;

namespace Assets.Scripts.net.responses
{
    /// <summary>
    /// Group 1600: the match.
    /// </summary>
    public class BattleResponse : IResponse
    {
        public static string EVENT_RELIVE_RESULT = "event_relive_result";

        public void handler(object meg)
        {
            if (meg is ResReviveResult)
            {
                EventDispatcher.Instance().DispatchEvent(EVENT_RELIVE_RESULT, meg);
            }
        }
    }
}
