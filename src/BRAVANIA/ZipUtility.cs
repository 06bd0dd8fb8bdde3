/*
 * Wraps SharpZipLib's FastZip for blocking compression and extraction, and extracts a batch of
 * archives on a background thread. DecompressAsync resets the shared status fields, stores the
 * batch and starts DoDecompressAsync, which extracts each .zip through
 * Client.UIProxy.Decompress_File. The caller then polls IsCompleted, ErrorMsg and Progress, which
 * the worker thread writes.
 */
using UnityEngine;
using System;
using System.IO;
using System.Threading;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Core;

namespace BRAVANIA
{
	public class ZipUtility
	{
        public bool IsCompleted=false;
        private ZipUtility()
		{
			
		}
		/// <summary>
		/// Single shared instance, so a second DecompressAsync overwrites the batch state of the
		/// first.
		/// </summary>
		public static readonly ZipUtility Instance = new ZipUtility();

		public void Compress(string zipFileName, string sourceDirectory)
		{
			FastZip fz = new FastZip();
			fz.CreateZip(zipFileName, sourceDirectory, true, string.Empty);
		}

		public void Decompress(string zipFileName, string targetDirectory)
		{
			FastZip fz = new FastZip();
			fz.ExtractZip(zipFileName, targetDirectory, string.Empty);
		}

        public string ErrorMsg = string.Empty;
        //fake progress
        private float m_progress = 0;
        /// <summary>
        /// Each read moves the value 0.015 toward the worker's target without passing it: with
        /// m_progress 0.2 and m_nextProgress 0.5 a read returns 0.215.
        /// </summary>
        public float Progress
        {
            set { m_progress = value; }
            get
            {
                float maxProgress = 0.05f;
                m_progress = Math.Min(m_nextProgress, m_progress + maxProgress * 0.3f);
                return m_progress;
            }
        }

        private float m_nextProgress = 0;
        private long[] m_zipFileSize;
        private long m_totalZipFileSize=0;
        private long m_totalSize = 0;
        private string[] m_zipFiles;
        private string m_targetDir;
        private bool m_delWhenFinish = true;
        private void DoDecompressAsync()
        {
            try
            {
                int[] nFileCount = new int[1];
                m_progress = 0;
                m_totalZipFileSize = 0;
                m_zipFileSize = new long[m_zipFiles.Length];
                // Every listed file's size counts in the total, .zip or not.
                for (int i = 0; i < m_zipFiles.Length; i++)
                {
                    FileInfo fi = new FileInfo(m_zipFiles[i]);
                    m_zipFileSize[i] = fi.Length;
                    m_totalZipFileSize += fi.Length;
                }


                for (int i = 0; i < m_zipFiles.Length; i++)
                {
                    if (!m_zipFiles[i].EndsWith(".zip"))
                        continue;

                    // With archives of 400 and 600 bytes, the first target is 400/1000 = 0.4;
                    // after success the second is (400+600)/1000 = 1.0.
                    m_nextProgress = Math.Min(1, (m_progress * m_totalZipFileSize + m_zipFileSize[i]) / m_totalZipFileSize);

                    int iRet = Client.UIProxy.Decompress_File(m_zipFiles[i], m_targetDir, nFileCount, null);
                    // Negative codes end the batch via the catch; only code 1 snaps progress to
                    // the target.
                    switch (iRet)
                    {
                        case -1:
                            throw new Exception("Could not initialize zip archive: " + m_zipFiles[i]);
                        case -2:
                            throw new Exception("Failed reading content info: " + m_zipFiles[i]);
                        case -3:
                            throw new Exception("Failed extraction: " + m_zipFiles[i]);
                        case 1:
                            m_progress = m_nextProgress;
                            break;
                    }

                    // An archive whose extraction threw is not deleted, as the exception skips
                    // this step.
                    if (m_delWhenFinish)
                        File.Delete(m_zipFiles[i]);
                }
            }
            catch (Exception ex)
            {
                ErrorMsg = ex.ToString();
            }

            // Set on success and failure alike, so callers must check ErrorMsg too.
            IsCompleted = true;
        }

        private FastZipEvents m_fzEvent;
	    public void DecompressAsync(string[] zipFiles, long totalSize, string targetDir, bool delWhenFinish)
		{
            // Reset before the thread starts so an early poll never sees the previous batch's
            // result.
            Progress = 0;
            IsCompleted = false;
            ErrorMsg = string.Empty;

            m_delWhenFinish = delWhenFinish;
            m_zipFiles = zipFiles;
            m_targetDir = targetDir;
            m_totalSize = totalSize;

            m_fzEvent = new FastZipEvents();
            m_fzEvent.Progress = OnProgress;
            m_fzEvent.CompletedFile = OnCompletedFile;

            new Thread(new ThreadStart(DoDecompressAsync)) { Priority = System.Threading.ThreadPriority.BelowNormal, IsBackground = true }.Start();
		}

        public void OnCompletedFile(object sender, ScanEventArgs e)
        {
        }

        public void OnProgress(object sender, ICSharpCode.SharpZipLib.Core.ProgressEventArgs e)
        {
        }
	}
}
