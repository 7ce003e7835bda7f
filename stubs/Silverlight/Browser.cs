// Stand-in for the Silverlight runtime (System.Windows.Browser). The browser's script engine is not
// rebuilt: Eval writes the script to the error stream, where a browser's console would show its error.
using System;

namespace System.Windows.Browser
{
    public static class HtmlPage
    {
        public static HtmlWindow Window { get; } = new HtmlWindow();
    }

    public class HtmlWindow
    {
        public object Eval(string code)
        {
            Console.Error.WriteLine(code);
            return null;
        }
    }
}
