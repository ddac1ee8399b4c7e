/*
 * Predicts a probability for one location from stored rule coefficients. The constructor loads the
 * coefficients through GetPGParameter, GetZ multiplies them by the location's factor values, and
 * GetPG maps the result through the logistic function.
 */
using cn.edu.peltevan.CA.IO;
using LinearAlgebra;
using System;

namespace cn.edu.peltevan.CA.GetRule
{
    public class PG
    {
        private RuleRaster Parameter;
        private double[,] PointValues;
        public PG(string RulePath,double[,] Point_values)
        {
             GetPGParameter gr = new GetPGParameter(RulePath);
             Parameter = gr.RuleParameter;
             PointValues = Point_values;
        }
        /// <summary>
        /// 计算Z值
        /// </summary>
        /// <returns></returns>
        private double GetZ()
        {
            Matrix M_p = new Matrix(Parameter.DATA_value);
            Matrix M_q = new Matrix(PointValues);
            Matrix result = M_p * M_q;
            // Only the first entry of the product is used as z.
            return result.Data[0, 0];
        }
        /// <summary>
        /// 根据Z计算概率
        /// </summary>
        /// <returns></returns>
        public double GetPG()
        {
            double z = GetZ();
            // Logistic mapping into (0, 1); z = 0 gives 0.5.
            double rst = 1 / (1 + Math.Exp(-z));
            return rst;
        }
    }
}
