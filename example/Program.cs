/*
 * Runs the applet from the command line. It points DataDirectory at App_Data under the base
 * directory, starts the applet and takes the AccountDelinquency component from its list, then
 * prints each call's result. After each call the host also prints the days and the client commands
 * the applet queued.
 */
namespace Welririx.Billing.Example
{
    using System;

    using Welririx.Core;

    /// <summary>
    /// Hosts the applet: opens the dialog for the key in args[0], then saves the days in args[1]
    /// or, with "close", cancels.
    /// </summary>
    public static class Program
    {
        private static GrantDelinquencyExtensionApplet m_oApplet = new GrantDelinquencyExtensionApplet();

        public static void Main(string[] args)
        {
            // This must come before Start, because AccountDelinquency builds the path of its XML
            // store from DataDirectory on every load and save.
            AppDomain.CurrentDomain.SetData("DataDirectory", AppDomain.CurrentDomain.BaseDirectory + "App_Data");
            m_oApplet.Start();
            IAccountDelinquency oAccountDelinquency = (IAccountDelinquency)m_oApplet.CompList.GetByID("AccountDelinquency");
            // args[0] must be present and a whole number, or this line throws before anything is
            // printed.
            Print(m_oApplet.InitView(int.Parse(args[0])), oAccountDelinquency);
            int nDays;
            // The number test runs first, so a numeric second argument always saves. Any other
            // second argument except "close" does nothing after the view opens.
            if (args.Length > 1 && int.TryParse(args[1], out nDays))
            {
                oAccountDelinquency.ExtensionDays = nDays;
                Print(m_oApplet.OnClickSave(), oAccountDelinquency);
            }
            else if (args.Length > 1 && args[1] == "close")
            {
                Print(m_oApplet.OnClickClose(), oAccountDelinquency);
            }
        }

        private static void Print(Result result, IAccountDelinquency oAccountDelinquency)
        {
            Console.WriteLine("Result: {0}{1} {2}", result.Severity, result.IsNoDataFound ? " (no data)" : "", result.Message);
            Console.WriteLine("ExtensionDays: " + oAccountDelinquency.ExtensionDays);
            m_oApplet.ClientCommands.ForEach(sCommand => Console.WriteLine("Client: " + sCommand));
            // The list is cleared after printing, so the next Print shows only commands queued by
            // the next call.
            m_oApplet.ClientCommands.Clear();
        }
    }
}
