// Stand-in of Windows Phone's page navigation: the frame, its pages, their back key and query strings.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Navigation;
using System.Xml.Linq;

namespace Microsoft.Phone.Controls
{
    public class PhoneApplicationPage : FrameworkElement
    {
        public NavigationService NavigationService { get; internal set; }
        public NavigationContext NavigationContext { get; internal set; }
        public UIElement Content { get; set; }
        public event EventHandler<CancelEventArgs> BackKeyPress;

        protected virtual void OnNavigatedTo(NavigationEventArgs e)
        {
        }

        internal void Arrive()
        {
            // Passes no Uri or navigation mode, unlike the phone, so an OnNavigatedTo override
            // cannot tell a return from a new visit.
            OnNavigatedTo(new NavigationEventArgs());
        }

        internal void RaiseBackKeyPress(CancelEventArgs e)
        {
            BackKeyPress?.Invoke(this, e);
        }
    }

    public class PhoneApplicationFrame : FrameworkElement
    {
        private readonly Stack<PhoneApplicationPage> backStack = new Stack<PhoneApplicationPage>();

        public object Content { get; internal set; }
        public bool CanGoBack => backStack.Count > 0;

        public bool Navigate(Uri source)
        {
            var assembly = Application.Current.GetType().Assembly;
            // Runs at once and throws when no markup is found, unlike the phone, which navigates
            // asynchronously and reports failures through NavigationFailed.
            var markup = Application.Markup(assembly, source.OriginalString)
                ?? throw new InvalidOperationException("Navigation failed: no page at " + source.OriginalString);
            var page = (PhoneApplicationPage)Activator.CreateInstance(assembly.GetType(markup.Attribute(XName.Get("Class", "http://schemas.microsoft.com/winfx/2006/xaml")).Value));
            var query = source.OriginalString.Contains('?') ? source.OriginalString.Split('?')[1].Split('&') : new string[0];
            page.NavigationService = new NavigationService(this);
            page.NavigationContext = new NavigationContext(query.Select(pair => pair.Split('=')).ToDictionary(pair => pair[0], pair => Uri.UnescapeDataString(pair[1])));
            if (Content is PhoneApplicationPage before)
            {
                backStack.Push(before);
            }
            Content = page;
            page.Arrive();
            return true;
        }

        public void GoBack()
        {
            var page = backStack.Pop();
            Content = page;
            page.Arrive();
        }
    }
}

namespace System.Windows.Navigation
{
    public class NavigationService
    {
        private readonly Microsoft.Phone.Controls.PhoneApplicationFrame frame;

        internal NavigationService(Microsoft.Phone.Controls.PhoneApplicationFrame frame)
        {
            this.frame = frame;
        }

        public bool Navigate(Uri source)
        {
            return frame.Navigate(source);
        }
    }

    public class NavigationContext
    {
        internal NavigationContext(IDictionary<string, string> queryString)
        {
            QueryString = queryString;
        }

        public IDictionary<string, string> QueryString { get; }
    }

    public class NavigationEventArgs : EventArgs
    {
    }
}
