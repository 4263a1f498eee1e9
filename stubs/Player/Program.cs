/*
 * Stand-in for the Unity player: starts the game, then plays one typed command a line from
 * standard input until it ends.
 */
using System;

public static class Program
{
    public static void Main()
    {
        Host host = new Host();
        Console.Write(host.Boot());
        string line;
        while ((line = Console.ReadLine()) != null)
            Console.Write(host.Execute(line));
    }
}
