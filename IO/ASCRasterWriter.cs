using System.IO;

namespace cn.edu.peltevan.CA.IO
{
    public class ASCRasterWriter
    {
        private MemoryRaster Raster;
        private string FilePath;
        public ASCRasterWriter(MemoryRaster raster, string filePath)
        {
            Raster = raster;
            FilePath = filePath;
        }
        /// <summary>
        /// 写出文件头和各行数据
        /// </summary>
        public void Write()
        {
            using (StreamWriter sw = new StreamWriter(FilePath))
            {
                sw.Write(Raster.HeadStr);
                for (int i = 0; i < Raster.nrows; i++)
                {
                    string[] row = new string[Raster.ncols];
                    for (int j = 0; j < Raster.ncols; j++)
                    {
                        row[j] = Raster.DATA_value[i, j].ToString();
                    }
                    sw.WriteLine(string.Join(" ", row));
                }
            }
        }
    }
}
