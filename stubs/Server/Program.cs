// Stands in for the remote server of the program, which cannot be had: `dotnet run --project stubs/Server -- <port>`
// serves the wire protocol of 002 ProtoCommunicationChannel on http://127.0.0.1:<port>/ until Enter or Ctrl+C.
namespace Server;

public static class Program
{
    public static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 5000;
        using StubServer server = StubServer.Start(port, args.Length > 1 ? args[1] : null);
        Console.WriteLine("Stand-in server listening on " + server.Url);
        ManualResetEventSlim stop = new ManualResetEventSlim();
        Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
        if (!Console.IsInputRedirected) Task.Run(() => { Console.ReadLine(); stop.Set(); });
        stop.Wait();
    }
}
