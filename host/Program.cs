// The start of the game: options, then one command a line from standard input (see Session).
using System;

namespace Host
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string data = "gamedata", build = "Free";
            int seed = 1;
            // Arguments are read in name/value pairs. A trailing name with no value is ignored,
            // because i + 1 must still be within the array.
            for (int i = 0; i + 1 < args.Length; i += 2)
                switch (args[i])
                {
                    case "--data": data = args[i + 1]; break;
                    case "--build": build = args[i + 1]; break;
                    // int.Parse throws on a value that is not a whole number, so the program stops
                    // before any session starts.
                    case "--seed": seed = int.Parse(args[i + 1]); break;
                    // Any unknown option prints a message and ends Main without creating a
                    // Session.
                    default: Console.Error.WriteLine("unknown option " + args[i]); return;
                }
            var session = new Session(data, build, seed);
            string line;
            // Reads one line at a time until the session sets Quit or standard input ends.
            // Execute's result is written exactly as returned, with no newline added.
            while (!session.Quit && (line = Console.ReadLine()) != null)
                Console.Out.Write(session.Execute(line));
            // When input ends without a quit command, a quit is still sent so the session runs its
            // shutdown.
            if (!session.Quit) session.Execute("quit");
        }
    }
}
