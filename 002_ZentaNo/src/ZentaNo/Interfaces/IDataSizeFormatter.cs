/*
 * Converts numeric sizes into scaled values, unit enums and display strings using
 * DataSizeFormatter.DataSizes. By default it uses zero decimal places and a range from B to TB.
 * Two members handle time values that are given along with a unit string.
 */
using ZentaNo.Helpers;

namespace ZentaNo.Interfaces
{
    public interface IDataSizeFormatter
    {
        /// <summary>
        /// fileSize is passed by ref, so an implementation can rewrite the caller's variable as
        /// well as returning the chosen unit.
        /// </summary>
        DataSizeFormatter.DataSizes GetLargestDataSizeAndUnitOfMeasurement(ref double fileSize,
            int decimalPlaces = 0,
            DataSizeFormatter.DataSizes startingSize = DataSizeFormatter.DataSizes.B,
            DataSizeFormatter.DataSizes maxEndingSize = DataSizeFormatter.DataSizes.TB);

        double GetFormattedDataSize(double value,
            int decimalPlaces = 0,
            DataSizeFormatter
                .DataSizes maxEndingSize = DataSizeFormatter.DataSizes.TB);

        DataSizeFormatter.DataSizes GetLargestUnitOfMeasurement(double value, int decimalPlaces = 0);

        string ToPrettyByteSize(double value,
            int decimalPlaces = 0,
            DataSizeFormatter.DataSizes startingSize = DataSizeFormatter.DataSizes.B,
            DataSizeFormatter.DataSizes maxEndingSize = DataSizeFormatter.DataSizes.TB,
            bool showUnit = true);

        double GetFormattedMinutesAndSeconds(double value, string unit, int decimalPlaces = 0);

        string GetLargestTimeSizeAndUnitOfMeasurement(double value,string unit);
    }
}
