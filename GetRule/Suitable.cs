/*
 * Returns 0 or 1 at random, as a double.
 */
using System;

namespace cn.edu.peltevan.CA.GetRule
{
    public class Suitable
    {
        public double GetSuitable()
        { 
            Random sd = new Random();
            return sd.Next(0, 2);

        }

    }
}
