/*
 * Wraps AxSHDocVw.AxWebBrowser with plain settings and helpers over the base control's state.
 * NewWindow forwards handlers to the base NewWindow2 event, Completed compares ReadyState with
 * READYSTATE_COMPLETE, and CurrentDocument casts Document to an HTMLDocument whose Script member
 * InvokeScript and InsertScript call. Both script helpers therefore need a loaded document, since
 * they read CurrentDocument.Script with no null check.
 */
using System.Drawing;

namespace XMLSControls
{
    /// <summary>
    /// 扩展的浏览器控件
    /// </summary>
    public class WebBrowserEx : AxSHDocVw.AxWebBrowser
    {
        public bool EnableHtmlDocumentEventHandling { get; set; }
        public bool OpenInNewWindow { get; set; }
        public bool ShowWebsiteInDesigner { get; set; }
        public bool ScrollBarsVisible { get; set; }
        public bool Border3D { get; set; }

        /// <summary>
        /// 安全级别（下载控制标志）
        /// </summary>
        public BrowserOptions Options { get; set; }

        /// <summary>
        /// 下一个地址
        /// </summary>
        public NextLocation Next { get; set; }

        /// <summary>
        /// 新窗口事件
        /// </summary>
        public event AxSHDocVw.DWebBrowserEvents2_NewWindow2EventHandler NewWindow
        {
            add { NewWindow2 += value; }
            remove { NewWindow2 -= value; }
        }

        /// <summary>
        /// 最后一次导航已加载完成
        /// </summary>
        public bool Completed
        {
            get { return ReadyState == SHDocVw.tagREADYSTATE.READYSTATE_COMPLETE; }
        }

        public mshtml.HTMLDocument CurrentDocument
        {
            get { return (mshtml.HTMLDocument)Document; }
        }

        /// <summary>
        /// 把页面画到一个新的位图上
        /// </summary>
        public Bitmap DrawToBitmap(int w, int h)
        {
            // The caller owns the new bitmap and must dispose it; the page is drawn from the
            // bitmap's top-left corner across its whole w by h area.
            Bitmap bitmap = new Bitmap(w, h);
            DrawToBitmap(bitmap, new Rectangle(0, 0, w, h));
            return bitmap;
        }

        /// <summary>
        /// 调用页面的脚本函数
        /// </summary>
        public object InvokeScript(string name, object[] args)
        {
            return CurrentDocument.Script.Invoke(name, args).ToObject();
        }

        /// <summary>
        /// 在页面中运行脚本
        /// </summary>
        public void InsertScript(string script)
        {
            CurrentDocument.Script.Execute(script);
        }
    }
}
