// Stand-in for the game's server: a plain HTTP server on this machine that answers every request
// with the text it was started with. The game reaches it through http_proxy pointed at it.
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public class StandInServer
{
    readonly TcpListener listener;
    readonly string reply;

    public StandInServer(int port, string reply)
    {
        this.reply = reply;
        listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    void Serve()
    {
        try
        {
            while (true)
            {
                using (TcpClient client = listener.AcceptTcpClient())
                {
                    NetworkStream stream = client.GetStream();
                    var request = new StringBuilder();
                    var buffer = new byte[4096];
                    while (!request.ToString().Contains("\r\n\r\n"))
                    {
                        int read = stream.Read(buffer, 0, buffer.Length);
                        if (read == 0) break;
                        request.Append(Encoding.ASCII.GetString(buffer, 0, read));
                    }
                    byte[] body = Encoding.UTF8.GetBytes(reply);
                    byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
                    stream.Write(head, 0, head.Length);
                    stream.Write(body, 0, body.Length);
                }
            }
        }
        catch (SocketException) { }
    }

    public void Stop() { listener.Stop(); }
}
