// Stand-in for the Silverlight plug-in's host: runs an app on one UI thread and shows its page as
// text instead of drawing it. Each input line names controls to click, in order.
using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Silverlight
{
    public class Host
    {
        private static readonly TimeSpan TapPause = TimeSpan.FromMilliseconds(100);
        private readonly Dispatcher dispatcher = new Dispatcher();
        private readonly TextWriter output;
        private readonly Action<Exception> fail;
        private string shown = "";
        private bool running = true;
        // While a line is clicked, its changes are printed once, after the line.
        private bool entering;

        /// <summary>
        /// The page goes to output; fail gets an exception that the app's UnhandledException
        /// handler left unhandled.
        /// </summary>
        public Host(TextWriter output, Action<Exception> fail)
        {
            this.output = output;
            this.fail = fail;
        }

        /// <summary>
        /// Creates the entry class on the UI thread and raises Startup.
        /// </summary>
        public void Start(Assembly assembly, string entryClass)
        {
            Deployment.Current = new Deployment(dispatcher);
            new Thread(Run) { IsBackground = true, Name = "UI" }.Start();
            Invoke(() =>
            {
                ConstructorInfo create = assembly.GetType(entryClass, true).GetConstructor(Type.EmptyTypes);
                ((Application)create.Invoke(BindingFlags.DoNotWrapExceptions, null, null, null)).OnStartup();
            });
        }

        /// <summary>
        /// Clicks the controls that line names, in order and a person's tap apart, then prints the
        /// page.
        /// </summary>
        public void Enter(string line)
        {
            Invoke(() => entering = true);
            string[] names = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < names.Length; i++)
            {
                if (i > 0)
                {
                    Thread.Sleep(TapPause);
                }
                string name = names[i];
                Invoke(() =>
                {
                    ButtonBase control = ((FrameworkElement)Application.Current.RootVisual).FindName(name) as ButtonBase;
                    if (control == null)
                    {
                        output.WriteLine("No control to click is named " + name);
                    }
                    else
                    {
                        Guard(control.OnClick);
                    }
                });
            }
            Invoke(() =>
            {
                entering = false;
                shown = Render();
                output.WriteLine(shown);
            });
        }

        /// <summary>
        /// The page as it is printed: each TextBox's text with its selection in brackets, and each
        /// CheckBox's state.
        /// </summary>
        public string Show()
        {
            string page = null;
            Invoke(() => page = Render());
            return page;
        }

        /// <summary>
        /// Raises Exit and ends the UI thread.
        /// </summary>
        public void Exit()
        {
            Invoke(() =>
            {
                running = false;
                Application.Current.OnExit();
            });
        }

        private void Run()
        {
            SynchronizationContext.SetSynchronizationContext(new DispatcherSynchronizationContext(dispatcher));
            while (running)
            {
                Guard(dispatcher.Take());
                // Timer ticks and service replies change the page on their own; each change is printed.
                string page = Render();
                if (!entering && page != shown)
                {
                    shown = page;
                    output.WriteLine(shown);
                }
            }
        }

        private void Guard(Action work)
        {
            try
            {
                work();
            }
            catch (Exception error)
            {
                if (Application.Current == null || !Application.Current.OnUnhandledException(error))
                {
                    fail(error);
                }
            }
        }

        private void Invoke(Action work)
        {
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                dispatcher.BeginInvoke(() =>
                {
                    try
                    {
                        work();
                    }
                    finally
                    {
                        done.Set();
                    }
                });
                done.Wait();
            }
        }

        private static string Render()
        {
            StringBuilder page = new StringBuilder();
            Describe(Application.Current == null ? null : Application.Current.RootVisual, page);
            return page.ToString().TrimEnd();
        }

        private static void Describe(UIElement element, StringBuilder page)
        {
            if (element is UserControl)
            {
                Describe(((UserControl)element).Content, page);
            }
            else if (element is Grid)
            {
                foreach (UIElement child in ((Grid)element).Children)
                {
                    Describe(child, page);
                }
            }
            else if (element is TextBox)
            {
                TextBox box = (TextBox)element;
                string text = box.SelectionLength == 0 ? box.Text
                    : box.Text.Insert(box.SelectionStart + box.SelectionLength, "]").Insert(box.SelectionStart, "[");
                page.Append(box.Name + ": \"" + text + "\"  ");
            }
            else if (element is CheckBox)
            {
                CheckBox check = (CheckBox)element;
                page.Append(check.Name + ": " + (check.IsChecked == true ? "[x]" : "[ ]") + "  ");
            }
        }
    }

    public static class Program
    {
        /// <summary>
        /// Silverlight APP_ASSEMBLY ENTRY_CLASS: starts the app, then clicks the controls that each
        /// line of input names. End of input raises Exit.
        /// </summary>
        public static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: Silverlight APP_ASSEMBLY ENTRY_CLASS");
                return 2;
            }

            Host host = new Host(Console.Out, error =>
            {
                Console.Error.WriteLine("Unhandled exception, the plug-in stops: " + error);
                Environment.Exit(1);
            });
            host.Start(Assembly.LoadFrom(args[0]), args[1]);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                host.Enter(line);
            }
            host.Exit();
            return 0;
        }
    }
}
