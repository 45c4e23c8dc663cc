// Polled time limit: mIsTimeExceeded turns true once the given seconds have passed on the game clock.
using UnityEngine;

public class TimeOut
{
	float mStartTime;
	float mSeconds;

	public TimeOut(float seconds)
	{
		mStartTime = Time.realtimeSinceStartup;
		mSeconds = seconds;
	}

	public bool mIsTimeExceeded
	{
		get { return Time.realtimeSinceStartup - mStartTime >= mSeconds; }
	}
}
