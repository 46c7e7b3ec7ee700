/*
 * Routes the login and role group on the receive thread. Login results and role info are stored on
 * PlayerManager, and currency updates patch the stored role info; the other replies are only
 * queued as events for OnTick.
 */
using Assets.Scripts.manager;
using com.obrerio.miner.pbm;

namespace Assets.Scripts.net.responses
{
    /// <summary>
    /// Group 1000: login, role, currency and the notice address.
    /// </summary>
    public class RoleBaseInfoResponse : IResponse
    {
        public static string EVENT_CREATE_ROLE_RESULT = "event_create_role_result";
        public static string EVENT_ROLE_INFO = "event_role_info";
        public static string EVENT_RENAME_RESULT = "event_rename_result";
        public static string EVENT_UPDATA_CURRENCY = "event_updata_currency";
        public static string EVENT_NOTICE_URL = "event_notice_url";

        public void handler(object meg)
        {
            PlayerManager player = PlayerManager.getInstance();
            if (meg is ResLoginResultMessage)
            {
                // No event is raised for the login result; the socket sets it back to null when
                // the connection drops.
                player.LoginResult = (ResLoginResultMessage)meg;
            }
            else if (meg is ResCreateResultMessage)
            {
                EventDispatcher.Instance().DispatchEvent(EVENT_CREATE_ROLE_RESULT, meg);
            }
            else if (meg is ResRoleInfoMessage)
            {
                player.RoleInfo = (ResRoleInfoMessage)meg;
                // GameConst.MY_NAME follows each role info reply and is set before listeners hear
                // of it.
                GameConst.MY_NAME = player.RoleInfo.role_name;
                EventDispatcher.Instance().DispatchEvent(EVENT_ROLE_INFO, meg);
            }
            else if (meg is ResModifyRoleNameResultMessage)
            {
                EventDispatcher.Instance().DispatchEvent(EVENT_RENAME_RESULT, meg);
            }
            else if (meg is ResCurrency)
            {
                // Currency that arrives before any role info is not kept, though its event still
                // goes out.
                if (player.RoleInfo != null)
                {
                    player.RoleInfo.gold = ((ResCurrency)meg).golds;
                    player.RoleInfo.diamond = ((ResCurrency)meg).diamonds;
                }
                EventDispatcher.Instance().DispatchEvent(EVENT_UPDATA_CURRENCY, meg);
            }
            else if (meg is ResGameNotice)
            {
                EventDispatcher.Instance().DispatchEvent(EVENT_NOTICE_URL, meg);
            }
        }
    }
}
