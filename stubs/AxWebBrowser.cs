/*
 * Stand-in for the Internet Explorer control's wrapper (AxSHDocVw.AxWebBrowser) and the few
 * SHDocVw and mshtml types that the program calls. The IE control is a renderer and cannot run
 * here, so this one only loads a page's text (a local path or file URI from disk, http and https
 * with WebClient, about: as an empty page), paints the URL and that text, and runs the page's
 * inline scripts on Jint. Inserted scripts and invoked functions run on the same engine, and a
 * script's window.open(url) raises NewWindow2 with the active element a link to url.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace SHDocVw
{
    public enum tagREADYSTATE
    {
        READYSTATE_UNINITIALIZED = 0,
        READYSTATE_LOADING = 1,
        READYSTATE_COMPLETE = 4
    }
}

namespace mshtml
{
    public class IHTMLElement
    {
        private readonly Dictionary<string, object> attributes = new Dictionary<string, object>();

        public IHTMLElement(string name, object value)
        {
            attributes[name] = value;
        }

        public object getAttribute(string strAttributeName, int lFlags)
        {
            object value;
            return attributes.TryGetValue(strAttributeName, out value) ? value : null;
        }
    }

    public class HTMLDocument
    {
        public IHTMLElement activeElement;

        /// <summary>The page's script engine, shared by its inline, inserted and invoked scripts.</summary>
        public readonly Jint.Engine Script = new Jint.Engine();
    }
}

namespace AxSHDocVw
{
    public class DWebBrowserEvents2_NewWindow2Event
    {
        public object ppDisp;
        public bool cancel;

        public DWebBrowserEvents2_NewWindow2Event(object ppDisp, bool cancel)
        {
            this.ppDisp = ppDisp;
            this.cancel = cancel;
        }
    }

    public class DWebBrowserEvents2_ProgressChangeEvent
    {
        public int progress;
        public int progressMax;

        public DWebBrowserEvents2_ProgressChangeEvent(int progress, int progressMax)
        {
            this.progress = progress;
            this.progressMax = progressMax;
        }
    }

    public delegate void DWebBrowserEvents2_NewWindow2EventHandler(object sender, DWebBrowserEvents2_NewWindow2Event e);
    public delegate void DWebBrowserEvents2_ProgressChangeEventHandler(object sender, DWebBrowserEvents2_ProgressChangeEvent e);

    public class AxWebBrowser : Control
    {
        private WebClient client;
        private string pageText = "";

        public event DWebBrowserEvents2_NewWindow2EventHandler NewWindow2;
        public event DWebBrowserEvents2_ProgressChangeEventHandler ProgressChange;

        public bool FullScreen { get; set; }
        public bool Offline { get; set; }
        public bool RegisterAsBrowser { get; set; }
        public bool RegisterAsDropTarget { get; set; }
        public bool TheaterMode { get; set; }
        public string LocationURL { get; private set; }
        public object Document { get; private set; }
        public SHDocVw.tagREADYSTATE ReadyState { get; private set; }

        public void Navigate(string URL)
        {
            Stop();
            LocationURL = URL;
            ReadyState = SHDocVw.tagREADYSTATE.READYSTATE_LOADING;
            if (URL.StartsWith("about:"))
            {
                Load("");
                return;
            }
            client = new WebClient();
            client.Encoding = Encoding.UTF8;
            client.DownloadStringCompleted += delegate(object sender, DownloadStringCompletedEventArgs e)
            {
                if (!e.Cancelled)
                {
                    Load(e.Error == null ? e.Result : e.Error.Message);
                }
            };
            client.DownloadStringAsync(new Uri(URL));
        }

        public void Stop()
        {
            if (client != null)
            {
                client.CancelAsync();
                client = null;
            }
        }

        public new void Refresh()
        {
            if (LocationURL != null)
            {
                Navigate(LocationURL);
            }
        }

        private void Load(string html)
        {
            client = null;
            pageText = Regex.Replace(html, "<script.*?</script>|<[^>]*>", "", RegexOptions.Singleline | RegexOptions.IgnoreCase).Trim();
            mshtml.HTMLDocument document = new mshtml.HTMLDocument();
            document.Script.Execute("var window = this;");
            document.Script.SetValue("open", new Action<string>(delegate(string url)
            {
                document.activeElement = new mshtml.IHTMLElement("href", url);
                if (NewWindow2 != null)
                {
                    NewWindow2(this, new DWebBrowserEvents2_NewWindow2Event(null, false));
                }
            }));
            Document = document;
            foreach (Match script in Regex.Matches(html, "<script[^>]*>(.*?)</script>", RegexOptions.Singleline | RegexOptions.IgnoreCase))
            {
                try
                {
                    document.Script.Execute(script.Groups[1].Value);
                }
                catch (Jint.Runtime.JavaScriptException)
                {
                    // As in IE, a failing script block stops only itself; the page still loads.
                }
            }
            ReadyState = SHDocVw.tagREADYSTATE.READYSTATE_COMPLETE;
            Invalidate();
            if (ProgressChange != null)
            {
                ProgressChange(this, new DWebBrowserEvents2_ProgressChangeEvent(html.Length, html.Length));
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(Color.White);
            TextRenderer.DrawText(e.Graphics, LocationURL + "\n\n" + pageText, Font, ClientRectangle, Color.Black, TextFormatFlags.WordBreak);
        }
    }
}
