/*
 * Holds the game's tuning values as public static fields of one class, read by name wherever
 * needed. They are plain mutable statics rather than const or readonly, so any code can reassign
 * one at runtime and every later reader sees the new value. UnityEngine is imported only for the
 * Color fields at the end.
 */
using UnityEngine;


namespace Assets.Scripts
{
    class GameConst
    {
        //==================游戏设置参数=================

        public static float INIT_MOVE_SPEED = 6;                    //玩家移动速度  适合FrameRate=30    
        public static float INIT_THROW_FOCE = 9000f;

        public static float INIT_SPEED_DOWN = 0.02f;     //速率衰减

        public static int INIT_BULLET_COUNT = 0;        //游戏开始时给玩家的炮弹数量，其余使用BUFF赠送
        public static int INIT_FRAME_RATE = 30;         //游戏主循环的FrameRate 适合playerMoveSpeed=6, 适用于FPS
        public static int INIT_SHOOT_ANGER = 10;        //电脑玩家攻击时最大角度误差，单位为度

        public static int TOTAL_GOLD_HALL = 75;          //城堡总金砖数
        public static int FIRST_GOLD_HALL = 30;           //城堡一次给与数量
        public static int INIT_COMPUTER_AI = 9;        //电脑玩家计算频界数（n-1） NewMacBookPro35 30-->4.7s
        public static int INIT_RELIVE_GOLD = 20;       //玩家复活时需要损失的金砖数量
        public static int DEAD_REDUCE_KILL = 50;      //玩家死亡一次，该玩家减少的杀戮值

        public static int BULLET_BUFF_COUNT = 5;               //BUFF赠送的炮弹数量
        public static int BUFF_JIASU_TIME = 15;                //BUFF速度加倍 持续时间为15秒
        public static int BUFF_WUDI_TIME = 10;                 //BUUFF无敌 持续时间10秒
        public static int BUFF_HUDUN_TIME = 20;                //BUFF护盾 持续20秒
        public static int BUFF_QIANGLI_TIME = 3;               //BUFF强力一炮 持续3秒

        public static string MY_NAME = "Nimbo";         //玩家默认名字             
        /// <summary>
        /// The array has six entries, so a random pick must use an index from 0 to 5.
        /// </summary>
        public static string[] TALK_ARR = new string[] {                                //喊话随机列表
            "BUFF是通往胜利的捷径.",
            "知识就是……不！黄金才是！",
            "信不信我用金子砸死你！",
            "我的口袋可是无底洞,再来点金子",
            "钱！钱才是万能的。",
            "不要乱丢,砸到花花草草就不好了" };  
        /// <summary>
        /// With these upper limits, a distance of 8 is above the attack limit of 7.1 but below the
        /// avoid limit of 10.1.
        /// </summary>
        public static float DISTANCE_AI_ATTACK = 7.1f;               //电脑主动攻击距离上限
        public static float DISTANCE_AI_AVOID = 10.1f;               //电脑执行躲避计划距离上限


        public static int FIGHT_TIME = 180;            //游戏时间 
        /// <summary>
        /// Ten slots, and only the first three are nonzero, so places four to ten get 0. Any rank
        /// index must stay below 10.
        /// </summary>
        public static int[] BONUS_ARRAY = new int[] { 200, 180, 160, 0, 0, 0, 0, 0, 0, 0 };              //奖金设定 前三位
        public static int[] BONUS_ARRAY_LOCK = new int[] { 50, 20, 5, 0, 0, 0, 0, 0, 0, 0 };              //购买解锁奖金设定 前三位
        /// <summary>
        /// Six entries, so valid indexes run from 0 to 5.
        /// </summary>
        public static int[] AI_NUMS = new int[] { 8, 7, 6, 5, 4, 3 };              //电脑人数设置 0是游戏过程中利用的


        /// <summary>
        /// Five rows of two columns. Column 0 equals the row index, and column 1 holds the weight.
        /// Rows 0 and 3 have weight 0, and the nonzero weights sum to 30.
        /// </summary>
        public static int[,] BUFF_QUANZHONG_ARR = new int[,] { //BUFF爆发权重
           {0,0},
            {1,10},
            {2,10}, 
            {3,0},
            {4,10} };
        public static int BUFF_REF_TIME = 30;          //每30局产生BUFF
        public static int TALK_REF_TIME = 50;          //每50帧喊话

        public static int AI_LINE = 150;               //电脑数量阈值，之上一分，之下两分


        public static float TOTALPOINT_PERSENT_GOLD = 3;  //总得分中金币占比
        public static float TOTALPOINT_PERSENT_KILL = 10;

        /// <summary>
        /// Components are 0 to 1 floats, and alpha 1 makes every colour fully opaque.
        /// </summary>
        public static Color COLOR_GREEN = new Color(0.4392157f, 0.9137255f, 0.30980393f, 1.0f);
        public static Color COLOR_GREEN1 = new Color(0.25490198f, 0.49803922f, 0.16078432f, 1.0f);   //深绿
        public static Color COLOR_GRY = new Color(0.42745098f, 0.42745098f, 0.42745098f, 1.0f);
        public static Color COLOR_RED = new Color(1.00f, 0.4117647f, 0.4117647f, 1.0f);
        public static Color COLOR_PALE = new Color(0.85882354f, 0.85882354f, 0.85882354f, 1.0f);
        public static Color COLOR_YELLOW = new Color(1.00f, 0.92156863f, 0.3882353f, 1.0f);
        public static Color COLOR_BROWN = new Color(0.43529412f, 0.22352941f, 0f, 1.0f);

    }
}
