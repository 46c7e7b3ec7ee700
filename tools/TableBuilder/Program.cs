/*
 * Converts each .txt table in a source folder into a .bin file of the same name in an output
 * folder, defaulting both to paths under src/Assets/StreamingAssets. Main takes column types from
 * the header line, passes each non-empty row's cells to write in column order, and prints the row
 * count, which leads each file as a short that is patched once all rows are written.
 */
using System;
using System.IO;
using System.Text;

namespace TableBuilder
{
    /// <summary>
    /// Writes each tab-separated NAME.txt of the source folder (header "Column:type", type int,
    /// string or int[] with comma-separated items) as NAME.bin in DataBase.DBBase's format.
    /// Usage: TableBuilder [sourceDir] [outDir]
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            string src = args.Length > 0 ? args[0] : "src/Assets/StreamingAssets/tables";
            string dst = args.Length > 1 ? args[1] : "src/Assets/StreamingAssets";
            foreach (string file in Directory.GetFiles(src, "*.txt"))
            {
                string[] lines = File.ReadAllLines(file, Encoding.UTF8);
                string[] header = lines[0].Split('\t');
                string outFile = Path.Combine(dst, Path.GetFileNameWithoutExtension(file) + ".bin");
                short rows = 0;
                using (BinaryWriter w = new BinaryWriter(File.Create(outFile), Encoding.UTF8))
                {
                    // Placeholder count, replaced once the number of rows is known.
                    w.Write(rows);
                    for (int i = 1; i < lines.Length; i++)
                    {
                        // Blank lines are skipped and not counted as rows.
                        if (lines[i].Length == 0)
                        {
                            continue;
                        }
                        string[] cells = lines[i].Split('\t');
                        if (cells.Length != header.Length)
                        {
                            throw new Exception(file + " line " + (i + 1) + ": " + cells.Length + " cells, header has " + header.Length);
                        }
                        for (int c = 0; c < header.Length; c++)
                        {
                            // The type is the text after the first colon, so "Id:int" gives "int".
                            write(w, header[c].Split(':')[1], cells[c]);
                        }
                        rows++;
                    }
                    // Rewinds to offset 0 to overwrite the placeholder; four lines after the
                    // header with one blank yield a count of 3.
                    w.Seek(0, SeekOrigin.Begin);
                    w.Write(rows);
                }
                Console.WriteLine(outFile + ": " + rows + " rows");
            }
        }

        static void write(BinaryWriter w, string type, string cell)
        {
            switch (type)
            {
                case "int":
                    w.Write(int.Parse(cell));
                    break;
                case "string":
                    // BinaryWriter writes a 7-bit encoded length prefix followed by the UTF-8
                    // bytes.
                    w.Write(cell);
                    break;
                case "int[]":
                    // Empty items are dropped, so "1,,2" writes a count of 2 and an empty cell
                    // writes a count of 0 with no values.
                    string[] items = cell.Split(',', StringSplitOptions.RemoveEmptyEntries);
                    w.Write((short)items.Length);
                    foreach (string item in items)
                    {
                        w.Write(int.Parse(item));
                    }
                    break;
                default:
                    throw new Exception("unknown column type " + type);
            }
        }
    }
}
