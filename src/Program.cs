/*
 * Starts the Windows Forms program: it turns on visual styles, makes controls draw text with GDI
 * rather than GDI+, then runs the message loop until MainForm closes.
 */
using System;
using System.Windows.Forms;

namespace Keeper_2._0
{
    static class Program
    {
        /// <summary>
        /// Точка входа: главное окно программы
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }
}
