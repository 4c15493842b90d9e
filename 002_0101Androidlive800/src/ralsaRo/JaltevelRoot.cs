/*
 * Searches a folder tree depth-first for files whose path ends in \config\model.ini, ignoring case
 * and slash direction, and counts how many folders contain one. getJaltevel_Root is the public
 * entry: it runs the search and turns the last match into the folder above config with a trailing
 * backslash, or "" if nothing matched. The count comes back through the ref parameter so callers
 * can reject zero or multiple hits.
 */
using System;

using System.IO;

namespace ralsaRo
{
    class JaltevelRoot
    {
        const string mc_ModelIniPath = "\\config\\model.ini";
        
        private void getJaltevelRoot(string SDCardPath, ref int modelIniCount, ref string SDModelIniCompletePath)
        {
            //檢查目前的檔案夾
            checkIsBanana(SDCardPath, ref modelIniCount, ref SDModelIniCompletePath);            

            // Stops descending below this folder once two matches are known; subfolders that deny
            // access are skipped.
            if (modelIniCount >= 2)
            {                
                return;
            }
            
            //檢查目前檔案夾底下的其餘子檔案夾
            string[] dirs = Directory.GetDirectories(SDCardPath);

            foreach(string dir in dirs)
            {                
                try
                {
                    getJaltevelRoot(dir , ref modelIniCount, ref SDModelIniCompletePath);
                }
                catch (UnauthorizedAccessException)
                {
                    //無法讀取的系統檔案夾 (如 System Volume Information) 略過
                }
            }
        }

        private void checkIsBanana(string SDCardPath, ref int modelIniCount, ref string SDModelIniCompletePath)
        {
            string[] files = Directory.GetFiles(SDCardPath);

            foreach (string file in files)
            {
                if(checkFileNameIsBanana( file , mc_ModelIniPath))
                {
                    // At most one match is counted per folder, and each later match overwrites the
                    // stored path.
                    SDModelIniCompletePath = file;
                    modelIniCount++;
                    return;
                }
            }//foreach

            return;
        }

        

        private bool checkFileNameIsBanana(string fileCompletePath , string configModel)
        { 
            //掘抽部分名稱
            int cutCount = fileCompletePath.Length - configModel.Length;
            string interceptString = "";

            // A path no longer than the suffix leaves interceptString empty, so it cannot match.
            if( cutCount > 0 )
            {
                interceptString = fileCompletePath.Substring(cutCount);
            }

            //因為 FAT32 格式 , windows 會自動忽略大小寫設定 , 所以將名稱轉成全小寫再比較
            bool ret = interceptString.Replace('/', '\\').ToLower().Equals(configModel);
            return ret;
        }

        public string getJaltevel_Root(string sector , ref int modelIniCount)
        {
            string SDModelIniCompletePath = "";

            //搜尋SD讀取卡中的 config\model.ini 的位置
            getJaltevelRoot(sector, ref modelIniCount, ref SDModelIniCompletePath);
                        

            // Example: "E:\maps\config\model.ini" is 24 characters and the suffix is 17, so
            // cutCount is 7 and the result is "E:\maps\". With no match the path is "", cutCount
            // is negative, and "" is returned.
            int cutCount = SDModelIniCompletePath.Length - mc_ModelIniPath.Length; 
            string interceptString = "";

            if (cutCount > 0)
            {
                //現行目錄 包含 "\"                
                interceptString = SDModelIniCompletePath.Substring(0, cutCount + 1);
            }

            return interceptString;
        }
    }// class
}
