/*
 * Runs a timed arithmetic quiz in which the player enters a two-digit answer by tapping images
 * whose Tag text supplies each digit. A random index picks a question and its answer from two
 * parallel arrays, and every second tap compares the two typed digits with the stored answer. Five
 * correct answers navigate to the pass page with the seconds shown, while a one-second timer
 * navigates to the fail page once its count reaches 25. A wrong answer shows a cross that a
 * half-second timer hides again, and a 33 ms timer pumps the XNA dispatcher so MediaPlayer can
 * play the correct-answer sound.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Navigation;
using System.Windows.Threading;
using Microsoft.Phone.Controls;
using _2012.MathsGame;
using System.IO.IsolatedStorage;
using System.Runtime.Serialization.Json;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework;

namespace _2012
{
    public partial class Hard_SpeedMathQn : PhoneApplicationPage {
        private int val;
        private string valQuestion;
        /// <summary>
        /// Questions[i] pairs with Answers[i], so both arrays must stay the same length and order;
        /// for example, index 1 "2 * 3 * 2" expects "12".
        /// </summary>
        private String[] Questions = {"12 + 22 + 32 =  ",
                                      "2 * 3 * 2 =  ",
                                      "100 - 69 - 12 =  ",
                                      "43 + 32 + 9 =  ",
                                      "4 * 3 * 4 =  ",
                                      "73 - 11 - 23 =  ",
                                      "33 + 11 + 23 =  "};
        private String[] Answers = {"66","12","19","84","48","39","67"};
        

        /// <summary>
        /// Stays at 0 before the first tap, is set to 2 while waiting for the second digit, and is
        /// set to 1 after each check, so any value other than 2 means the next tap is a first
        /// digit.
        /// </summary>
        private int counter = 0;
        private int scoreVal = 0;
        // Constructor
        public Hard_SpeedMathQn() {
            InitializeComponent();
            // The timer is created unstarted, so the cross it hides stays up only after a wrong
            // answer starts it.
            ballBall.Begin();
            // Prep timer to start it off immediately
            tmr = new System.Windows.Threading.DispatcherTimer();
            tmr.Interval = TimeSpan.FromSeconds(1);
            tmr.Tick += new EventHandler(tmr_Tick);
            tmr.Start(); 

            tmr2 = new System.Windows.Threading.DispatcherTimer();
            tmr2.Interval = TimeSpan.FromSeconds(0.5);
            tmr2.Tick += new EventHandler(tmr2_Tick);

            BackKeyPress += new EventHandler<CancelEventArgs>(OnBackKeyPressed);
            val = randomGenerator();
            textBlock1.Text = Questions[val];

            // XNA MediaPlayer needs FrameworkDispatcher.Update called regularly in a Silverlight
            // page, and any exception from it is swallowed.
            var dispatcherTimer = new DispatcherTimer();
                    dispatcherTimer.Interval = TimeSpan.FromMilliseconds(33);
                    dispatcherTimer.Tick += delegate
                    {
                        try
                        {
                            FrameworkDispatcher.Update();
                        }
                        catch { }
                    };
                    dispatcherTimer.Start();

            
        }
        private DispatcherTimer tmr;
        private DispatcherTimer tmr2;
        private double totalSecs = 0;
        private int totalSecs2 = 0;
        private TimeSpan t;
        private string secondsText;
        /// <summary>
        /// The default back action is always cancelled, and only OK leaves for the main page and
        /// stops the countdown.
        /// </summary>
        private void OnBackKeyPressed(object sender, CancelEventArgs e) {
            MessageBoxResult result = MessageBox.Show("Do you want to exit?", "Attention!", MessageBoxButton.OKCancel);
            if (result == MessageBoxResult.OK) {
                NavigationService.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
                tmr.Stop();
            }
            e.Cancel = true;
        }

        private int randomGenerator() {
            Random random = new Random();
            // Next(7) returns 0 to 6, which matches the seven entries in each array.
            return random.Next(7);
        }
        private void btn_Tap(object sender, System.Windows.Input.GestureEventArgs e) {
            // Only the first Image found under the tap point is handled, because each path ends in
            // break.
            foreach (var button in VisualTreeHelper.FindElementsInHostCoordinates(e.GetPosition(null), ContentPanel)
                .Where(control => control is Image)
                .Select(control => control as Image)) 
            {
                // Here the first digit is already in the buffer; for example, tapping 1 and then 2
                // gives "12", which matches Answers[1].
                if (counter == 2)
                {
                    valQuestion += button.Tag.ToString();
                    textBlock1.Text += button.Tag.ToString();
                    if (Answers[val] != valQuestion)
                    {
                        valQuestion = "";
                        crossImage.Visibility = Visibility.Visible;
                        tmr2.Start(); 
                        counter = 1;
                    }
                    else 
                    {
                        scoreVal++;
                        Song sound = Song.FromUri("sound", new Uri("/Music/correct.mp3", UriKind.Relative));
                        if (GlobalVariables.canPlay == true)
                        {
                            MediaPlayer.Play(sound);
                        }

                        // The page still loads a fresh question after starting the navigation,
                        // because execution continues past Navigate.
                        if (scoreVal == 5)
                        {
                            tmr.Stop();
                            NavigationService.Navigate(new Uri("/Math Game/MathPass.xaml?val=" + secondsText + "&mode=2", UriKind.Relative));
                        }

                        counter = 1;
                    }

                    // Replacing the text with a new question also wipes the digits echoed on
                    // screen.
                    valQuestion = "";
                    val = randomGenerator();
                    textBlock1.Text = Questions[val];
                    break;
                }

                // A first tap resets the buffer and appends its digit to the visible question.
                counter = 2;
                valQuestion = "";

                valQuestion += button.Tag.ToString();
                textBlock1.Text += valQuestion;
                break;
                
            }
        }
        void tmr_Tick(object sender, EventArgs e) {
            totalSecs++;
            t = TimeSpan.FromSeconds(totalSecs);
            // t.Seconds is only the seconds part, and D1 pads to one digit, so 7 elapsed seconds
            // shows "7".
            secondsText = string.Format("{0:D1}", t.Seconds);
            textBlock2.Text =  secondsText + " sec";
            tmr.Start();

            // The fail check runs after the display update, so "25 sec" is shown before
            // navigation.
            if (totalSecs == 25)
            {
                tmr.Stop();
                NavigationService.Navigate(new Uri("/Math Game/MathFail.xaml?mode=2", UriKind.Relative));
            }
        }

        void tmr2_Tick(object sender, EventArgs e)
        {
            totalSecs2++;

            // Two half-second ticks keep the cross visible for about one second, and resetting the
            // count gives the next wrong answer the full second again.
            if (totalSecs2 == 2)
            {
                crossImage.Visibility = Visibility.Collapsed;      
                tmr2.Stop();
                totalSecs2 = 0;
            }
        }

        private void easyIcon_Tap(object sender, GestureEventArgs e)
        {
            NavigationService.Navigate(new Uri("/Math Game/MathFail.xaml?mode=1", UriKind.Relative));
        }
    }
}
