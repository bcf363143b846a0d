using System;
using System.Windows.Forms;

namespace BELSATRO
{
    /// <summary>
    /// The product variant: the device kind the program is made for, or both.
    /// </summary>
    internal enum SelnovikAssembly
    {
        Unspecified,
        Scila,
        Odtc
    }

    internal static class Program
    {
        /// <summary>
        /// The variant, from the command line: "odtc" or "scila"; otherwise Unspecified.
        /// </summary>
        internal static SelnovikAssembly Assembly { get; private set; }

        [STAThread]
        private static void Main(string[] args)
        {
            Assembly = ParseVariant(args);
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1());
        }

        internal static SelnovikAssembly ParseVariant(string[] args)
        {
            foreach (string arg in args)
            {
                if (string.Equals(arg, "odtc", StringComparison.OrdinalIgnoreCase)) return SelnovikAssembly.Odtc;
                if (string.Equals(arg, "scila", StringComparison.OrdinalIgnoreCase)) return SelnovikAssembly.Scila;
            }
            return SelnovikAssembly.Unspecified;
        }
    }
}
