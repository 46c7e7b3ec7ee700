using System.Collections.Generic;
using Assets.Scripts.login;
using com.obrerio.miner.pbm;

namespace Assets.Scripts.manager
{
    /// <summary>
    /// The player's data as the server last sent it; the response handlers fill it, the lobby reads it.
    /// </summary>
    public class PlayerManager
    {
        private static PlayerManager _instance;

        public static PlayerManager getInstance()
        {
            if (_instance == null)
            {
                _instance = new PlayerManager();
            }
            return _instance;
        }

        public LoginDataCenter LoginDataCenter;
        public ResLoginResultMessage LoginResult;
        public ResRoleInfoMessage RoleInfo;
        public ResRoleQuests RoleQuests;
        public ResWearInfo resWearInfo;
        public ResPropList resPropList;
        public ResCupInfo resCupInfo;
        public ResCurrentCupInfo resCurrentCupInfo;
        public ResSeasonInfo resSeasonInfo;
        public ResRoleInfo resSeasonRoleInfo;
        public bool isJoinSeason = false;

        /// <summary>Worn prop id per slot; 0 is nothing worn.</summary>
        public Dictionary<PropType, int> wearDic = new Dictionary<PropType, int>()
        {
            { PropType.BAG, 0 }, { PropType.LANTERN, 0 }, { PropType.ROLE_MODEL, 0 }, { PropType.WEAPON, 0 }
        };
    }
}
