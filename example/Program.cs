// The start: dotnet run --project example -- IP_ADDRESS USERNAME PASSWORD
// Does the processor's part for the v1.3 module, then reads typed lines until its input ends:
// NAME or NAME INDEX pushes and releases a digital input, NAME INDEX VALUE sets an analog input.
using System;
using Example;

if (args.Length != 3)
{
    Console.WriteLine("usage: dotnet run --project example -- IP_ADDRESS USERNAME PASSWORD");
    return 1;
}
using ModuleHost host = new ModuleHost(args[0], args[1], args[2], Console.WriteLine);
for (string line; (line = Console.ReadLine()) != null; )
{
    string message = host.Drive(line);
    if (message != null)
        Console.WriteLine(message);
}
return 0;
