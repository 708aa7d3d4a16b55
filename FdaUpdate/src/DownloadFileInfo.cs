namespace FdaUpdate
{
    /// <summary>
    /// 需要下载的一个文件
    /// </summary>
    public class DownloadFileInfo
    {
        /// <summary>
        /// 相对于更新程序目录的文件名
        /// </summary>
        public string FileFullName { get; set; }

        /// <summary>
        /// 文件在更新源上的地址
        /// </summary>
        public string FileUrl { get; set; }
    }
}
