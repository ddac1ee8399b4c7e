using System;

namespace LinearAlgebra
{
    public class Matrix
    {
        public double[,] Data;
        public Matrix(double[,] data)
        {
            Data = data;
        }
        /// <summary>
        /// 矩阵乘法
        /// </summary>
        public static Matrix operator *(Matrix a, Matrix b)
        {
            int rows = a.Data.GetLength(0);
            int cols = b.Data.GetLength(1);
            double[,] rst = new double[rows, cols];
            for (int i = 0; i < rows; i++)
                for (int j = 0; j < cols; j++)
                    for (int k = 0; k < a.Data.GetLength(1); k++)
                        rst[i, j] += a.Data[i, k] * b.Data[k, j];
            return new Matrix(rst);
        }
        /// <summary>
        /// 转置
        /// </summary>
        public Matrix Transpose()
        {
            double[,] rst = new double[Data.GetLength(1), Data.GetLength(0)];
            for (int i = 0; i < Data.GetLength(0); i++)
                for (int j = 0; j < Data.GetLength(1); j++)
                    rst[j, i] = Data[i, j];
            return new Matrix(rst);
        }
        /// <summary>
        /// 求逆（高斯-约当消元，列主元）
        /// </summary>
        public Matrix Inverse()
        {
            int n = Data.GetLength(0);
            double[,] a = (double[,])Data.Clone();
            double[,] rst = new double[n, n];
            for (int i = 0; i < n; i++)
                rst[i, i] = 1;
            for (int c = 0; c < n; c++)
            {
                int p = c;
                for (int i = c + 1; i < n; i++)
                    if (Math.Abs(a[i, c]) > Math.Abs(a[p, c]))
                        p = i;
                if (a[p, c] == 0)
                    throw new InvalidOperationException("矩阵奇异，不可求逆");
                for (int j = 0; j < n; j++)
                {
                    double t = a[c, j]; a[c, j] = a[p, j]; a[p, j] = t;
                    t = rst[c, j]; rst[c, j] = rst[p, j]; rst[p, j] = t;
                }
                double d = a[c, c];
                for (int j = 0; j < n; j++)
                {
                    a[c, j] /= d;
                    rst[c, j] /= d;
                }
                for (int i = 0; i < n; i++)
                {
                    double f = a[i, c];
                    if (i == c || f == 0)
                        continue;
                    for (int j = 0; j < n; j++)
                    {
                        a[i, j] -= f * a[c, j];
                        rst[i, j] -= f * rst[c, j];
                    }
                }
            }
            return new Matrix(rst);
        }
    }
}
