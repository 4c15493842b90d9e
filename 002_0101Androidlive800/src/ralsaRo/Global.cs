/*
 * Shared enums and delegate types for the namespace: log levels passed to writeLog, download and
 * retry-dialog states, tags for server requests, and handler signatures that pair a sender with a
 * specific event-args type.
 */
using System.Windows.Forms;

namespace ralsaRo
{
    public enum enum_logStatus
    {
        Human_operation = 0 ,
        Hunman_operation_error = 1 ,
        System_infor = 2 ,
        System_infor_error = 3 
    }

    public enum NOW_DOWNLOAD_STATUS
    {
        Initial_Download = 0,
        Again_Download = 1
    }

    /// <summary>
    /// 再次下載彈出 DIALOG 狀態
    /// 工作執行緒 tackFunc 判斷後再 invoke form 的事件
    /// </summary>
    public enum enum_againDlgStatus
    {
        AgainDownload = 0,
        TimeOutAgainDownload = 1,
        SpaceNotEnoughAgainDownload = 2,
        UnCompressRAR_Fail = 3,
        AgainInstallMap = 4,
        AgainInstallMap_SpaceNotEnough = 5,
        CRCFail_AgainInstall = 6,
        UpdateTool_AgainUpdate = 7
    }

    /// <summary>
    /// Server passes one of these to getWeb with each request: GET_KEY from getKey, GET_MAP_URI
    /// from getDownloadUri and GET_BANANA2_VER from getUpdateToolVersion.
    /// </summary>
    public enum WEB_CALLBACK
    {
        GET_KEY = 0,
        GET_MAP_URI = 1,
        GET_BANANA2_VER = 2
    }

    /// <summary>
    /// Each delegate follows the standard sender-plus-args event pattern, each with its own args
    /// type.
    /// </summary>
    public delegate void DataAvailableHandler(object sender, DataAvailableEventArgs e);

    public delegate void ExtractionProgressHandler(object sender, ExtractionProgressEventArgs e);

    public delegate void MissingVolumeHandler(object sender, MissingVolumeEventArgs e);

    public delegate void NewFileHandler(object sender, NewFileEventArgs e);

    public delegate void NewVolumeHandler(object sender, NewVolumeEventArgs e);

    public delegate void PasswordRequiredHandler(object sender, PasswordRequiredEventArgs e);
}
