/*
 * Formats seconds as mm:ss, e.g. 125 gives 02:05. Hours are dropped, so 3725 also gives 02:05.
 */
using UnityEngine;
public class StringUtils
{
	public static string ConvertSecondToTimer(int second)
	{
		System.TimeSpan timespan = System.TimeSpan.FromSeconds(second);
		return string.Format("{0:00}:{1:00}",timespan.Minutes,timespan.Seconds);
	}
}
