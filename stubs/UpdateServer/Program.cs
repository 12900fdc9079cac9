// Stand-in for the software update download server. It serves the files of one folder over plain
// HTTP on loopback, e.g. <folder>/Stable/<ProductVariant>/versionMD.xml, setup.exe, ChangeLog.txt.
// Start: mono UpdateServer.exe <folder> [port] (default port 8571); stops on Enter or when killed.
// The same folder is served over HTTPS on port + 1, as the client turns the download links into https.
using System;
using System.IO;
using System.Diagnostics;
using System.Net;
using System.Threading;

namespace UpdateServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 1 || !Directory.Exists(args[0]))
            {
                Console.Error.WriteLine("usage: UpdateServer.exe <folder> [port]");
                return 2;
            }
            HttpListener listener = Start(args[0], args.Length > 1 ? int.Parse(args[1]) : 8571);
            Console.WriteLine("Serving " + Path.GetFullPath(args[0]) + " at " + string.Join(" ", listener.Prefixes));
            if (Console.ReadLine() == null) Thread.Sleep(Timeout.Infinite);
            listener.Stop();
            return 0;
        }

        /// <summary>Starts serving the folder; each GET answers the file under the request's path or 404.</summary>
        public static HttpListener Start(string pFolder, int pPort)
        {
            string root = Path.GetFullPath(pFolder);
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + pPort + "/");
            listener.Prefixes.Add("https://127.0.0.1:" + (pPort + 1) + "/");
            MakeCertificate(pPort + 1);
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = listener.GetContext(); }
                    catch (Exception) { return; }
                    Answer(root, context);
                }
            }) { IsBackground = true }.Start();
            return listener;
        }

        /// <summary>
        /// Under mono HttpListener takes the certificate of an https port from
        /// ~/.config/.mono/httplistener/&lt;port&gt;.cer and .pvk: a self-signed one for 127.0.0.1 is made
        /// there with mono's makecert when missing. (On Windows a certificate is bound with netsh.)
        /// </summary>
        private static void MakeCertificate(int pPort)
        {
            if (Type.GetType("Mono.Runtime") == null) return;
            string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ".mono", "httplistener");
            string cer = Path.Combine(dir, pPort + ".cer");
            if (File.Exists(cer)) return;
            Directory.CreateDirectory(dir);
            using (Process p = Process.Start(new ProcessStartInfo("makecert",
                "-r -n \"CN=127.0.0.1\" -sv \"" + Path.ChangeExtension(cer, ".pvk") + "\" \"" + cer + "\"") { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                p.StandardOutput.ReadToEnd();
                p.WaitForExit();
            }
        }

        private static void Answer(string pRoot, HttpListenerContext pContext)
        {
            string relative = Uri.UnescapeDataString(pContext.Request.Url.AbsolutePath).TrimStart('/');
            string file = Path.GetFullPath(Path.Combine(pRoot, relative.Replace('/', Path.DirectorySeparatorChar)));
            try
            {
                if (!file.StartsWith(pRoot) || !File.Exists(file))
                {
                    pContext.Response.StatusCode = 404;
                    Console.WriteLine("404 " + relative);
                    return;
                }
                byte[] content = File.ReadAllBytes(file);
                pContext.Response.ContentLength64 = content.Length;
                pContext.Response.OutputStream.Write(content, 0, content.Length);
                Console.WriteLine("200 " + relative);
            }
            finally
            {
                pContext.Response.Close();
            }
        }
    }
}
