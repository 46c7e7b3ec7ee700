/*
 * Popup names. PopupManager uses each name both as its map key and as the prefab to load, so two
 * windows with the same name cannot be open together.
 */
namespace Assets.Scripts.manager
{
    /// <summary>
    /// Each window name is the Resources path of its prefab.
    /// </summary>
    public class PopupWindowName
    {
        /// <summary>
        /// AlertManager looks up Title, Message and OkBtn in both alert prefabs, and CancelBtn in
        /// AlertOkCancel.
        /// </summary>
        public const string ALERT_OK = "Popup/AlertOk";
        public const string ALERT_OK_CANCEL = "Popup/AlertOkCancel";
        public const string BUY_PANEL = "Popup/BuyPanel";
        public const string CUP_LEVEL_UP = "Popup/CupLevelUpPanel";
        public const string EQUIP_INFO_PANEL = "Popup/EquipInfoPanel";
        public const string LEVEL_UP_PANEL = "Popup/LevelUpPanel";
        /// <summary>
        /// Opened by Tool.loadScene before it starts loading a scene.
        /// </summary>
        public const string LOADING_PANEL = "Popup/LoadingPanel";
        public const string NEW_RECORD = "Popup/NewRecordPanel";
        public const string PRODUCTION_PANEL = "Popup/ProductionPanel";
        public const string RECHARGE_PANEL = "Popup/RechargePanel";
        public const string RELIVE_PANEL = "Popup/RelivePanel";
        public const string SEASON_AWARD_SHOW_PANEL = "Popup/SeasonAwardShowPanel";
        public const string SEASON_PANEL = "Popup/SeasonPanel";
        public const string SEASON_RULE_PANEL = "Popup/SeasonRulePanel";
        public const string STORE_PANEL = "Popup/StorePanel";
        public const string TASK_PANEL = "Popup/TaskPanel";
        public const string WAITING_NET = "Popup/WaitingNet";
    }
}
