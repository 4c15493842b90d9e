/*
 * Tests the main program's flows in-process and as child processes. These flows are the startup
 * path, the answers of the version check, the hand-over to the update tool and the checks on the
 * main window's inputs. They also cover the licence key request and its parsing, the buy dialog,
 * and the failure message box. Each test sets the System.ini values and stub servers it needs. It
 * then asserts on the results returned, the files written, the warning label texts, which come
 * from the Language singleton, and the log.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using ralsaRo;
using Xunit;

namespace Tests
{
    public class MainProgramTests
    {
        /// <summary>Calls the protected parse methods of Server with an answer, as getWeb does with the server's.</summary>
        class AnswerServer : Server
        {
            /// <summary>
            /// Wraps the answer text in a UTF-8 stream, so the parsing runs exactly as on a server
            /// reply, without any network.
            /// </summary>
            public int parseKeyAnswer(string answer)
            {
                return parseGetKey(new MemoryStream(Encoding.UTF8.GetBytes(answer)));
            }
        }

        [Fact]
        public void StartWithNoCheckUPOpensTheMainWindowWithoutAVersionCheck()
        {
            string updateIni = Path.Combine(Helpers.OutputDir, "UpdateTool", "Config", "System.ini");
            // NoCheckUP=1 in the update tool's ini is what this test expects to suppress the
            // version check. The test then asserts that startup resets it to 0.
            Helpers.WriteFile(updateIni, "[System]\r\nUpVer=1\r\nNoCheckUP=1\r\n");
            Helpers.SetSystemIni("PACKAGE", "noCheckUpdate", "0");
            List<string> opened = new List<string>();
            Timer timer = new Timer { Interval = 200 };
            // Invoke below blocks until the program's entry point returns. This tick runs on that
            // UI loop, records which forms are open and closes the first one, which lets Invoke
            // return.
            timer.Tick += delegate
            {
                timer.Stop();
                foreach (Form form in Application.OpenForms)
                    opened.Add(form.GetType().Name);
                Application.OpenForms[0].Close();
            };
            timer.Start();

            typeof(Form1).Assembly.EntryPoint.Invoke(null, null);

            Assert.Equal(new[] { "Form1" }, opened);
            Assert.Equal("0", new IniFile(updateIni).IniReadValue("System", "NoCheckUP"));
        }

        [Theory]
        [InlineData("1\r\n1\r\n", 1, null)]
        [InlineData("2\r\n1\r\n/Androidlive800.exe\r\n/Config/System.ini\r\n", -3, "/Androidlive800.exe|/Config/System.ini")]
        [InlineData("1\r\n2\r\n/UpdateTool/Update.exe\r\n", -4, "/UpdateTool/Update.exe")]
        [InlineData("2\r\n2\r\n/Androidlive800.exe\r\n/UpdateTool/Update.exe\r\n", -5, "/Androidlive800.exe|/UpdateTool/Update.exe")]
        [InlineData("0\r\n", -6, null)]
        [InlineData("\r\n1\r\n", -777, null)]
        [InlineData("2\r\n1\r\n", -777, null)]
        public void VersionCheckAnswersAndTheFilesToUpdate(string served, int expected, string files)
        {
            // The version file is deleted first, so its absence afterwards shows that this answer
            // wrote no file list.
            string versionFile = Path.Combine(Helpers.OutputDir, "temp", "Banana2Version.txt");
            File.Delete(versionFile);
            using (StubServer server = new StubServer())
            {
                server.Serve("/Android/Androidlive800/download/Androidlive800.txt", Encoding.ASCII.GetBytes(served));

                // The last two arguments are 1 in every row, so only the served text varies. For
                // example, "1\r\n2\r\n/UpdateTool/Update.exe\r\n" must give -4 and a file list of
                // that one path.
                int result = new Server().getUpdateToolVersion("http://" + server.Address + "/Android/Androidlive800/download/Androidlive800.txt", 1, 1);

                Assert.Equal(expected, result);
                if (files == null)
                    Assert.False(File.Exists(versionFile));
                else
                    Assert.Equal(files.Split('|'), File.ReadAllLines(versionFile, Encoding.Unicode));
            }
        }

        [Fact]
        public void VersionAnswerThatIsNoNumberLeavesNoConnectionOpen()
        {
            using (StubServer server = new StubServer())
            {
                string uri = "http://" + server.Address + "/Android/Androidlive800/download/Androidlive800.txt";
                server.Serve("/Android/Androidlive800/download/Androidlive800.txt", Encoding.ASCII.GetBytes("<html>\r\n"));
                // Two calls on an answer that is not a number each throw FormatException, which is
                // swallowed here. If a failed call kept its response open, the third request below
                // could wait for a free connection instead of returning.
                for (int i = 0; i < 2; i++)
                {
                    try { new Server().getUpdateToolVersion(uri, 1, 1); }
                    catch (System.FormatException) { }
                }

                server.Serve("/Android/Androidlive800/download/Androidlive800.txt", Encoding.ASCII.GetBytes("1\r\n1\r\n"));
                Assert.Equal(1, new Server().getUpdateToolVersion(uri, 1, 1));
            }
        }

        [Fact]
        public void OutdatedMainProgramHandsOverToTheUpdateTool()
        {
            using (StubServer server = new StubServer())
            {
                // ExitApp.exe from the test output is served as the new main program. started.txt
                // in the install folder is the sign that it was launched after the update.
                byte[] newProgram = File.ReadAllBytes(Path.Combine(Helpers.OutputDir, "ExitApp.exe"));
                server.Serve("/Android/Androidlive800/download/Androidlive800.txt", Encoding.ASCII.GetBytes("2\r\n1\r\n/Androidlive800.exe\r\n"));
                server.Serve("/Android/Androidlive800/update/download/Androidlive800.exe", newProgram);

                string root = Helpers.NewFolder();
                // The test works on a copy of the install folder, so replacing Androidlive800.exe
                // and editing both ini files leaves the build untouched.
                Helpers.CopyFolder(Helpers.InstallDir, root);
                new IniFile(Path.Combine(root, "Config", "System.ini")).IniWriteValue("SERVER", "tool_server", server.Address);
                string updateIni = Path.Combine(root, "UpdateTool", "Config", "System.ini");
                new IniFile(updateIni).IniWriteValue("System", "Server", server.Address);

                // The program gets up to 60 seconds to exit. Then the test waits up to another 60
                // seconds for the updated program to leave its marker.
                Helpers.StartProgram(Path.Combine(root, "Androidlive800.exe")).WaitForExit(60000);

                Assert.True(Helpers.WaitFor(() => File.Exists(Path.Combine(root, "started.txt")), 60), "the updated main program was not started");
                Assert.Equal(newProgram, File.ReadAllBytes(Path.Combine(root, "Androidlive800.exe")));
                Assert.Equal("0", new IniFile(updateIni).IniReadValue("System", "Begain"));
                // After the hand-over the update tool's ini must have Begain reset to 0 and
                // NoCheckUP set to 1.
                Assert.Equal("1", new IniFile(updateIni).IniReadValue("System", "NoCheckUP"));
            }
        }

        [Fact]
        public void UpdateToolUpgradeTakesAFileWithoutALengthAndReleasesTheFilesWhenTheDownloadDrops()
        {
            using (DroppingServer server = new DroppingServer())
            {
                // Only the ini file is served. The request for Update.exe is not, so
                // DroppingServer cuts that download off partway.
                server.Serve("/Android/Androidlive800/download/Androidlive800.txt", Encoding.ASCII.GetBytes("1\r\n2\r\n/UpdateTool/Config/System.ini\r\n/UpdateTool/Update.exe\r\n"));
                // The served path has a double slash because the listed path
                // "/UpdateTool/Config/System.ini" follows a prefix that already ends in "/". The
                // key must match the request exactly.
                server.Serve("/Android/Androidlive800/update/download//UpdateTool/Config/System.ini", Encoding.ASCII.GetBytes("[System]\r\nUpVer=2\r\n"));
                string root = Helpers.NewFolder();
                Helpers.CopyFolder(Helpers.InstallDir, root);
                new IniFile(Path.Combine(root, "Config", "System.ini")).IniWriteValue("SERVER", "tool_server", server.Address);

                // After the drop, the program must not still hold the new Update.exe or
                // temp\Banana2Version.txt open.
                Assert.False(Helpers.HoldsOpenAfterDrop(Path.Combine(root, "Androidlive800.exe"), server, Path.Combine(root, "UpdateTool", "Update.exe"), Path.Combine(root, "temp", "Banana2Version.txt")));
                // The ini sent without a length must arrive whole, read to the end of the
                // connection.
                Assert.Equal("[System]\r\nUpVer=2\r\n", File.ReadAllText(Path.Combine(root, "UpdateTool", "Config", "System.ini")));
            }
        }

        [Fact]
        public void MainWindowChecksItsInputs()
        {
            using (Form1 form = new Form1())
            {
                form.Show();
                // DoEvents lets the shown form finish loading before its controls are used.
                Application.DoEvents();
                Label warning = Helpers.Find<Label>(form, "warningText");
                TextBox deviceID = Helpers.Find<TextBox>(form, "deviceIDTextBox");

                // An 11-character ID must be refused with the format error before any other check.
                deviceID.Text = "R75E685876R";
                Helpers.Find<Button>(form, "downloadMapBtn").PerformClick();
                Assert.Equal(Helpers.Lang.getTrDeviceIDFormatError(), warning.Text.Trim());

                deviceID.Text = "ABCDEFGHI0XY";
                Helpers.Find<TextBox>(form, "sdCardTextBox").Text = Path.Combine(Helpers.NewFolder(), "missing");
                Helpers.Find<Button>(form, "downloadMapBtn").PerformClick();
                Assert.Equal(Helpers.Lang.getTrSelectSD_notFind(), warning.Text.Trim());
                // The ID field is rewritten before the missing SD folder is reported; the asserted
                // text is what it must hold afterwards.
                Assert.Equal("ABCDEFGHI6XJ", deviceID.Text);

                // The secret code is still empty at this point, so a key request must stop at the
                // unfinished-number warning.
                Helpers.Find<Button>(form, "getKeyBtn").PerformClick();
                Assert.Equal(Helpers.Lang.getTrSCNumUnfinished(), warning.Text.Trim());
            }
        }

        [Fact]
        public void GetKeyIsRefusedByTheLicenceServer()
        {
            using (StubServer server = new StubServer())
            using (Form1 form = new Form1())
            {
                // A port that nothing listens on, used for both licence servers so that every
                // request fails to connect.
                string closed = "127.0.0.1:" + Helpers.FreePort();
                Helpers.SetSystemIni("SERVER", "master_server", closed);
                Helpers.SetSystemIni("SERVER", "backup_server", closed);
                form.Show();
                Application.DoEvents();
                Helpers.Find<TextBox>(form, "deviceIDTextBox").Text = "R75E685876RT";
                Helpers.Find<TextBox>(form, "secretCodeTextBox").Text = "1234-5678";
                Label warning = Helpers.Find<Label>(form, "warningText");

                Helpers.Find<Button>(form, "getKeyBtn").PerformClick();
                // The language text separates lines with "|", so the label's line breaks are
                // turned into "|" before comparing.
                Assert.Equal(Helpers.Lang.getTrNetworkFail(), warning.Text.Trim().Replace(System.Environment.NewLine, "|"));

                // Once the master server answers but serves nothing, the same request must yield
                // the incorrect-number warning instead of the network failure.
                Helpers.SetSystemIni("SERVER", "master_server", server.Address);
                Helpers.Find<Button>(form, "getKeyBtn").PerformClick();
                Assert.Equal(Helpers.Lang.getTrSCNumIncorrect(), warning.Text.Trim());
            }
        }

        [Theory]
        [InlineData("<license_key code=\"K1@6H\">SYS1</license_key>\n<license_key code=\"K2@6H\">SYS2</license_key>", 1)]
        [InlineData("<license_key code=\"K1@6H\">SYS1</license_key>", -888)]
        public void KeyAnswerIsSavedAndCheckedAgainstTheMap(string keys, int expected)
        {
            string uncompressed = Helpers.NewFolder();
            Helpers.SetSystemIni("PACKAGE", "uncompressed_path", uncompressed);
            // The map lists both codes, so an answer with both keys is asserted to give 1 and an
            // answer with only K1@6H to give -888.
            Helpers.MakeMap(Path.Combine(uncompressed, "HQ-Selrozo"), "K1@6H", "K2@6H");
            using (StubServer server = new StubServer())
            {
                AnswerServer keyServer = new AnswerServer();
                // The stub serves nothing, so the request itself is asserted to return -1. The
                // parsing below is fed a hand-written answer instead.
                keyServer.setServer(server.Address, new string[0], server.Address);
                Assert.Equal(-1, keyServer.getKey("R75E685876RT", "1234-5678", "HQ-Selrozo"));

                int result = keyServer.parseKeyAnswer("<ret_code>1</ret_code>\n<device_id>R75E685876RT</device_id>\n" + keys + "\n");

                Assert.Equal(expected, result);
                // The key file under working\Key is named after the device ID, with one "code+key"
                // line per key. In both rows it holds "K1@6H+SYS1".
                Assert.Contains("K1@6H+SYS1", File.ReadAllLines(Path.Combine(Helpers.OutputDir, "working", "Key", "R75E685876RT.key")));
            }
        }

        [Fact]
        public void KeyThatCannotBeSavedIsNoSuccess()
        {
            string keyFile = Path.Combine(Helpers.OutputDir, "working", "Key", "R75E685876RT.key");
            File.Delete(keyFile);
            // A folder at the key file's path makes writing that file fail.
            Directory.CreateDirectory(keyFile);
            Timer timer = new Timer { Interval = 200 };
            // Every 200 ms the newest open form is closed, so a message box shown during the
            // failure cannot block the call.
            timer.Tick += delegate { Application.OpenForms[Application.OpenForms.Count - 1].Close(); };
            timer.Start();
            try
            {
                Assert.Equal(-777, new AnswerServer().parseKeyAnswer("<ret_code>1</ret_code>\n<device_id>R75E685876RT</device_id>\n<license_key code=\"K1@6H\">SYS1</license_key>\n"));
            }
            finally
            {
                timer.Stop();
                // The folder is removed even if the assertion fails, so later tests can write this
                // key file again.
                Directory.Delete(keyFile);
            }
        }

        [Fact]
        public void BuyChecksTheMailAndOpensTheBuyPage()
        {
            // invoice=y is expected to appear unchanged as the last query value of the buy URL.
            Helpers.SetSystemIni("PACKAGE", "invoice", "y");
            using (StubServer server = new StubServer())
            {
                Server buyServer = new Server();
                buyServer.setServer(server.Address, new string[0], server.Address);
                using (BuyAuthorizeDlg dialog = new BuyAuthorizeDlg(buyServer, "R75E685876RT", "HQ-Selrozo"))
                {
                    dialog.Show();
                    Application.DoEvents();
                    Label warning = Helpers.Find<Label>(dialog, "warningText");

                    // A mail without "@" must be refused before any browser is opened.
                    Helpers.Find<TextBox>(dialog, "input_mailTextBox").Text = "user.example.com";
                    Helpers.Find<Button>(dialog, "openBrowserBtn").PerformClick();
                    Assert.Equal(Helpers.Lang.getTrMailFormatIsFail(), warning.Text);

                    Helpers.Find<TextBox>(dialog, "input_mailTextBox").Text = "user+map@example.com";
                    Helpers.Find<Button>(dialog, "openBrowserBtn").PerformClick();
                    Assert.Equal(Helpers.Lang.getTrNoBrowserWarning(), warning.Text);
                    Assert.Contains(server.Address + "/buy_online/diana.jsp?email=user%2Bmap%40example.com&device_id=R75E685876RT&model=HQ-Selrozo&invoice=y", Helpers.ReadLog());
                }
            }
        }

        [Theory]
        [InlineData(enum_againDlgStatus.AgainDownload, "Warning", "DownloadMapFail")]
        [InlineData(enum_againDlgStatus.TimeOutAgainDownload, "Warning", "ConnectTimeOutAgain")]
        [InlineData(enum_againDlgStatus.SpaceNotEnoughAgainDownload, "Warning", "DiskCSpaceNotEnough")]
        [InlineData(enum_againDlgStatus.UnCompressRAR_Fail, "Warning", "UncompressFail")]
        [InlineData(enum_againDlgStatus.AgainInstallMap, "Warning", "InstallMapFail")]
        [InlineData(enum_againDlgStatus.AgainInstallMap_SpaceNotEnough, "Warning", "InstallMapSpaceNotEnough")]
        [InlineData(enum_againDlgStatus.CRCFail_AgainInstall, "Warning", "CheckFileIncomplete")]
        [InlineData(enum_againDlgStatus.UpdateTool_AgainUpdate, "CheckUpdate", "UpdateException")]
        public void FailMessageShowsTheTextOfItsStatus(enum_againDlgStatus status, string section, string key)
        {
            using (FailMessageBoxDlg dialog = new FailMessageBoxDlg(status))
            {
                dialog.Show();
                Application.DoEvents();
                // The expected text is read from Lang\default.ini and passed through the same
                // sectionText conversion the dialog is expected to use.
                string text = new IniFile(Path.Combine(Helpers.OutputDir, "Lang", "default.ini")).IniReadValue(section, key);
                Assert.Equal(MyUtilitySignleton.instance().sectionText(text), Helpers.Find<Label>(dialog, "failMessageLabel").Text);
            }
        }

        [Fact]
        public void FailMessageRetryAndClose()
        {
            FailMessageBoxDlg retry = new FailMessageBoxDlg(enum_againDlgStatus.AgainDownload);
            retry.Show();
            Helpers.Find<Button>(retry, "FailMessageAgainBtn").PerformClick();
            // The Again button must report true and the Close button false through
            // getResult_isPressOK.
            Assert.True(retry.getResult_isPressOK());

            FailMessageBoxDlg close = new FailMessageBoxDlg(enum_againDlgStatus.AgainDownload);
            close.Show();
            Helpers.Find<Button>(close, "FailMessageCloseBtn").PerformClick();
            Assert.False(close.getResult_isPressOK());
        }
    }
}
