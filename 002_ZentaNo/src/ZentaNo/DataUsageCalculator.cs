/*
 * Keeps one process-wide running total of data usage, created lazily with double-checked locking
 * on syncRoot. Callers add byte counts directly or from response strings, and read the total
 * either raw or formatted by DataSizeFormatter.
 */
using System;
using ZentaNo.Helpers;

namespace ZentaNo
{
	public sealed class DataUsageCalculator
	{
		// Static properties in the Singleton class
		private static volatile DataUsageCalculator instance;
		private static object syncRoot = new Object();

		int currentDataUsage;

		private DataUsageCalculator()
		{

		}

		public static DataUsageCalculator GetInstance
		{
			get
			{
				if (instance == null)
				{
					lock (syncRoot)
					{
						if (instance == null)
							instance = new DataUsageCalculator();
					}
				}

				return instance;
			}
		}

		public void AddUsuage(int sizeOfData)
		{
			currentDataUsage = currentDataUsage + sizeOfData;
		}

		public void AddDataUsageByString(string responseData)
		{
			// Counts UTF-16 characters at two bytes each, so a 500-character response adds 1000; a
			// null string throws.
			int size = responseData.Length * 2; // 2 Bytes per Character
			currentDataUsage = currentDataUsage + size;
		}

		public int GetUsage()
		{
			return currentDataUsage;
		}

		public string GetUsageString()
		{
			var sizeFormatter = new DataSizeFormatter();
			return sizeFormatter.ToPrettyByteSize(currentDataUsage);
		}
	}
}
