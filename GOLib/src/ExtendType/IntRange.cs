/*
 * Holds an integer min and max, parsed from comma-separated text; "5" sets both to 5.
 */
using System;

namespace GOLib.ExtendType {
	[Serializable]
	public struct IntRange {
		public int min;
		public int max;
		
		public static IntRange Parse(string dataString) {
			string[] data = dataString.Split(new char[]{','});
			IntRange range = new IntRange();
			if  (data.Length == 1) {
				range.min = Convert.ToInt32(data[0]);
				range.max = Convert.ToInt32(data[0]);
			}
			else {
				// Fields past the second are ignored, so "3,7,9" gives 3 and 7.
				range.min = Convert.ToInt32(data[0]);
				range.max = Convert.ToInt32(data[1]);
			}
			return range;
		}
	}
}
