/*
 * The start menu's difficulty buttons both open the instruction page and pass a mode in the query
 * string: hardBtn sends mode=2 and insaneBtn sends mode=3, which Instruction reads to pick the
 * round.
 */
using System;
using System.Windows;
using Microsoft.Phone.Controls;

namespace _2012
{
    public partial class MainPage : PhoneApplicationPage
    {
        public MainPage()
        {
            InitializeComponent();
        }

        private void hardBtn_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(new Uri("/Math Game/Instruction.xaml?mode=2", UriKind.Relative));
        }

        private void insaneBtn_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(new Uri("/Math Game/Instruction.xaml?mode=3", UriKind.Relative));
        }
    }
}
