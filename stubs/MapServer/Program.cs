// Stand-in for the server's map.axd handler: `MapServer PORT FOLDER` listens on 127.0.0.1:PORT and
// answers a GET whose query has t=result and a RequestID with FOLDER/<RequestID>.xml, the map data
// stored for that request, or 404 when there is none. It prints each request that it serves.
using System;
using System.IO;
using System.Net;

namespace MapServer
{
    static class Program
    {
        static void Main(string[] args)
        {
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + args[0] + "/");
            listener.Start();
            Console.WriteLine("map.axd stand-in listening on http://127.0.0.1:" + args[0] + "/, serving " + args[1]);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                HttpListenerRequest request = context.Request;
                string file = Path.Combine(args[1], request.QueryString["RequestID"] + ".xml");
                bool found = request.HttpMethod == "GET" && request.QueryString["t"] == "result"
                    && request.QueryString["RequestID"] != null && File.Exists(file);
                context.Response.StatusCode = found ? 200 : 404;
                Console.WriteLine(request.HttpMethod + " " + request.RawUrl + " " + context.Response.StatusCode);
                if (found)
                {
                    byte[] body = File.ReadAllBytes(file);
                    context.Response.ContentType = "text/xml; charset=utf-8";
                    context.Response.OutputStream.Write(body, 0, body.Length);
                }
                context.Response.Close();
            }
        }
    }
}
