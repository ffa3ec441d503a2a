/*
 * Starts the Windows Forms program: it builds the main form from the command-line arguments, runs
 * the message loop, and returns the form's code as the process exit code.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;



namespace LightningLight
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static int Main(string[] argumentArray)
        {
            int my_return = 0;
            List<string> argumentList = argumentArray.ToList();
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            MainForm l_MainForm = new MainForm(argumentList);
            // Matches only an argument that is exactly "help", and the match is case-sensitive.
            if (argumentList.IndexOf("help") != -1)
            {
                // Runs the message loop without showing the form, so it returns only once
                // Application.Exit is called.
                Application.Run();
            }
            else
            {
                Application.Run(l_MainForm);
            }
            if (l_MainForm != null)
            {
                my_return = l_MainForm.GetReturnApplicationCode();
            }
            else
            {
                my_return = -1;
            }
            return(my_return);
        }




    }
}
