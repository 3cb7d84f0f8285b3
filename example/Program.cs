using System;
using System.Linq;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// dotnet run --project example -- &lt;scene&gt; [step ...]
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            // An unknown scene name also lands here. Exit code 2 marks a usage error, so it
            // differs from the 0 of a finished run.
            if (args.Length == 0 || !Scenes.All.ContainsKey(args[0]))
            {
                Console.WriteLine($"usage: <scene> [step ...]; scenes: {string.Join(", ", Scenes.All.Keys)}");
                return 2;
            }

            var runner = new Runner(args[0]);
            // Steps run in the order given. Each is echoed first, so a "step skipped" line follows
            // its own step.
            foreach (var step in args.Skip(1))
            {
                Console.WriteLine($"> {step}");
                runner.Step(step);
            }

            Console.Write(runner.Print());
            return 0;
        }
    }
}
