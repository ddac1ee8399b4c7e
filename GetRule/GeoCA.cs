/*
 * Returns 1 + (-ln r)^alpha; r = e^-1 with alpha 2 gives 2.
 */
using System;

namespace cn.edu.peltevan.CA.GetRule
{
    public class GeoCA
    {
        public double GetGeoCA(int alpha, double r)
        {
           double Probability = 1 + Math.Pow(-Math.Log(r, Math.E), alpha);
            return Probability;
            
        }
    }
}
