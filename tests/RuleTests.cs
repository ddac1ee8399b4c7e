using cn.edu.peltevan.CA.GetRule;
using cn.edu.peltevan.CA.IO;
using LinearAlgebra;
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace cn.edu.peltevan.CA.Tests
{
    public class RuleTests
    {
        [Fact]
        public void RuleCommandFitsTheExactLinearRule()
        {
            // GetP's column is the land use (0/1), here the second factor less 1: the rule is -1 + 0*f1 + 1*f2
            string dir = Grid.NewDir();
            double[,] landuse = { { 1, 0, 0, 1 }, { 0, 1, 1, 0 }, { 1, 1, 0, 0 }, { 0, 0, 1, 1 } };
            string f1 = Grid.Write(dir, "f1.asc", new double[,] { { 3, 1, 4, 1 }, { 5, 9, 2, 6 }, { 5, 3, 5, 8 }, { 9, 7, 9, 3 } });
            string f2 = Grid.Write(dir, "f2.asc", new double[,] { { 2, 1, 1, 2 }, { 1, 2, 2, 1 }, { 2, 2, 1, 1 }, { 1, 1, 2, 2 } });
            string zero = Grid.Write(dir, "zero.asc", new double[4, 4]);
            string rule = Path.Combine(dir, "rule.txt");

            Program.Main(new[] { "rule", rule, "200", zero, Grid.Write(dir, "landuse.asc", landuse), f1, f2 });

            string[] lines = File.ReadAllLines(rule);
            Assert.Equal(3, lines.Length);
            Assert.StartsWith("f1.asc ", lines[1]);
            Assert.StartsWith("f2.asc ", lines[2]);
            double[] expected = { -1, 0, 1 };
            for (int k = 0; k < 3; k++)
                Assert.Equal(expected[k], double.Parse(lines[k].Split(' ')[1]), 9);
        }

        [Fact]
        public void SamplesSkipRiverNodataAndCellsOutsideALayer()
        {
            // the land use is a column wider than the factors and the river, with one NODATA cell; the river is one cell
            string dir = Grid.NewDir();
            const double N = -9999;
            double[,] landuse = { { 1, 0, N, 0, 1 }, { 0, 1, 1, 0, 1 }, { 1, 1, 0, 0, 1 } };
            double[,] river = { { 0, 0, 0, 0 }, { 0, 0, 0, 0 }, { 0, 1, 0, 0 } };
            List<MemoryRaster> factors = new List<MemoryRaster> { Read(Grid.Write(dir, "f1.asc", new double[,] { { 3, 1, 4, 1 }, { 5, 9, 2, 6 }, { 5, 3, 5, 8 } })),
                Read(Grid.Write(dir, "f2.asc", new double[,] { { 2, 7, 1, 8 }, { 2, 8, 1, 8 }, { 2, 8, 4, 5 } })) };
            List<MemoryRaster> landuses = new List<MemoryRaster> { Read(Grid.Write(dir, "landuse.asc", landuse)) };

            List<PointsStyle> points = new SetPGParameter(factors, landuses, 300, Read(Grid.Write(dir, "river.asc", river))).GetRandom();

            Assert.Equal(300, points.Count);
            foreach (PointsStyle point in points)
            {
                int u = (int)point.X / 10, v = (int)point.Y / 10;
                Assert.True(u < 4 && landuse[v, u] != N && river[v, u] <= 0, "sampled column " + u + ", row " + v);
            }
            // a point given outside a factor's grid is an error, not a zero among the samples
            points.Add(new PointsStyle { X = 45, Y = 5 });
            SetPGParameter pg = new SetPGParameter(factors, landuses, points, new List<string> { "f1.asc", "f2.asc" });
            Assert.Throws<IndexOutOfRangeException>(() => pg.GetPG(Path.Combine(dir, "rule.txt")));
        }

        [Fact]
        public void LeastSquaresAndFByHand()
        {
            // y = 0.5 + 0.5x fits (0,0) (1,2) (2,1): SSR = 0.5, SSE = 1.5, F = (0.5/1)/(1.5/1)
            Matrix X = new Matrix(new double[,] { { 1, 0 }, { 1, 1 }, { 1, 2 } });
            Matrix Y = new Matrix(new double[,] { { 0 }, { 2 }, { 1 } });

            Matrix B = MinMultMethod.MinMatrixAlgo(X, Y);

            Assert.Equal(2, B.Data.GetLength(0));
            Assert.Equal(0.5, B.Data[0, 0], 12);
            Assert.Equal(0.5, B.Data[1, 0], 12);
            Assert.Equal(1.0 / 3, MinMultMethod.TestF(X, Y, 3, 2), 12);
        }

        [Fact]
        public void PGIsLogisticOfTheRuleFile()
        {
            string rule = Path.Combine(Grid.NewDir(), "rule.txt");
            File.WriteAllText(rule, "Constant 0.5\nf1.asc -1\nf2.asc 2\n");

            double p = new PG(rule, new double[,] { { 1 }, { 2 }, { 0.25 } }).GetPG();

            Assert.Equal(1 / (1 + Math.Exp(1)), p, 12);
        }

        private static MemoryRaster Read(string path)
        {
            return new ASCRasterReader(path).Read();
        }
    }
}
