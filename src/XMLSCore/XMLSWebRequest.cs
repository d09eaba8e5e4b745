/*
 * Downloads files in the background, one WebClient per URL. Each download shows itself as a kind-2
 * row of the task manager: the row is posted through ServerWindow's delegates, state 1 while the
 * transfer runs and state 0 once it has finished, was stopped or failed.
 */
using System;
using System.Collections.Generic;
using System.Net;
using Welneza;

namespace XMLSCore
{
    public static class XMLSWebRequest
    {
        private static readonly Dictionary<string, WebClient> Downloads = new Dictionary<string, WebClient>();

        /// <summary>
        /// 开始下载 url 到 file
        /// </summary>
        public static void Download(string url, string file)
        {
            Uri address = new Uri(url);
            ServerWindow server = Program.MainForm.ServerWindow;
            WebClient client = new WebClient();
            lock (Downloads)
            {
                Downloads[url] = client;
            }
            server.BeginInvoke(new ServerWindow.delegateAdd(server.Add), 2, url, "正在下载", file);
            server.BeginInvoke(new ServerWindow.delegateUpdate(server.Update), url, "正在下载", 1);

            client.DownloadFileCompleted += delegate(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
            {
                lock (Downloads)
                {
                    if (Downloads.ContainsKey(url) && Downloads[url] == client)
                    {
                        Downloads.Remove(url);
                    }
                }
                string status = e.Cancelled ? "已停止" : e.Error != null ? e.Error.Message : "下载完成";
                server.BeginInvoke(new ServerWindow.delegateUpdate(server.Update), url, status, 0);
                client.Dispose();
            };
            client.DownloadFileAsync(address, file);
        }

        /// <summary>
        /// 停止下载
        /// </summary>
        public static void StopDownload(string url)
        {
            lock (Downloads)
            {
                if (Downloads.ContainsKey(url))
                {
                    Downloads[url].CancelAsync();
                }
            }
        }

        /// <summary>
        /// 停止所有下载
        /// </summary>
        public static void StopAllDownload()
        {
            lock (Downloads)
            {
                foreach (WebClient client in Downloads.Values)
                {
                    client.CancelAsync();
                }
            }
        }
    }
}
