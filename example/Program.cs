// Starts the example: dotnet run --project example -- MODE [device], then one command a line.
using System;
using System.Linq;

string[] modes = { "TimeAttackMode", "TargetMode", "RandomMode" };
if (args.Length == 0 || !modes.Contains(args[0]) || args.Skip(1).Any(a => a != "device"))
{
    Console.Error.WriteLine("usage: dotnet run --project example -- TimeAttackMode|TargetMode|RandomMode [device]");
    return 2;
}
GameScene scene = new GameScene(args[0], args.Length > 1);
for (string line; (line = Console.ReadLine()) != null;)
    if (line.Trim() != "")
        Console.WriteLine("> " + line + "\n" + scene.Do(line));
return 0;
