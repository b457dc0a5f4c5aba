using System;
using System.IO;

namespace Example
{
    public static class Program
    {
        /// <summary>Starts the game at Menu_shu and takes commands, one a line, from standard input.</summary>
        public static void Main(string[] args)
        {
            string data = args.Length > 1 && args[0] == "--data" ? args[1]
                : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "example-player");
            Host.Boot(data);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (!Host.Exec(line, Console.Out)) return;
            }
            Host.Exec("quit", Console.Out);
        }
    }
}
