using ralsaRo;

namespace Update
{
    /// <summary>
    /// 更新程式的語系檔 , 與主程式的 Language 相同的區段與鍵
    /// </summary>
    class UpdateLanguage : Language
    {
        public UpdateLanguage(string filePath) : base(filePath)
        {
        }
    }
}
