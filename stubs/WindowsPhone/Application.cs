// Stand-in of Silverlight's Application and its XAML loader: builds a page's elements from its embedded .xaml.
using System.Linq;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using System.Xml.Linq;

namespace System.Windows
{
    public class Application
    {
        private static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";
        private static readonly Type[] Elements = { typeof(Grid), typeof(StackPanel), typeof(TextBlock), typeof(TextBox), typeof(Image), typeof(Button), typeof(ListBox), typeof(Storyboard) };

        public Application()
        {
            Current = this;
        }

        public static Application Current { get; private set; }
        public UIElement RootVisual { get; set; }

        public static void LoadComponent(object component, Uri resourceLocator)
        {
            if (component is FrameworkElement root)
            {
                Build(root, root, Markup(component.GetType().Assembly, resourceLocator.OriginalString));
            }
        }

        // The .xaml embedded under the path of a page's uri, or null.
        internal static XElement Markup(Assembly assembly, string uri)
        {
            var stream = assembly.GetManifestResourceStream(uri.Split('?')[0].TrimStart('/'));
            return stream == null ? null : XElement.Load(stream);
        }

        private static void Build(FrameworkElement root, object target, XElement markup)
        {
            foreach (var attribute in markup.Attributes())
            {
                var value = attribute.Value;
                if (attribute.Name == X + "Name")
                {
                    root.Names[value] = target;
                    target.GetType().GetProperty("Name")?.SetValue(target, value);
                }
                else if (attribute.Name.Namespace == XNamespace.None && !value.StartsWith("{"))
                {
                    var property = target.GetType().GetProperty(attribute.Name.LocalName);
                    var handler = target.GetType().GetEvent(attribute.Name.LocalName);
                    if (property != null && property.CanWrite)
                    {
                        var type = property.PropertyType;
                        property.SetValue(target, type.IsEnum ? Enum.Parse(type, value) : Convert.ChangeType(value, type == typeof(object) ? typeof(string) : type));
                    }
                    else if (handler != null)
                    {
                        handler.AddEventHandler(target, Delegate.CreateDelegate(handler.EventHandlerType, root, value));
                    }
                }
            }
            foreach (var child in markup.Elements())
            {
                if (child.Name.LocalName == "ListBox.ItemTemplate")
                {
                    ((ListBox)target).Bindings = child.Descendants().Attributes()
                        .Where(a => a.Value.StartsWith("{Binding ")).Select(a => a.Value.Substring(9).TrimEnd('}')).ToList();
                }
                foreach (var element in child.Name.LocalName.EndsWith(".Resources") ? child.Elements() : new[] { child })
                {
                    var type = Elements.FirstOrDefault(t => t.Name == element.Name.LocalName);
                    // Only the listed element types are built; any other element and everything
                    // under it is skipped, where Silverlight's parser creates every element type
                    // it knows.
                    if (type == null)
                    {
                        continue;
                    }
                    var made = Activator.CreateInstance(type);
                    if (made is UIElement part)
                    {
                        part.Parent = (UIElement)target;
                        (target as Panel)?.Children.Add(part);
                        if (target is PhoneApplicationPage page)
                        {
                            page.Content = part;
                        }
                    }
                    Build(root, made, element);
                }
            }
        }
    }
}
