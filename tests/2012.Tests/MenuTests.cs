using System;
using WindowsPhone;
using Xunit;

namespace _2012.Tests
{
    public class MenuTests
    {
        [Theory]
        [InlineData("hardBtn", "Hard_SpeedMathQn")]
        [InlineData("insaneBtn", "InsaneSpeedMathQn")]
        public void MenuButtonOpensInstructionThenItsRound(string button, string round)
        {
            Phone.Start(new App());
            Assert.Equal("MainPage\nhardBtn [Hard]\ninsaneBtn [Insane]\n", Phone.Screen());
            Phone.Tap(button);
            Assert.StartsWith("Instruction", Phone.Screen());
            Phone.Back();
            Assert.StartsWith("MainPage", Phone.Screen());

            Phone.Tap(button);
            Phone.Tap("startBtn");
            // One second passes, so the round's timer shows "1 sec"; the question is checked only
            // for its " = " form.
            Phone.Wait(TimeSpan.FromSeconds(1));
            Assert.StartsWith(round, Phone.Screen());
            Assert.Contains(" = ", Play.Text("textBlock1"));
            Assert.Equal("1 sec", Play.Text("textBlock2"));
        }
    }
}
