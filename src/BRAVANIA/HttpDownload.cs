/*
 * Runs each HTTP GET on a thread-pool task and hands its outcome back through a queue that Update
 * drains on whichever thread calls it. The queue object doubles as the lock for the pending
 * counter. Download increments that counter before starting the task. The task moves its result
 * from pending to queued in one locked step. PendingCount therefore covers every download from the
 * Download call until Update takes it off the queue.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace BRAVANIA
{
    /// <summary>
    /// Fetches files over HTTP off the main thread. Client.Update calls Update every frame, which
    /// hands each finished download to its callback on the main thread. Once Enable is cleared
    /// (the client is closing) no new download starts and finished ones are dropped.
    /// </summary>
    public class HttpDownload
    {
        public delegate void OnDownloadFinished(bool result, byte[] data, string error);

        public static readonly HttpDownload Instance = new HttpDownload();

        public bool Enable = true;
        public int TimeoutSeconds = 10;

        private struct Finished
        {
            public OnDownloadFinished Callback;
            public bool Result;
            public byte[] Data;
            public string Error;
        }

        private readonly Queue<Finished> m_finished = new Queue<Finished>();
        private int m_pending = 0;

        private HttpDownload() { }

        public int PendingCount
        {
            get { lock (m_finished) { return m_pending + m_finished.Count; } }
        }

        public bool Download(string url, OnDownloadFinished callback)
        {
            if (!Enable)
            {
                return false;
            }
            lock (m_finished)
            {
                // Counting before Task.Run means PendingCount can never read zero between this
                // call and the task's first line.
                m_pending++;
            }
            Task.Run(async () =>
            {
                Finished f = new Finished();
                f.Callback = callback;
                try
                {
                    using (HttpClient client = new HttpClient())
                    {
                        // TimeoutSeconds is read when the task runs, so a change made after
                        // Download but before the task starts still applies.
                        client.Timeout = TimeSpan.FromSeconds(TimeoutSeconds);
                        using (HttpResponseMessage res = await client.GetAsync(url))
                        {
                            if (res.IsSuccessStatusCode)
                            {
                                f.Result = true;
                                f.Data = await res.Content.ReadAsByteArrayAsync();
                            }
                            else
                            {
                                // A non-success status leaves Result false and Data null; a 404
                                // reaches the callback with Error "HTTP 404".
                                f.Error = string.Format("HTTP {0}", (int)res.StatusCode);
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // Any exception from the request or the body read ends up here, and only its
                    // message is passed on as Error.
                    f.Error = e.Message;
                }
                lock (m_finished)
                {
                    // Decrement and enqueue under one lock, so PendingCount stays the same across
                    // the hand-off.
                    m_pending--;
                    m_finished.Enqueue(f);
                }
            });
            return true;
        }

        public void Update()
        {
            while (true)
            {
                Finished f;
                // The lock covers only the dequeue, so background tasks finishing meanwhile are
                // not held up while a callback runs.
                lock (m_finished)
                {
                    if (m_finished.Count == 0)
                    {
                        return;
                    }
                    f = m_finished.Dequeue();
                }
                // An item dequeued while Enable is false is dropped for good; it is not kept for a
                // later Update.
                if (Enable && f.Callback != null)
                {
                    f.Callback(f.Result, f.Data, f.Error);
                }
            }
        }
    }
}
