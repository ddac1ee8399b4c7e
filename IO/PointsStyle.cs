namespace cn.edu.peltevan.CA.IO
{
    public class PointsStyle
    {
        public double GetX;
        public double GetY;
    }
}
