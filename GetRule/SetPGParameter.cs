/*
 * Fits rule coefficients from sample points and writes them to a rule file. GetRandom pools the
 * factor and land-use layers, takes their combined extent and asks GetPoints for random points.
 * GetPG reads each factor layer at PointsSample into a matrix with a leading column of ones and
 * builds a 0/1 land-use column. It passes both to MinMultMethod for the coefficients and a test
 * value F, then hands the coefficients to RuleWriter. The first constructor supplies the river
 * layer that GetRandom needs, and the second supplies the sample points and file names that GetPG
 * uses.
 */
using cn.edu.peltevan.CA.IO;
using LinearAlgebra;
using System;
using System.Collections.Generic;
using System.Linq;

namespace cn.edu.peltevan.CA.GetRule
{
    public class SetPGParameter 
    {
        //采样点
        public List<PointsStyle> PointsSample;
        //气候因子数据
        private List<MemoryRaster> LayerRaster;
        //气候因子数据路径
        private List<string> LayerRasterFileNames;
        //土地利用数据P[x]
        private List<MemoryRaster> PLayerRaster;
        //采样点数
        private int Count;
        //水系
        private MemoryRaster river;
        //计算的样本矩阵， 例如8个气候因子加上一层土地利用，就是9行，公式输出值
        public double[,] data;
        //系数
        public double F;
        /// <summary>
        /// Leaves PointsSample and LayerRasterFileNames unset; GetPG reads PointsSample, so it must
        /// be assigned before GetPG is called on an instance built this way.
        /// </summary>
        public SetPGParameter(List<MemoryRaster> layerRaster, List<MemoryRaster> pLayerRaster, int count,MemoryRaster river)
        {
            LayerRaster = layerRaster;
            PLayerRaster = pLayerRaster;
            Count = count;
            this.river = river;
        }
        /// <summary>
        /// 重载一起初值环境的构造方法
        /// </summary>
        /// <param name="layerRaster"></param>
        /// <param name="pLayerRaster"></param>
        /// <param name="pointsSample"></param>
        /// <param name="FileNames"></param>
        public SetPGParameter(List<MemoryRaster> layerRaster, List<MemoryRaster> pLayerRaster,  List<PointsStyle> pointsSample, List<string> FileNames)
        {
            PointsSample = pointsSample;
            LayerRaster = layerRaster;
            LayerRasterFileNames = FileNames;
            PLayerRaster = pLayerRaster;
            // Count follows the sample list; river stays unset, and GetRandom passes it to
            // GetPoints, which indexes it.
            this.Count = pointsSample.Count;
        }
        /// <summary>
        /// 根据采样点计算参数矩阵
        /// </summary>
        /// <param name="SaveRulePath"></param>
        public void GetPG(string SaveRulePath)
        {
            Matrix m_x = new Matrix(GetRandomValue());
            Matrix m_p = new Matrix(GetP());
            Matrix mrst = MinMultMethod.MinMatrixAlgo(m_x, m_p);
            data = mrst.Data;
            // The last argument is the column count of the sample matrix: one column per factor
            // layer plus the column of ones.
            F = MinMultMethod.TestF(m_x, m_p, Count, LayerRaster.Count + 1);
            RuleRaster rst = new RuleRaster();
            rst.DATA_value = data;
            // No method is called on writer, so writing rests on the RuleWriter constructor.
            RuleWriter writer = new RuleWriter(rst, SaveRulePath, LayerRasterFileNames);
        }
        /// <summary>
        /// 产生采样点
        /// </summary>
        /// <returns></returns>
        public List<PointsStyle> GetRandom()
        {
            List<MemoryRaster> AllLayer = new List<MemoryRaster>();
            int i;
            for (i = 0; i < LayerRaster.Count; i++)
            {
                AllLayer.Add(LayerRaster[i]);
            }
            int j;
            for (j = 0; j < PLayerRaster.Count; j++)
            {
                AllLayer.Add(PLayerRaster[j]);
            }
            // Range[0] is the lower-left and Range[1] the upper-right corner of the pooled extent,
            // which bounds the random draws.
            List<PointsStyle> Range = GetRange(AllLayer);
            GetPoints point = new GetPoints(Count, Range[0], Range[1], AllLayer, river);
            return point.GetRandomPoints();
        }
        /// <summary>
        /// 采样点获得原始数据矩阵
        /// </summary>
        /// <returns></returns>
        private double[,] GetRandomValue()
        {
            int layerCount = this.LayerRaster.Count;
            int pointCount = this.Count;
            // Rows are sample points and columns are a constant 1 followed by one value per factor
            // layer; for example, 50 points and 8 layers give 50 × 9.
            double[,] CommonValue = new double[pointCount, layerCount + 1];
            for (int i = 0; i < pointCount; i++)
            {
                CommonValue[i, 0] = 1;
                for (int j = 1; j <= layerCount; j++)
                {
                    MemoryRaster memory = LayerRaster[j - 1];
                    // u is the column from the X offset and v the row from the Y offset above
                    // yllcorner; a point outside a layer throws IndexOutOfRangeException.
                    int u = (int)(PointsSample[i].X - memory.xllcorner) / memory.cellsize;
                    int v = (int)(PointsSample[i].Y - memory.yllcorner) / memory.cellsize;
                    CommonValue[i, j] = memory.DATA_value[v, u];

                }
            }
            return CommonValue;
        }
        /// <summary>
        /// 土地利用数据变成矩阵形式
        /// </summary>
        /// <returns></returns>
        private double[,] GetP()
        {
            double[,] CommonValue = new double[this.Count, 1];
            for (int i = 0; i < Count; i++)
            {
                MemoryRaster memory1 = PLayerRaster[0];
                // Only the last land-use layer decides the label; a cell value above 0 becomes 1,
                // and anything else becomes 0.
                MemoryRaster memory2 = PLayerRaster[PLayerRaster.Count - 1];
                int u = (int)(PointsSample[i].X - memory1.xllcorner) / memory1.cellsize;
                int v = (int)(PointsSample[i].Y - memory1.yllcorner) / memory1.cellsize;
                int p = (int)(PointsSample[i].X - memory2.xllcorner) / memory2.cellsize;
                int q = (int)(PointsSample[i].Y - memory2.yllcorner) / memory2.cellsize;
                double value = memory1.DATA_value[v, u];
                double value2 = memory2.DATA_value[q, p];
                if (value2 > 0)
                {
                    CommonValue[i, 0] = 1;
                }
                else
                {
                    CommonValue[i, 0] = 0;
                }
            }
            return CommonValue;
        }
        /// <summary>
        /// 获得采样区域范围
        /// </summary>
        /// <param name="LayerRst"></param>
        /// <returns></returns>
        private List<PointsStyle> GetRange(List<MemoryRaster> LayerRst)
        {
            PointsStyle WS = new PointsStyle();
            PointsStyle EN = new PointsStyle();
            for (int i = 0; i < LayerRst.Count; i++)
            {
                MemoryRaster m = LayerRst[i];
                PointsStyle mWS = new PointsStyle();
                mWS.X = m.xllcorner;
                mWS.Y = m.yllcorner;
                PointsStyle mEN = new PointsStyle();
                mEN.X = m.xllcorner + m.ncols * m.cellsize;
                mEN.Y = m.yllcorner + m.nrows * m.cellsize;
                if (i == 0) { WS = mWS; EN = mEN; }
                // A layer's corner replaces the current one whole when either coordinate lies
                // further out, so X and Y always come from the same layer even when another layer
                // reaches further on one axis.
                if (mWS.X < WS.X || mWS.Y < WS.Y) { WS = mWS; }
                if (mEN.X > EN.X || mEN.Y > EN.Y) { EN = mEN; }
            }
            List<PointsStyle> NewPoint = new List<PointsStyle>();
            NewPoint.Add(WS);
            NewPoint.Add(EN);
            return NewPoint;
        }

    }
}
