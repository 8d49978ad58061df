/*
 * Runs an ffmpeg executable as a child process and exposes its life as a Task that yields the exit
 * code. Each full RunAsync builds a Process with both streams redirected. It forwards stdout lines
 * to OutputReceived and stderr lines to ErrorReceived plus an Error progress report. It completes
 * once the process has exited and both streams have ended. A cancellation token stops reading,
 * calls KillTree and cancels the task.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using TALNOTIA.Core.Helpers;
using TALNOTIA.Core.Options;


namespace TALNOTIA.Core
{
    public class FfmpegProcess : RunProcess
    {
        public string ExecutablePath { get; set; }
        /// <summary>
        /// Raised once per non-null stdout line; Process raises these from a background thread, so
        /// UI subscribers must marshal to their own thread.
        /// </summary>
        public override event EventHandler<DataReceivedEventArgs> OutputReceived;
        public override event EventHandler<DataReceivedEventArgs> ErrorReceived;

        public FfmpegProcess(string executablePath = "ffmpeg.exe")
        {
            ExecutablePath = executablePath;
        }

        /// <summary>
        /// Joins the paths with single spaces and appends the options text with no separator, so
        /// that text must begin with its own space; paths a.mp4 and b.mp4 with options text ' -y'
        /// give 'a.mp4 b.mp4 -y'. A null array yields only the options text.
        /// </summary>
        internal string ConvertToArgs(string[] localPaths, OptionSet options)
        {
            string pathsArg = localPaths != null ? String.Join(" ", localPaths) : String.Empty;
            return pathsArg + options.ToString();
        }
        internal string ConvertToArgs(string[] localPaths, string arguments)
        {
            string pathsArg = localPaths != null ? String.Join(" ", localPaths) : String.Empty;
            return pathsArg + arguments;
        }

        public override async Task<int> RunAsync(string[] localPaths, OptionSet options)
        {
            return await RunAsync(localPaths, options, CancellationToken.None);
        }

        public override async Task<int> RunAsync(string[] localPaths, OptionSet options, CancellationToken ct, IProgress<DownloadProgress> progress = null)
        {
            // Completed by whichever comes first: the Exited handler with the exit code, the
            // cancellation callback, or a failed start; TrySet calls keep a later attempt from
            // throwing.
            var tcs = new TaskCompletionSource<Int32>();

            // EnableRaisingEvents is needed for Exited to fire, and redirection for the
            // line-by-line data events.
            var process = new Process
            {
                EnableRaisingEvents = true,
                StartInfo =
            {
                FileName = ExecutablePath,
                Arguments = ConvertToArgs(localPaths, options),
                CreateNoWindow = true,
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            }
            };

            // Completes when standard output reaches its end, which Process signals with a null
            // Data line.
            var processExit = new TaskCompletionSource<bool>();
            process.OutputDataReceived += (o, e) =>
            {
                if (e.Data == null)
                {
                    processExit.SetResult(true);
                    return;
                }
                OutputReceived?.Invoke(this, e);
            };

            var processError = new TaskCompletionSource<bool>();
            process.ErrorDataReceived += (o, e) =>
            {
                if (e.Data == null)
                {
                    processError.SetResult(true);
                    return;
                }
                // Every stderr line becomes an Error-state progress item carrying the process id
                // and the raw text, before ErrorReceived subscribers see it.
                progress?.Report(new DownloadProgress(((Process)o).Id, DownloadState.Error, 0, 1, e.Data));
                ErrorReceived?.Invoke(this, e);
            };

            // Exited can fire before the last redirected lines are delivered, so waiting on both
            // end-of-stream signals ensures all output is forwarded before the exit code is
            // published.
            process.Exited += async (sender, args) =>
            {
                await processExit.Task;
                await processError.Task;
                // Mono can raise Exited again after the process was disposed, or after a cancel ended it.
                if (tcs.Task.IsCompleted) return;
                // ExitCode is read before Dispose because a disposed Process can no longer report
                // it.
                tcs.TrySetResult(process.ExitCode);
                process.Dispose();
            };

            // If the token is already canceled, Register runs this at once, before Start;
            // HasExited then throws on the unstarted process and the empty catch absorbs it.
            ct.Register(() =>
            {
                try
                {
                    if (!process.HasExited)
                    {
                        process.CancelErrorRead();
                        process.CancelOutputRead();
                        process.KillTree();
                    }
                }
                catch { }

                if (!tcs.Task.IsCompleted)
                {
                    // Awaiting callers then get a TaskCanceledException instead of an exit code.
                    tcs.TrySetCanceled();
                }
            });

            if (!process.Start())
            {
                tcs.TrySetException(new InvalidOperationException("Failed to start ffmpeg.exe process."));
            }
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            // One PreProcessing report with the process id marks the start; the end of the run is
            // not reported through progress.
            progress?.Report(new DownloadProgress(process.Id, DownloadState.PreProcessing, 0, 1));
            return await tcs.Task;
        }

        /// <summary>
        /// Same steps as the OptionSet overload; only the argument text comes verbatim from a
        /// string.
        /// </summary>
        public override async Task<int> RunAsync(string[] localPaths, string arguments, CancellationToken ct, IProgress<DownloadProgress> progress = null)
        {
            var tcs = new TaskCompletionSource<Int32>();

            var process = new Process
            {
                EnableRaisingEvents = true,
                StartInfo =
            {
                FileName = ExecutablePath,
                Arguments = ConvertToArgs(localPaths, arguments),
                CreateNoWindow = true,
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            }
            };

            var processExit = new TaskCompletionSource<bool>();
            process.OutputDataReceived += (o, e) =>
            {
                if (e.Data == null)
                {
                    processExit.SetResult(true);
                    return;
                }
                OutputReceived?.Invoke(this, e);
            };

            var processError = new TaskCompletionSource<bool>();
            process.ErrorDataReceived += (o, e) =>
            {
                if (e.Data == null)
                {
                    processError.SetResult(true);
                    return;
                }
                progress?.Report(new DownloadProgress(((Process)o).Id, DownloadState.Error, 0, 1, e.Data));
                ErrorReceived?.Invoke(this, e);
            };

            process.Exited += async (sender, args) =>
            {
                await processExit.Task;
                await processError.Task;
                // Mono can raise Exited again after the process was disposed, or after a cancel ended it.
                if (tcs.Task.IsCompleted) return;
                tcs.TrySetResult(process.ExitCode);
                process.Dispose();
            };

            ct.Register(() =>
            {
                try
                {
                    if (!process.HasExited)
                    {
                        process.CancelErrorRead();
                        process.CancelOutputRead();
                        process.KillTree();
                    }
                }
                catch { }

                if (!tcs.Task.IsCompleted)
                {
                    tcs.TrySetCanceled();
                }
            });

            if (!process.Start())
            {
                tcs.TrySetException(new InvalidOperationException("Failed to start ffmpeg.exe process."));
            }
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            progress?.Report(new DownloadProgress(process.Id, DownloadState.PreProcessing, 0, 1));
            return await tcs.Task;
        }
    }
}
