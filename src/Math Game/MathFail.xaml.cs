/*
 * Shows the failed-round page. OnNavigatedTo keeps the game mode from the query string, and the
 * retry button passes that mode to the instruction page so the same mode can be played again; the
 * menu button and a confirmed back press go to the main page.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;

namespace _2012
{
    public partial class MathFail : PhoneApplicationPage
    {
        /// <summary>
        /// Fallback mode used when the query string has no mode key.
        /// </summary>
        private string str="1";

        public MathFail()
        {
    
            InitializeComponent();

            this.BackKeyPress += new EventHandler<System.ComponentModel.CancelEventArgs>(OnBackKeyPressed);                  
        }
        
        private void OnBackKeyPressed(object sender, System.ComponentModel.CancelEventArgs e)
        {
            MessageBoxResult result = MessageBox.Show("Do you want to exit?", "Attention!", MessageBoxButton.OKCancel);

            if (result == MessageBoxResult.OK)
            {
                NavigationService.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
            }

            // Set whichever button is chosen, so the default back navigation is always cancelled
            // here.
            e.Cancel = true;
        }
       
        private void retryBtn_Tap(object sender, System.Windows.Input.GestureEventArgs e)
        {
            NavigationService.Navigate(new Uri("/Math Game/Instruction.xaml?mode=" + str, UriKind.Relative));
        }

        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
           

            try
            {
                // The QueryString indexer throws when the key is absent; the catch keeps the
                // default "1".
                str = NavigationContext.QueryString["mode"];
            }
            catch (Exception)
            {
                
            }
          
            base.OnNavigatedTo(e);

        }

        private void menuBtn_Tap(object sender, System.Windows.Input.GestureEventArgs e)
        {
            NavigationService.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));      
        }

    }
}
