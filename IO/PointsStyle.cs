namespace cn.edu.peltevan.CA.IO
{
    public class PointsStyle
    {
        public double X;
        public double Y;
    }
}
