using UnityEngine;

// Writes a number of seconds as hours:minutes:seconds.
public class TimeFormatter
{
	public string Format(float seconds)
	{
		int totalSeconds = Mathf.FloorToInt(seconds);
		return string.Format("{0}:{1:00}:{2:00}", totalSeconds / 3600, (totalSeconds / 60) % 60, totalSeconds % 60);
	}
}
