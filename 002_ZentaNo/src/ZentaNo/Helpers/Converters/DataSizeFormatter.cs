using System;
using ZentaNo.Interfaces;

namespace ZentaNo.Helpers
{
    /// <summary>
    /// This class takes a quantity of bytes and return the largest quantity and unit of measure to display to the user based on
    /// the largest size that still leaves the quantity above 1. For Example 1572864 bytes should be displayed as 1.5 MB instead
    /// of 1536 KB.
    /// </summary>
    public class DataSizeFormatter : IDataSizeFormatter
    {
        private const int OneKb = 1024;

        public enum DataSizes
        {
            B,
            KB,
            MB,
            GB,
            TB
        }

        public DataSizes GetLargestDataSizeAndUnitOfMeasurement(ref double fileSize, int decimalPlaces = 0, 
                                                                DataSizes startingSize = DataSizes.B, DataSizes maxEndingSize = DataSizes.TB)
        {
            DataSizes i;

            for (i = startingSize; fileSize >= OneKb && i < maxEndingSize; i++)
            {
                fileSize = fileSize / OneKb;
            }

            // Always stick to whole numbers when the resulting size is bytes
            if( i == DataSizes.B )
            {
                decimalPlaces = 0;
            }

            double divisor = Math.Pow(10, decimalPlaces);
            fileSize = Math.Floor(fileSize * divisor);
            fileSize = fileSize / divisor;

            return i;
        }

        public double GetFormattedDataSize(double value, int decimalPlaces = 0, DataSizes maxEndingSize = DataSizes.TB)
        {
            double dataValue = value;
            DataSizes suffix = GetLargestDataSizeAndUnitOfMeasurement(ref dataValue, decimalPlaces, DataSizes.B, maxEndingSize);

            return dataValue;
        }

        public DataSizes GetLargestUnitOfMeasurement(double value, int decimalPlaces = 0)
        {
            double dataValue = value;
            return GetLargestDataSizeAndUnitOfMeasurement(ref dataValue, decimalPlaces);
        }

        public string ToPrettyByteSize(double value, int decimalPlaces = 0, DataSizes startingSize = DataSizes.B, 
                                       DataSizes maxEndingSize = DataSizes.TB, bool showUnit = true)
        {
            double largestValue = value;
            DataSizes suffix = GetLargestDataSizeAndUnitOfMeasurement(ref largestValue, decimalPlaces, startingSize, maxEndingSize);

            return showUnit ? $"{largestValue} {suffix}" : largestValue.ToString();
        }


        public string GetLargestTimeSizeAndUnitOfMeasurement(double value, string unit)
        {
            if (unit.ToUpper() == "SECONDS" && value >= 60)
            {
                return $"{Math.Round(value / 60, 1)} min";
            }
            return $"{value} sec";
        }

        public double GetFormattedMinutesAndSeconds(double value, string unit, int decimalPlaces = 0)
        {
            if (unit?.ToUpper() == "SECONDS")
            {
                return Math.Round(value / 60, decimalPlaces);
            }
            return Math.Round(value, decimalPlaces);
        }
    }
}
