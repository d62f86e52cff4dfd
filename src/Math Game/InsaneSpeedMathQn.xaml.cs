/*
 * Runs a timed arithmetic round. A random question is shown, and the player taps digit images to
 * enter a two-digit answer while a one-second timer updates the elapsed-time label. Five correct
 * answers before the count reaches 25 send the player to the pass page with the seconds taken;
 * reaching 25 sends them to the fail page. A half-second timer hides the cross image after a wrong
 * answer, and a 33 ms timer pumps the XNA dispatcher so MediaPlayer sound can play.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using System.Windows.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Media;
using _2012.MathsGame;

namespace _2012.Math_Game
{
    public partial class InsaneSpeedMathQn : PhoneApplicationPage
    {
        /// <summary>
        /// Each entry pairs by index with Answers; all seven answers are two digits, which is what
        /// lets btn_Tap judge an answer after exactly two taps.
        /// </summary>
        string[] Questions = { "(77 + 11) / 2 = ", "(9 * 9) / 3 = ", "(72 / 3) + 11 = ", "(69 - 23) / 2 =  ", "43 + (32 / 8) =  ", "12 + (9 * 8) =  ", "6 + (2 * 6) - 3 = " };

        string[] Answers = { "44", "27", "35", "23", "47", "84", "15" };

        
        /// <summary>
        /// Index of the current question into Questions and Answers, taken from randomGenerator, so
        /// it is always 0 to 6.
        /// </summary>
        int val;
        int cnt = 0;
        /// <summary>
        /// Digit-entry state for btn_Tap: 2 means one digit has been entered and the next tap
        /// completes the answer; 0 and 1 both mean the next tap starts a new answer.
        /// </summary>
        int counter = 0;
        string valQuestion;
        int scoreVal = 0;
        DispatcherTimer tmr;
        DispatcherTimer tmr2;
        TimeSpan t; //time counter for display  
       
        /*time counter; */  double totalSecs = 0;     
        int totalSecs2 = 0;

        
        /// <summary>
        /// Last elapsed-seconds string, passed to the pass page as its val query value.
        /// </summary>
        string secondsText;

        public InsaneSpeedMathQn()
        {
            InitializeComponent();

            this.BackKeyPress += new EventHandler<System.ComponentModel.CancelEventArgs>(OnBackKeyPressed);

            blocker1.Begin();


            //display timer
            tmr = new DispatcherTimer();
            tmr.Interval = TimeSpan.FromSeconds(1);
            tmr.Tick += new EventHandler(tmr_Tick);
            tmr.Start();

            
            //wrongnessdelay
            tmr2 = new DispatcherTimer();
            // Two ticks of this interval keep the cross image on screen for about one second.
            tmr2.Interval = TimeSpan.FromSeconds(0.5);
            tmr2.Tick += new EventHandler(this.tmr2_Tick);

            val = randomGenerator();
            textBlock1.Text = Questions[val];


            DispatcherTimer dispatcherTimer = new DispatcherTimer();
            // XNA's FrameworkDispatcher.Update must be called regularly for MediaPlayer to work in
            // a Silverlight page; the empty catch keeps a failing update from escaping the tick
            // handler.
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

 

        /// <summary>
        /// Sets e.Cancel on every path, so the default back navigation is always cancelled; on OK
        /// it goes to the main page and stops tmr so tmr_Tick cannot then navigate to the fail
        /// page.
        /// </summary>
        private void OnBackKeyPressed(object sender, System.ComponentModel.CancelEventArgs e)
        {
            MessageBoxResult result = MessageBox.Show("Do you want to exit?", "Attention!", MessageBoxButton.OKCancel);
            if (result == MessageBoxResult.OK)
            {
                NavigationService.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
                tmr.Stop();
            }

            e.Cancel = true;
        }

        private int randomGenerator()
        {
            Random random = new Random();
            // Next(7) returns 0 to 6, one value per question.
            return random.Next(7);

        }

        private void btn_Tap(object sender, System.Windows.Input.GestureEventArgs e)
        {

            // Hit-tests the tap point against ContentPanel and keeps only Image elements; each
            // digit image's Tag holds the digit it enters.
            var tapped = from control in VisualTreeHelper.FindElementsInHostCoordinates(e.GetPosition(null), ContentPanel)
                         where control is Image // we only care about image controls
                         select control as Image; // cast type to image

            // Only the first image found is used, because both paths end in break.
            foreach (var ctrl in tapped)
            {
                if (counter == 2)
                {
                    valQuestion += ctrl.Tag.ToString();
                    textBlock1.Text += ctrl.Tag.ToString();

                    // Example: for "(9 * 9) / 3 = " the taps 2 then 7 build "27", which matches
                    // Answers[1]; the taps 2 then 6 give "26", which shows the cross and starts
                    // tmr2.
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
                        //play sound
                        Song song = Song.FromUri("sound", new Uri("/Music/correct.mp3", UriKind.Relative));
                        if (GlobalVariables.canPlay == true)
                        {
                            MediaPlayer.Play(song);
                        }

                        
                        


                        // Passing the current secondsText reports the elapsed seconds; mode 3
                        // identifies this game mode to the pass page and its score table.
                        if (scoreVal == 5)
                        {
                            tmr.Stop();
                            NavigationService.Navigate(new Uri("/Math Game/MathPass.xaml?val=" + secondsText + "&mode="+3, UriKind.Relative));
                        }

                        counter = 1;
                    }
                    valQuestion = "";
                    // A new question follows both wrong and right answers, so a missed question is
                    // not asked again straight away, and the same question can be drawn again.
                    val = randomGenerator();
                    textBlock1.Text = Questions[val];

                    break;
                }


                // First digit of an answer: starts valQuestion afresh and shows the digit after
                // the question text.
                counter = 2;
                valQuestion = "";
                valQuestion += ctrl.Tag.ToString();
                textBlock1.Text += valQuestion;

                break;
            }
        }

        //display timer
        void tmr_Tick(object sender, EventArgs e)
        {
            // Counts whole seconds; the round ends at 25, so t.Seconds stays below 60 and equals
            // totalSecs, e.g. the tenth tick shows "10 sec".
            totalSecs++;
            t = TimeSpan.FromSeconds(totalSecs);

            //time in seconds
            secondsText = string.Format("{0:D1}", t.Seconds);

            textBlock2.Text = secondsText +" sec";
            tmr.Start();

            // Stopping tmr before navigating keeps it from ticking again after the fail page
            // opens.
            if (totalSecs == 25)
            {
                tmr.Stop();
                NavigationService.Navigate(new Uri("/Math Game/MathFail.xaml?mode=" + 3, UriKind.Relative));

            }
        }

        private void tmr2_Tick(object sender, EventArgs e)
        {
            totalSecs2++;

            // On the second tick the cross is hidden and the count is reset, so the next wrong
            // answer again shows the cross for the full second.
            if (totalSecs2 == 2)
            {
                crossImage.Visibility = Visibility.Collapsed;
                tmr2.Stop();
                totalSecs2 = 0;
            }
        }

        private void easyIcon_Tap(object sender, System.Windows.Input.GestureEventArgs e)
        {
            // Goes to the fail page with mode 1 rather than this page's mode 3.
            NavigationService.Navigate(new Uri("/Math Game/MathFail.xaml?mode=1", UriKind.Relative));
        }       
    }
}
