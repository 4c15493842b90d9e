/*
 * Tests the update tool in three ways: two end-to-end runs of Update.exe against local stub
 * servers, a check of its Warning form, and a check of IniFile's reading and writing. Each
 * end-to-end run builds a fresh folder holding a copy of the installed UpdateTool. It points that
 * copy's System.ini Server key at the stub server and lists the paths to fetch in
 * temp/Banana2Version.txt. It then runs Update.exe and inspects the files left behind. The extern
 * alias gives access to the UpdateTool assembly's Update.Warning type.
 */
extern alias UpdateTool;

using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ralsaRo;
using Xunit;

namespace Tests
{
    public class UpdateToolTests
    {
        [Fact]
        public void UpdateExeDownloadsTheListedFilesAndStartsTheMainProgram()
        {
            using (StubServer server = new StubServer())
            {
                // The stub serves each listed path under this prefix, which contains the ToolName
                // value Androidlive800.
                string download = "/Android/Androidlive800/update/download";
                // The served executable is ExitApp.exe from the test output, so the test can tell
                // from started.txt whether the main program was launched after the update.
                server.Serve(download + "/Androidlive800.exe", File.ReadAllBytes(Path.Combine(Helpers.OutputDir, "ExitApp.exe")));
                server.Serve(download + "/Config/System.ini", Encoding.ASCII.GetBytes("[PACKAGE]\r\ntool_version=2\r\n"));
                // The updater's own path is listed and served, yet the test expects it to be
                // skipped; the assertion below checks its bytes were not replaced.
                server.Serve(download + "/UpdateTool/Update.exe", Encoding.ASCII.GetBytes("must not be fetched"));

                string root = Helpers.NewFolder();
                Helpers.CopyFolder(Path.Combine(Helpers.InstallDir, "UpdateTool"), Path.Combine(root, "UpdateTool"));
                string updateIni = Path.Combine(root, "UpdateTool", "Config", "System.ini");
                File.WriteAllText(updateIni, "[System]\r\nUpVer=1\r\nBegain=1\r\nNoCheckUP=0\r\nServer=" + server.Address + "\r\nToolName=Androidlive800\r\n");
                Directory.CreateDirectory(Path.Combine(root, "temp"));
                // The list is written as UTF-16 here, while the second test writes it through
                // Helpers.WriteFile, so both encodings are exercised.
                File.WriteAllLines(Path.Combine(root, "temp", "Banana2Version.txt"),
                    new[] { "/Androidlive800.exe", "/Config/System.ini", "/UpdateTool/Update.exe" }, Encoding.Unicode);
                // Unlisted leftovers: the test expects old.txt and OldDir to be deleted, Log to be
                // kept, and temp to be removed after the run.
                Helpers.WriteFile(Path.Combine(root, "old.txt"), "old");
                Helpers.WriteFile(Path.Combine(root, "OldDir", "old.txt"), "old");
                Helpers.WriteFile(Path.Combine(root, "Log", "old.log"), "old");

                // Update.exe is given up to 60000 ms to exit before the checks begin.
                Helpers.StartProgram(Path.Combine(root, "UpdateTool", "Update.exe")).WaitForExit(60000);

                Assert.True(Helpers.WaitFor(() => File.Exists(Path.Combine(root, "started.txt")), 30), "the main program was not started");
                Assert.Equal(File.ReadAllBytes(Path.Combine(Helpers.OutputDir, "ExitApp.exe")), File.ReadAllBytes(Path.Combine(root, "Androidlive800.exe")));
                Assert.Equal("[PACKAGE]\r\ntool_version=2\r\n", File.ReadAllText(Path.Combine(root, "Config", "System.ini")));
                Assert.NotEqual("must not be fetched", File.ReadAllText(Path.Combine(root, "UpdateTool", "Update.exe")));
                Assert.False(File.Exists(Path.Combine(root, "old.txt")));
                Assert.False(Directory.Exists(Path.Combine(root, "OldDir")));
                Assert.True(Directory.Exists(Path.Combine(root, "Log")));
                Assert.False(Directory.Exists(Path.Combine(root, "temp")));
                string settings = File.ReadAllText(updateIni);
                // After a run, Begain is expected to be reset to 0 and NoCheckUP to be set to 1.
                Assert.Contains("Begain=0", settings);
                Assert.Contains("NoCheckUP=1", settings);
            }
        }

        [Fact]
        public void UpdateExeTakesAFileWithoutALengthAndReleasesTheFileWhenTheDownloadDrops()
        {
            using (DroppingServer server = new DroppingServer())
            {
                server.Serve("/Android/Androidlive800/update/download/Config/System.ini", Encoding.ASCII.GetBytes("[PACKAGE]\r\ntool_version=2\r\n"));
                string root = Helpers.NewFolder();
                Helpers.CopyFolder(Path.Combine(Helpers.InstallDir, "UpdateTool"), Path.Combine(root, "UpdateTool"));
                File.WriteAllText(Path.Combine(root, "UpdateTool", "Config", "System.ini"), "[System]\r\nUpVer=1\r\nBegain=1\r\nNoCheckUP=0\r\nServer=" + server.Address + "\r\nToolName=Androidlive800\r\n");
                // Androidlive800.exe is listed but never served, while System.ini is served by
                // DroppingServer.
                Helpers.WriteFile(Path.Combine(root, "temp", "Banana2Version.txt"), "/Config/System.ini\r\n/Androidlive800.exe\r\n");

                // Expects Update.exe not to keep the target executable open once the download
                // drops, and still to write System.ini in full even though it arrives without a
                // length.
                Assert.False(Helpers.HoldsOpenAfterDrop(Path.Combine(root, "UpdateTool", "Update.exe"), server, Path.Combine(root, "Androidlive800.exe")));
                Assert.Equal("[PACKAGE]\r\ntool_version=2\r\n", File.ReadAllText(Path.Combine(root, "Config", "System.ini")));
            }
        }

        [Fact]
        public void WarningShowsItsTextAndItsButtonClosesIt()
        {
            using (Form warning = new UpdateTool::Update.Warning("Disk is full", "OK"))
            {
                warning.Show();
                // Pumping messages lets the form finish showing, and later process the click,
                // before its state is checked.
                Application.DoEvents();
                Assert.Equal("Disk is full", warning.Controls["warningLabel"].Text);
                Button close = (Button)warning.Controls["closeBtn"];
                Assert.Equal("OK", close.Text);

                close.PerformClick();
                Application.DoEvents();
                Assert.False(warning.Visible);
            }
        }

        [Fact]
        public void IniFileReadsAndWritesKeysAndSections()
        {
            string path = Path.Combine(Helpers.NewFolder(), "System.ini");
            IniFile ini = new IniFile(path);
            // Reading from a file that does not exist yet yields an empty string.
            Assert.Equal("", ini.IniReadValue("System", "Begain"));

            File.WriteAllText(path, "; settings\r\n[System]\r\nBegain = 1\r\nNoCheckUP=0\r\n\r\n[Other]\r\nKey=v\r\n");
            // Section and key lookups ignore case, and spaces around "=" are trimmed.
            Assert.Equal("1", ini.IniReadValue("system", "BEGAIN"));
            Assert.Equal("", ini.IniReadValue("System", "Missing"));
            Assert.Equal("", ini.IniReadValue("Missing", "Begain"));

            // Writing an existing key replaces its line with the given spelling and no spaces. A
            // new key goes at the end of its section, before the blank line, and a new section is
            // appended at the end of the file. Comment lines are kept.
            ini.IniWriteValue("System", "begain", "0");
            ini.IniWriteValue("System", "UpVer", "2");
            ini.IniWriteValue("New", "Server", "127.0.0.1:8800");
            Assert.Equal(new[] { "; settings", "[System]", "begain=0", "NoCheckUP=0", "UpVer=2", "", "[Other]", "Key=v", "[New]", "Server=127.0.0.1:8800" },
                File.ReadAllLines(path));
        }
    }
}
