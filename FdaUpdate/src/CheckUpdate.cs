/*
 * Downloads the manifest <clientName>.xml from the update source and checks each listed File
 * against the copy in the running program's folder. A file is queued when it is missing locally or
 * when its MD5 differs from the Md5 attribute. The returned list is what DownForm takes to fetch
 * each FileUrl.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Xml;

namespace FdaUpdate
{
    /// <summary>
    /// 比较更新源上的文件清单（&lt;客户端名&gt;.xml，每个文件一个 File 元素：Name、Md5）与本地文件
    /// </summary>
    public class CheckUpdate
    {
        private readonly string clientName;
        private readonly Uri sourceUri;

        /// <param name="updateSource">更新源目录：http:// 地址或本地路径</param>
        public CheckUpdate(string clientName, string updateSource)
        {
            this.clientName = clientName;
            this.sourceUri = new Uri(updateSource.TrimEnd('/', '\\') + "/");
        }

        /// <summary>
        /// 返回本地缺少或内容不同（MD5 不同）的文件
        /// </summary>
        public List<DownloadFileInfo> CheckFile()
        {
            XmlDocument doc = new XmlDocument();
            using (WebClient client = new WebClient())
            {
                // WebClient also reads file: URIs, so a local folder works as a source as well as
                // an http address.
                doc.LoadXml(client.DownloadString(new Uri(sourceUri, clientName + ".xml")));
            }
            List<DownloadFileInfo> downloadList = new List<DownloadFileInfo>();
            foreach (XmlElement file in doc.DocumentElement.GetElementsByTagName("File"))
            {
                string name = file.GetAttribute("Name");
                string localFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name);
                if (!File.Exists(localFile) || !string.Equals(GetMd5(localFile), file.GetAttribute("Md5"), StringComparison.OrdinalIgnoreCase))
                {
                    downloadList.Add(new DownloadFileInfo { FileFullName = name, FileUrl = new Uri(sourceUri, name).AbsoluteUri });
                }
            }
            return downloadList;
        }

        private static string GetMd5(string fileName)
        {
            using (MD5 md5 = MD5.Create())
            using (FileStream fs = File.OpenRead(fileName))
            {
                // BitConverter gives "AB-CD-..."; removing the dashes leaves 32 uppercase hex
                // digits, hence the case-insensitive comparison above.
                return BitConverter.ToString(md5.ComputeHash(fs)).Replace("-", "");
            }
        }
    }
}
