/*
 * Checks game-data helpers against the shipped data: prop lookups by sid, tab switching, table
 * loading, weighted draws, merged config writes and delivery of events raised on another thread.
 * Each class is a separate fixture on RulesBase, and several members are reached by type and
 * member name through Call and Get.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Assets.Scripts.manager;
using Assets.Scripts.tool;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests.Rules
{
    public class PropToolRules : RulesBase
    {
        /// <summary>
        /// Invokes the static getConfigByPropid by name and casts its answer to string, so the
        /// tests below compare plain strings.
        /// </summary>
        static string Prop(string key, int sid) { return (string)Call(Type("Assets.tool.PropTool"), "getConfigByPropid", key, sid); }

        /// <summary>
        /// The hundreds digit of the sid picks the table: 1xx Weapon, 2xx Bag, 3xx RoleModel, 4xx
        /// Lantern. The type string and the four display fields must equal that table's own row for
        /// the same sid.
        /// </summary>
        [Theory]
        [InlineData(102, "Weapon", "WEAPON")]
        [InlineData(202, "Bag", "BAG")]
        [InlineData(302, "RoleModel", "ROLE_MODEL")]
        [InlineData(402, "Lantern", "LANTERN")]
        public void HundredsDigitPicksTheTable(int sid, string table, string type)
        {
            object row = Call(Type("DataBase." + table), "getBySid", sid);
            Assert.Equal(type, Prop("type", sid));
            Assert.Equal(Get(row, "PropIcon"), Prop("icon", sid));
            Assert.Equal(Get(row, "PropMod"), Prop("propMod", sid));
            Assert.Equal(Get(row, "Name"), Prop("name", sid));
            Assert.Equal(Get(row, "PropDsc"), Prop("propDsc", sid));
        }

        [Fact]
        public void OtherSidsAndKeysGiveEmpty()
        {
            // Sids whose hundreds digit names no table, 50 and 512, give an empty string for every
            // key rather than null.
            foreach (string key in new[] { "icon", "propMod", "type", "name", "propDsc" })
            {
                Assert.Equal("", Prop(key, 50));
                Assert.Equal("", Prop(key, 512));
            }
            // Keys match exactly, so "Icon" (wrong case) and "model" (no such key) are empty even
            // for a 1xx sid.
            Assert.Equal("", Prop("Icon", 101));
            Assert.Equal("", Prop("model", 101));
        }
    }

    public class TabComponentRules : RulesBase
    {
        [Fact]
        public void ShowsOneTabAndIgnoresReselect()
        {
            var tabs = new Dictionary<int, Transform>();
            var btns = new Dictionary<int, GameObject>();
            for (int i = 0; i < 3; i++)
            {
                tabs[i] = new GameObject("Tab" + i).transform;
                btns[i] = new GameObject("Btn" + i);
            }
            Sprite on = new Sprite(), off = new Sprite();
            object tab = Activator.CreateInstance(Type("Assets.Scripts.components.TabComponent"), tabs, btns, on, off);
            // Selecting 1 shows only tab 1, gives its button the on sprite and the other two the
            // off sprite.
            Call(tab, "setTableIndex", 1);
            Assert.Equal(new[] { false, true, false }, tabs.Values.Select(t => t.gameObject.activeSelf));
            Assert.Equal(new[] { off, on, off }, btns.Values.Select(b => b.GetComponent<Image>().overrideSprite));
            Assert.Equal(1, Get(tab, "curIndex"));
            // Hiding tab 1 by hand and then selecting 1 again leaves it hidden, so reselecting the
            // current index does nothing.
            tabs[1].gameObject.SetActive(false);
            Call(tab, "setTableIndex", 1);
            Assert.False(tabs[1].gameObject.activeSelf);
            Call(tab, "setTableIndex", 2);
            Assert.Equal(new[] { false, false, true }, tabs.Values.Select(t => t.gameObject.activeSelf));
        }
    }

    public class TableRules : RulesBase
    {
        // Each .bin, loaded as MainController.readConfig does, holds the rows of its text source in order.
        [Theory]
        [InlineData("Weapon", "Weapon")]
        [InlineData("Bag", "Bag")]
        [InlineData("Lantern", "Lantern")]
        [InlineData("RoleModel", "RoleModel")]
        [InlineData("Ranking", "Ranking")]
        [InlineData("AwardCfg", "Award")]
        [InlineData("Cup", "Cup")]
        [InlineData("Quest", "Quest")]
        [InlineData("QuestTarget", "QuestTarget")]
        [InlineData("Store", "store")]
        [InlineData("AIConfig", "AIConfig")]
        public void RowsInFileOrderAndFoundBySid(string table, string file)
        {
            Type t = Type("DataBase." + table);
            // Blank lines are dropped. The first line left is the header and each later line is
            // one row, and each header cell is cut at its first colon so that the left part names
            // the property.
            string[] lines = File.ReadAllLines(Path.Combine(Application.streamingAssetsPath, "tables", file + ".txt")).Where(l => l.Trim() != "").ToArray();
            string[] cols = lines[0].Split('\t').Select(c => c.Split(':')[0]).ToArray();
            Assert.Equal(lines.Length - 1, Get(t, "Count"));
            bool bySid = t.GetMethod("getBySid") != null;
            for (int i = 1; i < lines.Length; i++)
            {
                object row = Call(t, "get", i - 1);
                string[] cells = lines[i].Split('\t');
                for (int c = 0; c < cols.Length; c++)
                {
                    object v = Get(row, cols[c]);
                    // Cells are compared as text, and int[] properties are joined with commas, so
                    // the cell "1,2,3" matches {1,2,3}.
                    Assert.Equal(cells[c], v is int[] a ? string.Join(",", a) : v.ToString());
                }
                // getBySid must hand back the very object that get returned for that row, and a
                // sid with no row gives null.
                if (bySid) Assert.Same(row, Call(t, "getBySid", Get(row, "Sid")));
            }
            if (bySid) Assert.Null(Call(t, "getBySid", 9999));
        }
    }

    public class ToolRules : RulesBase
    {
        /// <summary>
        /// Counts the value quzhongRandom returns over n draws. The count array only covers values
        /// 0 to 9.
        /// </summary>
        static int[] Draw(int[,] rows, int n)
        {
            int[] count = new int[10];
            for (int i = 0; i < n; i++) count[Tool.quzhongRandom(rows)]++;
            return count;
        }

        [Fact]
        public void RowsComeByWeightAndZeroWeightNever()
        {
            // Over 3000 draws from BUFF_QUANZHONG_ARR, 0 and 3 never appear, and 1, 2 and 4 each
            // come up about 1000 times.
            int[] c = Draw((int[,])Get(Type("Assets.Scripts.GameConst"), "BUFF_QUANZHONG_ARR"), 3000);
            Assert.Equal(0, c[0]);
            Assert.Equal(0, c[3]);
            foreach (int i in new[] { 1, 2, 4 }) Assert.InRange(c[i], 800, 1200);
            // The value returned is the first column of the chosen row, weighted by the second
            // column: 6 has weight 3 of 4, so it comes up in about 3000 of 4000 draws.
            c = Draw(new int[,] { { 5, 1 }, { 6, 3 } }, 4000);
            Assert.InRange(c[6], 2700, 3300);
        }
    }

    public class FileToolRules : RulesBase
    {
        [Fact]
        public void WriteMergesKeysAndMissingReadsEmpty()
        {
            string dir = Application.persistentDataPath, name = FileTool.WRITE_READ_CONFIG_NAME;
            // The key reads empty before any write, so the test needs no config file left from an
            // earlier run.
            Assert.Equal(string.Empty, FileTool.readFileProp(dir, name, FileTool.USERNAME));
            FileTool.WriteFileSingle(dir, name, new ArrayList { "userName:bob", "password:a:b" });
            // The second write merges with the first: userName is replaced, isFirstGame is added,
            // and password is kept even though this list leaves it out.
            FileTool.WriteFileSingle(dir, name, new ArrayList { "isFirstGame:false", "userName:amy" });
            Assert.Equal("amy", FileTool.readFileProp(dir, name, FileTool.USERNAME));
            // Only the first colon splits key from value, so "password:a:b" reads back as "a:b".
            Assert.Equal("a:b", FileTool.readFileProp(dir, name, FileTool.PASSWORD));
            Assert.Equal("false", FileTool.readFileProp(dir, name, FileTool.IS_FIRST_GAME));
            Assert.Equal(string.Empty, FileTool.readFileProp(dir, name, FileTool.IS_CAN_SHOW_TEACH_PAENEL));
        }
    }

    public class EventDispatcherRules : RulesBase
    {
        [Fact]
        public void QueuedFromAnyThreadDeliveredOnceOnTick()
        {
            EventDispatcher ed = EventDispatcher.Instance();
            var got = new List<object>();
            int tid = 0;
            ed.RegistEventListener("e", e => { got.Add(e.eventValue); tid = Environment.CurrentManagedThreadId; });
            // All three dispatches happen on another thread and are only queued, so the listener
            // has still seen nothing after the join.
            Thread t = new Thread(() => { ed.DispatchEvent("e", 1); ed.DispatchEvent("other", 2); ed.DispatchEvent("e", 3); });
            t.Start();
            t.Join();
            Assert.Empty(got);
            // Ticking on the test thread delivers 1 and 3 in order and skips "other". A second
            // tick repeats nothing, so each event arrives once, on the ticking thread.
            ed.OnTick();
            ed.OnTick();
            Assert.Equal(new object[] { 1, 3 }, got);
            Assert.Equal(Environment.CurrentManagedThreadId, tid);
        }
    }
}
