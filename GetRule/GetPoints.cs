/*
 * Draws random sample points inside a rectangle given by its lower-left and upper-right corners.
 * It keeps only points that fall inside every layer on a cell that is not NODATA and whose river
 * cell is not positive.
 */
using cn.edu.peltevan.CA.IO;
using System;
using System.Collections.Generic;
using System.Linq;

namespace cn.edu.peltevan.CA.GetRule
{
    public class GetPoints
    {
        List<MemoryRaster> ALLlayers;
        PointsStyle PointWS;
        PointsStyle PointEN ;
        int PointCount;
        MemoryRaster River;
        public GetPoints(int pointCount,PointsStyle pointWS,PointsStyle pointEN , List<MemoryRaster> aLLlayers,MemoryRaster river)
        {
            this.PointWS = pointWS;
            this.PointEN = pointEN;
            this.PointCount = pointCount;
            this.ALLlayers = aLLlayers;
            this.River = river;
        }
        public List<PointsStyle> GetRandomPoints()
        {
            List<PointsStyle> Rst = new List<PointsStyle>();
            Random ra = new Random();
            // Draws until PointCount points are accepted; rejected draws are simply retried, so if
            // no cell in the rectangle qualifies the loop never ends.
            while (Rst.Count < PointCount)
            {
                int NODATA = 0;
                PointsStyle p = new PointsStyle();
                double Xr = ra.NextDouble() * (this.PointEN.X - this.PointWS.X) + this.PointWS.X;
                double Yr = ra.NextDouble() * (this.PointEN.Y - this.PointWS.Y) + this.PointWS.Y;
                for (int k = 0; k < ALLlayers.Count; k++)
                {
                    MemoryRaster memory = ALLlayers[k];
                    // The same column u and row v index both the layer and River, so the two grids
                    // are taken to share origin and cell size.
                    int u = (int)(Xr - memory.xllcorner) / memory.cellsize;
                    int v = (int)(Yr - memory.yllcorner) / memory.cellsize;
                    if (v < 0 || u < 0 || v >= memory.nrows || u >= memory.ncols || v >= River.nrows || u >= River.ncols) { NODATA = NODATA + 1; continue; }
                    double value = memory.DATA_value[v, u];
                    if (value == memory.NODATA_value || this.River.DATA_value[v,u] > 0)
                    {
                        NODATA = NODATA + 1;
                    }
                }
                // NODATA counts failed layers for this draw; one failure rejects the point.
                if (NODATA == 0)
                {
                    p.X = Xr;
                    p.Y = Yr;
                    Rst.Add(p);
                }
            }
            return Rst;
        }
    }
}
