/*
 * The instruction screen sits between the menu and a round. On arrival it keeps the mode from the
 * query string, and its start button opens the Insane round for mode 3 and the Hard round for any
 * other mode.
 */
using System;
using System.Windows;
using Microsoft.Phone.Controls;

namespace _2012.Math_Game
{
    public partial class Instruction : PhoneApplicationPage
    {
        /// <summary>
        /// Stays "2" when the uri has no mode: the lookup of the missing key throws, and the catch
        /// below swallows it.
        /// </summary>
        private string str="2";

        public Instruction()
        {
            InitializeComponent();
        }

        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            try
            {
                str = NavigationContext.QueryString["mode"];
            }
            catch (Exception)
            {
            }

            base.OnNavigatedTo(e);
        }

        private void startBtn_Click(object sender, RoutedEventArgs e)
        {
            if (str == "3")
            {
                NavigationService.Navigate(new Uri("/Math Game/InsaneSpeedMathQn.xaml", UriKind.Relative));
            }
            else
            {
                NavigationService.Navigate(new Uri("/HardSpeedMathQn.xaml", UriKind.Relative));
            }
        }
    }
}
