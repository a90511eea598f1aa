using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;

namespace AlreNix.Tests
{
    /// <summary>
    /// One I/O controller stand-in (stubs/SiOController) run as its own process on a loopback
    /// address: its inputs are set through its standard input, its output changes are read back.
    /// </summary>
    public sealed class Device : IDisposable
    {
        private static readonly string Exe = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
            "..", "..", "..", "..", "stubs", "SiOController", "bin", "Debug", "net48", "SiOController.exe"));

        private readonly Process process;
        private readonly List<string> lines = new List<string>();
        public readonly string Address;
        public readonly string Mac;

        public Device(string address, string mac, int port = 40001, string model = "SIOT", string name = "Line", string version = "V1.00")
        {
            Address = address;
            Mac = mac;
            process = Process.Start(new ProcessStartInfo("mono", "\"" + Exe + "\" " + address + " " + port + " " + mac + " " + model + " " + name + " " + version)
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
            });
            process.OutputDataReceived += (s, e) => { if (e.Data != null) lock (lines) lines.Add(e.Data); };
            process.BeginOutputReadLine();
            WaitLine(l => l.StartsWith("listening"));
        }

        /// <summary>A line for the stand-in's standard input, e.g. "in 3 on" or "busy on".</summary>
        public void Send(string line)
        {
            process.StandardInput.WriteLine(line);
            process.StandardInput.Flush();
        }

        /// <summary>Waits for a line the stand-in printed (e.g. "out 3 on") and returns it.</summary>
        public string WaitLine(Func<string, bool> match, int ms = 10000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < end)
            {
                lock (lines)
                {
                    string line = lines.FirstOrDefault(match);
                    if (line != null)
                    {
                        lines.Remove(line);
                        return line;
                    }
                }
                Thread.Sleep(20);
            }
            throw new TimeoutException("no matching line from the stand-in at " + Address);
        }

        public void Dispose()
        {
            if (!process.HasExited)
            {
                process.Kill();
                process.WaitForExit(5000);
            }
            process.Dispose();
        }
    }
}
