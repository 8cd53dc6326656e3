// Stand-in for the time server that checks the clock: here the machine's clock is the real time.
using System;

public class TimeValidator
{
    public static readonly TimeValidator Instance = new TimeValidator();

    public DateTime GetRealTime()
    {
        return DateTime.Now;
    }

    /// <summary>
    /// Runs the action once the real time is known, which here is at once.
    /// </summary>
    public void TimeBasedAction(Action action, bool requiresServerTime)
    {
        action();
    }
}
