/*
 * Advances a raster grid step by step: GetNIntervalCA clears the output folder, then repeatedly
 * passes the latest raster to OperationFunction.Operation through the CAOperation delegate and
 * saves each result as a text file. Operation builds a new grid cell by cell. It sets previously
 * positive cells to 1, copies NODATA cells, and marks a zero cell 2 only when the GetCAPt score, a
 * random draw and the river raster all allow it. Factor and river rasters are read at the same row
 * and column as the current raster.
 */
using System;
using System.Collections.Generic;

namespace cn.edu.peltevan.CA.OPER
{
    public class GetCA
    {
        private int IntervalTime;
        private List<IO.MemoryRaster> GetX_Rasterlist;
        private IO.MemoryRaster OldRaster;
        private IO.MemoryRaster river;
        public GetCA(int time, List<IO.MemoryRaster> getX_Rasterlist, IO.MemoryRaster OLDRaster,IO.MemoryRaster river)
        {
            IntervalTime = time;
            GetX_Rasterlist = getX_Rasterlist;
            OldRaster = OLDRaster;
            this.river = river;

        }
        public delegate IO.MemoryRaster CAOperation(List<IO.MemoryRaster> getX_Rasterlist, IO.MemoryRaster OLDRaster,IO.MemoryRaster river);
        /// <summary>
        /// Returns the starting raster followed by one raster per completed step, so the list holds
        /// from 1 to n+1 items. File names use time times the step number, so time 5 gives
        /// Raster_5.txt and then Raster_10.txt, while the conversion test uses the constructor's
        /// interval.
        /// </summary>
        public List<IO.MemoryRaster> GetNIntervalCA(int n, string FilePath, int alpha, double Pthreshold,int time)
        {
            List<IO.MemoryRaster> GetNmapList = new List<IO.MemoryRaster>();
            OperationFunction ptfunt = new OperationFunction(FilePath, alpha, Pthreshold,IntervalTime);
            CAOperation ca = new CAOperation(ptfunt.Operation);

            // Every file already in this folder is deleted first, so only this run's rasters
            // remain.
            string filepath = System.Windows.Forms.Application.StartupPath + "\\data\\result_Raster";
            string[] fileNames = System.IO.Directory.GetFiles(filepath);
            for (int a = 0; a < fileNames.Length; a++)
            {
                System.IO.File.Delete(fileNames[a]);
            }
            GetNmapList.Add(OldRaster);
            for (int i = 0; i < n; i++)
            {
                int row = GetNmapList[i].nrows;
                int col = GetNmapList[i].ncols;
                // The run stops early as soon as the current raster's bottom-right cell is 0.
                if (GetNmapList[i].DATA_value[row-1,col-1]!=0)
                {
                    IO.MemoryRaster rr = ca(GetX_Rasterlist, GetNmapList[i],river);
                    GetNmapList.Add(rr);
                    IO.ASCRasterWriter w = new IO.ASCRasterWriter(rr, filepath + "\\Raster_" + (time*(i+1)).ToString() + ".txt");
                    w.Write();
                }
                else
                {
                    break;
                }
            }
            return GetNmapList;
        }
    }
    public class OperationFunction
    {
        private int Alpha;
        private int IntervalTime;
        private string RulePath;
        private double Pthreshold;
        private IO.MemoryRaster NewRaster;
        /// <summary>
        /// One generator serves every cell and step of a run.
        /// </summary>
        private System.Random r = new Random();

        public OperationFunction(string rulePath, int alpha, double pthreshold, int intervalTime)
        {
            IntervalTime = intervalTime;
            Alpha = alpha;
            RulePath = rulePath;
            Pthreshold = pthreshold;
        }

        public IO.MemoryRaster Operation(List<IO.MemoryRaster> GetX_Rasterlist, IO.MemoryRaster OldRaster, IO.MemoryRaster river)
        {
            // A fresh raster per call keeps earlier results in the caller's list from being
            // overwritten.
            NewRaster = new IO.MemoryRaster();

            NewRaster.HeadStr = OldRaster.HeadStr;//将内存数据写入
            NewRaster.cellsize = OldRaster.cellsize;
            NewRaster.ncols = OldRaster.ncols;
            NewRaster.NODATA_value = OldRaster.NODATA_value;
            NewRaster.nrows = OldRaster.nrows;
            NewRaster.xllcorner = OldRaster.xllcorner;
            NewRaster.yllcorner = OldRaster.yllcorner;
            NewRaster.DATA_value = new double[OldRaster.nrows, OldRaster.ncols];
            ProgressBar p = new ProgressBar();
            p.Show();
            for (int i = 0; i < OldRaster.nrows; i++)
            {
                p.Progress_num(i, OldRaster.nrows);
                // Integer division: with 200 rows the first row shows 0% and the last shows 100%.
                string str = ((i + 1) * 100 / OldRaster.nrows).ToString() + "%";
                p.ShowText(str);
                for (int j = 0; j < OldRaster.ncols; j++)
                {
                    double cellvalue = OldRaster.DATA_value[i, j];
                    // Earlier 1s and newly converted 2s both become 1 in the next step. Negative
                    // values other than NODATA match no branch and stay 0.
                    if (cellvalue > 0)
                    {
                        NewRaster.DATA_value[i, j] = 1;
                    }
                    else if (cellvalue == OldRaster.NODATA_value)
                    {
                        NewRaster.DATA_value[i, j] = OldRaster.NODATA_value;
                    }
                    else if (cellvalue != OldRaster.NODATA_value && cellvalue == 0)//未演替区
                    {
                        // Column vector whose first entry is fixed at 1, followed by each factor
                        // raster's value at this cell.
                        double[,] pointLayers = new double[GetX_Rasterlist.Count + 1, 1];
                        pointLayers[0, 0] = 1;
                        for (int p1 = 1; p1 <= GetX_Rasterlist.Count; p1++)
                        {
                            IO.MemoryRaster retemp = GetX_Rasterlist[p1 - 1];
                            pointLayers[p1, 0] = retemp.DATA_value[i, j];
                        }
                        double rr = r.NextDouble();
                        GetCAPt getpt = new GetCAPt(RulePath, OldRaster, pointLayers, i, j, Alpha, rr);
                        bool flag = getpt.GetCellValue(Pthreshold);
                        double s = OldRaster.DATA_value[i, j];
                        // Here s is always 0, so this reduces to: score passes, rr at least
                        // 1/IntervalTime, and river value not positive. With IntervalTime 4 the
                        // draw must be at least 0.25, and with 1 the test never passes.
                        if (((flag == true && s <= 0 && rr >= 1.0/IntervalTime) || s > 0) && river.DATA_value[i,j] <= 0)//转化区
                        {
                            NewRaster.DATA_value[i, j] = 2;
                        }
                        else//未转化区
                        {
                            NewRaster.DATA_value[i, j] = 0;
                        }
                    }

                }
                // Lets the progress window repaint and handle input. Once its flag is set, the
                // remaining rows stay 0 and the partial raster is still returned.
                System.Windows.Forms.Application.DoEvents();
                if (p.flag==true)
                {
                    break;
                }
            }

            p.Close(); 
            return NewRaster;
        }
    }
}
