using System;

// Starts the game at its main menu and reads one command a line until Quit or the end of input.
public static class Program
{
    public static void Main()
    {
        Host.Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            if (!Host.Do(line))
                break;
        }
    }
}
