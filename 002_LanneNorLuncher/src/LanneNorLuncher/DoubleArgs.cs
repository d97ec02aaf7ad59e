/*
 * Event data carrying one double, the amount Window1 adds to its download total.
 */
using System;


namespace LanneNorLuncher
{
    public class DoubleArgs: EventArgs
    {
        public double dValue;
        public DoubleArgs(double d)
        {
            dValue = d;
        }
    }
}
