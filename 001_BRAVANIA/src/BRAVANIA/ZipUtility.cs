/*
 * Zips and unzips files. Compress and Decompress run synchronously through SharpZipLib's FastZip,
 * while the two async methods extract on a background thread through Client.UIProxy and return at
 * once. The single shared Instance holds the state of one job at a time. Callers start a job, then
 * poll IsCompleted, ErrorMsg and DcProgress or Progress from another thread. Each async start
 * resets the shared fields before its thread launches.
 */
using System.IO;
using System;
using System.Threading;
using UnityEngine;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Core;

namespace BRAVANIA
{
    public class ZipUtility
    {
        private string m_zipFile;
        private int m_totalFiles = 0;
        public bool IsCompleted = false;
        public string ErrorMsg = System.String.Empty;
        private float m_progress;
        private float m_nextProgress;
        /// <summary>
        /// One-element array, so the extraction call can receive it and update the count that
        /// DcProgress reads from the polling thread.
        /// </summary>
        private int[] m_dcProgress = new int[1];
        private long[] m_zipFileSize;
        private long m_totalZipFileSize;
        private long m_totalSize;
        
		private string[] m_zipFiles;
        private string m_targetDir;
        private FastZipEvents m_fzEvent;
        private bool m_delWhenFinish = true;

		private ZipUtility() { }
        public static readonly ZipUtility Instance = new ZipUtility();
        
        /// <summary>
        /// Compress file
        /// </summary>
        /// <param name="zipFileName">zip file,like D:\1.zip</param>
        /// <param name="sourceDirectory">directory,like D:\</param>
        public void Compress(string zipFileName, string sourceDirectory)
        {
			FastZip fz = new FastZip();
            // The third argument, true, makes the archive include subdirectories of the source
            // directory.
            fz.CreateZip(zipFileName,sourceDirectory,true,String.Empty);
        }

        /// <summary>
        /// decompress
        /// </summary>
        /// <param name="zipFileName">zip file,like D:\1.zip</param>
        /// <param name="targetDirectory">decompress to directory like D:\</param>
        public void Decompress(string zipFileName,string targetDirectory)
        {
			 FastZip fz = new FastZip();
			 fz.ExtractZip(zipFileName,targetDirectory,String.Empty);
        }
        public float DcProgress
        {
            get
            {
                 // Covers the time before the background thread has counted the entries, and empty
                 // archives, so the division below never divides by zero.
                 if(m_totalFiles <= 0)
                    return 0;
                
                 // For example, 30 entries extracted out of 120 gives 0.25.
                 return ((float)m_dcProgress[0]) / m_totalFiles;
            }
        }
        public int TotalFiles
        {
            get { return m_totalFiles; }
        }
        public void DecompressFileAsync(string zipFile, string targetDir)
        {
            IsCompleted = false;
            ErrorMsg = System.String.Empty;
            // Resetting here, before the thread starts, stops pollers from seeing IsCompleted or a
            // count left over from a previous job.
            m_dcProgress[0] = 0;
            m_totalFiles = 0;
            m_zipFile = zipFile;
            m_targetDir = targetDir;
            Thread thread = new Thread(DoDecompressFileAsync);
            thread.Priority = System.Threading.ThreadPriority.BelowNormal;
            thread.IsBackground = true;
            thread.Start();
        }

        void DoDecompressFileAsync()
        {
            try
            {
                // The total is counted before extraction begins, so DcProgress has a denominator
                // while Decompress_File works with the shared progress array.
                m_totalFiles = Client.UIProxy.ZipTotalFiles(m_zipFile, null);
                int nRet = Client.UIProxy.Decompress_File(m_zipFile, m_targetDir, m_dcProgress, null);
                // The negative codes become exceptions, which the catch below turns into ErrorMsg.
                // Any other code counts as success.
                switch (nRet)
                {
                    case -1:
                        throw new Exception("Could not initialize zip archive: " + m_zipFile);
                    
                    case -2:
                        throw new Exception("Failed reading content info: " + m_zipFile);

                    case -3:
                        throw new Exception("Failed extraction: " + m_zipFile);
                }

            }
            catch (Exception e)
            {
                ErrorMsg = e.ToString();
            }

            // Set after ErrorMsg, so a poller that sees completion can already read any error.
            IsCompleted = true;
        }
        public float Progress
        {
            get 
            {
				float dt = 0.04f;
                // Each read moves progress 0.012 toward m_nextProgress and never past it. For
                // example, going from 0.5 to a target of 0.8 takes 25 reads.
                m_progress = Math.Min(m_nextProgress, m_progress + dt * 0.3f);
                return m_progress;
            }
            set 
            {
                m_progress = value;
            }
        }
        public void OnCompletedFile(object sender, ScanEventArgs e)
        {

        }
        public void OnProgress(object sender, ProgressEventArgs e)
        {

        }
        public void DecompressAsync(string[] zipFiles, long totalSize, string targetDir,bool delWhenFinish)
        {
            Progress = 0;
            IsCompleted = false;
            ErrorMsg = System.String.Empty;
            m_delWhenFinish = delWhenFinish;
            m_zipFiles = zipFiles;
            m_targetDir = targetDir;
            m_totalSize = totalSize;
            m_fzEvent = new FastZipEvents();
            m_fzEvent.Progress = new ProgressHandler(OnProgress);
            m_fzEvent.CompletedFile = new CompletedFileHandler(OnCompletedFile);
			Thread thread = new Thread(DoDecompressAsync);
            thread.Priority = System.Threading.ThreadPriority.BelowNormal;
			thread.IsBackground = true;
            thread.Start();
        }

		void DoDecompressAsync()
		{
		    try
		    {
                int[] progress = new int[1];
                m_progress = 0;
                 m_totalZipFileSize = 0;
                 // Sizes are taken for every listed file, including ones skipped below for not
                 // ending in .zip, so those files still count in the total.
                 m_zipFileSize = new long[m_zipFiles.Length];
                 for (int i = 0;i< m_zipFiles.Length;++i)
                 {
                     FileInfo fileInfo = new FileInfo(m_zipFiles[i]);
                     m_zipFileSize[i] = fileInfo.Length;
                     m_totalZipFileSize += fileInfo.Length;
                 }

                for (int i = 0; i < m_zipFiles.Length; ++i)
		        {
                    if (!m_zipFiles[i].EndsWith(".zip"))
                        continue;
                    // The target is the finished fraction plus this archive's share of the total
                    // bytes. With 400 bytes in all, progress at 0.25 and this archive at 100
                    // bytes: (0.25*400+100)/400 = 0.5.
                    m_nextProgress = Math.Min(1, (m_progress*m_totalZipFileSize + m_zipFileSize[i])/m_totalZipFileSize);
                    int nRet = Client.UIProxy.Decompress_File(m_zipFiles[i], m_targetDir, progress, null);
                    switch (nRet)
                    {
                        case -1:
                            throw new Exception("Could not initialize zip archive: " + m_zipFiles[i]);

                        case -2:
                            throw new Exception("Failed reading content info: " + m_zipFiles[i]);

                        case -3:
                            throw new Exception("Failed extraction: " + m_zipFiles[i]);
                        // Only status 1 snaps progress to the target. Other non-negative codes
                        // leave the eased value to keep climbing through the Progress getter.
                        case 1:
                            m_progress = m_nextProgress;
                            break;
                    }
                    // Reached only when no exception was thrown, so each archive is deleted just
                    // after it extracts successfully.
                    if (m_delWhenFinish)
                    {
                        File.Delete(m_zipFiles[i]);
                    }
				}

		    }
		    catch (Exception e)
		    {
		        ErrorMsg = e.ToString();
		    }

            // An exception stops the loop, so archives after the failing one are neither extracted
            // nor deleted.
            IsCompleted = true;
		}
    }
}
