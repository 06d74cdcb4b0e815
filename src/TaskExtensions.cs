/*
 * Wraps the socket's BeginReceive and EndReceive pair in a Task so ProfileClick can await a reply;
 * only one byte is read, into the start of the buffer, whatever its length.
 */
namespace RSClient
{
    using System;
    using System.Net.Sockets;
    using System.Threading.Tasks;

    public static class TaskExtensions
    {
        public static Task ReceiveDataAsync(this Socket socket, byte[] buffer)
        {
            if (socket == null)
            {
                throw new ArgumentNullException("socket");
            }

            return Task.Factory.FromAsync(socket.BeginReceive(buffer, 0, 1, SocketFlags.None, null, null), socket.EndReceive);
        }
    }
}
