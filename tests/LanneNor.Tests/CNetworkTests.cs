/*
 * Checks that CNetwork.RequstHttpFile saves a downloaded file into the given folder under the last
 * segment of the URL and returns true, and that a 404 gives false and writes no file. A local
 * HttpListener on a free loopback port serves one known byte array at /Channel/prog1.png and
 * answers 404 for anything else. It runs on a background thread, and the finally block stops it
 * and deletes the temp folder.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using LanneNor;
using Xunit;

namespace LanneNor.Tests
{
    public class CNetworkTests
    {
        [Fact]
        public void RequstHttpFile_SavesUnderTheUrlsFileName_AndAMissingFileReturnsFalse()
        {
            // The content is arbitrary; only an exact byte-for-byte match with the saved file is
            // checked.
            byte[] picture = new byte[] { 0x89, 0x50, 0x4E, 0x47, 1, 2, 3, 4, 5 };

            // Binding to port 0 makes the system pick a free port; the probe is stopped so
            // HttpListener can take that port through its prefix.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
            listener.Start();
            Thread server = new Thread(delegate()
            {
                try
                {
                    while (listener.IsListening)
                    {
                        // GetContext blocks until a request comes; when listener.Stop runs in
                        // finally it throws, which the empty catch turns into the end of this
                        // thread.
                        HttpListenerContext ctx = listener.GetContext();
                        if (ctx.Request.Url.AbsolutePath == "/Channel/prog1.png")
                        {
                            ctx.Response.ContentLength64 = picture.Length;
                            ctx.Response.OutputStream.Write(picture, 0, picture.Length);
                        }
                        else
                        {
                            ctx.Response.StatusCode = 404;
                        }
                        // Closing the response sends the status and body to the client.
                        ctx.Response.Close();
                    }
                }
                catch (Exception)
                {
                }
            });
            // A background thread cannot keep the test process alive if GetContext is still
            // blocked.
            server.IsBackground = true;
            server.Start();

            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            try
            {
                string url = string.Format("http://127.0.0.1:{0}/Channel/", port);
                Assert.True(CNetwork.RequstHttpFile(url + "prog1.png", folder));
                Assert.Equal(picture, File.ReadAllBytes(Path.Combine(folder, "prog1.png")));

                // Any path other than prog1.png gets a 404.
                Assert.False(CNetwork.RequstHttpFile(url + "prog2.png", folder));
                Assert.False(File.Exists(Path.Combine(folder, "prog2.png")));
            }
            finally
            {
                listener.Stop();
                Directory.Delete(folder, true);
            }
        }
    }
}
