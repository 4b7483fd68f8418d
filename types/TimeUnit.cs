namespace Rendario.Types
{
    /// <summary>
    /// The units of a Dwell time; the base unit is the nanosecond.
    /// </summary>
    public class TimeUnit : UnitBase<TimeUnit, Dwell>
    {
        public static readonly TimeUnit NanoSeconds = new TimeUnit("ns", 1);
        public static readonly TimeUnit MicroSeconds = new TimeUnit("µs", 1e3);
        public static readonly TimeUnit MilliSeconds = new TimeUnit("ms", 1e6);
        public static readonly TimeUnit Seconds = new TimeUnit("s", 1e9);

        private TimeUnit(string symbol, double factor)
            : base(symbol, factor)
        {
        }
    }
}
