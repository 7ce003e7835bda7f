// Stand-in for the Silverlight runtime (System.Windows): only the types and members that
// T9ClientApplication and its XAML use. Layout and rendering are the plug-in's and are left out.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Xml.Linq;

namespace System.Windows
{
    /// <summary>
    /// Application.LoadComponent builds the control tree from embedded XAML and files names in the
    /// root's NameScope for FindName; Host calls the On methods to raise the events.
    /// </summary>
    public delegate void StartupEventHandler(object sender, StartupEventArgs e);

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class StartupEventArgs : EventArgs
    {
    }

    public class RoutedEventArgs : EventArgs
    {
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public ApplicationUnhandledExceptionEventArgs(Exception ex, bool handled)
        {
            ExceptionObject = ex;
            Handled = handled;
        }

        public Exception ExceptionObject { get; set; }

        public bool Handled { get; set; }
    }

    public class UIElement
    {
    }

    public class FrameworkElement : UIElement
    {
        // Each x:Name that LoadComponent met under this element, when it is the root of a XAML file.
        internal readonly Dictionary<string, object> NameScope = new Dictionary<string, object>();

        public string Name { get; internal set; }

        /// <summary>
        /// This looks only in this element's own NameScope, so names are found only through a
        /// LoadComponent root; in Silverlight, any element of the loaded tree searches the shared
        /// namescope.
        /// </summary>
        public object FindName(string name)
        {
            object found;
            NameScope.TryGetValue(name, out found);
            return found;
        }
    }

    public class Deployment
    {
        internal Deployment(Dispatcher dispatcher)
        {
            Dispatcher = dispatcher;
        }

        public static Deployment Current { get; internal set; }

        public Dispatcher Dispatcher { get; private set; }
    }

    public class Application
    {
        private static readonly XNamespace Xaml = "http://schemas.microsoft.com/winfx/2006/xaml";

        public Application()
        {
            Current = this;
        }

        public static Application Current { get; private set; }

        public event StartupEventHandler Startup;

        public event EventHandler Exit;

        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        public UIElement RootVisual { get; set; }

        /// <summary>
        /// Reads the XAML that the app embeds under the component path, creates its controls under
        /// component, registers their x:Names for FindName and hooks each Click to the component's
        /// handler of that name.
        /// </summary>
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            using (Stream xaml = component.GetType().Assembly.GetManifestResourceStream(resourceLocator.OriginalString))
            {
                Load(component, XElement.Load(xaml), component as FrameworkElement);
            }
        }

        internal void OnStartup()
        {
            if (Startup != null)
            {
                Startup(this, new StartupEventArgs());
            }
        }

        internal void OnExit()
        {
            if (Exit != null)
            {
                Exit(this, EventArgs.Empty);
            }
        }

        internal bool OnUnhandledException(Exception error)
        {
            ApplicationUnhandledExceptionEventArgs e = new ApplicationUnhandledExceptionEventArgs(error, false);
            if (UnhandledException != null)
            {
                UnhandledException(this, e);
            }
            return e.Handled;
        }

        private static void Load(object target, XElement element, FrameworkElement root)
        {
            // Only x:Name and Click are read; other attributes such as Text are ignored, whereas
            // Silverlight's XAML parser sets them as properties.
            foreach (XAttribute attribute in element.Attributes())
            {
                if (attribute.Name == Xaml + "Name")
                {
                    ((FrameworkElement)target).Name = attribute.Value;
                    root.NameScope[attribute.Value] = target;
                }
                else if (attribute.Name == "Click")
                {
                    ((ButtonBase)target).Click += (RoutedEventHandler)Delegate.CreateDelegate(typeof(RoutedEventHandler), root, attribute.Value);
                }
            }

            foreach (XElement child in element.Elements())
            {
                // Property elements (Grid.RowDefinitions, Application.Resources) hold layout and
                // resources, which the stand-in leaves out.
                if (child.Name.LocalName.Contains('.'))
                {
                    continue;
                }

                UIElement control = (UIElement)Activator.CreateInstance(Type.GetType("System.Windows.Controls." + child.Name.LocalName, true));
                Load(control, child, root);
                if (target is Grid)
                {
                    ((Grid)target).Children.Add(control);
                }
                else
                {
                    ((UserControl)target).Content = control;
                }
            }
        }
    }
}
