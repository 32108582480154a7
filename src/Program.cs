using System;
using System.Windows.Forms;
using VisualValoSSR.SERVICE;

namespace VisualValoSSR
{
    static class Program
    {
        /// <summary>
        /// Point d'entrée principal de l'application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            // This must run before any window is created, or WinForms throws.
            Application.SetCompatibleTextRenderingDefault(false);
            // Etat is set up before the main window is built.
            Etat.InitialiserApplication(DateTime.Now.Year);
            Application.Run(new FrmVisualValoSSR());
        }
    }
}
