// Runs the server stand-in on 127.0.0.1 at the port given on the command line (18080 if none),
// until the process is stopped.
using System;
using System.Threading;

static class Program
{
    static void Main(string[] args)
    {
        using (var server = new HomeServer(args.Length > 0 ? int.Parse(args[0]) : 18080))
        {
            Console.WriteLine("home server stand-in at " + server.Address);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
