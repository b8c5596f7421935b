/*
 * Converts a non-negative long to and from a base-32 string over the 32 characters in map, writing
 * the least significant digit first. Example: 34 splits into 2 then 1, giving "CB"; Decode reads
 * "CB" from its end, 1 * 32 + 2 = 34.
 */
using System.Collections.Generic;
using System.Linq;

namespace Selrolor.WelnoNex
{
	public static class ProfileNameGenerator
	{
		static char[] map = {
			'A','B','C','D','E','F','G','H','J','K','L','M','N','P','Q','R','S','T','U','V','W','X','Y','Z', 
			'2','3','4','5','6','7','8','9'};

		public static string Encode(long toEncode)
		{
			int digits = map.Count();
			string result = string.Empty;
			// Zero gets its own case so it encodes as "A" rather than as an empty string; negative
			// input skips the loop and returns an empty string.
			if (toEncode == 0)
				return string.Empty + map[0];
			while (toEncode > 0)
			{
				int n = (int)(toEncode % digits);
				toEncode /= digits;
				result += map[n];
			}

			return result;
		}

		public static long Decode(string encoded)
		{
			int digits = map.Count();
			Dictionary<char, int> mapToNumber = map.Select((v, i) => new
				{
					Value = v,
					Index = i
				}).ToDictionary(i => i.Value, i => i.Index);
			long result = 0;

			// Walks from the last character because Encode writes the least significant digit
			// first. A character not in map throws KeyNotFoundException, and an empty string
			// decodes to 0.
			for (int i = encoded.Length - 1; i >= 0; i--)
			{
				char current = encoded[i];
				int number = mapToNumber[current];
				result = result * digits + number;
			}

			return result;
		}
	}
}
