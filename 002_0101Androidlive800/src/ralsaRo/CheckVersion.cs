/*
 * Runs a startup version check and, depending on the server's answer, opens the main form, starts
 * an external updater, or first downloads a new copy of the updater. Load builds the server
 * addresses and queues two pool work items: a label animation and the version query. The query's
 * result code is mapped on the UI thread to a CHECKVER_RESULT kept in m_nowUpResult, and every
 * later step branches on that value. Downloads run on another pool thread and post progress
 * through BeginInvoke, because only the UI thread may touch the controls. The tab pages are
 * switched only by code, never by the user.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.VisualBasic;
namespace ralsaRo
{
	public partial class CheckVersion : Form
	{
		/// <summary>
		/// Swallows the Ctrl key combinations a TabControl uses to change pages, so the user cannot
		/// move between the check, update and result pages from the keyboard; returning true marks
		/// the key as handled before the TabControl sees it.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			switch (keyData) 
			{
                case Keys.Control | Keys.Tab:
					return true;
				case Keys.Control | Keys.End:
					return true;
				case Keys.Control | Keys.PageDown:
					return true;
				case Keys.Control | Keys.PageUp:
					return true;
				case Keys.Control | Keys.Home:
					return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}
		//----------------------------------------------
		// enum
		//----------------------------------------------
		private enum CHECKVER_PAGE
		{ 
			/// <summary>
			/// These values are cast straight to tabControl1.SelectedIndex, so they must match the
			/// order in which the pages are added to the tab control: check, update, result.
			/// </summary>
			CheckPage = 0x0,
			UpdatePage = 0x1,
			ResultPage = 0x2
		}
		
		private enum CHECKVER_RESULT
		{ 
			/// <summary>
			/// Set from the server's result code in endCheckVersionThreadFunction: 1 gives
			/// NoNeedUpdate, -3 MainProgramExpired, -4 UpToolExpired and -5 AllExpired.
			/// </summary>
			NoNeedUpdate = 0x0,
			MainProgramExpired = 0x1,
			UpToolExpired = 0x2,
			AllExpired = 0x3,
			UpdateToolNoUpdateForever = 0x4
		}
		
		private void getUpUri()
		{
			string toolTitle = MyUtilitySignleton.instance().getSystemIni().getToolTitle();     
			string updateToolTxtName = toolTitle + ".txt";

			string toolServer = MyUtilitySignleton.instance().getSystemIni().getTool_server();

			m_checkVersionUri = "http://"+toolServer+"/Android/"+toolTitle+"/download/"+ updateToolTxtName;

			m_updateUri = "http://"+toolServer+"/Android/"+toolTitle+"/update/download/";
		}
		
		
		string m_checkVersionUri = "";
		string m_updateUri = "";
		/// <summary>
		/// Written in endCheckVersionThreadFunction before any update thread is queued;
		/// startUpdateThread and both upgrade methods branch on it.
		/// </summary>
		private CHECKVER_RESULT m_nowUpResult = CHECKVER_RESULT.NoNeedUpdate;
		
		/// <summary>
		/// Polled by the loading animation loop; the check thread sets it to end that loop.
		/// </summary>
		private bool m_isCheckVerFinish = false;
		
		public CheckVersion()
		{
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.StartPosition = FormStartPosition.CenterScreen;
			
			this.ControlBox = false;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			
			InitializeComponent();
		}
		
		private void CheckVersion_Load(object sender, EventArgs e)
		{
			m_isCheckVerFinish = false;
			ResultPage_closeBtn.Visible = false;
			ResultPage_closeBtn.Text = MyUtilitySignleton.instance().getLanguageIni().getTrClose();
			
			// Must run before the check thread is queued, because that thread reads
			// m_checkVersionUri.
			getUpUri();
			
			// Both work items start together; the animation keeps running until the check thread
			// sets m_isCheckVerFinish.
			ThreadPool.QueueUserWorkItem(new WaitCallback(showCheckLoadingThread));
			ThreadPool.QueueUserWorkItem(new WaitCallback(checkVersionThreadFunction));
		}
		
		private void showCheckLoadingThread(object value)
		{
			string checkingText = MyUtilitySignleton.instance().sectionText(MyUtilitySignleton.instance().getLanguageIni().getTrCheckingVersion());
			string checkingShowText = checkingText;
		    int size = checkingText.Length;
			while (!this.m_isCheckVerFinish)
			{
				// Cycles the label through four states every 300 ms. With base length L, L becomes
				// base+" . " (L+3), L+3 becomes base+" . . " (L+5), L+5 becomes base+" . . . "
				// (L+7), and L+7 falls to the last else and returns to the plain text.
				if (size == checkingShowText.Length) {
					checkingShowText = checkingText + " . ";
				} else {	
					if (size + " . ".Length == checkingShowText.Length) {
						checkingShowText = checkingText + " . . ";
					} else {
						if (size + " . . ".Length == checkingShowText.Length) {
							checkingShowText = checkingText + " . . . ";
						} else { 
							checkingShowText = checkingText;
						}
					}
				}
				Action<string> act = delegate(string text)
				{
					this.CheckPage_checkLabel.Text = text;   
				};
				// The label belongs to the UI thread, so the new text is posted to it rather than
				// set from this pool thread.
				BeginInvoke(act, checkingShowText);
				Thread.Sleep(300);
			}
		}
		
		private void checkVersionThreadFunction(object value)
		{	
			m_isCheckVerFinish = false;
			
			// Both versions must be integer strings; Convert.ToInt32 throws FormatException
			// otherwise, and nothing here catches it.
			int selfVersion = Convert.ToInt32(MyUtilitySignleton.instance().getSystemIni().getTool_version().Trim());
			string updateVersion = MyUtilitySignleton.instance().getUpdateConfigIni().getUpVer().Trim();
			
			int serverVersion = Convert.ToInt32(updateVersion);
			
			Server server_check = new Server();
			// Returns an integer code that endCheckVersionThreadFunction maps to a message and an
			// action; Server decides which code is returned.
			int checkResult = server_check.getUpdateToolVersion(m_checkVersionUri,selfVersion,serverVersion);
			
			// Keeps the animation on screen for at least two seconds. The 500 ms after the flag is
			// set lets the animation, which sleeps 300 ms per pass, leave its loop before the
			// result is posted.
			Thread.Sleep(2000);
			
			m_isCheckVerFinish = true;
			Thread.Sleep(500);
			
			Action<int> act = delegate(int i)
			{
				endCheckVersionThreadFunction(i);   
			};
			BeginInvoke(act, checkResult);
		}
		
		private void endCheckVersionThreadFunction(int result)
		{
			// Set to false on every failure branch, so no update thread is queued after an error.
			bool goUpdate = true;
		
			m_isCheckVerFinish = true;
			switch (result) 
			{
				// The failure codes -777, -6 and -2, and any unlisted value, all show a red
				// message and a close button that ends the process.
				case -777:
					this.ResultPage_resultLabel.ForeColor = Color.Red;
					this.ResultPage_resultLabel.Text = MyUtilitySignleton.instance().sectionText(MyUtilitySignleton.instance().getLanguageIni().getTrServerReturnNull());
					
					this.ResultPage_closeBtn.Visible = true;	
					this.ResultPage_closeBtn.Click += delegate { System.Environment.Exit(System.Environment.ExitCode); };
					goUpdate = false;
				break;
				
				// Only this code and the three expired codes keep goUpdate true and go on to
				// startUpdateThread, each with its own m_nowUpResult.
				case 1:
					this.ResultPage_resultLabel.ForeColor = Color.Green;
					this.ResultPage_resultLabel.Text = MyUtilitySignleton.instance().sectionText(MyUtilitySignleton.instance().getLanguageIni().getTrNotNeedUpdateTool());
					
					this.m_nowUpResult = CHECKVER_RESULT.NoNeedUpdate;
					break;
					
				case -3:
					this.ResultPage_resultLabel.ForeColor = Color.Red;
					this.ResultPage_resultLabel.Text = MyUtilitySignleton.instance().sectionText(MyUtilitySignleton.instance().getLanguageIni().getTrToolOlder());
					
					this.m_nowUpResult = CHECKVER_RESULT.MainProgramExpired;
					break;
					
				case -4:
					this.ResultPage_resultLabel.ForeColor = Color.Red;
					this.ResultPage_resultLabel.Text = MyUtilitySignleton.instance().sectionText(MyUtilitySignleton.instance().getLanguageIni().getTrUpdateToolOlder());
					
					this.m_nowUpResult = CHECKVER_RESULT.UpToolExpired;
					break;
				
				case -5:
					this.ResultPage_resultLabel.ForeColor = Color.Red;
					this.ResultPage_resultLabel.Text = MyUtilitySignleton.instance().sectionText(MyUtilitySignleton.instance().getLanguageIni().getTrToolBothOlder());
					
					this.m_nowUpResult = CHECKVER_RESULT.AllExpired;
					break;
				
				case -6:
					this.ResultPage_resultLabel.ForeColor = Color.Red;
					this.ResultPage_resultLabel.Text = MyUtilitySignleton.instance().sectionText(MyUtilitySignleton.instance().getLanguageIni().getTrCannotUpdate());
					
					this.ResultPage_closeBtn.Visible = true;	
					this.ResultPage_closeBtn.Click += delegate { System.Environment.Exit(System.Environment.ExitCode); };
					goUpdate = false;
					break;
					
				case -2:
					this.ResultPage_resultLabel.ForeColor = Color.Red;
					this.ResultPage_resultLabel.Text = MyUtilitySignleton.instance().sectionText(MyUtilitySignleton.instance().getLanguageIni().getTrUpdateToolTimeout());
					
					this.ResultPage_closeBtn.Visible = true;	
					this.ResultPage_closeBtn.Click += delegate { System.Environment.Exit(System.Environment.ExitCode); };
					goUpdate = false;
					break;
				
				default:
					this.ResultPage_resultLabel.ForeColor = Color.Red;
					this.ResultPage_resultLabel.Text = MyUtilitySignleton.instance().sectionText(MyUtilitySignleton.instance().getLanguageIni().getTrNotConnectServer());
					
					this.ResultPage_closeBtn.Visible = true;	
					this.ResultPage_closeBtn.Click += delegate { System.Environment.Exit(System.Environment.ExitCode); };
					goUpdate = false;
					break;
			}
			this.tabControl1.SelectedIndex = (int)CHECKVER_PAGE.ResultPage;
			
			if (goUpdate == true)
			{
				ThreadPool.QueueUserWorkItem(new WaitCallback(startUpdateThread));
			}
		}
		
		private void startUpdateThread(object value)
		{
			// Leaves the result text on screen for two seconds before acting on it.
			Thread.Sleep(2000);
		
			if (this.m_nowUpResult == CHECKVER_RESULT.NoNeedUpdate)
			{
				Action act = delegate
				{
					this.ResultPage_resultLabel.Text = MyUtilitySignleton.instance().sectionText(MyUtilitySignleton.instance().getLanguageIni().getTrOpenMainProgram());
				};
				BeginInvoke(act);
				Thread.Sleep(800);
				
				Action act2 = delegate
				{
					this.Hide();
					
					// ShowDialog blocks inside this UI-thread delegate until the main form closes;
					// only then is this form closed.
					Form1 mainForm = new Form1();
					mainForm.ShowDialog();
					
					this.Close();
				};
				BeginInvoke(act2);
				return;
			}
		
			if (this.m_nowUpResult == CHECKVER_RESULT.MainProgramExpired)
			{
				// Writes "1" through UpdateConfig before starting the Update.exe already on disk.
				// This path does not download the updater first, unlike AllExpired.
				UpdateConfig updateConfig = new UpdateConfig();
				
				updateConfig.writeBegain("1");     
				
				Thread.Sleep(150);
				
				Action act = delegate
				{
					this.ResultPage_resultLabel.Text = MyUtilitySignleton.instance().sectionText(MyUtilitySignleton.instance().getLanguageIni().getTrPrepareUpdateMainProgram().Trim());  
				};
				BeginInvoke(act);
				Thread.Sleep(800);
				
				Action act2 = delegate
				{
					this.Hide();
					
					// Update.exe is taken from the UpdateTool folder under the start-up path, and
					// the process exits right after starting it.
					System.Diagnostics.Process.Start(Application.StartupPath+@"\UpdateTool\Update.exe");

					Thread.Sleep(50);
					
					System.Environment.Exit(System.Environment.ExitCode);
				};
				BeginInvoke(act2);
				return;
			}
			
			
			// The remaining cases are UpToolExpired and AllExpired, and both download a new
			// updater before going further.
			Action act3 = delegate
			{
				this.ResultPage_resultLabel.Text = MyUtilitySignleton.instance().sectionText(MyUtilitySignleton.instance().getLanguageIni().getTrPrepareUpdateUpdateTool());   
			};
			BeginInvoke(act3);
			Thread.Sleep(1200);
			
			Action act4 = delegate
			{
				this.tabControl1.SelectedIndex = (int)CHECKVER_PAGE.UpdatePage;
				
				this.UpdatePage_infor.Text = MyUtilitySignleton.instance().sectionText(MyUtilitySignleton.instance().getLanguageIni().getTrPrepareUpdate().Trim());
			};
			BeginInvoke(act4);
			
			// Queued after act4 is posted, so the download's progress updates reach the UI queue
			// after the switch to the update page.
			ThreadPool.QueueUserWorkItem(new WaitCallback(updateToolUpgradeThreadFunction));
		}
		
		private void setProxy(ref System.Net.HttpWebRequest request)
		{
			// Uses the system default proxy and the current user's default credentials for both
			// the server and the proxy.
			request.Proxy = System.Net.WebRequest.DefaultWebProxy;
			request.Credentials = System.Net.CredentialCache.DefaultCredentials;
			request.Proxy.Credentials = System.Net.CredentialCache.DefaultCredentials;
		}
		
		private void updateToolUpgradeThreadFunction(object value)
		{
			Copy myCopy = new Copy();
			bool isSuccess = true;
			List<string> updateUriList = new List<string>();
			// If the version file is missing, the list is empty, the loop below does nothing and
			// the run counts as a success.
			getAllUpdateUris(ref updateUriList);
			
			//跑回圈, 將所有檔案下來
			string tempFolderLocation = Application.StartupPath + @"\UpdateTool";
			
			// Clears out earlier updater files before the download. If the folder does not exist,
			// nothing is created here; the folders are made for each file further down.
			if (Directory.Exists(tempFolderLocation))
			{
				myCopy.deleteFolder(tempFolderLocation);
				Thread.Sleep(100);
				myCopy.CreateDir(tempFolderLocation, "CheckVersion.cs --> updateToolUpgradeThreadFunction");
			}
			
			foreach (var update in updateUriList)
			{
				double maxSize = 0;
			
				string basicName;
				
				System.IO.FileStream fs = null;
				System.Net.HttpWebRequest httpRequest = null;
				System.Net.HttpWebResponse httpResponse = null;
				
				try
				{
					string httpLocation = m_updateUri + update;
					
					httpRequest = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(httpLocation);
					setProxy(ref httpRequest);
					httpRequest.AllowAutoRedirect = true;
					httpRequest.Timeout = MyUtilitySignleton.instance().m_serverTimeOut;
					
					httpResponse = (System.Net.HttpWebResponse)httpRequest.GetResponse();
					maxSize = httpResponse.ContentLength;
					System.IO.Stream stream = httpResponse.GetResponseStream();
					
					byte[] bArr;
					// Sizes the buffer so that a file is read in about ten chunks. An unknown
					// length (-1) or one over 40960 bytes uses 40960 bytes, and a length under 10
					// uses that exact size. Any other length uses a tenth, so 20000 bytes gives a
					// 2000-byte buffer. A length of 0 gives an empty buffer: Read returns 0 at
					// once and an empty file is written.
					if (maxSize > 1024*40 || maxSize < 0)
					{
						bArr = new Byte[1024*40];
					}
					else 
					{
						if (maxSize < 10)
						{
							bArr = new Byte[(int)maxSize];
						}
						else 
						{
							bArr = new Byte[(int)(maxSize/10)];
						}	
					}
					
					// The server path becomes a local path, for example "/UpdateTool/lib/a.dll"
					// becomes StartupPath + "\UpdateTool\lib\a.dll". It is joined to StartupPath
					// with no separator, so it relies on the entry's leading slash.
					basicName = update.Replace("/", @"\");

					/*判斷是否需要創建檔案路徑*/
					int basicName_lastIdx = basicName.LastIndexOf(@"\");
					// Creates the folder part, up to the last backslash, if it is missing. A path
					// whose only backslash is at index 0 lies directly under StartupPath and needs
					// no folder.
					if(basicName_lastIdx > 0)
					{
						if(!System.IO.Directory.Exists(Application.StartupPath + basicName.Substring(0, basicName_lastIdx)))
						{
							myCopy.CreateDir(Application.StartupPath + basicName.Substring(0, basicName_lastIdx), "CheckVersion.cs --> updateToolUpgradeThreadFunction");
						}
					}
					
					fs = new System.IO.FileStream(Application.StartupPath + basicName, System.IO.FileMode.Create, System.IO.FileAccess.Write);                

					int size = 0;
					int totalSize = 0;
					
					stream.ReadTimeout = MyUtilitySignleton.instance().m_serverTimeOut;
		
					do
					{
						size = stream.Read(bArr, 0, bArr.Length);
						 
						totalSize += size;
						
						// The delegate reads totalSize when it runs on the UI thread, so it can
						// show a count a little later than this read.
						Action act = delegate
						{
							string text = MyUtilitySignleton.instance().sectionText(MyUtilitySignleton.instance().getLanguageIni().getTrUpdateProgressBar());
							// Files under 10 bytes always show 100 percent. Larger files show the
							// floored percent, so 1500 of 2000 bytes shows 75.
							if (maxSize < 10)
							{   
								UpdatePage_infor.Text = String.Format(text, basicName, @"100");
							}
							else
							{
								UpdatePage_infor.Text = String.Format(text, basicName, Math.Floor((totalSize/maxSize)*100));
							}
							
							// The maximum rises to totalSize when the response gives no length, or
							// a smaller one than actually arrives, so Value never goes above
							// Maximum.
							UpdatePage_progressbar.Maximum = (int)Math.Max(maxSize, totalSize);
							UpdatePage_progressbar.Value = totalSize;
						};
						BeginInvoke(act);
						
						if (size > 0)
						{
							fs.Write(bArr, 0, size);
						}
						
						Thread.Sleep(20);
					}while (size > 0);
					
					fs.Close();
					httpResponse.Close();
				}
				catch
				{
					// One failed file marks the whole run as failed, but the loop still goes on to
					// the remaining files, and a partly written file stays on disk.
					isSuccess = false;
					if (fs != null)
						fs.Close();
					if (httpResponse != null)
						httpResponse.Close();
				}
				
				Thread.Sleep(800);
			}
			
			Thread.Sleep(800);
			
			if (isSuccess == true)
			{
				Action act = delegate
				{
					this.UpdatePage_infor.Text = MyUtilitySignleton.instance().sectionText(MyUtilitySignleton.instance().getLanguageIni().getTrUpdateUpdateToolFinish());
				};
				BeginInvoke(act);
				Thread.Sleep(2000);
				
				if (this.m_nowUpResult == CHECKVER_RESULT.UpToolExpired)
				{
					// After an updater-only update, the temp folder is emptied by deleting and
					// re-creating it; that folder held the version file read at the start.
					string tempFolderLocation2 = Application.StartupPath + @"\temp";
					
					if (Directory.Exists(tempFolderLocation2))
					{
						myCopy.deleteFolder(tempFolderLocation2);
						Thread.Sleep(100);
						myCopy.CreateDir(tempFolderLocation2, "CheckVersion.cs --> updateToolUpgradeThreadFunction");
					}
					
					Thread.Sleep(200);
					
					Action act2 = delegate
					{
						this.ResultPage_resultLabel.ForeColor = Color.Green;
						this.ResultPage_resultLabel.Text = MyUtilitySignleton.instance().sectionText(MyUtilitySignleton.instance().getLanguageIni().getTrOpenMainProgram());   
						this.tabControl1.SelectedIndex = (int)CHECKVER_PAGE.ResultPage;
					};
					BeginInvoke(act2);
				}
				if (this.m_nowUpResult == CHECKVER_RESULT.AllExpired)
				{
					// Writes the same "1" as the main-program path in startUpdateThread; the newly
					// downloaded Update.exe is started later in
					// endUpdateToolUpgradeThreadFunction.
					UpdateConfig updateConfig = new UpdateConfig();	
					updateConfig.writeBegain("1");
					
					Thread.Sleep(150);
					
					Action act2 = delegate
					{
						this.ResultPage_resultLabel.ForeColor = Color.Red;   
						this.ResultPage_resultLabel.Text = MyUtilitySignleton.instance().sectionText( MyUtilitySignleton.instance().getLanguageIni().getTrPrepareUpdateMainProgram());
						this.tabControl1.SelectedIndex = (int)CHECKVER_PAGE.ResultPage;
					};
					BeginInvoke(act2);
				}
				Thread.Sleep(2000);
			}
			
			Action<bool> endAct = delegate (bool result)
			{
				endUpdateToolUpgradeThreadFunction(result);
			};
			BeginInvoke(endAct, isSuccess);	
		}
		
		private void endUpdateToolUpgradeThreadFunction(bool upResult)
		{
			// Runs on the UI thread. On success it acts only for UpToolExpired and AllExpired, the
			// two results that lead to a download.
			if (upResult == true)
			{
				if (this.m_nowUpResult == CHECKVER_RESULT.UpToolExpired)
				{
					this.Hide();
					
					Form1 mainForm = new Form1();
					mainForm.ShowDialog();
					
					this.Close();	
					return;
				}
				if (this.m_nowUpResult == CHECKVER_RESULT.AllExpired)
				{
					this.Hide();
					
					System.Diagnostics.Process.Start(Application.StartupPath+@"\UpdateTool\Update.exe");
					
					Thread.Sleep(50);
					
					System.Environment.Exit(System.Environment.ExitCode);
					return;
				}
			}
			else
			{
				this.Hide();
				
				// On OK, the download thread runs again from the start: it reads the list again
				// and clears UpdateTool again.
				var againDlg = new FailMessageBoxDlg(enum_againDlgStatus.UpdateTool_AgainUpdate);
				againDlg.Owner = this;
				againDlg.ShowDialog();
				againDlg.Dispose();

				if (againDlg.getResult_isPressOK())
				{
					this.tabControl1.SelectedIndex = (int)CHECKVER_PAGE.UpdatePage;
					this.UpdatePage_infor.Text = MyUtilitySignleton.instance().sectionText(MyUtilitySignleton.instance().getLanguageIni().getTrPrepareUpdate());
					base.Show();
					ThreadPool.QueueUserWorkItem(new WaitCallback(updateToolUpgradeThreadFunction));
				}
				else
				{
					
					this.tabControl1.SelectedIndex = (int)CHECKVER_PAGE.ResultPage;
					this.ResultPage_resultLabel.ForeColor = Color.Red;
					this.ResultPage_resultLabel.Text = MyUtilitySignleton.instance().sectionText(MyUtilitySignleton.instance().getLanguageIni().getTrUpdateFail());
							
					this.ResultPage_closeBtn.Visible = true;	
					// Clicking this ends the process. The form is shown again because it was
					// hidden before the prompt.
					this.ResultPage_closeBtn.Click += delegate { System.Environment.Exit(System.Environment.ExitCode); };

					base.Show();
				}				
			}
		}

		private void getAllUpdateUris(ref List<string> upList)
		{
			// Keeps only lines that contain "/UpdateTool/", and each kept line is used unchanged
			// as the path after m_updateUri.
			var banana2Version_filepath = Application.StartupPath + @"\temp\Banana2Version.txt";
			if (File.Exists(banana2Version_filepath))
			{
				System.IO.FileStream fileStream = new System.IO.FileStream(banana2Version_filepath, System.IO.FileMode.Open, System.IO.FileAccess.Read);
				System.IO.StreamReader streamReader_Version = new System.IO.StreamReader(fileStream);
				String Version_line = "";
				while (streamReader_Version.Peek() > -1)
				{
					Version_line = streamReader_Version.ReadLine();
					if (Version_line.Contains(@"/UpdateTool/"))
					{
						upList.Add(Version_line);
					}
				}
				streamReader_Version.Close();
			}
		}
	}
}
