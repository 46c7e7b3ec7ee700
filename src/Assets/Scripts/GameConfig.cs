/*
 * Static settings shared across the game: control scheme, first-game and teaching-panel flags,
 * music and sound switches, map name, notice text, and the rename and revive diamond costs that
 * FileTool.readSystemConfig fills.
 */
namespace Assets.Scripts
{
    public class GameConfig
    {
        public enum ControlType { JOYSTICK = 1, TOUCH = 2 }

        /// <summary>
        /// Holds the enum's int value, 1 or 2, not a ControlType.
        /// </summary>
        public static int contolType = (int)ControlType.JOYSTICK;  //操作方式
        public static bool isCanShowTeachPanel = true;
        public static bool isFirstGame = true;
        public static bool isHaveShowControlSelect = false;
        public static bool isMuic = true;                        //音乐
        public static bool isSfx = true;                         //音效
        public static string mapName = string.Empty;
        public static string noticeStr = string.Empty;           //公告内容
        public static int renameNeedDiamond;                     //改名所需钻石, 读自系统配置
        public static int reviveNeedDiamond;                     //复活所需钻石, 读自系统配置
    }
}
