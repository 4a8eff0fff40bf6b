// Stand-in for UnityEngine.WWW: reads a file:// URL at once, fetches an http(s) URL in the background; yielding
// it waits until it is done. assetBundle makes a bundle of what was read.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>
    /// Dispose here neither aborts a fetch nor frees its data, and the bytes or error of an http
    /// fetch are only taken in when assetBundle is read.
    /// </summary>
    public class WWW : IDisposable
    {
        private static readonly HttpClient s_http = new HttpClient();

        private readonly string m_url;
        private readonly Task<byte[]> m_task;
        private byte[] m_bytes;
        private string m_error;
        private AssetBundle m_assetBundle;

        public WWW(string url)
        {
            m_url = url ?? "";
            if (m_url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
            {
                string path = m_url.Substring("file://".Length);
                if (File.Exists(path))
                    m_bytes = File.ReadAllBytes(path);
                else
                    m_error = "Couldn't open file " + path;
            }
            else if (m_url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || m_url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
            {
                m_task = s_http.GetByteArrayAsync(m_url);
            }
            else
            {
                m_error = "<url> malformed";
            }
        }

        public bool isDone
        {
            get { return m_task == null || m_task.IsCompleted; }
        }

        private void Finish()
        {
            if (m_task == null || m_bytes != null || m_error != null)
                return;
            try
            {
                m_bytes = m_task.GetAwaiter().GetResult();
            }
            catch (Exception e)
            {
                m_error = e.Message;
            }
        }

        public AssetBundle assetBundle
        {
            get
            {
                Finish();
                if (m_assetBundle == null && m_bytes != null)
                    m_assetBundle = AssetBundle.FromBytes(m_bytes);
                return m_assetBundle;
            }
        }

        public void Dispose()
        {
        }
    }
}
