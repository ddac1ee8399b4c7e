using System;
using System.IO;
using System.Text;

namespace cn.edu.peltevan.CA.IO
{
    public class ASCRasterReader
    {
        private string FilePath;
        public ASCRasterReader(string filePath)
        {
            FilePath = filePath;
        }
        /// <summary>
        /// 读取ESRI ASCII栅格文件
        /// </summary>
        /// <returns></returns>
        public MemoryRaster Read()
        {
            MemoryRaster raster = new MemoryRaster();
            raster.NODATA_value = -9999;
            StringBuilder head = new StringBuilder();
            int k = 0;
            foreach (string line in File.ReadAllLines(FilePath))
            {
                string[] s = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (s.Length == 0)
                    continue;
                if (char.IsLetter(s[0][0]))
                {
                    head.AppendLine(line);
                    switch (s[0].ToLower())
                    {
                        case "ncols": raster.ncols = int.Parse(s[1]); break;
                        case "nrows": raster.nrows = int.Parse(s[1]); break;
                        case "xllcorner": raster.xllcorner = double.Parse(s[1]); break;
                        case "yllcorner": raster.yllcorner = double.Parse(s[1]); break;
                        case "cellsize": raster.cellsize = (int)double.Parse(s[1]); break;
                        case "nodata_value": raster.NODATA_value = double.Parse(s[1]); break;
                    }
                    continue;
                }
                if (raster.DATA_value == null)
                    raster.DATA_value = new double[raster.nrows, raster.ncols];
                foreach (string value in s)
                {
                    raster.DATA_value[k / raster.ncols, k % raster.ncols] = double.Parse(value);
                    k++;
                }
            }
            raster.HeadStr = head.ToString();
            return raster;
        }
    }
}
