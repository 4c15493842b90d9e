/*
 * Provides shared checks for a map and device workflow. It compares a package list against a key
 * file, detects a changed package list, converts and classifies twelve-character device IDs,
 * validates a model folder and its package.lst, and maps model names through ini settings. Most
 * checks return integer codes, with 1 for success and negative values for specific failures, or
 * booleans. Folder validation starts in checkPCModelStatus: it finds the root through
 * JaltevelRoot, passes it back through the ref parameter, and then checks that root with
 * checkPCPackagelst.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ralsaRo.Abstract
{
    abstract class SDBase
    { 
        /// <summary>
        /// Returns false only when modelName exactly matches one entry of the no-update list, with
        /// case counted; an empty list lets every model update.
        /// </summary>
        protected bool checkCanUpdateModelName(string modelName)
        {
            string[] no_update_model = MyUtilitySignleton.instance().getSystemIni().getNo_update_model();

            bool canUpdateModel = true;

            foreach (string model in no_update_model)
            {
                if (modelName.Equals(model))
                {
                    canUpdateModel = false;
                    break;
                }
            }//foreach
            return canUpdateModel;
        }

        /// <summary>
        /// keyFile 至少包含 PacakgelstFile
        /// </summary>
        protected int checkKeyIsExpired(string packageLstFile, string keyFile)
        {
            // Returns -3 when the package list file is missing, -2 when the key file is missing,
            // -1 when some package entry has no matching key entry, and 1 otherwise. Both files
            // are read completely into lists first. A read error is only shown in a message box,
            // and the comparison then runs on whatever lines were collected.
            List<string> package_list = new List<string>();
            List<string> key_list = new List<string>();

            if (File.Exists(packageLstFile))
            {
                try
                {
                    FileStream PackageLstFileStream = new FileStream(packageLstFile, FileMode.Open, FileAccess.Read);
                    StreamReader fileReader = new StreamReader(PackageLstFileStream);

                    while (fileReader.Peek() > -1)
                    {
                        string context = fileReader.ReadLine();
                        package_list.Add(context);
                    }//while

                    fileReader.Close();
                    PackageLstFileStream.Close();
                }
                catch (Exception exce)
                {
                    MessageBox.Show("AbstractSDBase --> checkKeyIsExpired() " + exce.ToString());                    
                }
            }//if
            else
            {
                return -3;
            }//else



            if (File.Exists(keyFile))
            {
                try
                {
                    FileStream keyFileStream = new FileStream(keyFile, FileMode.Open, FileAccess.Read);
                    StreamReader fileReader = new StreamReader(keyFileStream);

                    while (fileReader.Peek() > -1)
                    {
                        string context = fileReader.ReadLine();
                        key_list.Add(context);
                    }//while

                    fileReader.Close();
                    keyFileStream.Close();
                }
                catch (Exception exce)
                {
                    MessageBox.Show("AbstractSDBase --> checkKeyIsExpired() " + exce.ToString());                    
                }
            }//if
            else
            {
                return -2;
            }//else


            // The first package line is skipped, since lineIndex becomes 1 on it; every later line
            // must find a key line with the same map code. Example: package line "M01+abc" matches
            // key line "M01+xyz" because both codes are "M01", while a package line "M02" with no
            // key whose text before '+' is "M02" returns -1 at once.
            int lineIndex = 0;
            foreach (string packageContext in package_list)
            {
                lineIndex++;
                int match = 0;

                if (1 == lineIndex)
                    continue;


                foreach (string keyContext in key_list)
                {
                    if ( splitMapCode( packageContext ).Equals( splitMapCode( keyContext ) ) ) 
                    {
                        match = 1;
                        break;
                    }
                }//foreach

                //0未符合檔名 1有符合檔名
                if (match == 0)
                {
                    return -1;
                }
            }//foreach

            return 1;
        }

        /// <summary>
        /// The map code is the text before the first '+', or the whole string if there is none.
        /// Split always yields at least one element, so split[0] exists even for an empty string,
        /// which gives "".
        /// </summary>
        private string splitMapCode(string src) 
        { 
            string[] split = src.Split(new char[] {'+'});

            return split[0];
        }

        /// <summary>
        /// 檢查地圖是否有過期
        /// </summary>        
        protected bool checkMapIsExpired(string oldPackageLst, string newPackageLst)
        {            
            // A missing old list counts as expired. Otherwise only the first line of each file is
            // read, and the map counts as expired whenever those lines differ as exact strings.
            // The new list must exist, because opening it is outside any try block.
            if (!File.Exists(oldPackageLst))            
                return true;

            FileStream oldPackageLstFileStream = new FileStream(oldPackageLst, FileMode.Open, FileAccess.Read);
            StreamReader oldPackageLstReader = new StreamReader(oldPackageLstFileStream);
            string oldPackageLstLastLine = oldPackageLstReader.ReadLine();

            oldPackageLstReader.Close();
            oldPackageLstFileStream.Close();


            FileStream newPackageLstFileStream = new FileStream(newPackageLst, FileMode.Open, FileAccess.Read);
            StreamReader newPackageLstReader = new StreamReader(newPackageLstFileStream);
            string newPackageLstLastLine = newPackageLstReader.ReadLine();

            newPackageLstReader.Close();
            newPackageLstFileStream.Close();


            return !oldPackageLstLastLine.Equals(newPackageLstLastLine);
        }


        /// <summary>
        /// 切割出 package.lst 的時間字串 (...局版 , 20120311/1 , t888)
        /// </summary>
        private int[] getPackagelstInfor( ref string getLineContext)
        {
            // Parses the second comma-separated field as a date. Example: "X,2012-03-11/1,t" gives
            // the field "2012-03-11/1", the text before '/' is "2012-03-11", and splitting on
            // dashes yields {2012, 3, 11}. Fewer than two fields, or no '/', is logged and returns
            // null.
            string[] splitContext = getLineContext.Trim().Split(new char[] { ',' });

            if (splitContext.Length < 2)
            {
                LogSingleton.instance().writeLog("SDBase.cs -->  getPackagelstInfor() 格式不正確 : context --> " + getLineContext, enum_logStatus.System_infor_error);
                return null;
            }
            
            int position = splitContext[1].Trim().IndexOf("/");

            //假如 split 不到 " / " ex : 122780/1  (此狀況 1 出現在 現販車機) , 則 split_time = null ~~
            if( -1 == position )
            {
                LogSingleton.instance().writeLog("SDBase.cs -->  getPackagelstInfor() 格式不正確 : context --> " + getLineContext, enum_logStatus.System_infor_error);
                return null;
            }

            
            //拆出時間 20090130/1 -- > 20090130 轉成 int 
            string timeString = splitContext[1].Trim().Substring(0, position);
            string[] splitYYMMDD = timeString.Trim().Split(new char[] { '-' });


            int[] time = new int[3];


            // A piece that is not an integer, or fewer than three dash-separated pieces (which
            // raises an index error), lands in the catch and returns null. Callers therefore get
            // either a full three-element array or null.
            try
            {
                //Y M D
                for (int i = 0; i < 3; i++)
                {
                    //BUG!! 發生例外狀況 (String  was not recogonized as a valid DateTime) 
                    time[i] = Convert.ToInt32(splitYYMMDD[i]);
                }//for
            }   
            catch(Exception excter)
            {
                /// BUG!! 發生例外狀況 (String  was not recogonized as a valid DateTime) 當時 package.lst 木柵 格式為
                /// 
                /// 繁體字-繁體字-繁體字-繁體字
                /// 局版,20091108/3,x1,1,1,1
                /// 木柵,20090130/1,x1,1,1,1
                /// 
                /// 想當然時間格式不會是 木柵 那種 -- > 因為會造成 : 1. 影響到抓取的時間資料(可能差幾個小時時間) 2. 影響到 ConvertTime.cs -- > 時間的推算格式
                /// 所以當時給他的解決方式是加入 Try 防呆 -> 寫 log , 然後 回到 return Null 
                /// 
                LogSingleton.instance().writeLog("SDBase.cs -->  getPackagelstInfor() 發生錯誤 : (1) context --> " + getLineContext + " (2) ex: " + excter.ToString(), enum_logStatus.System_infor_error);
                return null;
            }

            return time;
        }




        /// <summary>
        /// 將 R5DeviceId 轉成 R6DeviceId
        /// </summary>
        public string transferToR6DeviceId(string r5DeviceId)
        {
            string newDeviceId = r5DeviceId;

            // IDs of any length other than twelve are reported and returned unchanged, so the
            // result alone does not show that the conversion was refused.
            if (r5DeviceId.Length != 12 )
            {                
                MessageBox.Show( "Bad R5 device Id: " + r5DeviceId);
                LogSingleton.instance().writeLog("SDBase.cs -->  transferToR6DeviceId() 發生錯誤 : Bad R5 device Id: " + r5DeviceId, enum_logStatus.System_infor_error);                
                return newDeviceId;
            }
            
            char[] charDeviceId = newDeviceId.ToCharArray();

            //將 第10個英文字母 調整為 6 , 指定 R6ID 
            charDeviceId[9] = '6';

            //取得 0 ~ 第 11 個 字母的 ASCII 總合
            int sum = 0;
            // The check character is computed over positions 0 to 10 after position 9 has already
            // been set to '6'. Example: "AAAAAAAAA0AX" sums nine 'A' (585), '6' (54) and 'A' (65)
            // to 704; 704 % 26 = 2, so position 11 becomes 'C' and the result is "AAAAAAAAA6AC".
            for(int i = 0; i < 11; i++)
            {
                sum += charDeviceId[i];
            }//for

            //取 總合除 26 的餘數 -- 藉此可以得到 A ~ Z
            sum = ( sum % 26 ) + 65; //　65 為 'A'

            //將上述 得到的 ASCII 換成  char ， 然後作為 deviceId 的第 12 個字母
            charDeviceId[11] = (char)(sum);
           
            //然後 charDeviceId 轉回 String ! 
            newDeviceId = new string( charDeviceId );

            return newDeviceId;
        }

        /// <summary>
        /// 檢查傳入的 DeviceId 是 R5 還是 R6 , 是 R5 回傳 True 
        /// </summary>
        public bool checkISR5(string deviceID)
        {
            // For a twelve-character ID, position Length-3 is index 9, the same slot the
            // converters set to '6' or '0'. Any other length is reported as not R5.
            if (deviceID.Length != 12)
            {
                return false;
            }

            string R5orR6 = deviceID.Substring(deviceID.Length - 3, 1);

            return R5orR6.Equals("0");
        }

        /// <summary>
        /// 將 R6DeviceId 轉成 R5DeviceId
        /// 目前使用在 AuthorzieDlg -- > 為測試R5做認證
        /// </summary>        
        public string convert_R6ToR5(string R5deviceID)
        {
            // Only IDs with '6' at index 9 are changed; all others come back as given. The length
            // is not checked, so an ID shorter than ten characters throws on the index access.
            string newR6DeviceId = R5deviceID;
            char[] charDeviceId = R5deviceID.ToCharArray();

            //將 第10個英文字母 調整為 0
            if (charDeviceId[9].Equals('6'))
            {
                charDeviceId[9] = '0';

                //取得 0 ~ 第 11 個 字母的 ASCII 總合
                int sum = 0;
                // Uses the same check-character rule as transferToR6DeviceId, but with '0' at
                // index 9. Example: "AAAAAAAAA6AC" sums 585 + 48 + 65 = 698; 698 % 26 = 22, and
                // 'A' + 22 is 'W'. That gives "AAAAAAAAA0AW", which checkISR5 then reports as R5.
                for (int i = 0; i < 11; i++)
                {
                    sum += charDeviceId[i];
                }//for

                //取 總合除 26 的餘數 -- 藉此可以得到 A ~ Z
                int startCaseOrdValue = (int)'A'; //  
                sum = (sum % 26) + startCaseOrdValue;

                //將上述 得到的 ASCII 換成  char ， 然後作為 deviceId 的第 12 個字母
                charDeviceId[11] = System.Convert.ToChar(sum);

                //然後 charDeviceId 轉回 String ! 
                newR6DeviceId = new string(charDeviceId);
            }


            return newR6DeviceId;
        }




        /// <summary>
        /// 檢查並回傳 Map 是否有以下異常
        /// 
        /// -23 --> 資料夾機型不存在
        /// -24 --> config\\model.ini 不存在
        /// -25 --> package.lst 不存在
        /// -26 --> package.lst 內格式不正確
        /// 
        /// 成功回傳 1
        /// </summary>
        protected int checkPCModelStatus( string pc_modelPath , ref string srcMapRoot)
        {
            int retCode = 1;

            //檔案路徑是否存在
            if ( !Directory.Exists(pc_modelPath)){
                retCode = -23;
                return retCode;
            }//if

            //檢查 Config\model.ini
            JaltevelRoot getJaltevel = new JaltevelRoot();

            // getJaltevel_Root searches pc_modelPath for config\model.ini and counts the hits.
            // srcMapRoot receives the folder above the last hit with a trailing backslash, or ""
            // when nothing is found.
            int modelCount = 0;
            srcMapRoot = getJaltevel.getJaltevel_Root(pc_modelPath, ref modelCount);

            //modelIniCount 只會加到 2 -- 由於檢查到 2 次重複就會跳出
            if (modelCount != 1)
            {
                // Zero hits means no model.ini was found, and two or more make the root ambiguous;
                // both cases return -24 and keep whatever srcMapRoot the search produced.
                retCode = -24;
                return retCode;
            }//if            

            // The package.lst check runs against the discovered root, not pc_modelPath, so the -25
            // and -26 codes describe that folder.
            retCode = checkPCPackagelst( srcMapRoot );

            return retCode;
        }


        /// <summary>
        /// 檢查並回傳 JaltevelRoot 包含的 package.lst 是否有以下異常
        /// 
        /// -25 --> package.lst 不存在
        /// -26 --> package.lst 內格式不正確        
        /// 
        /// 成功回傳 1
        /// </summary>
        private int checkPCPackagelst( string PC_jaltevelRoot)
        {
            int retCode = 1;
            string packagePath = PC_jaltevelRoot + "\\package.lst";


            //檢查 package.lst            
            if (!File.Exists(packagePath)){
                retCode = -25;
                return retCode;
            }


            //讀檔 from package.lst
            try
            {
                FileStream srcDeviceFileStream = new FileStream(packagePath, FileMode.Open, FileAccess.Read);
                StreamReader fileReader = new StreamReader(srcDeviceFileStream);
                // index counts the lines read. An empty first or second line gives -26, and
                // reaching a third line stops reading with 1. An empty file, or one with fewer
                // than three lines none of which is empty, also leaves retCode at 1.
                int index = 0;

                //檢查項目 -- 是否第一行有資料
                //檢查項目 -- 當列數是第一列時 , 假如資料空的回傳為 -26 , 假如是第二列資料沒有檢查到是地圖 則回傳為 -26
                while (fileReader.Peek() > -1)
                {
                    string context = fileReader.ReadLine();

                    if ((context.Equals("") && index == 0) || (context.Equals("") && index == 1))
                    {
                        retCode = -26;
                        break;
                    }

                    if (index > 1)
                    {
                        retCode = 1;
                        break;
                    }
                    index++;
                }

                //關檔
                fileReader.Close();
                srcDeviceFileStream.Close();

            }
            catch (Exception exce)
            {
                // On a read error, retCode keeps the value it had when the error occurred.
                MessageBox.Show("SDBase.cs --> checkPCPackagelst() " + exce.ToString());
                LogSingleton.instance().writeLog("SDBase.cs -->  checkPCPackagelst() 發生錯誤 : " + exce.ToString(), enum_logStatus.System_infor_error);
            }

            return retCode;

        }


        /// <summary>
        /// 假如Config\\System.ini 定義了轉換地圖名稱 , 則將原本 model.ini 抓到的地圖名稱轉換
        /// </summary>        
        protected string replaceModelName(string modelName)
        {
            // Each standard model name has a REPLACE_MODEL entry of the same name in
            // Config\System.ini holding a comma-separated list of aliases; a name equal to one of
            // them becomes the standard name. Example: an entry STD=A1,B2 turns "B2" into "STD".
            // Only the whole entry is trimmed, so an alias written after ", " keeps its leading
            // space and must match with it.
            string replacedModelName = modelName;
            string[] modelNameArray = MyUtilitySignleton.instance().getSystemIni().getStandard_models();

            IniFile systemIni = new IniFile(Application.StartupPath + "\\Config\\System.ini");

            foreach( string standard_model in modelNameArray )
            {
                //搜尋值信息; 假如有對應到需要轉換的值然後改寫回原本的SelectedNavigate , ex : 113T___ 取代 1130__ _
                string replace_sn = systemIni.IniReadValue("REPLACE_MODEL", standard_model).Trim();

                //切割抓到的資料格式 , 然後做取代
                string[] split_replace_sn = replace_sn.Split( new char[]{','} );

                // After a replacement the outer loop goes on to later standard models, so the new
                // name can be replaced again if it appears in a later alias list.
                foreach( string match_model  in split_replace_sn )
                {
                    if( replacedModelName.Equals(match_model) )
                    {
                        replacedModelName = standard_model;
                        break;
                    }
                }
            }//foreach


            // Names that appear in no alias list come back unchanged.
            return replacedModelName;
        }
    }//class
}
