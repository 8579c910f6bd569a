using System;
using System.Windows.Forms;
using RallaNia;
using SystemLibrary;

namespace RallaNiaExample
{
    /// <summary>
    /// The host's part: sets the signed-in role and opens one camera settings dialog.
    /// Arguments: zh|eng [SystemPower|UserPower].
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            PublicParameter.SysPower = args.Length > 1 ? args[1] : "SystemPower";
            Application.EnableVisualStyles();
            Form dialog = args.Length > 0 && args[0] == "eng" ? (Form)new frmSetSOLBETOR_Eng() : new frmSetSOLBETOR();
            Application.Run(dialog);
        }
    }
}
