/*
 * Turns key=value arguments into text and number dictionaries, prints the draw method's names
 * joined by commas, then runs its action once, printing any exception's message instead of ending
 * the program.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using MainFormWithIterface;

namespace DrawMethod_XHZ.Example
{
    // Does the host program's part: loads the draw method, hands it key=value arguments and lets the
    // CAD stand-in print what was drawn.
    public static class Program
    {
        public static void Main(string[] args)
        {
            IDrawMethod method = new DrawMethod_XHZ();
            var (name, action) = method.DrawMethod();
            var s = new Dictionary<string, string>();
            var d = new Dictionary<string, double>();
            foreach (var arg in args)
            {
                // The limit of two parts splits only at the first '=', so "k=a=b" keeps "a=b" as
                // its value. An argument with no '=' gets an empty value, which fails to parse and
                // goes into the text dictionary.
                var pair = arg.Split(new[] { '=' }, 2);
                var value = pair.Length > 1 ? pair[1] : "";
                if (double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out var number))
                {
                    d[pair[0]] = number;
                }
                else
                {
                    s[pair[0]] = value;
                }
            }
            Console.WriteLine(string.Join(",", name));
            try
            {
                action(s, d, new List<ulong>());
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }
    }
}
