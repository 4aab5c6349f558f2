// Example caller: groups the clips of an archive and writes one clip list per group.
using System;
using System.IO;
using LORVIVIO.Suite.Clips;

if (args.Length != 2)
{
    Console.Error.WriteLine("usage: dotnet run --project example -- <clips.zip> <outputDir>");
    return 1;
}

ClipManager.Initialise(args[0]);
Directory.CreateDirectory(args[1]);
ClipManager.SerialiseClipLists(args[1]);
return 0;
