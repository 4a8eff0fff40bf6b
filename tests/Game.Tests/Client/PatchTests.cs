/*
 * Tests the client's patch step and its HTTP downloader against a LocalHttp or a raw TCP listener
 * on loopback. BootPatch serves a server list, a patch list and a patch zip, boots the client on
 * them and writes the local state; the tests then run frames with ClientKit.RunUntil and check
 * what was requested, written and reported. HttpDownload.Instance, Engine and Client.ResVersion
 * are statics shared by every client, so each test sets the state it relies on before running.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using BRAVANIA;
using Xunit;

namespace Game.Tests.Client
{
    /// <summary>
    /// xUnit runs the tests of one collection one after another, which keeps the shared statics
    /// from being used by two tests at once.
    /// </summary>
    [Collection("Client")]
    public class PatchTests
    {
        /// <summary>
        /// Because BootPatch gives the client patch.Url + "client/", the requests the tests count
        /// arrive under this path.
        /// </summary>
        private const string Dir = "/client/StandaloneWindows/";

        /// <summary>
        /// The archive is disposed before ms is read, since disposing it writes the zip's
        /// directory; leaveOpen true keeps ms usable after that.
        /// </summary>
        private static byte[] Zip(string entry, string text)
        {
            MemoryStream ms = new MemoryStream();
            using (ZipArchive zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
            using (StreamWriter w = new StreamWriter(zip.CreateEntry(entry).Open()))
                w.Write(text);
            return ms.ToArray();
        }

        /// <summary>
        /// BitConverter gives upper-case pairs joined by dashes, such as "AB-CD"; removing the
        /// dashes leaves 32 hex digits.
        /// </summary>
        private static string Md5(byte[] data)
        {
            return BitConverter.ToString(MD5.HashData(data)).Replace("-", "");
        }

        // Local version 100; the patch list holds version 100 (already there) and 101.
        private static string BootPatch(LocalHttp patch, byte[] zip, string md5)
        {
            patch.Files[Dir + "serverlist.xml"] = Encoding.UTF8.GetBytes("<serverlist><config version=\"2.1.0\"></config></serverlist>");
            // Version 100 equals the local version, so its dummy MD5 and size never matter: test
            // B2 checks p100.zip is never fetched. Version 101 carries the real zip's MD5 and
            // length.
            patch.Files[Dir + "patchlist.xml"] = Encoding.UTF8.GetBytes(
                "<patchlist>" +
                "<Patch><version>100</version><PatchName>p100.zip</PatchName><MD5>00</MD5><PatchSize>1</PatchSize></Patch>" +
                string.Format("<Patch><version>101</version><PatchName>p101.zip</PatchName><MD5>{0}</MD5><PatchSize>{1}</PatchSize></Patch>", md5, zip.Length) +
                "</patchlist>");
            patch.Files[Dir + "p101.zip"] = zip;
            // No frame runs between Boot and the writes below, so local.xml and the tables folder
            // are in place before the patch flow advances.
            string pdp = ClientKit.Boot(patch.Url + "client/");
            Directory.CreateDirectory(Path.Combine(pdp, "Data", "Tables"));
            File.WriteAllText(Path.Combine(pdp, "Data", "Tables", "success"), "");
            File.WriteAllText(Path.Combine(pdp, "Data", "local.xml"), "<local><version>100</version></local>");
            // Set to a value no patch gives, so a test can see the flow write the version it
            // reached: "101" once applied, "100" when the patch is refused.
            BRAVANIA.Client.ResVersion = "000000";
            return pdp;
        }

        [Fact]
        public void B2_AutoPatch_applies_only_newer_patches_whose_MD5_matches()
        {
            using (LocalHttp patch = new LocalHttp())
            {
                // The entry path is relative to the data folder: it lands at
                // {pdp}/Data/Tables/Patched.txt.
                byte[] zip = Zip("Data/Tables/Patched.txt", "new data");
                string pdp = BootPatch(patch, zip, Md5(zip).ToLower());

                Assert.True(ClientKit.RunUntil(() => BRAVANIA.Client.ResVersion == "101"));
                Assert.Equal("new data", File.ReadAllText(Path.Combine(pdp, "Data", "Tables", "Patched.txt")));
                Assert.True(File.Exists(Path.Combine(pdp, "serverlist.xml")));
                // The already-held version is skipped rather than fetched again, and the
                // downloaded zip does not stay in the data folder.
                Assert.DoesNotContain(Dir + "p100.zip", patch.Requests);
                Assert.False(File.Exists(Path.Combine(pdp, "p101.zip")));
            }
        }

        [Fact]
        public void A_patch_whose_MD5_differs_is_fetched_three_times_and_not_applied()
        {
            using (LocalHttp patch = new LocalHttp())
            {
                byte[] zip = Zip("Data/Tables/Patched.txt", "new data");
                string pdp = BootPatch(patch, zip, "0123456789abcdef0123456789abcdef");

                // Waits for the third fetch of p101.zip, then runs 30 more frames with a condition
                // that never holds, so a fourth fetch would show up in the count.
                Assert.True(ClientKit.RunUntil(() => patch.Requests.Count(r => r == Dir + "p101.zip") == 3));
                ClientKit.RunUntil(() => false, 30);
                Assert.Equal(3, patch.Requests.Count(r => r == Dir + "p101.zip"));
                // The refused patch leaves the version at the local 100 and writes none of its
                // files.
                Assert.Equal("100", BRAVANIA.Client.ResVersion);
                Assert.False(File.Exists(Path.Combine(pdp, "Data", "Tables", "Patched.txt")));
            }
        }

        [Fact]
        public void CheckFileStatus_tells_missing_short_corrupt_and_good_files()
        {
            using (LocalHttp patch = new LocalHttp())
            {
                // No files are served, so every request gets a 404; the test only needs AutoPatch
                // to exist.
                string pdp = ClientKit.Boot(patch.Url);
                Assert.True(ClientKit.RunUntil(() => AutoPatch.Instance != null));
                byte[] data = Encoding.UTF8.GetBytes("0123456789");
                string file = Path.Combine(pdp, "res.zip");
                File.WriteAllBytes(file, data);

                // Ten bytes on disk: the right lower-case hash with size 10 is OK, the hash of one
                // zero byte is Md5Error, an expected size of 11 is NotComplete, and a missing path
                // is NotExist.
                Assert.Equal(FileStatus.OK, AutoPatch.Instance.CheckFileStatus(file, Md5(data).ToLower(), 10));
                Assert.Equal(FileStatus.Md5Error, AutoPatch.Instance.CheckFileStatus(file, Md5(new byte[1]), 10));
                Assert.Equal(FileStatus.NotComplete, AutoPatch.Instance.CheckFileStatus(file, Md5(data), 11));
                Assert.Equal(FileStatus.NotExist, AutoPatch.Instance.CheckFileStatus(file + ".x", Md5(data), 10));
            }
        }

        [Fact]
        public void HttpDownload_resumes_a_partial_file_with_a_range_request()
        {
            using (LocalHttp server = new LocalHttp())
            {
                byte[] data = Encoding.UTF8.GetBytes(new string('a', 3000) + new string('b', 3000));
                server.Files["/big.bin"] = data;
                string file = Path.Combine(Path.GetTempPath(), "resume-" + Guid.NewGuid().ToString("N"));
                // The first 2500 of 6000 bytes are already on disk, as a download cut off partway
                // would leave them.
                File.WriteAllBytes(file, data.Take(2500).ToArray());

                // The downloader is shared: an earlier client's last result is delivered first.
                HttpDownload.Instance.Enable = true;
                bool? done = null;
                // Download returns false while the downloader is busy, so it is retried, calling
                // Update between tries to deliver the earlier result.
                for (int i = 0; i < 500 && !HttpDownload.Instance.Download(file, server.Url + "big.bin", false, (ok, err) => done = ok); i++)
                {
                    System.Threading.Thread.Sleep(10);
                    HttpDownload.Instance.Update();
                }
                // Update delivers the callback on this thread; the loop gives up after about 500
                // tries of 10 ms.
                for (int i = 0; i < 500 && done == null; i++)
                {
                    System.Threading.Thread.Sleep(10);
                    HttpDownload.Instance.Update();
                }

                Assert.True(done);
                // One range request from byte 2500: LocalHttp answers 206 with the last 3500
                // bytes, which appended to the partial file give back all 6000.
                Assert.Equal(new[] { "bytes=2500-" }, server.Ranges);
                Assert.Equal(data, File.ReadAllBytes(file));
            }
        }

        [Fact]
        public void HttpDownload_reports_a_body_cut_short_once_instead_of_fetching_it_again()
        {
            // Each request gets 3 of the 100 bytes its answer promises, then the connection ends.
            TcpListener server = new TcpListener(IPAddress.Loopback, 0);
            server.Start();
            int requests = 0;
            // Runs until server.Stop makes AcceptTcpClient throw; the exception is caught and the
            // thread ends.
            new System.Threading.Thread(() =>
            {
                try
                {
                    while (true)
                        using (TcpClient c = server.AcceptTcpClient())
                        {
                            StreamReader r = new StreamReader(c.GetStream());
                            // Reads the request's header lines up to the blank line, then answers
                            // 3 of the 100 promised bytes and closes.
                            while (!string.IsNullOrEmpty(r.ReadLine())) { }
                            requests++;
                            c.GetStream().Write(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 100\r\n\r\nabc"));
                        }
                }
                catch (Exception) { }
            }) { IsBackground = true }.Start();
            string file = Path.Combine(Path.GetTempPath(), "cut-" + Guid.NewGuid().ToString("N"));
            string url = string.Format("http://127.0.0.1:{0}/cut.bin", ((IPEndPoint)server.LocalEndpoint).Port);

            HttpDownload.Instance.Enable = true;
            bool? done = null;
            string error = null;
            for (int i = 0; i < 500 && !HttpDownload.Instance.Download(file, url, true, (ok, err) => { done = ok; error = err; }); i++)
            {
                System.Threading.Thread.Sleep(10);
                HttpDownload.Instance.Update();
            }
            // About 3 s of 10 ms waits for the callback.
            for (int i = 0; i < 300 && done == null; i++)
            {
                System.Threading.Thread.Sleep(10);
                HttpDownload.Instance.Update();
            }
            server.Stop();

            // The cut body fails once with an IOException in the message, and no second request is
            // made.
            Assert.False(done);
            Assert.Contains("IOException", error);
            Assert.Equal(1, requests);
        }
    }
}
