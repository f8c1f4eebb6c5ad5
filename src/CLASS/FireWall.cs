using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace selvalin.CLASS
{
    /// <summary>
    /// Adds the Windows Firewall rule that lets the program in the given folder take connections.
    /// </summary>
    public class FireWall
    {
        public FireWall(string folder)
        {
            string name = Path.GetFileNameWithoutExtension(Application.ExecutablePath);
            ProcessStartInfo info = new ProcessStartInfo("netsh.exe", "advfirewall firewall add rule name=\"" + name + "\" dir=in action=allow program=\"" + folder + "\\" + name + ".exe\" enable=yes");
            info.UseShellExecute = false;
            info.CreateNoWindow = true;
            Process.Start(info).WaitForExit();
        }
    }
}
