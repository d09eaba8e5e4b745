/*
 * Gives tests a URL on a loopback port chosen by the OS. Serve accepts on a background thread and
 * hands each socket to its own background thread, which answers the first request with a header
 * promising a million-byte body and then trickles spaces. Clients rises on accept and falls when a
 * send throws, which is how tests see a transfer stop.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Welneza.Tests
{
    /// <summary>
    /// An HTTP server on 127.0.0.1 whose responses never end: it sends a byte every 50 ms until the
    /// client goes away, and counts the clients still connected.
    /// </summary>
    public sealed class SlowServer : IDisposable
    {
        /// <summary>
        /// Port 0 makes the OS pick a free port, which is read back when the URL is built.
        /// </summary>
        private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        private int clients;
        public readonly string Url;

        public SlowServer()
        {
            listener.Start();
            Url = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/";
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public int Clients
        {
            // Written from other threads with Interlocked, so it is read with Volatile.Read.
            get { return Volatile.Read(ref clients); }
        }

        private void Serve()
        {
            while (true)
            {
                Socket client;
                try
                {
                    client = listener.AcceptSocket();
                }
                catch (Exception)
                {
                    // AcceptSocket throws once Dispose stops the listener, which ends the accept
                    // loop.
                    return;
                }
                Interlocked.Increment(ref clients);
                new Thread(delegate ()
                {
                    try
                    {
                        // Reads one chunk of the request without parsing it.
                        client.Receive(new byte[4096]);
                        client.Send(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 1000000\r\n\r\n"));
                        while (true)
                        {
                            client.Send(new byte[] { 32 });
                            Thread.Sleep(50);
                        }
                    }
                    catch (Exception)
                    {
                        // A send throwing after the client leaves is the only way this loop ends.
                        Interlocked.Decrement(ref clients);
                    }
                }) { IsBackground = true }.Start();
            }
        }

        public void Dispose()
        {
            // Stops accepting. Connected client threads end only when their own send throws.
            listener.Stop();
        }
    }
}
