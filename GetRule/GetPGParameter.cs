/*
 * Loads rule parameters from the file at OutRule through RuleReader on construction and exposes
 * them in RuleParameter.
 */
using cn.edu.peltevan.CA.IO;
using LinearAlgebra;

namespace cn.edu.peltevan.CA.GetRule
{
    public class GetPGParameter
    {
        public RuleRaster RuleParameter;      
        public GetPGParameter(string OutRule)
        {
            RuleReader rReader = new RuleReader(OutRule);
            RuleParameter = rReader.Read();
        }  
    }
}
