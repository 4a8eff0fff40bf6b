// Stand-in for the patch web server AutoPatch downloads from: serves the files of one folder over HTTP on 127.0.0.1
// (GET {url}{platform}/serverlist.xml, patchlist.xml and the patch zips the list names); a missing file is 404. A
// resumed download's "Range: bytes=N-" is answered with 206 and the bytes from N.
using System;
using System.IO;
using System.Net;
using System.Threading;

namespace GameServer
{
    public class CPatchServer
    {
        private HttpListener m_oListener;
        private string m_strRoot;

        public void Start(int nPort, string strFolder)
        {
            m_strRoot = strFolder;
            m_oListener = new HttpListener();
            m_oListener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", nPort));
            m_oListener.Start();
            Thread oThread = new Thread(Serve);
            oThread.IsBackground = true;
            oThread.Start();
        }

        public void Stop()
        {
            m_oListener.Close();
        }

        private void Serve()
        {
            while (m_oListener.IsListening)
            {
                HttpListenerContext oContext;
                try
                {
                    oContext = m_oListener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                string strPath = Path.Combine(m_strRoot, Uri.UnescapeDataString(oContext.Request.Url.AbsolutePath).TrimStart('/'));
                HttpListenerResponse oResponse = oContext.Response;
                if (File.Exists(strPath))
                {
                    byte[] aData = File.ReadAllBytes(strPath);
                    string strRange = oContext.Request.Headers["Range"];
                    int nFrom;
                    if (strRange != null && strRange.StartsWith("bytes=") && strRange.EndsWith("-") && int.TryParse(strRange.Substring(6, strRange.Length - 7), out nFrom) && nFrom < aData.Length)
                    {
                        oResponse.StatusCode = 206;
                        oResponse.AddHeader("Content-Range", string.Format("bytes {0}-{1}/{2}", nFrom, aData.Length - 1, aData.Length));
                    }
                    else
                    {
                        nFrom = 0;
                    }
                    oResponse.ContentLength64 = aData.Length - nFrom;
                    oResponse.OutputStream.Write(aData, nFrom, aData.Length - nFrom);
                }
                else
                {
                    oResponse.StatusCode = 404;
                }
                CGameServer.Log("GET {0} {1}", oContext.Request.Url.PathAndQuery, oResponse.StatusCode);
                oResponse.Close();
            }
        }
    }
}
