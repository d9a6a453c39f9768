using System;
using System.Windows.Forms;

namespace MB_RulerPro_remote_API_Demo
{
    static class Program
    {
        /// <summary>
        /// The main entry point of the demo
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new MainForm());
        }
    }
}
