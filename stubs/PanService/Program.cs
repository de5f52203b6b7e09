// Stand-in for the NSDL online PAN check (onlineservices.tin.egov-nsdl.com/etaxnew/PopulateBankServlet)
// that CommonFacade.VerifyPANFromNSDL posts to. It answers POST .../PopulateBankServlet?PAN=X as the
// caller reads the answer: an empty body for a PAN of the valid form, a short message otherwise.
// Valid form: five letters, four digits, one letter, the fourth letter one of the holder types
// (A, B, C, F, G, H, J, L, P, T, K).
// Plain HTTP/1.1 on a socket: Mono's HttpWebRequest posts an empty body without Content-Length,
// which HttpListener refuses (411).
// Settings: --port N (listens on 127.0.0.1 only; default 18080). Prints "listening on 127.0.0.1:N"
// once it listens; stops on Ctrl+C or when ended.
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;

namespace PanService;

static class Program
{
    static readonly Regex PanForm = new Regex("^[A-Z]{3}[ABCFGHJLPTK][A-Z][0-9]{4}[A-Z]$");

    static int Main(string[] args)
    {
        int port = 18080;
        for (int i = 0; i + 1 < args.Length; i++)
            if (args[i] == "--port") port = int.Parse(args[i + 1]);

        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine($"listening on 127.0.0.1:{port}");
        Console.Out.Flush();
        Console.CancelKeyPress += (_, e) => { e.Cancel = true; listener.Stop(); };

        while (true)
        {
            TcpClient client;
            try { client = listener.AcceptTcpClient(); }
            catch (SocketException) { break; }
            catch (ObjectDisposedException) { break; }
            ThreadPool.QueueUserWorkItem(_ => Serve(client));
        }
        return 0;
    }

    static void Serve(TcpClient client)
    {
        using (client)
        {
            try
            {
                client.ReceiveTimeout = 5000;
                var stream = client.GetStream();
                string head = ReadHead(stream);
                string[] requestLine = head.Split("\r\n")[0].Split(' ');
                int length = 0;
                foreach (string header in head.Split("\r\n").Skip(1))
                    if (header.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                        int.TryParse(header.Substring(15).Trim(), out length);
                for (int read = 0; read < length;)   // the body, if any, is not needed
                {
                    int n = stream.Read(new byte[Math.Min(4096, length - read)]);
                    if (n <= 0) break;
                    read += n;
                }

                string status = "200 OK", body = "";
                var url = requestLine.Length > 1 ? new Uri("http://127.0.0.1" + requestLine[1]) : null;
                if (requestLine[0] != "POST" || url == null || !url.AbsolutePath.EndsWith("/PopulateBankServlet"))
                {
                    status = "404 Not Found";
                    body = "not found";
                }
                else
                {
                    string pan = "";
                    foreach (string pair in url.Query.TrimStart('?').Split('&'))
                        if (pair.StartsWith("PAN=")) pan = Uri.UnescapeDataString(pair.Substring(4));
                    if (!PanForm.IsMatch(pan)) body = "Invalid PAN";
                }
                byte[] bytes = Encoding.UTF8.GetBytes(body);
                byte[] headers = Encoding.ASCII.GetBytes($"HTTP/1.1 {status}\r\nContent-Type: text/plain\r\nContent-Length: {bytes.Length}\r\nConnection: close\r\n\r\n");
                stream.Write(headers);
                stream.Write(bytes);
            }
            catch (IOException) { }
            catch (SocketException) { }
        }
    }

    /// <summary>Reads the request line and headers, up to the blank line.</summary>
    static string ReadHead(NetworkStream stream)
    {
        var head = new StringBuilder();
        int b;
        while ((b = stream.ReadByte()) >= 0)
        {
            head.Append((char)b);
            if (head.Length >= 4 && head.ToString(head.Length - 4, 4) == "\r\n\r\n") break;
            if (head.Length > 65536) break;
        }
        return head.ToString();
    }
}
