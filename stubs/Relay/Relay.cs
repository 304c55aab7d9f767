// Stand-in for the relay server (RCS) that serves clients in RCS mode, which cannot be had here.
// Run as its own process:  mono Relay.exe HOST REGISTRATION_PORT [PUBLIC_PORT MESSAGE_PORT]
// (the client expects the public port 81 and the message port 82).
//  - Registration port: a client opens connections with "GET NEWCONN?user&device" and keeps them.
//  - Public port: a browser asks for "GET /user/device/COMMAND?args"; the request goes down one of
//    that client's connections as "GET /COMMAND?args", and the answer, framed by an 8-byte
//    little-endian length, goes back to the browser without the frame.
//  - Message port: "RCSKA?" is answered down the client's connection, "RCSDIE?" drops its
//    connections, and any other message (HC, ZING, ZINGREPLY, DIE) is passed down the connection
//    of the user and device in its fields 2 and 3.
// Each event is written to standard output as one line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

internal static class Relay
{
    private static readonly Dictionary<string, List<Socket>> Connections = new Dictionary<string, List<Socket>>(StringComparer.OrdinalIgnoreCase);

    private static void Main(string[] args)
    {
        IPAddress host = IPAddress.Parse(args[0]);
        Listen(host, int.Parse(args[1]), Register);
        Listen(host, args.Length > 2 ? int.Parse(args[2]) : 81, Forward);
        Listen(host, args.Length > 3 ? int.Parse(args[3]) : 82, Message);
        Log("READY " + args[0]);
        Thread.Sleep(Timeout.Infinite);
    }

    private static void Log(string line)
    {
        lock (Connections) Console.WriteLine(line);
        Console.Out.Flush();
    }

    private static void Listen(IPAddress host, int port, Action<Socket> handle)
    {
        TcpListener listener = new TcpListener(host, port);
        listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
        listener.Start();
        new Thread(() =>
        {
            while (true)
            {
                Socket socket = listener.AcceptSocket();
                new Thread(() => { try { handle(socket); } catch (Exception e) { Log("ERROR " + e.Message); } }) { IsBackground = true }.Start();
            }
        }) { IsBackground = true }.Start();
    }

    /// <summary>One request or message as text: what arrives until the sender pauses or closes.</summary>
    private static string Read(Socket socket)
    {
        byte[] buffer = new byte[4096];
        StringBuilder text = new StringBuilder();
        do
        {
            int count = socket.Receive(buffer);
            if (count == 0) break;
            text.Append(Encoding.UTF8.GetString(buffer, 0, count));
        } while (socket.Poll(200000, SelectMode.SelectRead) && socket.Available > 0);
        return text.ToString();
    }

    private static void Register(Socket socket)
    {
        string request = Read(socket).Trim('\0', ' ', '\r', '\n');
        string key = request.Substring(request.IndexOf('?') + 1);
        lock (Connections)
        {
            if (!Connections.ContainsKey(key)) Connections[key] = new List<Socket>();
            Connections[key].Add(socket);
        }
        Log("NEWCONN " + key);
    }

    private static Socket Take(string key)
    {
        lock (Connections)
        {
            List<Socket> sockets;
            if (!Connections.TryGetValue(key, out sockets)) return null;
            sockets.RemoveAll(s => !s.Connected);
            return sockets.Count > 0 ? sockets[0] : null;
        }
    }

    /// <summary>A browser's request for user/device/COMMAND?args, answered by that client.</summary>
    private static void Forward(Socket browser)
    {
        using (browser)
        {
            string request = Read(browser);
            string path = request.Split(' ')[1].TrimStart('/');
            string[] parts = path.Split(new[] { '/' }, 3);
            Socket client = parts.Length == 3 ? Take(parts[0] + "&" + parts[1]) : null;
            if (client == null)
            {
                browser.Send(Encoding.ASCII.GetBytes("HTTP/1.1 404 Not Found\r\nContent-Length: 0\r\n\r\n"));
                Log("NOCLIENT " + path);
                return;
            }
            lock (client)
            {
                client.Send(Encoding.UTF8.GetBytes("GET /" + parts[2] + " HTTP/1.1\r\n\r\n\0"));
                byte[] frame = ReadExactly(client, 8);
                byte[] answer = ReadExactly(client, (int)BitConverter.ToInt64(frame, 0));
                browser.Send(answer);
            }
            Log("FORWARD " + path);
        }
    }

    private static byte[] ReadExactly(Socket socket, int length)
    {
        byte[] data = new byte[length];
        for (int read = 0; read < length;)
        {
            int count = socket.Receive(data, read, length - read, SocketFlags.None);
            if (count == 0) throw new IOException("connection closed");
            read += count;
        }
        return data;
    }

    /// <summary>A message for a client: keep-alive, goodbye, or a contact's ping passed on.</summary>
    private static void Message(Socket sender)
    {
        string message;
        using (sender) message = Read(sender).Trim('\0', ' ', '\r', '\n');
        message = message.StartsWith("GET ") ? message.Substring(4).TrimStart('/') : message;
        string command = message.Substring(0, message.IndexOf('?') + 1);
        string[] fields = message.Substring(command.Length).Split('&');
        string key = fields[2] + "&" + fields[3];
        Socket client = Take(key);
        Log(command.TrimEnd('?') + " " + key + (client == null ? " NOCLIENT" : ""));
        if (client == null) return;
        if (command == "RCSDIE?")
        {
            lock (Connections)
            {
                Connections[key].ForEach(s => s.Close());
                Connections.Remove(key);
            }
        }
        else
        {
            string down = command == "RCSKA?" ? "RCSKA?relay&relay&relay&relay" : message;
            lock (client) client.Send(Encoding.UTF8.GetBytes("GET /" + down + " HTTP/1.1\r\n\r\n\0"));
        }
    }
}
