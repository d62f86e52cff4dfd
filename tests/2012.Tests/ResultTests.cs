/*
 * Plays whole rounds and checks the result screen. It covers the stars shown for a finishing time,
 * the saved score list, which is kept per mode and limited to ten, and retry after a failed round.
 * Each save starts a fresh app, so the lists are read back from the database file on disk.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using WindowsPhone;
using Xunit;

namespace _2012.Tests
{
    public class ResultTests
    {
        [Fact]
        public void StarsFollowTheTime()
        {
            // Finishing in 9 seconds gives three stars, 14 gives two and 15 gives one.
            foreach (var (seconds, stars) in new[] { (9, "star1 star2 star3"), (14, "star1 star2"), (15, "star1") })
            {
                Play.Round("hardBtn");
                Play.Pass(TimeSpan.FromSeconds(seconds));
                Assert.Equal(seconds.ToString(), Play.Text("textBlock1"));
                Assert.Equal(stars, string.Join(" ", new[] { "star1", "star2", "star3" }.Where(s => ((UIElement)Play.Page.FindName(s)).Visibility == Visibility.Visible)));
            }
        }

        [Fact]
        public void SavedTimesListTheBestTenOfTheirModeAndStay()
        {
            // Starts from no database, so scores from earlier runs stay out of the lists.
            File.Delete(Path.Combine(AppContext.BaseDirectory, "isostore", "mathDB.sdf"));
            var saved = new[] { ("hardBtn", 12), ("hardBtn", 8), ("insaneBtn", 5), ("hardBtn", 20), ("hardBtn", 9), ("hardBtn", 15), ("hardBtn", 11),
                ("hardBtn", 7), ("hardBtn", 19), ("hardBtn", 13), ("hardBtn", 6), ("hardBtn", 18) };
            foreach (var (button, seconds) in saved)
            {
                Save(button, seconds);
            }
            // Once a time is saved, the save button no longer shows.
            Assert.DoesNotContain("button3", Phone.Screen());
            // Eleven hard times were saved; only the ten lowest show, in ascending order, so 20 is
            // dropped, and the insane 5 is left out.
            Assert.Equal("6 7 8 9 11 12 13 15 18 19", Scores());

            Save("insaneBtn", 14);
            // An insane save lists only insane times: 5 and 14.
            Assert.Equal("5 14", Scores());
            Save("hardBtn", 10);
            // The time 10 joins the hard list and pushes 19 out of the ten.
            Assert.Equal("6 7 8 9 10 11 12 13 15 18", Scores());
        }

        [Theory]
        [InlineData("hardBtn", "Hard_SpeedMathQn")]
        [InlineData("insaneBtn", "InsaneSpeedMathQn")]
        public void RetryFromMathFailStartsTheSameRound(string button, string round)
        {
            Play.Round(button);
            // Waiting 25 seconds without answering leaves the round on a screen with retryBtn.
            Phone.Wait(TimeSpan.FromSeconds(25));
            Phone.Tap("retryBtn");
            Assert.StartsWith("Instruction", Phone.Screen());
            Phone.Tap("startBtn");
            Assert.StartsWith(round, Phone.Screen());
        }

        // A new start of the game, a pass in the given time and the time saved.
        private static void Save(string button, int seconds)
        {
            Play.Round(button);
            Play.Pass(TimeSpan.FromSeconds(seconds));
            Phone.Type("textBox1", "player" + seconds);
            Phone.Tap("button3");
        }

        private static string Scores()
        {
            // Reads the score of each row bound to scoreLB, in the order the list holds them.
            return string.Join(" ", ((ListBox)Play.Page.FindName("scoreLB")).ItemsSource.Cast<scoreTable>().Select(row => row.score));
        }
    }
}
