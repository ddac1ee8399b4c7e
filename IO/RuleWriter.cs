using System.Collections.Generic;
using System.IO;

namespace cn.edu.peltevan.CA.IO
{
    public class RuleWriter
    {
        /// <summary>
        /// 每行一个系数：常数项在前，其后每个因子一行，以因子文件名开头，系数在行末
        /// </summary>
        public RuleWriter(RuleRaster rule, string filePath, List<string> fileNames)
        {
            using (StreamWriter sw = new StreamWriter(filePath))
            {
                int k = 0;
                foreach (double value in rule.DATA_value)
                {
                    sw.WriteLine((k == 0 ? "Constant" : fileNames[k - 1]) + " " + value.ToString("R"));
                    k++;
                }
            }
        }
    }
}
