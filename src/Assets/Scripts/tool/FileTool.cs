/*
 * Handles key:value text files. parse fills a dictionary from lines, with later duplicates
 * overwriting earlier ones, and a missing file reads as empty. WriteFileSingle merges new lines
 * over the stored keys and rewrites the file; readSystemConfig parses text already loaded and sets
 * the two diamond costs on GameConfig.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace Assets.Scripts.tool
{
    /// <summary>
    /// Config files hold one "key:value" per line.
    /// </summary>
    public class FileTool
    {
        public static string WRITE_READ_CONFIG_NAME = "localConfig.txt";   //本地配置(persistentDataPath)
        public static string READ_CONFIG_NAME = "systemConfig.txt";        //系统配置(StreamingAssets)
        public static string USERNAME = "userName";
        public static string PASSWORD = "password";
        public static string IS_FIRST_GAME = "isFirstGame";
        public static string IS_CAN_SHOW_TEACH_PAENEL = "isCanShowTeachPaenel";

        public static bool checkFile(string path, string name)
        {
            return File.Exists(Path.Combine(path, name));
        }

        private static Dictionary<string, string> parse(IEnumerable lines, Dictionary<string, string> dic)
        {
            foreach (object o in lines)
            {
                string line = o.ToString();
                int i = line.IndexOf(':');
                // i > 0 skips lines with no colon or a leading one, so no empty key is stored;
                // only the first colon splits, so values may hold colons.
                if (i > 0)
                {
                    // Values keep their spaces and lose only a trailing \r; for example,
                    // 'isFirstGame : true\r' gives key isFirstGame and value ' true'.
                    dic[line.Substring(0, i).Trim()] = line.Substring(i + 1).TrimEnd('\r');
                }
            }
            return dic;
        }

        private static Dictionary<string, string> readFile(string path, string name)
        {
            return parse(checkFile(path, name) ? File.ReadAllLines(Path.Combine(path, name)) : new string[0], new Dictionary<string, string>());
        }

        /// <summary>
        /// Sets the given "key:value" lines in the file and keeps its other keys.
        /// </summary>
        public static void WriteFileSingle(string path, string name, ArrayList lines)
        {
            Dictionary<string, string> dic = parse(lines, readFile(path, name));
            List<string> result = new List<string>();
            // The rewrite follows the dictionary's order, which is not guaranteed to match the old
            // file's.
            foreach (KeyValuePair<string, string> kv in dic)
            {
                result.Add(kv.Key + ":" + kv.Value);
            }
            File.WriteAllLines(Path.Combine(path, name), result);
        }

        public static string readFileProp(string path, string name, string key)
        {
            string value;
            return readFile(path, name).TryGetValue(key, out value) ? value : string.Empty;
        }

        public static void readSystemConfig(string text)
        {
            Dictionary<string, string> dic = parse(text.Split('\n'), new Dictionary<string, string>());
            // A missing key or a non-number throws here, so the system config must hold both.
            GameConfig.renameNeedDiamond = int.Parse(dic["renameNeedDiamond"]);
            GameConfig.reviveNeedDiamond = int.Parse(dic["reviveNeedDiamond"]);
        }
    }
}
