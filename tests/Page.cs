using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using Silverlight;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace T9ClientApplication.Tests
{
    /// <summary>
    /// The real App, started in the stand-in host the way the host program starts it.
    /// </summary>
    internal sealed class Page : IDisposable
    {
        private readonly List<Exception> failures = new List<Exception>();
        public readonly Host Host;
        private readonly TextWriter console = Console.Error;
        private readonly StringWriter script = new StringWriter();
        private readonly TextWriter browser;

        static Page()
        {
            // The tests block their own pool threads while they wait on the page; more pool threads
            // keep the service client's replies from waiting for the pool to grow.
            ThreadPool.SetMinThreads(16, 16);
        }

        public Page()
        {
            // What the app gives the browser's script engine goes to the error stream.
            browser = TextWriter.Synchronized(script);
            Console.SetError(browser);
            // Each start of the plug-in is a new process, so MainPage's statics begin at their
            // initial values.
            typeof(MainPage).GetField("ToggleCounter", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
            typeof(MainPage).GetField("FirstSuggestion", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, "");
            Host = new Host(TextWriter.Null, failures.Add);
            Host.Start(typeof(App).Assembly, "T9ClientApplication.App");
        }

        public string Browser
        {
            get
            {
                lock (browser)
                {
                    return script.ToString();
                }
            }
        }

        public static string Shown(string text, bool predictive)
        {
            return "MyTextBox: \"" + text + "\"  predictiveCheckbox: " + (predictive ? "[x]" : "[ ]");
        }

        /// <summary>
        /// Timer ticks and replies change the page on their own time: waits a few seconds at most
        /// for the page to show text, and returns what it shows.
        /// </summary>
        public string WaitFor(string text, bool predictive)
        {
            for (int i = 0; i < 100 && Host.Show() != Shown(text, predictive); i++)
            {
                Thread.Sleep(50);
            }
            return Host.Show();
        }

        public void Dispose()
        {
            Host.Exit();
            Console.SetError(console);
            // The app's handler marks every exception handled, so none may reach the host.
            Assert.Empty(failures);
        }
    }
}
