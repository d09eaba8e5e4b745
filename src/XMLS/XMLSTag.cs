/*
 * Keeps one static list of XMLS tasks, each owning a cancellation source. StopAll locks that list,
 * cancels every listed task's token and then empties it, so a task added afterwards is not
 * cancelled.
 */
using System.Collections.Generic;
using System.Threading;

namespace XMLS
{
    public class XMLSTag
    {
        /// <summary>
        /// XMLS 任务；任务由脚本引擎加入列表，脚本引擎不属于本程序
        /// </summary>
        public class XMLSTask
        {
            private static readonly List<XMLSTask> Tasks = new List<XMLSTask>();
            private readonly CancellationTokenSource cancel = new CancellationTokenSource();

            /// <summary>
            /// 停止所有任务
            /// </summary>
            public static void StopAll()
            {
                lock (Tasks)
                {
                    foreach (XMLSTask task in Tasks)
                    {
                        task.cancel.Cancel();
                    }
                    Tasks.Clear();
                }
            }
        }
    }
}
