/*
 * Tests the map pipeline piece by piece: the download dialog, the main window's retry, DownloadUI
 * with resume, UncompressUI, the CRC comparison, Android's detection and deletion of an earlier
 * map, and UIimg's image loading. The licence server in these tests refuses or cannot be reached,
 * so the dialog-level tests end at the licence check, and the steps after it are driven directly.
 * Shown forms from NewForm give the classes that post UI updates a form whose handle exists.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ralsaRo;
using Xunit;

namespace Tests
{
    /// <summary>The map's download and install: the licence server refuses, so these tests begin behind its check.</summary>
    public class MapTests
    {
        const string Model = "HQ-Selrozo";

        static Form NewForm()
        {
            // The form is shown so that its handle exists; BeginInvoke on a form without a handle
            // throws.
            Form form = new Form();
            form.Show();
            return form;
        }

        [Theory]
        [InlineData(true, -3)]
        [InlineData(false, -999)]
        public void DownloadMapDlgDeletesTheEarlierMapAndEndsAtTheLicenceCheck(bool masterAnswers, int expected)
        {
            using (StubServer server = new StubServer())
            {
                string closed = "127.0.0.1:" + Helpers.FreePort();
                // A reachable master server yields -3 and two closed servers yield -999. Both rows
                // end with the earlier map folder deleted from the SD card.
                Helpers.SetSystemIni("SERVER", "master_server", masterAnswers ? server.Address : closed);
                Helpers.SetSystemIni("SERVER", "backup_server", closed);
                Helpers.SetSystemIni("PACKAGE", "sd_map_dir", "Jaltevel6");
                string sd = Helpers.NewFolder();
                // An earlier map is placed on the SD card so that its deletion can be checked
                // afterwards.
                Helpers.MakeMap(sd, "K1@6H");

                DownloadMapDlg dialog = new DownloadMapDlg("R75E685876RT", Model, new Server(), sd, NOW_DOWNLOAD_STATUS.Initial_Download);
                dialog.ShowDialog();

                Assert.Equal(expected, dialog.getFinalResult());
                Assert.False(Directory.Exists(Path.Combine(sd, "Jaltevel6")));
            }
        }

        [Fact]
        public void MainWindowOffersARetryThatResumesAfterTheRefusalAndDisposesItsDialogs()
        {
            using (StubServer server = new StubServer())
            using (Form1 form = new Form1())
            {
                Helpers.SetSystemIni("SERVER", "master_server", server.Address);
                form.Show();
                Application.DoEvents();
                Helpers.Find<TextBox>(form, "deviceIDTextBox").Text = "R75E685876RT";
                Helpers.Find<TextBox>(form, "sdCardTextBox").Text = Helpers.NewFolder();
                List<string> messages = new List<string>();
                FailMessageBoxDlg answered = null;
                Timer timer = new Timer { Interval = 100 };
                // Each new failure dialog is answered once: the first with Again to retry, every
                // later one with Close. answered stops the same dialog from being clicked twice.
                timer.Tick += delegate
                {
                    FailMessageBoxDlg fail = Application.OpenForms.OfType<FailMessageBoxDlg>().FirstOrDefault();
                    if (fail == null || fail == answered)
                        return;
                    answered = fail;
                    messages.Add(Helpers.Find<Label>(fail, "failMessageLabel").Text);
                    Helpers.Find<Button>(fail, messages.Count == 1 ? "FailMessageAgainBtn" : "FailMessageCloseBtn").PerformClick();
                };
                // The log length before the click lets the assertion below look only at lines
                // written during this run.
                int logLength = Helpers.ReadLog().Length;
                timer.Start();

                Helpers.Find<Button>(form, "downloadMapBtn").PerformClick();

                timer.Stop();
                Assert.True(answered.IsDisposed);
                string downloadMapFail = MyUtilitySignleton.instance().sectionText(Helpers.Lang.getTrDownloadMapFail());
                Assert.Equal(new[] { downloadMapFail, downloadMapFail }, messages);
                // Two download-fail messages and the resume log line show that the retry continued
                // the earlier download.
                Assert.Contains("將開始續傳檔案", Helpers.ReadLog().Substring(logLength));
                Assert.Equal(Helpers.Lang.getUpdateFail(), Helpers.Find<Label>(form, "warningText").Text.Trim());
            }
        }

        [Fact]
        public void DownloadUIDownloadsResumesAndFails()
        {
            // The 100000 served bytes follow (i * 7) mod 256, so every position is checkable and a
            // misplaced range shows up.
            byte[] served = Enumerable.Range(0, 100000).Select(i => (byte)(i * 7)).ToArray();
            using (StubServer server = new StubServer())
            using (Form form = NewForm())
            {
                server.Serve("/maps/" + Model + ".rar", served);
                string downloadPath = Helpers.NewFolder();
                string rarFile = Path.Combine(downloadPath, Model + ".rar");
                DownloadUI download = new DownloadUI(new Server(), Model, "R75E685876RT", Helpers.NewFolder(), downloadPath);
                download.setForm(form);
                download.setProgressBar(new ProgressBar());
                download.setShowInforLabel(new Label());
                string uri = "http://" + server.Address + "/maps/" + Model + ".rar";

                Assert.Equal(1, download.downloadMap(uri, NOW_DOWNLOAD_STATUS.Initial_Download));
                Assert.Equal(served, File.ReadAllBytes(rarFile));

                //a partial file of other bytes: only the rest is fetched
                byte[] partial = Enumerable.Repeat((byte)0xAA, 30000).ToArray();
                File.WriteAllBytes(rarFile, partial);
                Assert.Equal(1, download.downloadMap(uri, NOW_DOWNLOAD_STATUS.Again_Download));
                Assert.Equal(partial.Concat(served.Skip(30000)), File.ReadAllBytes(rarFile));

                File.Delete(rarFile);
                // A path the server does not have must give a negative result and leave no file
                // behind.
                Assert.True(download.downloadMap("http://" + server.Address + "/maps/missing.rar", NOW_DOWNLOAD_STATUS.Initial_Download) < 0);
                Assert.False(File.Exists(rarFile));
            }
        }

        [Fact]
        public void UncompressUIInstallsTheMapOnTheSDCard()
        {
            string downloadPath = Helpers.NewFolder();
            Helpers.SetSystemIni("PACKAGE", "download_path", downloadPath);
            Helpers.SetSystemIni("PACKAGE", "uncompressed_path", Helpers.NewFolder());
            // The archive from tests/data is placed where RunUnCompressUI looks for it:
            // download_path\<model>.rar.
            File.Copy(Path.Combine(Helpers.RepoRoot, "tests", "data", "map.rar"), Path.Combine(downloadPath, Model + ".rar"));
            string sd = Helpers.NewFolder();
            using (Form form = NewForm())
            {
                UncompressUI install = new UncompressUI(Model, sd);
                install.setForm(form);
                install.setProgressBar(new ProgressBar());
                install.setProcessLabel(new Label());

                Assert.Equal(1, install.RunUnCompressUI());

                Assert.Equal("[MODEL]\r\nname=HQ-Selrozo\r\n", File.ReadAllText(Path.Combine(sd, "Jaltevel6", "config", "model.ini")));
                Assert.Equal("HQ-Selrozo,2024-01-31/1,t888\r\nK1@6H+map\r\nK2@6H+map\r\n", File.ReadAllText(Path.Combine(sd, "Jaltevel6", "package.lst")));
                // map.dat must hold 2048 bytes counting 0 to 255 eight times, and arrive byte for
                // byte.
                Assert.Equal(Enumerable.Range(0, 2048).Select(i => (byte)i), File.ReadAllBytes(Path.Combine(sd, "Jaltevel6", "data", "map.dat")));

                // A file that is not a RAR archive must fail in the extraction step with -1.
                File.WriteAllText(Path.Combine(downloadPath, Model + ".rar"), "not a rar archive");
                Assert.Equal(-1, install.RunUnCompressUI());
            }
        }

        [Fact]
        public void CRCCheckFindsAChangedByte()
        {
            string src = Helpers.NewFolder();
            Helpers.MakeMap(src, "K1@6H", "K2@6H");
            string dst = Helpers.NewFolder();
            Helpers.CopyFolder(src, dst);
            using (Form form = NewForm())
            {
                CRC equal = new CRC();
                equal.setForm(form);
                equal.CheckDirFile(src, dst);
                Assert.True(equal.isSuccess());

                string changed = Path.Combine(dst, "Jaltevel6", "package.lst");
                // Changing "K2" to "K3" keeps the file's length, so only a comparison of the
                // content can find the change.
                File.WriteAllText(changed, File.ReadAllText(changed).Replace("K2", "K3"));
                CRC different = new CRC();
                different.setForm(form);
                different.CheckDirFile(src, dst);
                Assert.False(different.isSuccess());
            }
        }

        [Fact]
        public void AndroidFindsAndDeletesTheEarlierMap()
        {
            Helpers.SetSystemIni("PACKAGE", "sd_map_dir", "Jaltevel6");
            string sd = Helpers.NewFolder();
            Android android = new Android();
            // An empty SD folder has no map. The map made by MakeMap must be found, and must be
            // gone after deleteUpTimeData.
            Assert.False(android.checkUpTimeData(sd));

            Helpers.MakeMap(sd, "K1@6H");
            Assert.True(android.checkUpTimeData(sd));
            android.deleteUpTimeData(sd);
            Assert.False(android.checkUpTimeData(sd));
        }

        [Fact]
        public void UIimgMakesWhiteTransparentOnAButtonNotOnATabPageAndReleasesTheFile()
        {
            string path = Path.Combine(Helpers.NewFolder(), "button.png");
            using (Bitmap bitmap = new Bitmap(2, 1))
            {
                bitmap.SetPixel(0, 0, Color.White);
                bitmap.SetPixel(1, 0, Color.Red);
                bitmap.Save(path, ImageFormat.Png);
            }
            Button button = new Button { Text = "Start" };

            new UIimg().defineBackImg(button, path);

            Bitmap image = (Bitmap)button.Image;
            // On a button the white pixel must become fully transparent while the red one is kept,
            // and the button's text is cleared.
            Assert.Equal(0, image.GetPixel(0, 0).A);
            Assert.Equal(Color.Red.ToArgb(), image.GetPixel(1, 0).ToArgb());
            Assert.Equal("", button.Text);

            TabPage page = new TabPage();
            new UIimg().defineBackImg(page, path);
            // On a tab page the white pixel stays opaque and the image is tiled.
            Assert.Equal(255, ((Bitmap)page.BackgroundImage).GetPixel(0, 0).A);
            Assert.Equal(ImageLayout.Tile, page.BackgroundImageLayout);

            File.WriteAllText(path, "not an image");
            // A file that is not an image must throw ArgumentException, and the check below
            // confirms the failed load left the file closed in this process.
            Assert.Throws<ArgumentException>(() => new UIimg().defineBackImg(button, path));
            Assert.False(Helpers.HoldsOpen(System.Diagnostics.Process.GetCurrentProcess().Id, path));
        }
    }
}
