/*
 * Sends the score board as EVENT_RANK_LIST and the player's own rank as EVENT_RANK_SELF through
 * EventDispatcher's queue. Neither is kept, so a listener must be registered when OnTick delivers
 * it.
 */
using Assets.Scripts.manager;
using com.obrerio.miner.pbm;

namespace Assets.Scripts.net.responses
{
    /// <summary>
    /// Group 1700: rank boards.
    /// </summary>
    public class RankResponse : IResponse
    {
        public static string EVENT_RANK_LIST = "event_rank_list";
        public static string EVENT_RANK_SELF = "event_rank_self";

        public void handler(object meg)
        {
            if (meg is ResScoreRanklist)
            {
                EventDispatcher.Instance().DispatchEvent(EVENT_RANK_LIST, meg);
            }
            else if (meg is ResRoleRank)
            {
                EventDispatcher.Instance().DispatchEvent(EVENT_RANK_SELF, meg);
            }
        }
    }
}
