using cn.edu.peltevan.CA.GetRule;
using cn.edu.peltevan.CA.IO;
using cn.edu.peltevan.CA.OPER;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace cn.edu.peltevan.CA
{
    public class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            if (args.Length >= 7 && args[0] == "rule")
            {
                List<string> names = args.Skip(5).ToList();
                List<MemoryRaster> factors = names.Select(Read).ToList();
                List<MemoryRaster> landuse = new List<MemoryRaster> { Read(args[4]) };
                List<PointsStyle> points = new SetPGParameter(factors, landuse, int.Parse(args[2]), Read(args[3])).GetRandom();
                SetPGParameter pg = new SetPGParameter(factors, landuse, points, names.Select(Path.GetFileName).ToList());
                pg.GetPG(args[1]);
                Console.WriteLine("F = " + pg.F);
            }
            else if (args.Length >= 10 && args[0] == "ca")
            {
                int time = int.Parse(args[5]);
                List<MemoryRaster> factors = args.Skip(8).Select(Read).ToList();
                GetCA ca = new GetCA(time, factors, Read(args[6]), Read(args[7]));
                List<MemoryRaster> maps = ca.GetNIntervalCA(int.Parse(args[2]), args[1], int.Parse(args[3]), double.Parse(args[4]), time);
                Console.WriteLine((maps.Count - 1) + " maps written");
            }
            else
            {
                Console.WriteLine("usage: CA rule RULEFILE COUNT RIVER LANDUSE FACTOR1 FACTOR2 [FACTOR...]");
                Console.WriteLine("       CA ca RULEFILE N ALPHA PTHRESHOLD TIME LANDUSE RIVER FACTOR1 FACTOR2 [FACTOR...]");
            }
        }
        private static MemoryRaster Read(string path)
        {
            return new ASCRasterReader(path).Read();
        }
    }
}
