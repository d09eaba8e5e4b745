using System;
using System.IO;

namespace XMLS
{
    /// <summary>
    /// 全局设置
    /// </summary>
    public static class XMLSGlobal
    {
        /// <summary>
        /// 应用文件夹（Welneza.exe 旁的 Apps）的文件 URI
        /// </summary>
        public static string Directory = new Uri(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Apps")).AbsoluteUri;
    }
}
