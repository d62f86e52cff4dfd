/*
 * Shows the passed-round page and stores scores in a local LINQ to SQL database in isolated
 * storage. OnNavigatedTo reads the elapsed seconds and game mode from the query string, shows the
 * seconds and awards stars. button3_Click then saves a row with the typed player name, those
 * seconds and the mode, hides itself, and calls show to list the ten fastest scores for the same
 * mode.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;

using System.Data.Linq;
using System.Data.Linq.Mapping;



namespace _2012
{
    public partial class MathPass : PhoneApplicationPage
    {
        
        /// <summary>
        /// Game mode, "1" unless the query string supplies one; it filters the leaderboard and is
        /// stored with each score.
        /// </summary>
        private string str="1";
        public MathPass()
        {
            
            InitializeComponent();
           
            button3.Visibility = Visibility.Visible;
            // Creates the database file on first use so that later queries have tables to read.
            DataContext db = new MathDataContext("isostore:/mathDB.sdf");
            if (!db.DatabaseExists())
                db.CreateDatabase();

            this.BackKeyPress += new EventHandler<System.ComponentModel.CancelEventArgs>(OnBackKeyPressed);



            // Sets the name box's on-screen keyboard to full-width alphanumeric input.
            InputScope inputscope = new InputScope();
            InputScopeName nn = new InputScopeName();
            nn.NameValue = InputScopeNameValue.AlphanumericFullWidth;
            inputscope.Names.Add(nn);
            textBox1.InputScope = inputscope; 

        }

    
        private void OnBackKeyPressed(object sender, System.ComponentModel.CancelEventArgs e)
        {
            MessageBoxResult result = MessageBox.Show("Do you want to exit?", "Attention!", MessageBoxButton.OKCancel);
            if (result == MessageBoxResult.OK)
            {
                NavigationService.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
            }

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
                str = NavigationContext.QueryString["mode"];
            }
            catch (Exception)
            {
            }
            // Unlike mode, val is read without a fallback, so every navigation to this page must
            // supply it as a whole number.
            String x = NavigationContext.QueryString["val"];

            textBlock1.Text = x;

            int v = Convert.ToInt16(x);

            // The star counts build up across the two tests: under 10 shows three stars, 10 to 14
            // shows two, and 15 or more shows one. For example, v = 12 fails the first test and
            // passes the second, showing star1 and star2.
            if (v < 10)
            {
                star1.Visibility = Visibility.Visible;
                star2.Visibility = Visibility.Visible;
                star3.Visibility = Visibility.Visible;

            }
            if(v<15)
            {
                star1.Visibility = Visibility.Visible;
                star2.Visibility = Visibility.Visible;
            }
            else
            {
                star1.Visibility = Visibility.Visible;
            }

            base.OnNavigatedTo(e);
        }

        void show()
        {
            MathDataContext c = new MathDataContext("isostore:/mathDB.sdf");
           

            // Sorting by ascending numeric score puts the fewest seconds first, so Take(10) keeps
            // the ten fastest rounds in this mode.
            var Scorelb = from a in c.ScoreTables

                          where a.gamemode == str
                          orderby Convert.ToInt16(a.score)
                          select a;


             //get rank base on score with time
            var newscoreLB = Scorelb.Take(10).ToList();

           

            scoreLB.ItemsSource = newscoreLB;
        }


        private void button3_Click(object sender, RoutedEventArgs e)
        {
            MathDataContext db = new MathDataContext("isostore:/mathDB.sdf");


            var id = from i in db.ScoreTables
                     orderby Convert.ToInt16(i.id)
                     select i.id;

            var idlist = id.ToList();

            int idnum = 0;

            try
            {
                // The next id is one more than the largest numeric id, e.g. ids 1, 2, 3 give 4; on
                // an empty table Last throws and the catch starts at 1.
                idnum = Convert.ToInt16(idlist.Last())+1;

            }
            catch (Exception)
            {
                idnum = 1;
                
            }
            // score holds the seconds shown in textBlock1, so the leaderboard compares times.
            scoreTable row = new scoreTable { id = idnum.ToString(), playerName = textBox1.Text, score = textBlock1.Text, gamemode = str };
            db.ScoreTables.InsertOnSubmit(row);
            // The row is written only when SubmitChanges runs; show then reads it back through a
            // new context.
            db.SubmitChanges();

            //show gamemode score
            button3.Visibility = Visibility.Collapsed;

            show();
        }

        private void menuBtn_Tap(object sender, System.Windows.Input.GestureEventArgs e)
        {
            NavigationService.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));     
        }


        
    }
}
