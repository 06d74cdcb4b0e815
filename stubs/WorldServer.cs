// A stand-in for the game's world server, for trying "Profile clicks" on this machine: it answers
// every byte it receives with one byte after a delay. Usage: WorldServer.exe PORT [DELAY_MS]
namespace RSClient.Stubs
{
    using System;
    using System.Globalization;
    using System.Net;
    using System.Net.Sockets;
    using System.Threading;

    public static class WorldServer
    {
        public static void Main(string[] args)
        {
            int port = int.Parse(args[0], CultureInfo.InvariantCulture);
            int delay = args.Length > 1 ? int.Parse(args[1], CultureInfo.InvariantCulture) : 40;

            // Every address of this machine, IPv4 and IPv6.
            var listener = new TcpListener(IPAddress.IPv6Any, port);
            listener.Server.DualMode = true;
            listener.Start();
            Console.WriteLine("Answering on port {0} after {1} ms. Ctrl+C stops.", port, delay);
            while (true)
            {
                Socket client = listener.AcceptSocket();
                new Thread(() => Answer(client, delay)) { IsBackground = true }.Start();
            }
        }

        private static void Answer(Socket client, int delay)
        {
            var buffer = new byte[1];
            using (client)
            {
                try
                {
                    while (client.Receive(buffer) == 1)
                    {
                        Thread.Sleep(delay);
                        client.Send(buffer);
                    }
                }
                catch (SocketException)
                {
                    // The client is gone.
                }
            }
        }
    }
}
