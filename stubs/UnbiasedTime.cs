// Stands in for the UnbiasedTime plugin (a clock the player cannot move by changing the device
// time); here it reads the device clock.
using System;

public class UnbiasedTime
{
    private static UnbiasedTime _instance;

    public static UnbiasedTime Instance
    {
        get { return _instance ?? (_instance = new UnbiasedTime()); }
    }

    public DateTime Now()
    {
        return DateTime.Now;
    }
}
