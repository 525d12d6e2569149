// Stand-in for the game's main server and room server: dotnet run --project stubs/GameServer -- PORT SCRIPT
using System;
using System.IO;

public static class Program
{
    public static void Main(string[] args)
    {
        ScriptServer server = new ScriptServer(int.Parse(args[0]), File.ReadAllText(args[1]), Console.Out);
        Console.WriteLine("listening on 127.0.0.1:" + server.Port);
        server.Run();
    }
}
