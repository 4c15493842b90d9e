/*
 * Writes "started" to started.txt in the startup folder, overwriting it, then exits.
 */
using System.IO;
using System.Windows.Forms;

static class Program
{
    static void Main(string[] args)
    {
        File.WriteAllText(Path.Combine(Application.StartupPath, "started.txt"), "started");
    }
}
