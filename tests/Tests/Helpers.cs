/*
 * Shared fixtures for the tests: unique temp folders, the repository and install folders, edits to
 * the System.ini that the program's classes read from the test output, and helpers for child
 * processes. Two local HTTP servers are provided. DroppingServer is an in-process socket server
 * that cuts off unknown downloads; StubServer runs stubs/server.py over a new folder. Test
 * parallelization is turned off for the assembly because tests share the output's
 * Config\System.ini, the day's log file and the program's singletons.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using ralsaRo;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>Folders, the stand-in server and child programs for the tests.</summary>
    static class Helpers
    {
        /// <summary>
        /// Trailing separators are trimmed so that Path.GetFileName gives the last folder name:
        /// ".../bin/Debug/" becomes ".../bin/Debug", which yields "Debug" for InstallDir.
        /// </summary>
        public static readonly string OutputDir = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\');

        public static string RepoRoot
        {
            get
            {
                string dir = OutputDir;
                // Walks up from the output folder until one contains stubs/server.py. If no
                // ancestor has it, GetDirectoryName eventually returns null and Path.Combine
                // throws.
                while (!File.Exists(Path.Combine(dir, "stubs", "server.py")))
                    dir = Path.GetDirectoryName(dir);
                return dir;
            }
        }

        /// <summary>The install folder that the build lays out: the main program with UpdateTool\ inside.</summary>
        public static string InstallDir
        {
            // The build configuration folder of the test output, such as "Debug", picks the
            // matching folder of the main program's build.
            get { return Path.Combine(RepoRoot, "002_0101Androidlive800", "src", "bin", Path.GetFileName(OutputDir)); }
        }

        public static string NewFolder()
        {
            // The "N" GUID format gives 32 hex digits with no hyphens, so every call makes a new,
            // empty folder. Nothing here deletes it afterwards.
            string dir = Path.Combine(Path.GetTempPath(), "androidlive800-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// Recursive copy that overwrites existing files, so copying onto an earlier copy updates
        /// it in place.
        /// </summary>
        public static void CopyFolder(string src, string dst)
        {
            Directory.CreateDirectory(dst);
            foreach (string file in Directory.GetFiles(src))
                File.Copy(file, Path.Combine(dst, Path.GetFileName(file)), true);
            foreach (string dir in Directory.GetDirectories(src))
                CopyFolder(dir, Path.Combine(dst, Path.GetFileName(dir)));
        }

        public static void WriteFile(string path, string content)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, content);
        }

        /// <summary>Sets a value of Config\System.ini in the test output, which the main program's classes read here.</summary>
        public static void SetSystemIni(string section, string key, string value)
        {
            // The change stays in the output folder after the test ends, so every later test reads
            // it unless it sets the value again.
            new IniFile(Path.Combine(OutputDir, "Config", "System.ini")).IniWriteValue(section, key, value);
        }

        public static Language Lang
        {
            get { return MyUtilitySignleton.instance().getLanguageIni(); }
        }

        public static T Find<T>(Form form, string name) where T : Control
        {
            // Searches nested controls too and returns the first match. An unknown name throws
            // IndexOutOfRangeException on the empty result.
            return (T)form.Controls.Find(name, true)[0];
        }

        public static string ReadLog()
        {
            // The log file is named by today's date as yyyyMMdd. An empty string stands for
            // "nothing logged yet", so callers can measure the log length before and after an
            // action.
            string log = Path.Combine(OutputDir, "Log", DateTime.Now.ToString("yyyyMMdd") + ".log");
            return File.Exists(log) ? File.ReadAllText(log) : "";
        }

        /// <summary>A map as the map server ships it: Jaltevel6 with config\model.ini and a package.lst of the given map codes.</summary>
        public static void MakeMap(string folder, params string[] codes)
        {
            WriteFile(Path.Combine(folder, "Jaltevel6", "config", "model.ini"), "[MODEL]\r\nname=HQ-Selrozo\r\n");
            // package.lst gets a fixed header line and then one "code+map" line per code;
            // MakeMap(folder, "K1@6H", "K2@6H") adds "K1@6H+map" and "K2@6H+map".
            WriteFile(Path.Combine(folder, "Jaltevel6", "package.lst"), "HQ-Selrozo,2024-01-31/1,t888\r\n" + string.Concat(Array.ConvertAll(codes, code => code + "+map\r\n")));
        }

        /// <summary>A port of 127.0.0.1 that nothing listens on.</summary>
        public static int FreePort()
        {
            // Port 0 lets the system choose a free port, which is read back and released once the
            // listener stops.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public static bool WaitFor(Func<bool> condition, int seconds)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            // The condition is checked at least once, then every 100 ms until it holds (true) or
            // the deadline passes (false).
            while (!condition())
            {
                if (DateTime.Now > end)
                    return false;
                Thread.Sleep(100);
            }
            return true;
        }

        /// <summary>Starts a managed program with mono, as the programs start each other here.</summary>
        public static Process StartProgram(string exe)
        {
            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + exe + "\"");
            info.WorkingDirectory = Path.GetDirectoryName(exe);
            info.UseShellExecute = false;
            // MONO_IOMAP=all makes Mono resolve paths without regard to case and with backslashes,
            // so the programs' Windows-style paths work on Linux.
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            return Process.Start(info);
        }

        [DllImport("libc")]
        static extern int readlink(string path, byte[] buffer, int size);

        /// <summary>Tells whether the process has one of the files open (Linux: /proc/PID/fd).</summary>
        public static bool HoldsOpen(int processId, params string[] files)
        {
            byte[] buffer = new byte[4096];
            for (int fd = 0; fd < 1024; fd++)
            {
                // Each /proc/PID/fd entry is a link to an open file. readlink returns the byte
                // count of the target without a terminating zero, or -1 for an unused descriptor,
                // which the length check skips. Only descriptors 0 to 1023 are scanned, and the
                // paths must match exactly.
                int length = readlink("/proc/" + processId + "/fd/" + fd, buffer, buffer.Length);
                if (length > 0 && Array.IndexOf(files, Encoding.UTF8.GetString(buffer, 0, length)) >= 0)
                    return true;
            }
            return false;
        }

        /// <summary>Starts the program, waits until the server has dropped its download, and tells whether the program still has one of the files open.</summary>
        public static bool HoldsOpenAfterDrop(string exe, DroppingServer server, params string[] files)
        {
            Process program = StartProgram(exe);
            try
            {
                Assert.True(server.Dropped.WaitOne(60000), "the download did not start");
                // The pause gives the program time to react to the dropped connection before its
                // open files are inspected.
                Thread.Sleep(2000);
                return HoldsOpen(program.Id, files);
            }
            finally
            {
                // The program is always killed, even when the assertion above fails, so no child
                // process outlives the test.
                program.Kill();
            }
        }
    }

    /// <summary>A server on a free port of 127.0.0.1 that answers the served paths without a length (to the end of the connection) and drops the connection in the middle of any other download.</summary>
    sealed class DroppingServer : IDisposable
    {
        readonly TcpListener m_listener = new TcpListener(IPAddress.Loopback, 0);
        readonly Dictionary<string, byte[]> m_files = new Dictionary<string, byte[]>();
        public readonly ManualResetEvent Dropped = new ManualResetEvent(false);

        public DroppingServer()
        {
            m_listener.Start();
            // The accept loop runs on a background thread, so it cannot keep the test process
            // alive. Stopping the listener makes AcceptSocket throw SocketException, which ends
            // the loop.
            new Thread(delegate ()
            {
                try { while (true) answer(m_listener.AcceptSocket()); }
                catch (SocketException) { }
            }) { IsBackground = true }.Start();
        }

        public string Address { get { return "127.0.0.1:" + ((IPEndPoint)m_listener.LocalEndpoint).Port; } }

        public void Serve(string path, byte[] content)
        {
            m_files[path] = content;
        }

        void answer(Socket socket)
        {
            byte[] request = new byte[4096];
            // Only one Receive is read, and the second space-separated token of the request line
            // is taken as the path; "GET /a.txt HTTP/1.1" gives "/a.txt".
            string path = Encoding.ASCII.GetString(request, 0, socket.Receive(request)).Split(' ')[1];
            byte[] content;
            if (m_files.TryGetValue(path, out content))
            {
                // There is no Content-Length header, so the client reads the body until the
                // connection closes.
                socket.Send(Encoding.ASCII.GetBytes("HTTP/1.0 200 OK\r\n\r\n"));
                socket.Send(content);
                socket.Close();
                return;
            }
            // The header promises 100000 bytes but only 1000 are sent. This keeps the client
            // mid-download when the connection is cut.
            socket.Send(Encoding.ASCII.GetBytes("HTTP/1.0 200 OK\r\nContent-Length: 100000\r\n\r\n" + new string('x', 1000)));
            Thread.Sleep(300);
            // Linger on with a timeout of zero makes Close reset the connection instead of closing
            // it gracefully, so the client sees an aborted transfer. Dropped is set only after
            // that.
            socket.LingerState = new LingerOption(true, 0);
            socket.Close();
            Dropped.Set();
        }

        public void Dispose()
        {
            m_listener.Stop();
        }
    }

    /// <summary>stubs/server.py on a free port of 127.0.0.1, serving a new folder.</summary>
    sealed class StubServer : IDisposable
    {
        public readonly int Port;
        public readonly string Folder = Helpers.NewFolder();
        readonly Process m_process;

        public StubServer()
        {
            Port = Helpers.FreePort();

            // The server script receives the port and the folder to serve as arguments.
            ProcessStartInfo info = new ProcessStartInfo("python3", "\"" + Path.Combine(Helpers.RepoRoot, "stubs", "server.py") + "\" " + Port + " \"" + Folder + "\"");
            info.UseShellExecute = false;
            info.RedirectStandardError = true;
            m_process = Process.Start(info);
            // Standard error is redirected and read asynchronously into an empty handler, so the
            // child's output cannot fill the pipe and block it.
            m_process.ErrorDataReceived += delegate { };
            m_process.BeginErrorReadLine();
            // Waits up to 10 seconds until a TCP connection to the port succeeds. The result is
            // not checked, so a server that never starts shows up as failed requests later.
            Helpers.WaitFor(delegate
            {
                try { using (new TcpClient("127.0.0.1", Port)) return true; }
                catch (SocketException) { return false; }
            }, 10);
        }

        public string Address { get { return "127.0.0.1:" + Port; } }

        public void Serve(string path, byte[] content)
        {
            // A URL path maps onto the served folder: "/maps/x.rar" becomes Folder/maps/x.rar,
            // with any missing folders created.
            string file = Path.Combine(Folder, path.TrimStart('/'));
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllBytes(file, content);
        }

        public void Dispose()
        {
            m_process.Kill();
            m_process.WaitForExit();
        }
    }
}
