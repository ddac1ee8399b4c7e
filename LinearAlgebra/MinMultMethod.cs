namespace LinearAlgebra
{
    /// <summary>
    /// 最小二乘法
    /// </summary>
    public class MinMultMethod
    {
        /// <summary>
        /// 系数 B = (X'X)^-1 X'Y，m x 1
        /// </summary>
        public static Matrix MinMatrixAlgo(Matrix X, Matrix Y)
        {
            Matrix XT = X.Transpose();
            return (XT * X).Inverse() * (XT * Y);
        }
        /// <summary>
        /// F检验：(SSR/(m-1)) / (SSE/(n-m))，n为样本数，m为系数个数
        /// </summary>
        public static double TestF(Matrix X, Matrix Y, int n, int m)
        {
            Matrix Yhat = X * MinMatrixAlgo(X, Y);
            double mean = 0;
            for (int i = 0; i < n; i++)
                mean += Y.Data[i, 0];
            mean /= n;
            double SSR = 0;
            double SSE = 0;
            for (int i = 0; i < n; i++)
            {
                SSR += (Yhat.Data[i, 0] - mean) * (Yhat.Data[i, 0] - mean);
                SSE += (Y.Data[i, 0] - Yhat.Data[i, 0]) * (Y.Data[i, 0] - Yhat.Data[i, 0]);
            }
            return (SSR / (m - 1)) / (SSE / (n - m));
        }
    }
}
