// Starts the amplifier stand-in: dotnet run --project stubs/EpisodeAmp -- USERNAME PASSWORD
using System;
using System.Threading;
using EpisodeAmp;

if (args.Length != 2)
{
    Console.WriteLine("usage: dotnet run --project stubs/EpisodeAmp -- USERNAME PASSWORD");
    return 1;
}
using Amplifier amplifier = new Amplifier(args[0], args[1]);
Console.WriteLine("Episode EA-RSP stand-in listening on 127.0.0.1:8080");
Thread.Sleep(Timeout.Infinite);
return 0;
