// Stand-in of the phone itself: its screen as text, touch, the back key and the passing of time.
using System;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Microsoft.Phone.Controls;

namespace WindowsPhone
{
    public static class Phone
    {
        private static PhoneApplicationFrame frame;

        // A new start of the app: no timer of a run before goes on.
        public static void Start(Application app)
        {
            // Only the timers are reset: statics such as GlobalVariables.canPlay keep their values
            // across starts, unlike a real relaunch, which begins a new process.
            DispatcherTimer.Running.Clear();
            frame = (PhoneApplicationFrame)app.RootVisual;
            frame.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
        }

        public static void Tap(string name)
        {
            var element = Find(name);
            (element as Button)?.RaiseClick();
            element.RaiseTap();
        }

        public static void Type(string name, string text)
        {
            ((TextBox)Find(name)).Text = text;
        }

        public static void Back()
        {
            var page = (PhoneApplicationPage)frame.Content;
            var e = new CancelEventArgs();
            page.RaiseBackKeyPress(e);
            if (e.Cancel)
            {
                return;
            }
            if (frame.CanGoBack)
            {
                frame.GoBack();
            }
            else
            {
                // The app stays loaded with its static state, where the phone would close the app
                // on a back press from its first page; the screen then reads as closed.
                frame.Content = null;
            }
        }

        public static void Wait(TimeSpan span)
        {
            DispatcherTimer.Advance(span);
        }

        public static string Screen()
        {
            if (!(frame.Content is PhoneApplicationPage page))
            {
                return "(the app is closed)";
            }
            var screen = new StringBuilder(page.GetType().Name + "\n");
            Show(screen, page.Content);
            return screen.ToString();
        }

        private static void Show(StringBuilder screen, UIElement element)
        {
            if (element == null || element.Visibility != Visibility.Visible)
            {
                return;
            }
            var name = ((FrameworkElement)element).Name;
            var label = name == null ? "" : name + ": ";
            switch (element)
            {
                case Panel panel:
                    panel.Children.ForEach(child => Show(screen, child));
                    break;
                case TextBlock block:
                    screen.AppendLine(label + block.Text);
                    break;
                case TextBox box:
                    screen.AppendLine(label + box.Text);
                    break;
                case Button button:
                    screen.AppendLine(name + " [" + button.Content + "]");
                    break;
                case ListBox list:
                    screen.AppendLine(label);
                    foreach (var item in list.ItemsSource ?? new object[0])
                    {
                        screen.AppendLine("  " + string.Join(" ", list.Bindings.Select(b => item.GetType().GetProperty(b).GetValue(item))));
                    }
                    break;
                case Image _ when name != null:
                    screen.AppendLine(name);
                    break;
            }
        }

        // The named element of the page, if it shows.
        private static UIElement Find(string name)
        {
            var element = (frame.Content as FrameworkElement)?.FindName(name) as UIElement
                ?? throw new InvalidOperationException(name + " is not on the page");
            for (var shown = element; shown != null; shown = shown.Parent)
            {
                if (shown.Visibility != Visibility.Visible)
                {
                    throw new InvalidOperationException(name + " is not visible");
                }
            }
            return element;
        }
    }
}
