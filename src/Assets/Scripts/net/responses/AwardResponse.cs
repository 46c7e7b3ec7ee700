/*
 * Queues a ResSendAwardByQuest reply under EVENT_AWARD_GET for EventDispatcher's OnTick; any other
 * message routed here is dropped and nothing is stored.
 */
using Assets.Scripts.manager;
using com.obrerio.miner.pbm;

namespace Assets.Scripts.net.responses
{
    /// <summary>
    /// Group 1200: quest award claims.
    /// </summary>
    public class AwardResponse : IResponse
    {
        public static string EVENT_AWARD_GET = "event_award_get";

        public void handler(object meg)
        {
            if (meg is ResSendAwardByQuest)
            {
                EventDispatcher.Instance().DispatchEvent(EVENT_AWARD_GET, meg);
            }
        }
    }
}
