/*
 * Talks to an HTTP key, map and update service. setServer must run first, because it picks the
 * address that getKey and getDownloadUri build their URLs from, testing the master and then each
 * backup. Each request method stores its inputs in fields and hands a URL and a WEB_CALLBACK tag
 * to the inherited getWeb. The overridden parse methods read the response stream line by line:
 * they save keys to a file, keep the map URL in a field, or write update version lines to a temp
 * file. They return codes where positive means success and negative values mark particular
 * failures, with -777 as the general failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;

namespace ralsaRo
{
    public class Server : ServerBase_Abstract
    {
        /// <summary>
        /// Current versions supplied by getUpdateToolVersion and compared with the server's first
        /// two lines in parseGetBanana2Ver.
        /// </summary>
        int m_banana2NowVersion;
        int m_updateNowVersion;

        /// <summary>
        /// Server Address
        /// </summary>
        string m_serverAddr = "";

        /// <summary>
        /// Ftp Server Address
        /// </summary>
        string m_ftpServerAddr = "";

        /// <summary>
        /// 裝置已下載過的圖資包
        /// </summary>
        List<string> m_webPackagelist = new List<string>();

        /// <summary>
        /// 執行緒工作的工作區
        /// </summary>
        string m_workingPath = Application.StartupPath + "\\working";

        /// <summary>
        /// 我的 Model Name
        /// </summary>
        string m_myModelName = "";

        /// <summary>
        /// 取得圖資的 URL
        /// </summary>
        string m_getMapUrl = "";

        public Server()
        {
            
        }

        /// <summary>
        /// 設定 Server
        /// </summary>
        public bool setServer(string master_addr, string[] backup_addr_list, string ftp_server)
        {
            // Returns true when the master or any backup passes checkWebIsAlive. The first alive
            // backup wins. Example: the master fails, backups [A, B], A fails and B answers, so
            // m_serverAddr is B and the result is true. If all fail, m_serverAddr is left at the
            // last backup, or at the master when the list is empty, and false is returned.
            bool checkServer = true;
            m_serverAddr = master_addr;

            //當檢查主要 Server 不能用時 , 換備份 server 
            if (!checkWebIsAlive())
            {
                checkServer = false;

                //寫入Log檔
                LogSingleton.instance().writeLog("於 FlashPage _ Download Map Dialog --> 主要Server網址為 : "
                    + m_serverAddr + " 連結不上 !! ", enum_logStatus.System_infor_error);

                for (int i = 0; i < backup_addr_list.Length; i++)
                {
                    m_serverAddr = backup_addr_list[i];

                    if (checkWebIsAlive())
                    {
                        checkServer = true;
                        break;
                    }
                    else
                    {
                        //寫入Log檔
                        LogSingleton.instance().writeLog("於 FlashPage _ Download Map Dialog --> 備份Server網址為 : "
                            + m_serverAddr + " 連結不上 !! ", enum_logStatus.System_infor_error);
                    }
                }
            }

            //寫入Log檔
            LogSingleton.instance().writeLog("於 FlashPage _ Download Map Dialog --> 設定主要Server網址為 : "
                + m_serverAddr, enum_logStatus.System_infor);

            // The FTP address is stored as given, with no reachability check.
            m_ftpServerAddr = ftp_server;

            //寫入Log檔
            LogSingleton.instance().writeLog("於 FlashPage _ Download Map Dialog --> 設定主要 Ftp Server網址為 : "
                + m_ftpServerAddr, enum_logStatus.System_infor);

            return checkServer;
        }

        /// <summary>
        /// 取得不同的 Key , 用在機台是新購買才可用
        /// </summary>
        /// <param name="deviceID">機台編號</param>
        public int getKey(string deviceID , string SCNum , string modelName)
        {
            //記錄此時的 model 名稱
            m_myModelName = modelName;

            // The URL is built with plain concatenation on the currently selected server.
            // check_sc=Y is always sent.
            string url = "http://" + m_serverAddr + "/SC_Key_Service/SC_Key_Gen?device_id=" +
                deviceID + "&sc_id=" + SCNum + "&model=" + modelName + "&check_sc=Y";

            //寫入Log檔
            LogSingleton.instance().writeLog("於 FlashPage _ Download Map Dialog --> Server.cs --> getKey() --> url : " + url, enum_logStatus.System_infor);

            // Returns whatever getWeb returns; parseGetKey below produces the detailed code.
            return this.getWeb(url, WEB_CALLBACK.GET_KEY);
        }

        /// <summary>
        /// Reads the reply as one tag per line. A value is taken between the first '&gt;' and the
        /// closing tag. Example: "&lt;ret_code&gt;3&lt;/ret_code&gt;" has '&gt;' at 9 and the
        /// closing tag at 11, so Substring(10, 1) gives "3". A license_key line contributes
        /// "attribute+content", e.g. &lt;license_key v="A@6H"&gt;XYZ&lt;/license_key&gt; gives
        /// "A@6H+XYZ". A ret_code of zero or less stops reading, so no later keys are collected.
        /// </summary>
        protected override int parseGetKey(Stream stm)
        {

            List<string> keyList = new List<string>();
            keyList.Clear();


            int retCode = 0;
            string device_id = "";

            StreamReader sr = new StreamReader(stm, System.Text.Encoding.UTF8);

            try
            {


                string line;
                while (sr.Peek() > -1)
                {
                    line = sr.ReadLine();

                    string data = "";

                    if (line.IndexOf("</ret_code>") != -1)
                    {
                        int startOffset = line.IndexOf(">");
                        int endOffset = line.IndexOf("</ret_code>");

                        data = line.Substring(startOffset + 1, endOffset - startOffset - 1);
                        retCode = System.Convert.ToInt32(data);

                        //有錯誤就跳出 while 
                        if (retCode <= 0)
                        {
                            break;
                        }
                    }
                    else if (line.IndexOf("</device_id>") != -1)
                    {
                        int startOffset = line.IndexOf(">");
                        int endOffset = line.IndexOf("</device_id>");

                        device_id = line.Substring(startOffset + 1, endOffset - startOffset - 1);
                    }
                    else if (line.IndexOf("</license_key>") != -1)
                    {
                        string post_system_id = "";
                        string letterandMonth = "";

                        int startOffset = line.IndexOf("\"");
                        int endOffset = line.IndexOf("\">");

                        letterandMonth = line.Substring(startOffset + 1, endOffset - startOffset - 1);

                        startOffset = line.IndexOf(">");
                        endOffset = line.IndexOf("</license_key>");

                        post_system_id = line.Substring(startOffset + 1, endOffset - startOffset - 1);

                        keyList.Add(letterandMonth + "+" + post_system_id);
                    }
                }


                //轉換囉
                get_convertKeyContent(ref keyList);

                //寫檔存起, 保留 webkey
                Copy cpClass = new Copy();
                // A file is written only when keys remain. FileMode.Create overwrites any earlier
                // key file for the same device id.
                if (keyList.Count > 0)
                {
                    string keyFileTargetPath = m_workingPath + "\\Key";
                    //存key的路徑檢查並創建
                    cpClass.CreateDir(keyFileTargetPath , "Server.cs --> parseGetKey");

                    //Fix R-165
                    System.Threading.Thread.Sleep(100);

                    FileStream sw = new FileStream(keyFileTargetPath + "\\" + device_id + ".key", FileMode.Create, FileAccess.Write);
                    StreamWriter ws = new StreamWriter(sw);

                    foreach (string keyLine in keyList)
                    {
                        ws.WriteLine(keyLine);
                    }

                    ws.Close();
                    ws.Dispose();

                    sw.Close();
                    sw.Dispose();

                    Android android = new Android();

                    // A positive server code is replaced with -888 when the Android class rejects
                    // the saved key as expired.
                    if (!android.checkGetKeyFromWebIsNotExpired(device_id, m_myModelName))
                    {
                        retCode = -888;
                    }
                }

                //例如設定資訊中 , 設定為所有 For Sale 機台皆不使用 SC-KEY
                //那表示 retCode 為 0 , 但 keyList.Count 為 0 長度 , Ret_code = -777
                if (retCode > 0 && keyList.Count == 0)
                {
                    retCode = -777;
                }
            }
            catch (Exception ex)
            {
                //寫入Log檔
                LogSingleton.instance().writeLog("於 FlashPage _ Download Map Dialog --> Server.cs --> parseGetKey() --> 發生錯誤 ex : " 
                    + ex.ToString(), enum_logStatus.System_infor_error);

                //方便查問題用
                MessageBox.Show("Server.cs --> parseGetKey() " + ex.ToString());

                // Any parsing or file error is logged, shown in a message box and reported as
                // -777.
                retCode = -777;
            }
            //得到 StreamReader 後需要 Close
            sr.Close();

            // Zero means no ret_code line arrived, or the server sent 0; either way it is reported
            // as -777, so callers never receive 0.
            if(retCode == 0)
            {
                retCode = -777;
            }

            return retCode;
        }

        /// <summary>
        /// 支援 1H 機台
        /// 原本支援的機台型號會 Download 6H KEY
        /// 讀取 package.lst 判斷買的是 1H  
        /// </summary>
        private void get_convertKeyContent(ref List<string> webKeyList)
        {
            //先當作有些國家只能用 1 H 的介面
            string[] updateOne_H_modelList = MyUtilitySignleton.instance().getSystemIni().getUpdateOneHModels();
            // Only models in the configured 1H list are filtered; for any other model the key list
            // is left as it came from the server.
            if (updateOne_H_modelList.Contains(m_myModelName))
            {
                LogSingleton.instance().writeLog("檢查 model : " + m_myModelName + " 為只能取 1 H 的 MODEL , 將做轉換", enum_logStatus.System_infor);


                List<string> uncompressKeyList = new List<string>();
                string unCompressed_path = MyUtilitySignleton.instance().getSystemIni().getUncompressed_path();
                string modelFolder = unCompressed_path + "\\" + m_myModelName;
                JaltevelRoot jaltevel = new JaltevelRoot();
                //取出 package.lst 檔
                string package_lst_file = modelFolder + "\\Jaltevel6\\package.lst";
                try
                {
                    FileStream sw = new FileStream(package_lst_file, FileMode.Open, FileAccess.Read);
                    StreamReader ws = new StreamReader(sw);

                    string line = "";
                    int count = 0;
                    while (ws.Peek() > -1)
                    {
                        // The first line is skipped: count rises only on that line, so every later
                        // non-blank line is kept. If the file cannot be read, the error is logged,
                        // the list stays empty or partial, and fewer keys or none are removed.
                        line = ws.ReadLine().Trim();
                        //前面幾行speci內容重跳過
                        if (count > 0)
                        {
                            if (!line.Equals(""))
                            {
                                uncompressKeyList.Add(line);
                            }

                        }
                        else
                        {
                            count++;
                        }
                    }

                    ws.Close();
                    ws.Dispose();

                    sw.Close();
                    sw.Dispose();
                }
                catch (Exception ex)
                {
                    LogSingleton.instance().writeLog("轉換 1 H KEY 時發生錯誤 ex : " + ex.ToString(), enum_logStatus.System_infor_error);
                }


                try
                {
                    string[] strArray_uncompress = null;
                    string[] strArray_webkey = null;

                    //濾掉多餘的
                    foreach (string uncompressKey in uncompressKeyList)
                    {
                        // A key qualifies only if the part before '+' splits on '@' into exactly
                        // two pieces and the second piece contains exactly one 'H'. The same test
                        // is applied to each web key.
                        string keyStr = uncompressKey.Split('+')[0].Trim();
                        strArray_uncompress = keyStr.Split('@');
                        if (strArray_uncompress.Count() == 2)
                        {
                            string secondArray_uncompress = strArray_uncompress[1].Trim();

                            if (secondArray_uncompress.Split('H').Count() == 2)
                            {
                                //當符合 1 H  時
                                for (int i = 0; i < webKeyList.Count; i++)
                                {
                                    string webKeyStr = webKeyList[i].Split('+')[0].Trim();
                                    strArray_webkey = webKeyStr.Split('@');
                                    if (strArray_webkey.Count() == 2)
                                    {
                                        string secondArray_webkey = strArray_webkey[1].Trim();
                                        if (secondArray_webkey.Split('H').Count() == 2)
                                        {
                                            //比數值 , 把 webKey 大於 unCompress Key 的去掉
                                            if (strArray_webkey[0].Equals(strArray_uncompress[0]))
                                            {
                                                //compare 大於 0 表示 前方比較大
                                                if (string.Compare(secondArray_webkey, secondArray_uncompress) > 0)
                                                {
                                                    webKeyList.RemoveAt(i);
                                                    // Steps back after RemoveAt so the element shifted
                                                    // into slot i is not skipped.
                                                    i--;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogSingleton.instance().writeLog("轉換 1 H KEY 時發生錯誤 ex : " + ex.ToString(), enum_logStatus.System_infor_error);
                }
            }
        }

        /// <summary>
        /// 取得下載圖資的 URL
        /// </summary>
        public string getDownloadUriData()
        {
            // Valid only after a request whose reply began with "1"; otherwise it holds "" or an
            // older URL.
            return m_getMapUrl;
        }

        /// <summary>
        /// 取得下載圖資的 URL
        /// </summary>
        /// <param name="deviceID"></param>
        /// <param name="model"></param>
        /// <returns></returns>
        public int getDownloadUri(string deviceID, string model)
        {
            string url = "http://" + m_serverAddr + "/Belvito_Key_Service/download_map?model=" + model + "&device_id=" + deviceID;

            //寫入 Log 檔
            LogSingleton.instance().writeLog("於 FlashPage _ Download Map Dialog --> Server.cs --> getDownloadUri() --> url : " + url, enum_logStatus.System_infor);
            // Also used by checkWebIsAlive, so testing a server goes through this same request.
            return this.getWeb(url, WEB_CALLBACK.GET_MAP_URI);
        }

        /// <summary>
        /// Only the first two lines matter. A first line of "1" gives 1 and saves the second line
        /// as the map URL. "-1" gives -3 and "" gives -4, and both stop reading. Any other first
        /// line leaves the code at 0 and saves nothing. An empty stream also returns 0, and
        /// exceptions give -777.
        /// </summary>
        protected override int parseGetMapUri(Stream stm)
        {
            int retCode = 0;
            StreamReader sr = new StreamReader(stm);
            try
            {
                int count = 0;
                bool checkOk = false;
                string line = "";
                while (sr.Peek() > -1)
                {
                    line = sr.ReadLine();
                    count++;
                    //只取第一行與第二行判斷是否可下載 
                    //若判斷可下載就要取第二行存取
                    //若判斷不可下載就不會有第二行
                    if(count == 1 && line.Equals("1"))
                    {
                        retCode = 1;
                        checkOk = true;
                    }
                    //代表沒權限
                    else if(count == 1 && line.Equals("-1"))
                    {
                        //沒有授權
                        retCode = -3;
                        break;
                    }
                    //當第一行無東西時
                    else if(count == 1 && line.Equals(""))
                    {
                        //可能是 PHP 或 AP Server 有問題
                        retCode = -4;
                        break;
                    }
                    else if(count == 2)
                    {
                        //第二行才是下載點
                        if(checkOk)
                        {
                            m_getMapUrl = line;
                        }
                    }
                }

                sr.Close();
            }
            catch (Exception ex)
            {
                //寫入Log檔
                LogSingleton.instance().writeLog("於 FlashPage _ Download Map Dialog --> Server.cs --> parseGetMapUri() --> 發生錯誤 ex : " 
                    + ex.ToString() , enum_logStatus.System_infor_error);

                //方便查問題用
                MessageBox.Show("Server.cs --> parseGetMapUri() " + ex.ToString());
                
                retCode = -777;
            }
            return retCode;
        }

        /// <summary>
        /// 檢查網頁是否還活著 , 主要測試下載網址而已
        /// </summary>
        /// <returns></returns>
        bool checkWebIsAlive()
        {
            //取得可下載網址
            int retCode = this.getDownloadUri("R75E685876RT", "HQ-Selrozo");
            // Sends a fixed device id and model. Any result other than -999 from getWeb counts as
            // reachable, including denial codes, because only an answer is being tested.
            return (retCode != -999);
        }

        /// <summary>
        /// 取得軟體需要更新版本
        /// </summary>
        /// <param name="updateUri"></param>
        /// <returns></returns>
        public int getUpdateToolVersion(string updateUri , int banana2NowVersion , int updateNowVersion)
        {
            m_banana2NowVersion = banana2NowVersion;
            m_updateNowVersion = updateNowVersion;

            // Unlike the other requests, updateUri is used exactly as given and not built from
            // m_serverAddr.
            return this.getWeb(updateUri, WEB_CALLBACK.GET_BANANA2_VER);
        }

        /// <summary>
        /// The first line holds the required banana2 version: "" gives -777, "0" gives -6 (no
        /// check), and a different number gives -3. The second line is compared with
        /// m_updateNowVersion: a mismatch turns -3 into -5, or otherwise gives -4. Lines from the
        /// third on are collected only for -3, -4 or -5. Example: current versions 5 and 2 with the
        /// reply "6", "2", "a", "b" give -3 and write "a" and "b".
        /// </summary>
        protected override int parseGetBanana2Ver(Stream stm)
        {
            int retCode = 1;
            StreamReader sr = new StreamReader(stm);
            List<string> writeVerInfor = new List<string>();
            string line = "";
            int count = 0;
            while (sr.Peek() > -1)
            {
                line = sr.ReadLine().Trim();
                if(count == 0)
                {
                    //deviceId = "1"  == 需求 banana2 是最新 .
                    //deviceId = "0"   == 代表不檢查 banana2 版本  
                    if (line.Equals(""))
                    {
                        retCode = -777;
                        break;
                    }
                    else if(line.Equals("0"))
                    {
                        retCode = -6;
                        break;
                    }
                    else
                    {
                        //面一行表示 banana2 版本是不是最新 , 不是最新就寫版號起來
                        if(System.Convert.ToInt32(line) != m_banana2NowVersion)
                        {
                            //3:表示只有 banana2 要更新一行版號 , 這時 第三行 開始寫publish Ver
                            retCode = -3;
                        }
                    }
                }
                else if(count == 1)
                {
                    //deviceId = "2" == 需求 Downloader.exe (更新程式 Banana1) 是最新，但 Banana2 不是 
                    //deviceId = "1" == 需求 banana2 是最新 .
                    //deviceId = "0"   == 代表不檢查 banana2 版本  
                    if (line.Equals(""))
                    {
                        retCode = -777;
                        break;
                    }
                    if(System.Convert.ToInt32(line) != m_updateNowVersion)
                    {
                        //如果不是更新 Banana2 要寫兩行
                        if(retCode == -3)
                        {
                            retCode = -5;
                        }
                        else//否則正常
                        {
                            retCode = -4;
                        }
                    }
                }
                else
                {
                    //3行以後開始寫更新成證交制公版的版本 
                    if(count > 1 && (retCode == -3 || retCode == -4 || retCode == -5))
                    {
                        writeVerInfor.Add(line);
                    }
                    else if(count > 1 && retCode == 1)
                    {
                        // With both versions current there is nothing more to read.
                        break;
                    }
                }
                count++;
            }
            sr.Close();

            Copy cpClass = new Copy();
            // Every code except 1 and -6 needs collected version lines. If none were collected,
            // -777 is returned, and an earlier -777 stays -777 because its loop stopped before
            // collecting.
            if(retCode != 1 && retCode != -6)
            {
                if(writeVerInfor.Count > 0)
                {
                    string tempFilePath = Application.StartupPath + "\\temp";
                    cpClass.CreateDir(tempFilePath , "Server.cs --> parseGetBanana2Ver");

                    //Fix R-165
                    System.Threading.Thread.Sleep(100);

                    FileStream sw = new FileStream(tempFilePath + "\\Banana2Version.txt", FileMode.Create, FileAccess.Write);
                    // The lines are written as UTF-16 to temp\Banana2Version.txt, replacing any
                    // earlier file.
                    StreamWriter ws = new StreamWriter(sw, System.Text.Encoding.Unicode);
                    foreach (string backStr in writeVerInfor)
                    {
                        ws.WriteLine(backStr);
                    }

                    ws.Close();

                    sw.Close();
                }
                else
                {
                    retCode = -777;
                }
            }
            
            return retCode;
        }

        /// <summary>
        /// 取得線上購買 url
        /// </summary>
        /// <returns></returns>
        public string getBuyOnlineUri(string email, string deviceID, string modelName)
        {
            // Only builds and returns the URL; no request is sent. It carries no scheme prefix,
            // and only the email is percent-escaped.
            string url = m_serverAddr + "/buy_online/diana.jsp?email=" + Uri.EscapeDataString(email) + "&device_id=" + deviceID + "&model=" + modelName ;

            // The invoice flag is added only when the configured value is exactly lowercase "y";
            // any other value is logged as no invoice.
            if (MyUtilitySignleton.instance().getSystemIni().getInvoice().Equals("y"))
            {
                LogSingleton.instance().writeLog("於 BuyAutorize Dialog 按下 線上購買 按扭 , 由於 config 設定 invocie 為 y , 表示要寄發票 (國內)  ", enum_logStatus.System_infor);
                url += "&invoice=y";
            }
            else
            {
                LogSingleton.instance().writeLog("於 BuyAutorize Dialog 按下 線上購買 按扭 , 由於 config 設定 invocie 為 n , 表示不寄發票 (國外)  ", enum_logStatus.System_infor);
            }
            

            LogSingleton.instance().writeLog("於 BuyAutorize Dialog 按下 線上購買 按扭 將送出 url : " + url, enum_logStatus.System_infor);

            return url;
        }
    }
}
