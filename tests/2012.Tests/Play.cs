using System;
using System.Data;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using WindowsPhone;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace _2012.Tests
{
    // Plays the game as a user does: through the phone, reading the screen.
    internal static class Play
    {
        public static PhoneApplicationPage Page => (PhoneApplicationPage)App.RootFrame.Content;

        public static string Text(string name)
        {
            return ((TextBlock)Page.FindName(name)).Text;
        }

        public static void Round(string button)
        {
            Phone.Start(new App());
            Phone.Tap(button);
            Phone.Tap("startBtn");
        }

        // Taps the answer to the question shown, plus the given amount.
        public static void Answer(int add = 0)
        {
            // Evaluates the shown question with DataTable.Compute after stripping the trailing
            // spaces and "="; for "7 + 5 =" this gives 12, then add is added.
            var sum = Convert.ToInt32(new DataTable().Compute(Text("textBlock1").TrimEnd(' ', '='), null)) + add;
            foreach (var digit in sum.ToString())
            {
                // Hard round keys are named icon0 to icon9; the other round uses image1 to image9
                // and image10 for zero, so 12 taps image1 then image2.
                Phone.Tap(Page is Hard_SpeedMathQn ? "icon" + digit : digit == '0' ? "image10" : "image" + digit);
            }
        }

        public static void Pass(TimeSpan time)
        {
            Phone.Wait(time);
            // Five right answers come after the wait, so the round ends with its clock at the
            // given time, as the result tests expect.
            for (var right = 0; right < 5; right++)
            {
                Answer();
            }
        }
    }
}
