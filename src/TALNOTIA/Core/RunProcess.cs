/*
 * Contract for running an external tool: pass input paths with an OptionSet or raw argument
 * string, await the exit code, optionally cancel and receive progress, and subscribe to per-line
 * output and error events.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using TALNOTIA.Core.Options;

namespace TALNOTIA.Core
{
    public abstract class RunProcess
    {
        public abstract event EventHandler<DataReceivedEventArgs> OutputReceived;
        public abstract event EventHandler<DataReceivedEventArgs> ErrorReceived;

        public abstract Task<int> RunAsync(string[] paths, OptionSet options);
        public abstract Task<int> RunAsync(string[] paths, OptionSet options, CancellationToken ct, IProgress<DownloadProgress> progress = null);
        public abstract Task<int> RunAsync(string[] paths, string arguments, CancellationToken ct, IProgress<DownloadProgress> progress = null);

    }
}
