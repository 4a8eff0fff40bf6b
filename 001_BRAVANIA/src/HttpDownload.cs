/*
 * Downloads one URL at a time into a local file on a background worker thread, and can resume
 * after the bytes already on disk. Download records the request under a lock and starts the worker
 * if there is none. The worker opens the file, sends a GET (with a Range header when resuming) and
 * blocks on AllDone while asynchronous response and read callbacks stream 1024-byte chunks into
 * the file. The callbacks report the outcome through fields of the shared Instance, then set
 * AllDone so the worker trims and closes the file and clears m_isDownloading. Update, called from
 * the caller's loop, then passes the result to the finish delegate once.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using UnityEngine;

/// <summary>
/// Carries the request, response, stream and target file from the worker to the async callbacks,
/// which receive it as AsyncState.
/// </summary>
public class RequestState
{
    public const int BUFFER_SIZE = 1024;
    public byte[] BufferRead;
    public HttpWebRequest WebRequest;
    public HttpWebResponse WebResponse;
    public Stream ResponseStream;
    public FileStream FS;
    public long ReceivedBytes;
    public int Progress;

    public RequestState()
    {
        // One buffer is reused by every BeginRead of a request; each chunk is written to the file
        // before the next read starts, so no read overwrites bytes not yet written.
        BufferRead = new byte[BUFFER_SIZE];
        WebRequest = null;
        WebResponse = null;
        Progress = 0;
        ReceivedBytes = 0;
    }
}

public class HttpDownload
{
    private bool m_enable = true;
    private object m_lockObj = new object();
    /// <summary>
    /// Set by the callbacks for non-web exceptions; the worker reads and clears them after AllDone
    /// is signalled.
    /// </summary>
    private static bool m_isErrorOccurred = false;
    private static string m_errorDesc = string.Empty;
    /// <summary>
    /// Milliseconds the worker's thread-pool wait allows for the response to arrive before
    /// TimeoutCallback aborts the request.
    /// </summary>
    public const int Timeout = 3000;
    /// <summary>
    /// Signalled by whichever callback ends a request; the worker blocks on it.
    /// </summary>
    public ManualResetEvent AllDone = new ManualResetEvent(false);
    private string m_fileName = string.Empty;  //保存位置
    private string m_url = string.Empty; //下载地址
    private string m_errMsg = string.Empty;

    private Thread m_thread;
    private bool m_isDownloading = false;
    private bool m_isOverride = false;   //是否覆盖
    private bool m_isDone = false;

    private OnFinish m_onFinish = null;
    public long FileSize = 0;
    public float Progress = 0.0f;
    public float DownloadByte = 0.0f;

    //交互接口
    private HttpDownload()
    { }

    /// <summary>
    /// The callbacks are static and report only through this single instance.
    /// </summary>
    public static readonly HttpDownload Instance = new HttpDownload();

    public delegate void OnFinish(bool isDone, string errMsg);
    //下载
    public bool Download(string fileName, string url, bool isOverride, OnFinish onFinish)
    {
        if (!m_enable)
        {
            return false;
        }
        lock (m_lockObj)
        {
            // A non-null m_onFinish means Update has not yet delivered the last result, so a new
            // download is refused until it has.
            if (m_isDownloading || m_onFinish != null)
            {
                return false;
            }
            m_isDownloading = true;
            m_onFinish = onFinish;
            m_fileName = fileName;
            m_url = url;
            m_isOverride = isOverride;
            m_isDone = false;
            m_errMsg = string.Empty;
        }
        // The worker is created once and then polls every 100 ms between downloads. Disabling
        // clears it and it ends at its next pass, so a later call starts a new one.
        if (m_thread == null)
        {
            m_thread = new Thread(Down);
            m_thread.Priority = System.Threading.ThreadPriority.BelowNormal;
            m_thread.IsBackground = true;
            m_thread.Start();
        }
        

        return true;
    }

    public void Update()
    {
        if (!m_enable)
        {
            return;
        }
        lock (m_lockObj)
        {
            // The worker clears m_isDownloading only after the result fields are set, so this sees
            // the final m_isDone and m_errMsg. The delegate runs on Update's calling thread while
            // the lock is held.
            if (!m_isDownloading && m_onFinish != null)
            {
                m_onFinish(m_isDone, m_errMsg);
                m_onFinish = null;
            }
        }
    }

    public bool Enable
    {
        set
        {
            lock (m_lockObj)
            {
                m_enable = value;
                if (!m_enable)
                {
                    if (m_thread != null)
                    {
                        m_thread = null;
                    }
                }
            }
        }

        get
        {
            return m_enable;
        }
    }

    private static bool CheckValidationResult(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors errors)
    {
        // Accepts a server certificate only when the platform reported no chain, name or
        // availability errors.
        return errors == SslPolicyErrors.None;
    }

    //内部逻辑
    private void Down()
    {
        while (true)
        {
            var isNeedDown = false;
            lock (m_lockObj)
            {
                // A worker that disabling cleared ends even when the downloader is on again, so that no
                // two of them take the same download.
                if (!m_enable || m_thread != Thread.CurrentThread)
                {
                    break;
                }
                isNeedDown = m_isDownloading;
            }
            if (!isNeedDown)
            {
                Thread.Sleep(100);
                continue;
            }
            // Reset before each request so a signal left over from the previous one doesn't
            // release the wait early.
            AllDone.Reset();
            FileSize = 0;
            Progress = 0.0f;
            DownloadByte = 0.0f;

            long seek = 0;
            FileStream fs = null;
            try
            {
                // OpenWrite keeps the existing content and starts at position 0, so in override
                // mode the new bytes are written over the file from its start.
                fs = File.OpenWrite(m_fileName);
                if (!m_isOverride)
                {
                    // Resume case: a 5000-byte file makes writing continue at offset 5000, and the
                    // request below asks for bytes from 5000 onward.
                    seek = fs.Length;
                    fs.Seek(seek, SeekOrigin.Current);
                }
            }
            catch (Exception ex)
            {
                // If the file can't be opened, no request is sent and the finish delegate later
                // receives false with this error.
                DownloadFailed(ex);
                lock (m_lockObj)
                {
                    m_isDownloading = false;
                }
                continue;
            }

            try
            {
                // This is set on ServicePointManager, so it applies to every HTTPS request in the
                // process, not just this one.
                ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback(CheckValidationResult);
                var request = WebRequest.Create(m_url) as HttpWebRequest;
                request.Method = "GET";
                request.ContentType = "application/x-www-form-urlencoded";
                if (seek > 0)
                {
                    request.AddRange((int)seek);
                }

                var state = new RequestState();
                state.WebRequest = request;
                state.FS = fs;
                var result = request.BeginGetResponse(ResponseCallback, state);
                // The wait fires once, either when the response arrives or after Timeout; only the
                // timeout case aborts the request.
                ThreadPool.RegisterWaitForSingleObject(result.AsyncWaitHandle, TimeoutCallback, request, Timeout, true);

                // Released by ResponseCallback on failure, or by ReadCallback when reading ends or
                // fails.
                AllDone.WaitOne();
                if (state.WebResponse != null)
                    state.WebResponse.Close();
            }
            catch (Exception ex)
            {
                DownloadFailed(ex);
            }     

            // Cuts the file at the last written byte, so leftovers from an older, longer file are
            // dropped. If nothing was written, the length stays unchanged. Bytes that can't be
            // written here (e.g. the disk is full) fail the download.
            try
            {
                if (fs.Position > 0)
                {
                    fs.SetLength(fs.Position);
                }
                fs.Close();
            }
            catch (Exception ex)
            {
                DownloadFailed(ex);
            }

            // When a callback recorded a non-web exception, the download fails with its
            // description as the error message, as a web exception's does.
            if (!m_isErrorOccurred)
            {
                lock (m_lockObj)
                {
                    m_isDownloading = false;
                }
            }
            else
            {
                m_isErrorOccurred = false;
                m_errMsg = m_errorDesc;
                lock (m_lockObj)
                {
                    m_isDownloading = false;
                }
            }
        }
    }

    private static void TimeoutCallback(object state, bool timeout)
    {
        if (timeout)
        {
            var request = state as HttpWebRequest;
            if (request != null)
            {
                // Aborting makes EndGetResponse in ResponseCallback throw a WebException, which
                // records the failure and signals AllDone.
                request.Abort();
            }
        }
    }

    private static void ResponseCallback(IAsyncResult asyncResult)
    {
        try
        {
            RequestState request = (RequestState)asyncResult.AsyncState;
            HttpWebRequest webRequest = request.WebRequest;
            request.WebResponse = (HttpWebResponse)webRequest.EndGetResponse(asyncResult);
            // For a ranged request the server's partial response gives only the remaining length,
            // so Progress measures this session's bytes against that.
            Instance.FileSize = request.WebResponse.ContentLength;

            Stream responseStream = request.WebResponse.GetResponseStream();
            request.ResponseStream = responseStream;

            IAsyncResult readResult = responseStream.BeginRead(
                request.BufferRead, 0, RequestState.BUFFER_SIZE,
                ReadCallback, request);
            // Returns without setting AllDone, because the read chain now signals when it ends.
            return;
        }
        catch (WebException ex)
        {
            Instance.DownloadFailed(ex);
        }
        catch (Exception ex)
        {
            m_isErrorOccurred = true;
            m_errorDesc = ex.ToString();
        }
        
        Instance.AllDone.Set();
    }

    private static void ReadCallback(IAsyncResult asyncResult)
    {
        try
        {
            RequestState request = (RequestState)asyncResult.AsyncState;
            Stream responseStream = request.ResponseStream;
            int read = responseStream.EndRead(asyncResult);

            if (read > 0)
            {
                request.FS.Write(request.BufferRead, 0, read);
                Instance.DownloadByte += read;
                // For example, 1024 bytes read of a 4096-byte body give 0.25.
                Instance.Progress = Instance.DownloadByte / Instance.FileSize;
                // Disabling stops the chain after the current chunk; the stream is then closed and
                // the download is reported as finished with what was written so far.
                if (Instance.Enable)
                {
                    IAsyncResult readResult = responseStream.BeginRead(request.BufferRead, 0, RequestState.BUFFER_SIZE, ReadCallback, request);
                    return;
                }
            }
            // A zero-byte read marks the end of the body.
            responseStream.Close();
            Instance.DownloadFinished();
        }
        catch (WebException ex)
        {
            Instance.DownloadFailed(ex);
        }
        catch (Exception ex)
        {
            m_isErrorOccurred = true;
            m_errorDesc = ex.ToString();
        }

        Instance.AllDone.Set();
    }

    public void DownloadFinished()
    {
        m_isDone = true;
        m_errMsg = string.Empty;
    }

    /// <summary>
    /// For an HTTP error response the message starts with the status code in brackets, as in
    /// "[NotFound]|" followed by the exception text; any other failure uses the exception text
    /// alone.
    /// </summary>
    public void DownloadFailed(Exception ex)
    {
        m_isDone = false;
        if (ex is WebException)
        {
            WebException we = ex as WebException;
            if (we.Response is HttpWebResponse)
            {
                HttpWebResponse rsp = we.Response as HttpWebResponse;
                m_errMsg = string.Format("[{0}]|{1}", rsp.StatusCode, ex.ToString());
                return;
            }
        }

        m_errMsg = ex.ToString();
    }
}
