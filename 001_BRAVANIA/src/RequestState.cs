/*
 * Holds one asynchronous HTTP download's state: request, response, response stream, a 1 KB read
 * buffer, output file, completion flag and error text.
 */
using System.IO;
using System.Net;

public class RequestState
{
    //读取缓冲区大小
    public const int BUFFER_SIZE = 1024;

    //1KB缓冲区
    public byte[] BufferRead = new byte[BUFFER_SIZE];

    //下载输出流
    public FileStream FS;
    //Http请求对象
    public HttpWebRequest WebRequest;
    //Http响应对象
    public HttpWebResponse WebResponse;
    //响应数据流
    public Stream ResponseStream;

    //是否完成操作
    public bool IsDone = false;
    //错误信息
    public string ErrMsg = string.Empty;
    
    public RequestState() {}
}
