// Stand-in for the acquisition server (a device server not in this repository): starts the
// services on the base address given on the command line and runs until Enter is pressed.
namespace AcquisitionServer
{
    using System;
    using System.Threading;

    /// <summary>
    /// The console entry point.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Starts the stand-in server.
        /// </summary>
        /// <param name="args">The base address, such as net.tcp://localhost:8750/.</param>
        /// <returns>0, or 2 when the base address is missing or not a URI.</returns>
        public static int Main(string[] args)
        {
            if (args.Length != 1 || !Uri.TryCreate(args[0], UriKind.Absolute, out var baseAddress))
            {
                Console.Error.WriteLine("Usage: mono AcquisitionServer.exe net.tcp://localhost:<port>/");
                return 2;
            }

            using (var server = new AcquisitionServer(baseAddress))
            {
                foreach (var address in server.Addresses)
                {
                    Console.WriteLine("Listening on {0}", address);
                }

                Console.WriteLine("Press Enter to stop.");
                if (Console.ReadLine() == null)
                {
                    // No console input (started in the background): run until killed.
                    Thread.Sleep(Timeout.Infinite);
                }
            }

            return 0;
        }
    }
}
