using System.IO;
using System.Linq;

namespace cn.edu.peltevan.CA.Tests
{
    static class Grid
    {
        // writes an ESRI ASCII grid, row 0 first, and returns its path
        public static string Write(string dir, string name, double[,] v)
        {
            string path = Path.Combine(dir, name);
            int rows = v.GetLength(0), cols = v.GetLength(1);
            string head = "ncols " + cols + "\nnrows " + rows + "\nxllcorner 0\nyllcorner 0\ncellsize 10\nNODATA_value -9999\n";
            File.WriteAllText(path, head + string.Join("\n", Enumerable.Range(0, rows).Select(i =>
                string.Join(" ", Enumerable.Range(0, cols).Select(j => v[i, j].ToString())))) + "\n");
            return path;
        }

        public static string NewDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            return dir;
        }
    }
}
