// Stand-in of Silverlight for Windows Phone's elements, touch and message box: no layout or rendering.
using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace System.Windows
{
    public enum Visibility { Visible, Collapsed }

    public enum MessageBoxButton { OK, OKCancel }

    public enum MessageBoxResult { OK = 1, Cancel = 2 }

    public struct Point
    {
        public Point(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; set; }
        public double Y { get; set; }
    }

    public class RoutedEventArgs : EventArgs
    {
    }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class UIElement
    {
        internal UIElement Parent;

        public Visibility Visibility { get; set; }
        public bool IsHitTestVisible { get; set; } = true;
        public event EventHandler<GestureEventArgs> Tap;

        internal void RaiseTap()
        {
            Tap?.Invoke(this, new GestureEventArgs(this));
        }
    }

    public class FrameworkElement : UIElement
    {
        internal readonly Dictionary<string, object> Names = new Dictionary<string, object>();

        public string Name { get; set; }
        public object Tag { get; set; }

        public object FindName(string name)
        {
            return Names.TryGetValue(name, out var element) ? element : null;
        }
    }

    public static class MessageBox
    {
        // The box shows on the console; its answer is the next line of input, OK or Cancel.
        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button)
        {
            Console.WriteLine(caption + ": " + messageBoxText + " [OK] [Cancel]");
            return Console.ReadLine()?.Trim() == "OK" ? MessageBoxResult.OK : MessageBoxResult.Cancel;
        }
    }
}

namespace System.Windows.Controls
{
    public class Panel : FrameworkElement
    {
        public List<UIElement> Children { get; } = new List<UIElement>();
    }

    public class Grid : Panel
    {
    }

    public class StackPanel : Panel
    {
    }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; }
    }

    public class TextBox : FrameworkElement
    {
        public string Text { get; set; } = "";
        public InputScope InputScope { get; set; }
    }

    public class Image : FrameworkElement
    {
    }

    public class Button : FrameworkElement
    {
        public object Content { get; set; }
        public event RoutedEventHandler Click;

        internal void RaiseClick()
        {
            Click?.Invoke(this, new RoutedEventArgs());
        }
    }

    public class ListBox : FrameworkElement
    {
        internal List<string> Bindings = new List<string>();

        public System.Collections.IEnumerable ItemsSource { get; set; }
    }
}

namespace System.Windows.Input
{
    public class GestureEventArgs : RoutedEventArgs
    {
        // Each touch is kept; its position names it.
        internal static readonly List<UIElement> Touches = new List<UIElement>();
        private readonly Point position;

        internal GestureEventArgs(UIElement touched)
        {
            position = new Point(Touches.Count, 0);
            Touches.Add(touched);
        }

        /// <summary>
        /// Gives the touch's index as X and zero as Y, and ignores relativeTo, unlike Silverlight,
        /// which gives the touch point relative to that element.
        /// </summary>
        public Point GetPosition(UIElement relativeTo)
        {
            return position;
        }
    }

    public enum InputScopeNameValue { AlphanumericFullWidth }

    public class InputScopeName
    {
        public InputScopeNameValue NameValue { get; set; }
    }

    public class InputScope
    {
        public System.Collections.IList Names { get; } = new List<InputScopeName>();
    }
}

namespace System.Windows.Media
{
    public static class VisualTreeHelper
    {
        // The touched element and the elements holding it, up to the subtree, topmost first.
        public static IEnumerable<UIElement> FindElementsInHostCoordinates(Point intersectingPoint, UIElement subtree)
        {
            var hits = new List<UIElement>();
            // Unlike Silverlight, which hit-tests a screen point, this reads X as the index of a
            // kept touch, so only a point from GetPosition finds the right element.
            for (var element = GestureEventArgs.Touches[(int)intersectingPoint.X]; element != null; element = element.Parent)
            {
                if (element.Visibility == Visibility.Visible && element.IsHitTestVisible)
                {
                    hits.Add(element);
                }
                if (element == subtree)
                {
                    return hits;
                }
            }
            return new List<UIElement>();
        }
    }
}

namespace System.Windows.Media.Animation
{
    public class Storyboard
    {
        // No animation is run.
        public void Begin()
        {
        }
    }
}
