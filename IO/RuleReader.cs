using System;
using System.IO;

namespace cn.edu.peltevan.CA.IO
{
    public class RuleReader
    {
        private string FilePath;
        public RuleReader(string filePath)
        {
            FilePath = filePath;
        }
        /// <summary>
        /// 读取规则文件，系数为一行（1 x m）
        /// </summary>
        /// <returns></returns>
        public RuleRaster Read()
        {
            string[] lines = File.ReadAllLines(FilePath);
            RuleRaster rule = new RuleRaster();
            rule.DATA_value = new double[1, lines.Length];
            for (int k = 0; k < lines.Length; k++)
            {
                string[] s = lines[k].Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                rule.DATA_value[0, k] = double.Parse(s[s.Length - 1]);
            }
            return rule;
        }
    }
}
