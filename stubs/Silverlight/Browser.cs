// Stand-in for Silverlight's System.Windows.Browser: the page's window records and prints the
// scripts that it is asked to evaluate and the addresses that it is asked to open, as a browser's
// console would show them; HttpUtility hands on to .NET's URL encoding.
using System;
using System.Collections.Generic;

namespace System.Windows.Browser
{
    public static class HtmlPage
    {
        public static HtmlWindow Window { get; } = new HtmlWindow();
    }

    public sealed class HtmlWindow
    {
        public List<string> Evaluated { get; } = new List<string>();
        public List<string> Navigated { get; } = new List<string>();

        public object Eval(string code)
        {
            Evaluated.Add(code);
            Console.WriteLine("page eval: " + code);
            return null;
        }

        public void Navigate(Uri navigateToUri, string target)
        {
            Navigated.Add(target + " " + navigateToUri);
            Console.WriteLine("page navigate " + target + ": " + navigateToUri);
        }
    }

    public static class HttpUtility
    {
        public static string UrlEncode(string s)
        {
            return System.Net.WebUtility.UrlEncode(s);
        }
    }
}
