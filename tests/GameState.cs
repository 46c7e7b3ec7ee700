/*
 * Puts back process-wide game state between tests: public statics are assigned directly, and
 * private ones are reached by reflection through Field, which matches any visibility, static or
 * instance. Reset replaces the engine host first and points the persistent data path at the given
 * folder. It then clears PlayerManager's _instance field, the event dispatcher's listeners and
 * events collections, the popup windows table and the GameContoller lists.
 */
using System;
using System.Collections;
using System.Reflection;
using Assets.Scripts;
using Assets.Scripts.manager;
using Assets.Scripts.tool;
using UnityEngine;

namespace Tests
{
    // The game's statics that outlive a scene, put back as a new app start has them, with a fresh engine and data folder.
    static class GameState
    {
        const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;

        public static void Reset(string dataDir)
        {
            EngineHost.Reset();
            Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", dataDir);
            GameConfig.contolType = (int)GameConfig.ControlType.JOYSTICK;
            GameConfig.isCanShowTeachPanel = GameConfig.isFirstGame = GameConfig.isMuic = GameConfig.isSfx = true;
            GameConfig.isHaveShowControlSelect = false;
            GameConfig.mapName = GameConfig.noticeStr = string.Empty;
            GameConfig.renameNeedDiamond = GameConfig.reviveNeedDiamond = 0;
            Field(typeof(PlayerManager), "_instance").SetValue(null, null);
            Field(typeof(MainController), "hasReadConfig").SetValue(null, false);
            Field(typeof(MainController), "createRoleSuccess").SetValue(null, false);
            EventDispatcher ed = EventDispatcher.Instance();
            ((IDictionary)Field(ed.GetType(), "listeners").GetValue(ed)).Clear();
            object q = Field(ed.GetType(), "events").GetValue(ed);
            // The type of the events field is not named here, so its parameterless Clear method is
            // found and called by reflection.
            q.GetType().GetMethod("Clear").Invoke(q, null);
            ((IDictionary)Field(typeof(PopupManager), "windows").GetValue(null)).Clear();
            GameContoller.goldArr.Clear();
            GameContoller.goldHallArr.Clear();
            GameContoller.playerArr.Clear();
            GameContoller.bulletArr.Clear();
            GameContoller.isGameover = GameContoller.inited = false;
            GameContoller.rewardGold = GameContoller.totalGold = GameContoller.historyMostTotalPoint = 0;
            Tool.isLoading = false;
        }

        /// <summary>
        /// Gives null when no field has that name, so the GetValue or SetValue call after it would
        /// throw.
        /// </summary>
        static FieldInfo Field(Type t, string name) { return t.GetField(name, All); }
    }
}
