/*
 * Lets one process hand a UTF-8 string to another over a named pipe and get a yes/no answer back.
 * The receiving side calls StartPipeServer, which loops on a background task: it accepts one
 * client at a time, reads a single chunk of up to BufferSize bytes, passes the text to the
 * callback and replies "1" or "0". The sending side calls SendArgs with the same pipe name, waits
 * up to Timeout milliseconds to connect, and treats only a "1" reply as success. Dispose cancels
 * the token the loop checks, ending a pending wait.
 */
using System;
using System.IO.Pipes;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace ACT.Utilities
{
    /// <summary>
    /// NamedPipeを利用してプロセス間メッセージ送受信を行います。
    /// </summary>
    internal class NamedPipeMessenger : IDisposable
    {
        private static class Log
        {
            public const string SendArgsError = "起動引数の送信時に例外が発生しました。";
            public const string ReceiveArgsError = "起動引数の受信時に例外が発生しました。";
        }

        private const int BufferSize = 10000;
        private const int Timeout = 10000;
        private readonly string _pipeName;
        private CancellationTokenSource _cancelToken = new CancellationTokenSource();
        private bool _disposedValue;

        public NamedPipeMessenger(string pipeName)
        {
            this._pipeName = pipeName;
        }

        public void StartPipeServer(Func<string, bool> func, Action<Exception> log)
        {
            Task.Run(async () =>
            {
                while (!_cancelToken.IsCancellationRequested)
                {
                    try
                    {

                        // A fresh server instance is created for each message and limited to one
                        // instance, so clients are served one exchange at a time.
                        using (var server = new NamedPipeServerStream(_pipeName, PipeDirection.InOut, 1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous))
                        {
                            await server.WaitForConnectionAsync(_cancelToken.Token);

                            var buffer = new byte[BufferSize];
                            // Only one read is made, so the message is whatever arrived in that
                            // read, capped at BufferSize bytes.
                            int size = await server.ReadAsync(buffer, 0, buffer.Length, _cancelToken.Token);
                            string args = Encoding.UTF8.GetString(buffer, 0, size);

                            // The callback runs on a thread-pool thread from Task.Run, not on the
                            // caller's thread, so any UI work inside it has to be marshalled by
                            // the callback itself.
                            string result = func.Invoke(args) ? "1" : "0";

                            var resultBuffer = Encoding.UTF8.GetBytes(result);
                            await server.WriteAsync(resultBuffer, 0, resultBuffer.Length, _cancelToken.Token);
                            server.Flush();
                        }

                    }
                    catch (OperationCanceledException)
                    {
                        // 受信待ち受けキャンセルは例外出さない
                    }
                    catch (Exception ex)
                    {
                        // Any other error goes to the log callback, and the loop carries on with a
                        // new server instance.
                        log.Invoke(ex);
                    }
                }
            });
        }

        public bool SendArgs(string message, Action<Exception> log)
        {
            var result = false;
            try
            {
                using (var client = new NamedPipeClientStream(".", _pipeName, PipeDirection.InOut, PipeOptions.Asynchronous))
                {
                    // Throws TimeoutException when no server accepts within Timeout milliseconds;
                    // that, like every other failure here, is logged and reported as false.
                    client.Connect(Timeout);
                    var buffer = Encoding.UTF8.GetBytes(message);
                    client.Write(buffer, 0, buffer.Length);
                    client.Flush();

                    var resultBuffer = new byte[BufferSize];
                    int size = client.Read(resultBuffer, 0, resultBuffer.Length);

                    // Only the exact reply "1" counts as success.
                    result = Encoding.UTF8.GetString(resultBuffer, 0, size) == "1";
                }
            }
            catch (Exception ex)
            {
                log.Invoke(ex);
            }

            return result;
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!_disposedValue)
            {
                if (disposing)
                {
                    if (_cancelToken != null && !_cancelToken.IsCancellationRequested)
                    {
                        // Cancelling ends the server loop and aborts any wait, read or write it
                        // has pending.
                        _cancelToken.Cancel();
                        _cancelToken = null;
                    }
                }

                _disposedValue = true;
            }
        }

        ~NamedPipeMessenger()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
