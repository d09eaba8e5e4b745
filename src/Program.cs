/*
 * Starts the program: after the visual-style defaults it stores the main form in Program.MainForm,
 * where XMLSWebRequest reaches its windows, and then runs the message loop on it.
 */
using System;
using System.Windows.Forms;

namespace Welneza
{
    static class Program
    {
        /// <summary>
        /// 主窗体
        /// </summary>
        public static MainForm MainForm;

        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            MainForm = new MainForm();
            Application.Run(MainForm);
        }
    }
}
