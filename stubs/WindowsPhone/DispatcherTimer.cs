// Stand-in of Silverlight's DispatcherTimer: its ticks fall due on a clock that the phone advances.
using System.Collections.Generic;
using System.Linq;

namespace System.Windows.Threading
{
    public class DispatcherTimer
    {
        internal static readonly List<DispatcherTimer> Running = new List<DispatcherTimer>();
        private static TimeSpan now;
        private TimeSpan due;

        public TimeSpan Interval { get; set; }
        public event EventHandler Tick;

        public void Start()
        {
            if (!Running.Contains(this))
            {
                due = now + Interval;
                Running.Add(this);
            }
        }

        public void Stop()
        {
            Running.Remove(this);
        }

        // Fires each tick that falls due within the span, in time order.
        internal static void Advance(TimeSpan span)
        {
            var end = now + span;
            for (var timer = Next(end); timer != null; timer = Next(end))
            {
                now = timer.due;
                timer.due += timer.Interval;
                timer.Tick?.Invoke(timer, EventArgs.Empty);
            }
            now = end;
        }

        private static DispatcherTimer Next(TimeSpan end)
        {
            return Running.Where(timer => timer.due <= end).OrderBy(timer => timer.due).FirstOrDefault();
        }
    }
}
