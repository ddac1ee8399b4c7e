/*
 * Combines four factors for one cell into a single score and compares it with a threshold.
 */
namespace cn.edu.peltevan.CA.OPER
{
    public class GetCAPt
    {
        private double Pt;
        public GetCAPt(string RulePath, IO.MemoryRaster oldMap, double[,] pointLayers, int i,int j, int alpha, double r)
        {
            GetRule.PG thePG = new GetRule.PG(RulePath, pointLayers);
            GetRule.Suitable thesuitable = new GetRule.Suitable();
            GetRule.CellZone thezone = new GetRule.CellZone();
            GetRule.GeoCA thegeo = new GetRule.GeoCA();
            double geoca = thegeo.GetGeoCA(alpha, r);
            double zone = thezone.GetCellZone(i, j, oldMap.DATA_value, oldMap.NODATA_value);
            double PG = thePG.GetPG();
            double suitable = thesuitable.GetSuitable();
            // The score is a plain product, so any factor of 0 makes it 0 and the cell fails any
            // non-negative threshold.
            Pt = PG * suitable * zone * geoca;
        }
        public bool GetCellValue(double Pthreshold)
        {
            bool flag = false;
            // Strictly greater: a score equal to the threshold gives false.
            if (Pt > Pthreshold)
            {
                flag = true;
            }
            else
            {
                flag = false;
            }
            return flag;
        }
    }
}
