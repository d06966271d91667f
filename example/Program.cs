using System;

public static class Program
{
    public static void Main()
    {
        Commands.Start();
        string line;
        while ((line = Console.ReadLine()) != null)
            if (!Commands.Execute(line))
                break;
    }
}
