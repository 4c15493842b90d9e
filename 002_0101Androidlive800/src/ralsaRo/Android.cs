/*
 * Checks for and deletes the map folder left on an SD card by an earlier update, and tests a
 * device's key file against the uncompressed package of a model. Folder paths come from the system
 * ini through the utility singleton, and the model and key checks come from the SDBase base class.
 */
using System.IO;
using System.Windows.Forms;

namespace ralsaRo
{
    /// <summary>
    /// Android 裝置的 SD 卡圖資
    /// </summary>
    class Android : ralsaRo.Abstract.SDBase
    {
        /// <summary>
        /// SD 卡上是否有上一次更新的圖資 (sdPath\sd_map_dir)
        /// </summary>
        public bool checkUpTimeData(string sdPath)
        {
            return Directory.Exists(sdPath + "\\" + MyUtilitySignleton.instance().getSystemIni().getSd_map_dir());
        }

        /// <summary>
        /// 刪除 SD 卡上一次更新的圖資
        /// </summary>
        public void deleteUpTimeData(string sdPath)
        {
            Copy copy = new Copy();
            copy.deleteFolder(sdPath + "\\" + MyUtilitySignleton.instance().getSystemIni().getSd_map_dir());
        }

        /// <summary>
        /// 從 Server 取得的 Key (working\Key\deviceID.key) 是否涵蓋解壓縮圖資 package.lst 的所有圖資
        /// </summary>
        public bool checkGetKeyFromWebIsNotExpired(string deviceID, string modelName)
        {
            string srcMapRoot = "";
            string pc_modelPath = MyUtilitySignleton.instance().getSystemIni().getUncompressed_path() + "\\" + modelName;

            // srcMapRoot is filled through ref. Any status other than 1 logs the missing path and
            // returns false before the key file is looked at.
            if (checkPCModelStatus(pc_modelPath, ref srcMapRoot) != 1)
            {
                LogSingleton.instance().writeLog("Android.cs --> checkGetKeyFromWebIsNotExpired() 找不到圖資 : " + pc_modelPath, enum_logStatus.System_infor_error);
                return false;
            }

            string keyFile = Application.StartupPath + "\\working\\Key\\" + deviceID + ".key";
            // Returns true only when the base check returns 1 for this package.lst against the key
            // file named after the device ID.
            return checkKeyIsExpired(srcMapRoot + "\\package.lst", keyFile) == 1;
        }
    }
}
