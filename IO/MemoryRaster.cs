namespace cn.edu.peltevan.CA.IO
{
    /// <summary>
    /// 内存中的ESRI ASCII栅格，DATA_value第0行为文件的第一行
    /// </summary>
    public class MemoryRaster
    {
        public string HeadStr;
        public int ncols;
        public int nrows;
        public double xllcorner;
        public double yllcorner;
        public int cellsize;
        public double NODATA_value;
        public double[,] DATA_value;
    }
}
