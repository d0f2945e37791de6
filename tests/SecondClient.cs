using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;

namespace Carrom.Tests
{
    /// <summary>
    /// A second player: the host (stubs/Player) in its own process against the tests' game server,
    /// fed taps on standard input, its screen read from standard output.
    /// </summary>
    public sealed class SecondClient : IDisposable
    {
        private readonly Process process;
        private readonly List<string> output = new List<string>();

        /// <param name="facebook">The stand-in Facebook identity: id, name, friends (or none).</param>
        public SecondClient(string[] facebook = null)
        {
            // The host's own build output, beside this one: tests/bin/<configuration>/<framework>/.
            string build = Path.GetRelativePath(Path.Combine(AppContext.BaseDirectory, "..", "..", ".."), AppContext.BaseDirectory);
            string player = Path.Combine(AppContext.BaseDirectory, "..", "..", "..", "..", "stubs", "Player", build, "Player.dll");
            var start = new ProcessStartInfo("dotnet", player)
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                UseShellExecute = false
            };
            start.Environment["CARROM_SERVER_PORT"] = Game.ServerPort.ToString();
            start.Environment["CARROM_DATA_PATH"] = Path.Combine(Path.GetTempPath(), "carrom-test-" + Path.GetRandomFileName());
            if (facebook != null)
            {
                start.Environment["CARROM_FB_ID"] = facebook[0];
                start.Environment["CARROM_FB_NAME"] = facebook[1];
                start.Environment["CARROM_FB_FRIENDS"] = facebook[2];
            }
            process = Process.Start(start);
            process.OutputDataReceived += (s, e) => { lock (output) if (e.Data != null) output.Add(e.Data); };
            process.BeginOutputReadLine();
        }

        /// <summary>Taps a line and waits until the host has shown the screen after it.</summary>
        public void Tap(string line)
        {
            int shown = Count("Active views:");
            process.StandardInput.WriteLine(line);
            process.StandardInput.Flush();
            WaitFor(() => Count("Active views:") > shown);
        }

        public bool Printed(string text)
        {
            lock (output) return output.Any(l => l.Contains(text));
        }

        /// <summary>What the pattern's first group caught in the last line printed that it matches.</summary>
        public string Found(string pattern)
        {
            lock (output) return output.Select(l => Regex.Match(l, pattern)).Last(m => m.Success).Groups[1].Value;
        }

        /// <summary>Runs this side's frames in real time until the condition holds.</summary>
        public static bool WaitFor(Func<bool> condition, float seconds = 30)
        {
            DateTime end = DateTime.UtcNow.AddSeconds(seconds);
            while (!condition())
            {
                if (DateTime.UtcNow > end) return false;
                Engine.RunFrame();
                Thread.Sleep(15);
            }
            return true;
        }

        public void Kill() => process.Kill();

        /// <summary>Stops the process without ending it (kill -STOP), as a phone that stops answering.</summary>
        public void Freeze() => Process.Start("kill", "-STOP " + process.Id).WaitForExit();

        public void Dispose()
        {
            if (!process.HasExited) process.Kill();
            process.Dispose();
        }

        private int Count(string text)
        {
            lock (output) return output.Count(l => l.StartsWith(text));
        }
    }
}
