using System;

namespace XMLSControls
{
    /// <summary>
    /// 浏览器的下载控制标志（IE 的 DLCTL_* 值之和）；本程序不读取其中任何一位，所以不列出成员
    /// </summary>
    [Flags]
    public enum BrowserOptions
    {
    }
}
