using System;
using System.Windows.Forms;

namespace EvteNix
{
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new MDI());
        }
    }
}
