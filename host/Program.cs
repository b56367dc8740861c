// The start: `dotnet run --project host -- --device tablet|phone`. Builds the scene for the device, then reads
// one command a line from standard input (see README) and runs frames; the app's log goes to standard output.
using System;

namespace Host
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string device = "tablet", url = null;
            for (int i = 0; i + 1 < args.Length; i++)
                if (args[i] == "--device") device = args[i + 1];
                else if (args[i] == "--url") url = args[i + 1];
            if (device != "tablet" && device != "phone")
            {
                Console.Error.WriteLine("usage: Host --device tablet|phone [--url LINK]");
                return 2;
            }
            Player player = Player.Start(device, url);
            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
                Console.Write(player.Run(line));
            return 0;
        }
    }
}
