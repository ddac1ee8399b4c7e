namespace cn.edu.peltevan.CA.IO
{
    /// <summary>
    /// 转换规则的系数，常数项在前
    /// </summary>
    public class RuleRaster
    {
        public double[,] DATA_value;
    }
}
