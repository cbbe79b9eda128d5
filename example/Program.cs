// Starts the game: loads scene_game and reads typed lines from standard input, one action a line,
// until `quit` or the end of the input.
using System;

public static class Program
{
    public static void Main()
    {
        Host.Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            var answer = Host.Run(line);
            if (answer == null)
            {
                break;
            }
            if (answer.Length > 0)
            {
                Console.WriteLine(answer);
            }
        }
    }
}
