/*
 * Routes season replies. Season info and the player's season record are stored on PlayerManager
 * before their events are queued, while ranking, join and award replies are only queued for
 * OnTick; any other message is dropped.
 */
using Assets.Scripts.manager;
using com.obrerio.miner.pbm;

namespace Assets.Scripts.net.responses
{
    /// <summary>
    /// Group 1800: seasons.
    /// </summary>
    public class SeasonResponse : IResponse
    {
        public static string EVENT_SEASON_INFO = "event_season_info";
        public static string EVENT_SEASON_ROLEINFO = "event_season_roleinfo";
        public static string EVENT_SEASON_RANKING = "event_season_ranking";
        public static string EVENT_SEASON_JOIN = "event_season_join";
        public static string EVENT_SEASON_AWARD = "event_season_award";

        public void handler(object meg)
        {
            if (meg is ResSeasonInfo)
            {
                PlayerManager.getInstance().resSeasonInfo = (ResSeasonInfo)meg;
                EventDispatcher.Instance().DispatchEvent(EVENT_SEASON_INFO, meg);
            }
            else if (meg is ResRoleInfo)
            {
                // This record goes to resSeasonRoleInfo, apart from RoleInfo, which holds the
                // ResRoleInfoMessage.
                PlayerManager.getInstance().resSeasonRoleInfo = (ResRoleInfo)meg;
                EventDispatcher.Instance().DispatchEvent(EVENT_SEASON_ROLEINFO, meg);
            }
            else if (meg is ResSeasonRank)
            {
                EventDispatcher.Instance().DispatchEvent(EVENT_SEASON_RANKING, meg);
            }
            else if (meg is ResJoinSeasonMessage)
            {
                // The join reply does not change PlayerManager.isJoinSeason here.
                EventDispatcher.Instance().DispatchEvent(EVENT_SEASON_JOIN, meg);
            }
            else if (meg is ResGetAward)
            {
                // Award replies are not stored, so only a listener present at delivery sees them.
                EventDispatcher.Instance().DispatchEvent(EVENT_SEASON_AWARD, meg);
            }
        }
    }
}
