using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace TALNOTIA.Core.Helpers
{
    /// <summary>
    /// Keeps the number of yt-dlp and ffmpeg processes running at once within a limit. The slots are
    /// shared by every instance: a runner made anew (YoutubeDL is rebuilt on each timer tick and
    /// licence change) counts the processes already running, and a lower limit takes hold as they end.
    /// </summary>
    public class ProcessRunner
    {
        private static readonly SemaphoreSlim slots = new SemaphoreSlim(0);
        private static int limit;

        public ProcessRunner(byte maxProcesses)
        {
            lock (slots)
            {
                for (; limit < maxProcesses; limit++)
                    slots.Release();
                for (; limit > maxProcesses; limit--)
                    slots.WaitAsync();
            }
        }

        /// <summary>
        /// Waits for a free slot, then starts the process through run. Cancelled while waiting, it
        /// throws without starting anything.
        /// </summary>
        public async Task<int> RunThrottled(Func<Task<int>> run, CancellationToken ct)
        {
            await slots.WaitAsync(ct);
            try
            {
                ct.ThrowIfCancellationRequested();
                return await run();
            }
            finally
            {
                slots.Release();
            }
        }
    }

    public static class ProcessExtensions
    {
        /// <summary>
        /// Ends the process and every process it started (yt-dlp starts ffmpeg): taskkill /T on
        /// Windows; elsewhere the tree is read from /proc before any of it is killed, so that no
        /// child is orphaned unseen.
        /// </summary>
        public static void KillTree(this Process process)
        {
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                Process.Start(new ProcessStartInfo("taskkill", "/T /F /PID " + process.Id) { CreateNoWindow = true, UseShellExecute = false }).WaitForExit();
                return;
            }

            foreach (int id in GetTree(process.Id).ToList())
            {
                try
                {
                    Process.GetProcessById(id).Kill();
                }
                catch (Exception) { }
            }
        }

        private static IEnumerable<int> GetTree(int id)
        {
            yield return id;

            List<int> children = new List<int>();
            try
            {
                foreach (string task in Directory.GetDirectories("/proc/" + id + "/task"))
                    children.AddRange(File.ReadAllText(Path.Combine(task, "children")).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse));
            }
            catch (IOException) { }

            foreach (int child in children.SelectMany(GetTree))
                yield return child;
        }
    }
}
