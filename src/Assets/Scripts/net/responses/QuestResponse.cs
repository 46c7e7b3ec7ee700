/*
 * Stores a ResRoleQuests reply on PlayerManager before queuing it under QUEST_ROLE_QUESTS, so a
 * listener run by OnTick already finds it there; other messages are dropped.
 */
using Assets.Scripts.manager;
using com.obrerio.miner.pbm;

namespace Assets.Scripts.net.responses
{
    /// <summary>
    /// Group 1500: the role's quests.
    /// </summary>
    public class QuestResponse : IResponse
    {
        public static string QUEST_ROLE_QUESTS = "quest_role_quests";

        public void handler(object meg)
        {
            if (meg is ResRoleQuests)
            {
                PlayerManager.getInstance().RoleQuests = (ResRoleQuests)meg;
                EventDispatcher.Instance().DispatchEvent(QUEST_ROLE_QUESTS, meg);
            }
        }
    }
}
