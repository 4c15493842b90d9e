/*
 * Supplies display text for the program's screens and dialogs by reading named keys out of a
 * language file through IniFile. The constructor that takes a path creates one IniFile and keeps
 * it in m_iniFile. Each getter passes one of the ten section constants and a fixed key to
 * IniReadValue, then trims the result before returning it. Nothing is cached, so every call reads
 * through IniFile again. Getters work only on an instance built with a path, because the
 * parameterless constructor leaves m_iniFile null.
 */
using System;

namespace ralsaRo
{
    class Language
    {
        #region Section Name

        /// <summary>
        /// These values are passed as section names to IniReadValue, so each must match the section
        /// header in every language file exactly. Changing one of these strings means changing the
        /// matching header in every language file too.
        /// </summary>
        private const string mc_shared = "Shared";
        private const string mc_welcomePage_ui = "WelcomePage_UI";
        private const string mc_flashPage_ui = "FlashPage_UI";
        private const string mc_checkPage_ui = "CheckPage_UI";
        private const string mc_keyPage_ui = "KeyPage_UI";
        private const string mc_copyPage_ui = "CopyPage_UI";
        /// <summary>
        /// Warning groups the alert and error texts. The getters in the warning region all read
        /// from this one section.
        /// </summary>
        private const string mc_warning = "Warning";
        private const string mc_success = "Success";
        private const string mc_loading = "Loading";
        private const string mc_checkUpdate = "CheckUpdate";

        #endregion

        /// <summary>
        /// Only the path constructor assigns this field, and nothing reassigns it later. A Language
        /// object therefore reads from one file for its whole life, and showing another language
        /// means creating a new instance.
        /// </summary>
        private IniFile m_iniFile;

        /// <summary>
        /// Leaves m_iniFile null. Any getter called on an instance made this way dereferences null
        /// and throws NullReferenceException.
        /// </summary>
        public Language()
        {
            
        }

        /// <summary>
        /// langPath goes straight to IniFile and is not checked here. Whether a bad path fails now
        /// or at the first read is decided inside IniFile.
        /// </summary>
        public Language(string langPath)
        {
            m_iniFile = new IniFile(langPath);
        }

        #region 共用字串讀取

        /// <summary>
        /// Every getter follows this pattern: a section constant, a literal key, then Trim. If
        /// IniReadValue returns "  Start  ", the caller gets "Start". Trim throws if it is called
        /// on null, so these getters depend on IniReadValue always returning a string.
        /// </summary>
        public string getTrStart()
        {
			return m_iniFile.IniReadValue(mc_shared, "Start").Trim();
        }

        public string getTrClose()
        {
			return m_iniFile.IniReadValue(mc_shared, "Close").Trim();
        }

        public string getTrModel()
        {
			return m_iniFile.IniReadValue(mc_shared, "Model").Trim();
        }

        public string getTrDeviceID()
        {
			return m_iniFile.IniReadValue(mc_shared, "DeviceID").Trim();
        }

        public string getTrRetryDownloadMap()
        {
			return m_iniFile.IniReadValue(mc_shared, "RetryDownloadMap").Trim();
        }

        public string getTrRetryResumeDownloadMap()
        {
			return m_iniFile.IniReadValue(mc_shared, "RetryResumeDownloadMap").Trim();
        }

        public string getTrRetryInstallMap()
        {
			return m_iniFile.IniReadValue(mc_shared, "RetryInstallMap").Trim();
        }

        public string getTrConfirm()
        {
			return m_iniFile.IniReadValue(mc_shared, "Confirm").Trim();
        }

        public string getTrBrowse()
        {
			return m_iniFile.IniReadValue(mc_shared, "Browse").Trim();
        }

        /// <summary>
        /// Reads the key Next from the Shared section. getTrNext2 reads a key with the same name
        /// from KeyPage_UI, so the two can hold different text, and editing one in the file does
        /// not change the other.
        /// </summary>
        public string getTrNext1()
        {
			return m_iniFile.IniReadValue(mc_shared, "Next").Trim();
        }

        public string getTrSDCard()
        {
            return m_iniFile.IniReadValue(mc_shared, "SDCard").Trim();
        }

        public string getTrRemovableDiskIsWriteProtected()
        {
			return m_iniFile.IniReadValue(mc_shared, "RemovableDiskIsWriteProtected").Trim();
        }


        /// <summary>
        /// CloseProgram is a separate key from Close above, so each has its own entry in the file.
        /// </summary>
        public string getTrCloseProgram()
        {
			return m_iniFile.IniReadValue(mc_shared, "CloseProgram").Trim();
        }
		
		public string getTrFinish()
		{
            return m_iniFile.IniReadValue(mc_shared, "Finish").Trim();
		}
    
        #endregion

        #region 歡迎頁面

        /// <summary>
        /// The welcome-page getters read from WelcomePage_UI. A key with the same name placed under
        /// another section would not be found by these calls.
        /// </summary>
        public string getTrWelcomeTextAndroid()
        {
			return m_iniFile.IniReadValue(mc_welcomePage_ui, "WelcomeTextAndroid").Trim();
        }

        public string getTrToolVersion()
        {
			return m_iniFile.IniReadValue(mc_welcomePage_ui, "ToolVersion").Trim();
        }

        public string getTrJaltevelWeb()
        {
			return m_iniFile.IniReadValue(mc_welcomePage_ui, "JaltevelWeb").Trim();
        }

        public string getTrSupportMail()
        {
			return m_iniFile.IniReadValue(mc_welcomePage_ui, "SupportMail").Trim();
        }

        public string getTrCopyright()
        {
			return m_iniFile.IniReadValue(mc_welcomePage_ui, "Copyright").Trim();
        } 
    
        #endregion

        #region 選擇裝置頁
        /// <summary>
        /// These keys live under FlashPage_UI, not under a separate device page section.
        /// CheckPage_UI is declared above, but no getter in this class reads from it.
        /// </summary>
        public string getTrInputDeviceID_title()
        {
			return m_iniFile.IniReadValue(mc_flashPage_ui, "InputDeviceID_title").Trim();
        }

        public string getTrInputDeviceID_isOK()
        {
			return m_iniFile.IniReadValue(mc_flashPage_ui, "InputDeviceID_isOK").Trim();
        }

        public string getTrSelectModel_title() 
        {
			return m_iniFile.IniReadValue(mc_flashPage_ui, "SelectModel_title").Trim();
        }
        #endregion

        #region 索取密碼頁面
        /// <summary>
        /// Every getter from here to the end of this region reads from the KeyPage_UI section.
        /// </summary>
        public string getTrGetKey()
        {
			return m_iniFile.IniReadValue(mc_keyPage_ui, "GetKey").Trim();
        }

		/// <summary>
		/// These three methods have no Tr prefix in their names but use the same section, key and
		/// trim lookup as the rest.
		/// </summary>
		public string getBuySCIDBtn() {
			return m_iniFile.IniReadValue (mc_keyPage_ui, "BuySCIDBtn").Trim ();
		}

		public string getBuyDialogTitleLabel() {
			return m_iniFile.IniReadValue (mc_keyPage_ui, "BuyDialogTitleLabel").Trim ();
		}

		public string getBuyDialogTextLabel() {
			return m_iniFile.IniReadValue (mc_keyPage_ui, "BuyDialogTextLabel").Trim ();
		}

        /// <summary>
        /// This is the KeyPage_UI copy of the Next key, separate from the Shared one returned by
        /// getTrNext1.
        /// </summary>
        public string getTrNext2()
        {
			return m_iniFile.IniReadValue(mc_keyPage_ui, "Next").Trim();
        }
        public string getTrSecretCode()
        {
			return m_iniFile.IniReadValue(mc_keyPage_ui, "SecretCode").Trim();
        }

        public string getTrScratchCard()
        {
			return m_iniFile.IniReadValue(mc_keyPage_ui, "ScratchCard").Trim();
        }

        public string getTrBuySecretCode()
        {
			return m_iniFile.IniReadValue(mc_keyPage_ui, "BuySecretCode").Trim();
        }

        public string getTrKeyPageTip()
        {
		    return m_iniFile.IniReadValue(mc_keyPage_ui, "KeyPageTip").Trim();
        }
      
        /// <summary>
        /// The key is passed exactly as written, "BuySercretCodeTip". The entry in the language
        /// file must use the same spelling, or this getter will not match it.
        /// </summary>
        public string getTrBuySercretCodeTip()
        {
		    return m_iniFile.IniReadValue(mc_keyPage_ui, "BuySercretCodeTip").Trim();
        }
        #endregion

        #region 連線拷貝頁面相關

		/// <summary>
		/// The getters in this region read from CopyPage_UI, the section used for the download,
		/// uncompress, check and copy texts.
		/// </summary>
		public string getTrWaiting()
		{
			return m_iniFile.IniReadValue (mc_copyPage_ui, "Waiting").Trim ();
		}
	
        public string getTrDownloadMap()
        {
			return m_iniFile.IniReadValue(mc_copyPage_ui, "DownloadMap").Trim();
        }

        public string getTrUncompressMap()
        {
			return m_iniFile.IniReadValue(mc_copyPage_ui, "UncompressMap").Trim();
        }

        public string getTrCheckSum()
        {
            return m_iniFile.IniReadValue(mc_copyPage_ui, "CheckSum").Trim();
        }

        public string getTrCopyingFile()
        {
            return m_iniFile.IniReadValue(mc_copyPage_ui, "CopyingFile").Trim();
        }

        /// <summary>
        /// DownloadSize is an independent entry, separate from DownloadMap above. The caller
        /// decides how to combine the returned text with any size value.
        /// </summary>
        public string getTrDownloadSize()
        {
            return m_iniFile.IniReadValue(mc_copyPage_ui, "DownloadSize").Trim();
        }

        public string getTrUncompressingFile()
        {
            return m_iniFile.IniReadValue(mc_copyPage_ui, "UncompressingFile").Trim();
        }

        public string getTrCheckingFile()
        {
            return m_iniFile.IniReadValue(mc_copyPage_ui, "CheckingFile").Trim();
        }

        public string getTrDownload()
        {
			return m_iniFile.IniReadValue(mc_copyPage_ui, "Download").Trim();
        }

        public string getTrUncompress()
        {
			return m_iniFile.IniReadValue(mc_copyPage_ui, "Uncompress").Trim();
        }

        public string getTrInstall()
        {
			return m_iniFile.IniReadValue(mc_copyPage_ui, "Install").Trim();
        }

        public string getTrCheckFile()
        {
			return m_iniFile.IniReadValue(mc_copyPage_ui, "CheckFile").Trim();
        }

        /// <summary>
        /// AgainDownload and AgainInstall are separate keys in CopyPage_UI. The similarly named
        /// RetryDownloadMap and RetryInstallMap live in Shared, so each must be edited in its own
        /// section.
        /// </summary>
        public string getTrAgainDownload()
        {
			return m_iniFile.IniReadValue(mc_copyPage_ui, "AgainDownload").Trim();
        }
        public string getTrAgainInstall()
        {
			return m_iniFile.IniReadValue(mc_copyPage_ui, "AgainInstall").Trim();
        }

        public string getTrUpdateFinish()
        {
			return m_iniFile.IniReadValue(mc_copyPage_ui, "UpdateFinish").Trim();
        }

        /// <summary>
        /// Reads UpdateFail from CopyPage_UI. getTrUpdateFail further down reads a key with the
        /// same name from CheckUpdate, so the two can differ; use the one whose section matches the
        /// screen being shown.
        /// </summary>
        public string getUpdateFail()
        {
			return m_iniFile.IniReadValue(mc_copyPage_ui, "UpdateFail").Trim();
        }

        /// <summary>
        /// The key is passed as written, in lower case with underscores, unlike the other keys in
        /// this section.
        /// </summary>
        public string getTrflash_update_map()
        {
			return m_iniFile.IniReadValue(mc_copyPage_ui, "flash_update_map").Trim();
        }

		public string getTrTitleText()
		{
			return m_iniFile.IniReadValue(mc_copyPage_ui, "TitleText").Trim();
		}

        /// <summary>
        /// DownloadMap_First is its own key, separate from DownloadMap, so both must exist in the
        /// file when both getters are used.
        /// </summary>
        public string getTrDownloadMap_First() {
            return m_iniFile.IniReadValue(mc_copyPage_ui, "DownloadMap_First").Trim();
        }


        #endregion

        #region 跳出警示框相關
        /// <summary>
        /// The getters from here to the end of this region all read from the Warning section.
        /// </summary>
        public string getTrNotRemovableDisk()
        {
			return m_iniFile.IniReadValue(mc_warning, "NotRemovableDisk").Trim();
        }

        public string getTrSCNumUnfinished()
        {
			return m_iniFile.IniReadValue(mc_warning, "SCNumUnfinished").Trim();
        }

        public string getTrUnknownDeviceID()
        {
			return m_iniFile.IniReadValue(mc_warning, "UnknownDeviceID").Trim();
        }

        public string getTrSCNumIncorrect()
        {
			return m_iniFile.IniReadValue(mc_warning, "SCNumIncorrect").Trim();
        }
        public string getTrSCNumIsUsed()
        {
			return m_iniFile.IniReadValue(mc_warning, "SCNumIsUsed").Trim();

        }
        public string getTrPCNoFindBrowser()
        {
            return m_iniFile.IniReadValue(mc_warning, "PCNoFindBrowser").Trim();
        }

        public string getTrInstallMapFail()
        {
			return m_iniFile.IniReadValue(mc_warning, "InstallMapFail").Trim();
        }

        public string getTrInstallMapSpaceNotEnough()
        {
			return m_iniFile.IniReadValue(mc_warning, "InstallMapSpaceNotEnough").Trim();
        }

        public string getTrCheckFileIncomplete()
        {
			return m_iniFile.IniReadValue(mc_warning, "CheckFileIncomplete").Trim();
        }

        public string getTrSDIsRemoved()
        {
			return m_iniFile.IniReadValue(mc_warning, "SDIsRemoved").Trim();
        }

        /// <summary>
        /// The 1GB limit appears only in the key name. No size is checked here; this method returns
        /// only the stored text.
        /// </summary>
        public string getTrUSBDiskNoAvSpaceOver1GB()
        {
			return m_iniFile.IniReadValue(mc_warning, "USBDiskNoAvSpaceOver1GB").Trim();
        }

        public string getTrMailFormatIsFail()
        {
			return m_iniFile.IniReadValue(mc_warning, "MailFormatIsFail").Trim();
        }

        public string getTrNoBrowserWarning()
        {
			return m_iniFile.IniReadValue(mc_warning, "NoBrowserWarning").Trim();
        }

        public string getTrDeviceIDFormatError()
        {
			return m_iniFile.IniReadValue(mc_warning, "DeviceIDFormatError").Trim();
        }

        public string getTrUpdateToolEnError()
        {
			return m_iniFile.IniReadValue(mc_warning, "UpdateToolEnError").Trim();
        }

        public string getTrModelNotFound()
        {
			return m_iniFile.IniReadValue(mc_warning, "ModelNotFound").Trim();
        }

        public string getTrNetworkDataError()
        {
			return m_iniFile.IniReadValue(mc_warning, "NetworkDataError").Trim();
        }
        public string getTrUnknownFail()
        {
			return m_iniFile.IniReadValue(mc_warning, "UnknownFail").Trim();
        }

        public string getTrNetworkFail()
        {
			return m_iniFile.IniReadValue(mc_warning, "NetworkFail").Trim();
        }

        public string getTrDiskCSpaceNotEnough()
        {
			return m_iniFile.IniReadValue(mc_warning, "DiskCSpaceNotEnough").Trim();
        }

        public string getTrDownloadMapFail()
        {
			return m_iniFile.IniReadValue(mc_warning, "DownloadMapFail").Trim();
        }

        public string getTrConnectTimeOutAgain()
        {
			return m_iniFile.IniReadValue(mc_warning, "ConnectTimeOutAgain").Trim();
        }

        public string getTrUncompressFail()
        {
			return m_iniFile.IniReadValue(mc_warning, "UncompressFail").Trim();
        }

        public string getTrSelectSD_notFind()
        {
			return m_iniFile.IniReadValue(mc_warning, "SelectSD_notFind").Trim();
        }

        public string getTrInputSCID_isExpired()
        {
			return m_iniFile.IniReadValue(mc_warning, "InputSCID_isExpired").Trim();
        }

        /// <summary>
        /// The key in the file carries a TR_ prefix that the method name leaves out. Searching the
        /// language file for this entry needs the full TR_NoTransaction.
        /// </summary>
        public string getTrNoTransaction()
        {
            return m_iniFile.IniReadValue(mc_warning, "TR_NoTransaction").Trim();
        }
        /// <summary>
        /// Like the one above, the file key is TR_WrongSCType, with the prefix the method name
        /// drops.
        /// </summary>
        public string getTrWrongSCType()
        {
            return m_iniFile.IniReadValue(mc_warning, "TR_WrongSCType").Trim();
        }

        #endregion

        #region 跳出成功提示框
        /// <summary>
        /// Success holds only this one key in this class.
        /// </summary>
        public string getTrGetKeySuccess()
        {
			return m_iniFile.IniReadValue(mc_success, "GetKeySuccess").Trim();
        }
        #endregion

        #region 正在讀取頁面
        /// <summary>
        /// Loading holds only this one key in this class.
        /// </summary>
        public string getTrDeletePreviousData()
        {
			return m_iniFile.IniReadValue(mc_loading, "DeletePreviousData").Trim();
        }
        #endregion

        #region 檢查更新
        /// <summary>
        /// The getters from here to the end of the class read from the CheckUpdate section.
        /// </summary>
        public string getTrCheckingVersion()
        {
			return m_iniFile.IniReadValue(mc_checkUpdate, "CheckingVersion").Trim();
        }

        public string getTrNotNeedUpdateTool()
        {
			return m_iniFile.IniReadValue(mc_checkUpdate, "NotNeedUpdateTool").Trim();
        }

        public string getTrToolOlder()
        {
			return m_iniFile.IniReadValue(mc_checkUpdate, "ToolOlder").Trim();
        }

        public string getTrUpdateToolOlder()
        {
			return m_iniFile.IniReadValue(mc_checkUpdate, "UpdateToolOlder").Trim();
        }

        public string getTrToolBothOlder()
        {
			return m_iniFile.IniReadValue(mc_checkUpdate, "ToolBothOlder").Trim();
        }

        public string getTrUpdateToolTimeout()
        {
			return m_iniFile.IniReadValue(mc_checkUpdate, "UpdateToolTimeout").Trim();
        }

        public string getTrServerReturnNull()
        {
			return m_iniFile.IniReadValue(mc_checkUpdate, "ServerReturnNull").Trim();
        }

        public string getTrNotConnectServer()
        {
			return m_iniFile.IniReadValue(mc_checkUpdate, "NotConnectServer").Trim();

        }
        /// <summary>
        /// The OpenMainProgram text is read in the same way as the others. Nothing here opens or
        /// starts anything.
        /// </summary>
        public string getTrOpenMainProgram()
        {
			return m_iniFile.IniReadValue(mc_checkUpdate, "OpenMainProgram").Trim();
        }

        public string getTrPrepareUpdateUpdateTool()
        {
			return m_iniFile.IniReadValue(mc_checkUpdate, "PrepareUpdateUpdateTool").Trim();
        }

        public string getTrPrepareUpdate()
        {
			return m_iniFile.IniReadValue(mc_checkUpdate, "PrepareUpdate").Trim();
        }

        public string getTrPrepareUpdateMainProgram()
        {
			return m_iniFile.IniReadValue(mc_checkUpdate, "PrepareUpdateMainProgram").Trim();
        }

        public string getTrUpdateProgressBar()
        {
			return m_iniFile.IniReadValue(mc_checkUpdate, "UpdateProgressBar").Trim();
        }

        public string getTrUpdateUpdateToolFinish()
        {
			return m_iniFile.IniReadValue(mc_checkUpdate, "UpdateUpdateToolFinish").Trim();
        }

        public string getTrUpdateException()
        {
			return m_iniFile.IniReadValue(mc_checkUpdate, "UpdateException").Trim();
        }

        public string getTrAgainUpdate()
        {
			return m_iniFile.IniReadValue(mc_checkUpdate, "AgainUpdate").Trim();
        }

        /// <summary>
        /// Reads UpdateFail from CheckUpdate. This is a different entry from the CopyPage_UI value
        /// returned by getUpdateFail, even though the key name is the same.
        /// </summary>
        public string getTrUpdateFail()
        {
			return m_iniFile.IniReadValue(mc_checkUpdate, "UpdateFail").Trim();
        }

        public string getTrCannotUpdate()
        {
			return m_iniFile.IniReadValue(mc_checkUpdate, "CannotUpdate").Trim();
        }       

        /// <summary>
        /// NotNeedUpdate is a separate key from NotNeedUpdateTool above, so the two texts can be
        /// worded differently.
        /// </summary>
        public string getTrNotNeedUpdate()
        {
            return m_iniFile.IniReadValue(mc_checkUpdate, "NotNeedUpdate").Trim();
        }

        /// <summary>
        /// This is the last getter, reading UpdateMainProgramFinish from CheckUpdate. A new string
        /// is added with another method of the same shape, using an existing section constant and a
        /// key that must also be added to every language file.
        /// </summary>
        public string getTrUpdateMainProgramFinish()
        {
            return m_iniFile.IniReadValue(mc_checkUpdate, "UpdateMainProgramFinish").Trim();
        }
        #endregion
    }
}
