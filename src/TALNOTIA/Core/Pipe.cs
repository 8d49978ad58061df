/*
 * Passes short text messages between running copies over a local named pipe. PipeServer waits for
 * one client and raises PipeMessage with what it reads; PipeClient connects, writes a string and
 * closes. Failures on either side, such as no server listening, are swallowed without notice.
 */
using System;
using System.IO.Pipes;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;

namespace TALNOTIA.Core
{
    public class Pipe
    {
        public delegate void DelegateMessage(string Reply);

        public class PipeServer
        {
            private string _pipeName;

            public event DelegateMessage PipeMessage;

            /// <summary>
            /// Each call creates one inbound server instance and waits asynchronously for a single
            /// client; after that message is read, no new wait starts here.
            /// </summary>
            public void Listen(string PipeName)
            {
                try
                {
                    _pipeName = PipeName;

                    // Security: a standard user cannot open a server pipe without explicit access rules
                    // https://stackoverflow.com/questions/19826829/named-pipes-and-access-permission
                    var ps = CreateSystemIOPipeSecurity();

                    // -1 allows the maximum number of instances, Asynchronous is required by
                    // BeginWaitForConnection, and both buffers are 255 bytes.
                    NamedPipeServerStream objPipe = new NamedPipeServerStream(PipeName, PipeDirection.In, -1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous, 255, 255, ps);
                                        objPipe.BeginWaitForConnection(WaitForConnectionCallBack, objPipe);
                }
                catch (Exception) { }
            }

            /// <summary>
            /// Runs on a thread-pool thread. A single Read of up to 255 bytes is decoded as far as
            /// it read, so a longer message is cut at byte 255.
            /// </summary>
            private void WaitForConnectionCallBack(IAsyncResult iar)
            {
                try
                {
                    NamedPipeServerStream objPipe = (NamedPipeServerStream)iar.AsyncState;
                    objPipe.EndWaitForConnection(iar);

                    byte[] buffer = new byte[255];

                    int read = objPipe.Read(buffer, 0, 255);

                    string Content = System.Text.Encoding.UTF8.GetString(buffer, 0, read);

                    PipeMessage(Content);
                    objPipe.Close();
                }
                catch (Exception) { }
            }

            /// <summary>
            /// Grants every authenticated user full control, so a copy running under another
            /// account can connect.
            /// </summary>
            private PipeSecurity CreateSystemIOPipeSecurity()
            {
                var pipeSecurity = new PipeSecurity();
                // Allow authenticated users full control of the pipe.
                SecurityIdentifier sid = new SecurityIdentifier(WellKnownSidType.AuthenticatedUserSid, null);
                pipeSecurity.SetAccessRule(new PipeAccessRule(sid, PipeAccessRights.FullControl, AccessControlType.Allow));
                return pipeSecurity;
            }
        }

        public class PipeClient
        {
            /// <summary>
            /// Connect waits up to TimeOut milliseconds for a server; the write then finishes in
            /// AsyncSend, which flushes and closes the stream.
            /// </summary>
            public void Send(string SendStr, string PipeName, int TimeOut = 1000)
            {
                try
                {
                    NamedPipeClientStream objPipe = new NamedPipeClientStream(".", PipeName, PipeDirection.Out, PipeOptions.Asynchronous);
                    objPipe.Connect(TimeOut);

                    byte[] buffer = Encoding.UTF8.GetBytes(SendStr);
                    objPipe.BeginWrite(buffer, 0, buffer.Length, AsyncSend, objPipe);
                }
                catch (Exception) { }
            }

            private void AsyncSend(IAsyncResult iar)
            {
                try
                {
                    NamedPipeClientStream objPipe = (NamedPipeClientStream)iar.AsyncState;
                    objPipe.EndWrite(iar);
                    objPipe.Flush();
                    objPipe.Close();
                    objPipe.Dispose();
                }
                catch (Exception) { }
            }
        }
    }
}
