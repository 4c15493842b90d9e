/*
 * Serves as the base for server clients. getWeb performs one HTTP GET and hands the response
 * stream to the subclass parser chosen by WEB_CALLBACK, and it maps network failures to negative
 * codes. Subclasses implement the three parse methods, and their int return becomes getWeb's
 * result on success.
 */
using System;
using System.Net;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;

namespace ralsaRo
{
    public abstract class ServerBase_Abstract
    {
        #region Server 透過 GetWeb 呼叫 web server

        private bool CheckValidationResult(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors errors)
        {
            /// 依照系統預設的憑證驗證結果，只有在沒有任何驗證錯誤時才接受伺服器端的 https 連線。
            return errors == SslPolicyErrors.None;
        }

        /// <summary>
        /// Returns the parser's value, or -2 on timeout, -503 on HTTP 503, -1 on 404, and -999 for
        /// anything else. Setting ServicePointManager's callback applies to every request in the
        /// process, not just this one. The timeout is 30000 ms, which is 30 s.
        /// </summary>
        protected int getWeb(string uri, WEB_CALLBACK callback)
        {
            ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(CheckValidationResult);
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(uri);

            setProxy(ref request);

            request.Timeout = 30000;
            request.AllowAutoRedirect = true;
            
            HttpWebResponse httpWebResponse = null;
            try
            {
                httpWebResponse = (HttpWebResponse)request.GetResponse();
                Stream stm = httpWebResponse.GetResponseStream();
                int result = parse(stm, callback);
                httpWebResponse.Close();
                stm.Close();
                return result;
            }
            catch (WebException we)
            {
                // The exception's Response is null when no reply arrived. Timeout is tested first.
                // Any other case with no reply throws at rs.StatusCode, and the inner catch turns
                // that into -999.
                HttpWebResponse rs = (HttpWebResponse)we.Response;
                
                try
                {
                    if (we.Status == WebExceptionStatus.Timeout)
                    {
                        LogSingleton.instance().writeLog("於 ServerBase_Abstract.cs --> getWeb --> 發生 timeout", enum_logStatus.System_infor_error);
                        return -2;
                    }
                    else if (rs.StatusCode == HttpStatusCode.ServiceUnavailable)
                    {
                        LogSingleton.instance().writeLog("於 ServerBase_Abstract.cs --> getWeb --> 發生 503", enum_logStatus.System_infor_error);
                        return -503;
                    }
                    else if (rs.StatusCode == HttpStatusCode.NotFound)
                    {
                        LogSingleton.instance().writeLog("於 ServerBase_Abstract.cs --> getWeb --> 發生 404", enum_logStatus.System_infor_error);
                        return -1;
                    }
                    LogSingleton.instance().writeLog("於 ServerBase_Abstract.cs --> getWeb --> 發生問題 1 : " + we.ToString(), enum_logStatus.System_infor_error);
                    return -999;
                }
                catch (Exception e)
                {
                    LogSingleton.instance().writeLog("於 ServerBase_Abstract.cs --> getWeb --> 發生問題 2 : " + e.ToString(), enum_logStatus.System_infor_error);
                    return -999;
                }
                finally
                {
                    // Closes whichever responses were obtained, on every error path, including the
                    // early returns.
                    if (rs != null)
                        rs.Close();
                    if (httpWebResponse != null)
                        httpWebResponse.Close();
                }
            }
            finally
            {
                if (httpWebResponse != null)
                    httpWebResponse.Close();
            }
        }

        /// <summary>
        /// A callback value with no matching case returns 0.
        /// </summary>
        private int parse(Stream stm, WEB_CALLBACK callback)
        {
            int c = 0;

            switch (callback)
            {
                case WEB_CALLBACK.GET_KEY:
                    c = parseGetKey(stm);
                    break;
                case WEB_CALLBACK.GET_MAP_URI:
                    c = parseGetMapUri(stm);
                    break;
                case WEB_CALLBACK.GET_BANANA2_VER:
                    c = parseGetBanana2Ver(stm);
                    break;
            }
            return c;
        }
        /// <summary>
        /// Each parser reads the response body for its request kind, and its return value is what
        /// getWeb passes back.
        /// </summary>
        protected abstract int parseGetKey(Stream stm);
        protected abstract int parseGetMapUri(Stream stm);
        protected abstract int parseGetBanana2Ver(Stream stm);
        #endregion

        #region 設定 proxy

        /// <summary>
        /// Uses the system default proxy and the current user's default credentials, both for the
        /// server and for proxy authentication.
        /// </summary>
        private void setProxy(ref HttpWebRequest request)
        {
            request.Proxy = WebRequest.DefaultWebProxy;
            request.Credentials = CredentialCache.DefaultCredentials;
            request.Proxy.Credentials = CredentialCache.DefaultCredentials;
        }

        #endregion
    }


    

}
