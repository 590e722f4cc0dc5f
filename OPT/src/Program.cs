using System;
using System.Windows.Forms;

namespace OPT
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {

            // Starts the player link before the main form runs, so messages can flow as soon as
            // the window opens.
            Communicator.Start();

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FmMain());

        }
    }
}
