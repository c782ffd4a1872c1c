using System;
using ZentaNo.Helpers;

namespace ZentaNo.Extensions
{
	public static class LongExtensions
	{
		/// <summary>
		/// Each unit step divides by 1024, not 1000.
		/// </summary>
		const int bit_shifter = 1024;
		/// <summary>
		/// Extension for the Int64 object class which turns a long into a nicely formatted double with units appended at the end. The units will start at bytes, and not at bits.
		/// </summary>
		/// <returns>The byte size.</returns>
		/// <param name="fileSize">File size.</param>
		/// <param name="decimalPlaces">Decimal places.</param>
		/// <param name="startingSize">Starting size.</param>
		/// <param name="maxEndingSize">Max ending size.</param>
		public static string ToPrettyByteSize(
			this long fileSize,
			int decimalPlaces = 0,
			DataSizeFormatter.DataSizes startingSize = DataSizeFormatter.DataSizes.B,
			DataSizeFormatter.DataSizes maxEndingSize = DataSizeFormatter.DataSizes.TB)
		{
			//We start at bytes
			var size = startingSize;
			// fileSize is taken to be in startingSize units; e.g. 1536 with decimalPlaces 1
			// divides once, giving "1.5" and the unit one step above B.
			double myFileSize = fileSize;

			//We keep increasing the unit size by bit_shifter
			while ((myFileSize >= bit_shifter) && (size < maxEndingSize))
			{
				myFileSize = myFileSize / bit_shifter;
				size++;
			}

			// Calculate the human readable reminder
			double reminder = Math.Round((double)myFileSize, decimalPlaces, MidpointRounding.AwayFromZero);

			//Re-append the reminder
			return string.Format("{0} {1}", reminder, size);
		}
	}
}
