/*
 * Computes a value for one raster cell from its 3×3 neighbourhood. GetCellZone copies the cell and
 * its eight neighbours into a window, filling positions outside the grid from the cell itself or
 * from a side neighbour already in the window. GetCellValue then reduces the window to one number,
 * skipping NODATA entries.
 */
using System;

namespace cn.edu.peltevan.CA.GetRule
{
    public class CellZone
    {
        /// <summary>
        /// Column and row of the current cell; each GetCellZone call overwrites them before reading
        /// the window.
        /// </summary>
        protected int c;
        protected int r;
        /// <summary>
        /// i is the row and j the column of doubleArray; the result comes from GetCellValue over
        /// the filled window.
        /// </summary>
        public double GetCellZone(int i, int j, double[,] doubleArray, double NODATA_value)
        {

            this.c = j;
            this.r = i;
            int rows = doubleArray.GetLength(0);
            int cols = doubleArray.GetLength(1);
            double[,] ZoneValue = new double[3, 3];
            try
            {
                ZoneValue[1, 1] = doubleArray[r, c];
            }
            catch (IndexOutOfRangeException ex)
            {
                Console.WriteLine(ex.ToString() + @"\n下标超出数组范围，请输入正确的下标索引！");
                Console.WriteLine();
                Console.WriteLine("您的数组为： {0}行  {1}列 ", rows.ToString(), cols.ToString());
            }
            // Side neighbours are filled before the corners because the corner cases below copy
            // from them; on the top row the missing upper neighbour takes the centre value.
            if (r == 0)
                ZoneValue[0, 1] = doubleArray[r, c];
            else
                ZoneValue[0, 1] = doubleArray[r - 1, c];
            if (r == rows - 1)
                ZoneValue[2, 1] = doubleArray[r, c];
            else
                ZoneValue[2, 1] = doubleArray[r + 1, c];
            if (j == 0)
                ZoneValue[1, 0] = doubleArray[r, c];
            else
                ZoneValue[1, 0] = doubleArray[r, c - 1];
            if (j == cols - 1)
                ZoneValue[1, 2] = doubleArray[r, c];
            else
                ZoneValue[1, 2] = doubleArray[r, c + 1];
            // A missing corner copies a side already in the window: at r = 0, j = 3 the top-left
            // becomes ZoneValue[1,0], which is doubleArray[0,2].
            if (r == 0)
                ZoneValue[0, 0] = ZoneValue[1, 0];
            else if (j == 0)
                ZoneValue[0, 0] = ZoneValue[0, 1];
            else
                ZoneValue[0, 0] = doubleArray[r - 1, c - 1];
            if (r == 0)
                ZoneValue[0, 2] = ZoneValue[1, 2];
            else if (j == cols - 1)
                ZoneValue[0, 2] = ZoneValue[0, 1];
            else
                ZoneValue[0, 2] = doubleArray[r - 1, c + 1];
            if (j == 0)
                ZoneValue[2, 0] = ZoneValue[2, 1];
            else if (r == rows - 1)
                ZoneValue[2, 0] = ZoneValue[1, 0];
            else
                ZoneValue[2, 0] = doubleArray[r + 1, c - 1];
            if (r == rows - 1)
                ZoneValue[2, 2] = ZoneValue[1, 2];
            else if (j == cols - 1)
                ZoneValue[2, 2] = ZoneValue[2, 1];
            else
                ZoneValue[2, 2] = doubleArray[r + 1, c + 1];
            return GetCellValue(ZoneValue, NODATA_value);
        }
        private double GetCellValue(double[,] ZoneValue, double NODATA_value)
        {
            double SumValue = 0;
            int count = 0;
            for (int i = 0; i < ZoneValue.GetLength(0); i++)
            {
                for (int j = 0; j < ZoneValue.GetLength(1); j++)
                {
                    if (ZoneValue[i, j] != NODATA_value)
                    {
                        SumValue += ZoneValue[i, j];
                        count++;
                    }
                }
            }
            // Divides the sum of non-NODATA entries by one less than their count: nine valid cells
            // of value 2 give 18 / 8 = 2.25.
            return SumValue / (count - 1);
        }
    }
}
