/*
 * Plays the hard and insane speed-math rounds through the Play and Phone helpers, checking the
 * screen name, text blocks, the page's mode query value and console output. Phone.Wait advances
 * the round's timer, and console output and input are redirected so sounds and dialog choices
 * travel as text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using WindowsPhone;
using Xunit;

namespace _2012.Tests
{
    public class RoundTests
    {
        [Theory]
        [InlineData("hardBtn", "2")]
        [InlineData("insaneBtn", "3")]
        public void FiveRightAnswersPassEveryQuestion(string button, string mode)
        {
            // Up to 20 rounds run until seven distinct question texts have been seen; the final
            // assertion expects exactly seven.
            var asked = new HashSet<string>();
            var speaker = new StringWriter();
            Console.SetOut(speaker);
            for (var round = 0; round < 20 && asked.Count < 7; round++)
            {
                Play.Round(button);
                for (var right = 0; right < 5; right++)
                {
                    Phone.Wait(TimeSpan.FromSeconds(1));
                    asked.Add(Play.Text("textBlock1"));
                    Play.Answer();
                }
                Assert.StartsWith("MathPass", Phone.Screen());
                Assert.Equal("5", Play.Text("textBlock1"));
                Assert.Equal(mode, Play.Page.NavigationContext.QueryString["mode"]);
            }
            Assert.Equal(7, asked.Count);
            Assert.Contains("(playing /Music/correct.mp3)", speaker.ToString());
        }

        [Theory]
        [InlineData("hardBtn", "Hard_SpeedMathQn")]
        [InlineData("insaneBtn", "InsaneSpeedMathQn")]
        public void WrongAnswerShowsTheCrossForASecondAndCountsNothing(string button, string round)
        {
            Play.Round(button);
            Phone.Wait(TimeSpan.FromSeconds(1));
            // Passing 1 gives the answer treated here as wrong; the cross must still show at 0.9 s
            // and be gone at 1.0 s.
            Play.Answer(1);
            Assert.Contains("crossImage", Phone.Screen());
            Phone.Wait(TimeSpan.FromSeconds(0.9));
            Assert.Contains("crossImage", Phone.Screen());
            Phone.Wait(TimeSpan.FromSeconds(0.1));
            Assert.DoesNotContain("crossImage", Phone.Screen());

            // Four right answers still leave the round screen showing and the fifth reaches
            // MathPass, so the miss counted nothing.
            for (var right = 0; right < 4; right++)
            {
                Play.Answer();
            }
            Assert.StartsWith(round, Phone.Screen());
            Play.Answer();
            Assert.StartsWith("MathPass", Phone.Screen());
        }

        [Theory]
        [InlineData("hardBtn", "2")]
        [InlineData("insaneBtn", "3")]
        public void TwentyFiveSecondsEndTheRoundOnMathFail(string button, string mode)
        {
            Play.Round(button);
            Phone.Wait(TimeSpan.FromSeconds(24));
            Assert.Equal("24 sec", Play.Text("textBlock2"));
            Phone.Wait(TimeSpan.FromSeconds(1));
            Assert.StartsWith("MathFail", Phone.Screen());
            Assert.Equal(mode, Play.Page.NavigationContext.QueryString["mode"]);
        }

        [Theory]
        [InlineData("hardBtn")]
        [InlineData("insaneBtn")]
        public void BackKeyCancelStaysAndOkGoesToTheMenu(string button)
        {
            Play.Round(button);
            // The lines answer the two back-key prompts in order: Cancel keeps the timer running
            // to "1 sec", and OK goes to MainPage, which stays through 30 more seconds.
            Console.SetIn(new StringReader("Cancel\nOK\n"));
            Phone.Back();
            Phone.Wait(TimeSpan.FromSeconds(1));
            Assert.Equal("1 sec", Play.Text("textBlock2"));

            Phone.Back();
            Assert.StartsWith("MainPage", Phone.Screen());
            Phone.Wait(TimeSpan.FromSeconds(30));
            Assert.StartsWith("MainPage", Phone.Screen());
        }
    }
}
