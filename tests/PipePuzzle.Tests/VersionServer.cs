/*
 * Starts the Python version server script on a loopback port for tests, and kills it on disposal.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace PipePuzzle.Tests
{
    /// <summary>The version-server stand-in (stubs/VersionServer) on a free loopback port, with one entry.</summary>
    sealed class VersionServer : IDisposable
    {
        private readonly Process process;
        public readonly string Address;

        public VersionServer(string entry)
        {
            string entries = Path.GetTempFileName();
            File.WriteAllText(entries, entry + "\n");
            // Binding port 0 lets the OS pick a free port, which is read and then released so the
            // script can bind it.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string script = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../../stubs/VersionServer/version_server.py"));
            process = Process.Start(new ProcessStartInfo("python3", "\"" + script + "\" --port " + port + " --entries \"" + entries + "\"")
            {
                RedirectStandardOutput = true,
                UseShellExecute = false,
            });
            // Blocks until the script prints its first line, so Address is set only after that
            // output appears.
            process.StandardOutput.ReadLine();
            Address = "http://127.0.0.1:" + port;
        }

        public void Dispose()
        {
            process.Kill();
            process.WaitForExit();
        }
    }
}
