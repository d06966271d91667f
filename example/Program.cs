using System;

public static class Program
{
    // dotnet run --project example [-- WIDTH HEIGHT]: the screen's size, 1280 x 800 when none is given.
    public static int Main(string[] args)
    {
        int width = 1280, height = 800;
        if (args.Length != 0 && (args.Length != 2 || !int.TryParse(args[0], out width) || !int.TryParse(args[1], out height) || width <= 0 || height <= 0))
        {
            Console.Error.WriteLine("usage: dotnet run --project example [-- WIDTH HEIGHT]");
            return 2;
        }
        Commands.Start(width, height, "PlayerPrefs.txt");
        string line;
        while ((line = Console.ReadLine()) != null)
            if (!Commands.Execute(line))
                break;
        return 0;
    }
}
