using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

// Runs stubs/MapServer on a free loopback port, serving a folder of its own.
public sealed class MapServerFixture : IDisposable
{
    readonly Process process;
    public readonly int Port;
    public readonly string Folder = Directory.CreateTempSubdirectory().FullName;

    public MapServerFixture()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        Port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        string server = Path.Combine(AppContext.BaseDirectory, "MapServer.dll");
        process = Process.Start(new ProcessStartInfo("dotnet", $"\"{server}\" {Port} \"{Folder}\"") { RedirectStandardOutput = true });
        process.StandardOutput.ReadLine(); // listening
    }

    // The request line that the server printed for the next request it served.
    public string NextRequest()
    {
        Task<string> line = process.StandardOutput.ReadLineAsync();
        return line.Wait(TimeSpan.FromSeconds(10)) ? line.Result : null;
    }

    public void Dispose()
    {
        process.Kill();
        Directory.Delete(Folder, true);
    }
}
