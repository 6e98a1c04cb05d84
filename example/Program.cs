using System;
using UnityEngine;

/// <summary>
/// Plays Unity's part: loads the game scene, or the demo scene with the argument "demo", then
/// takes one click or key a line from standard input and prints what the screen would show.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        bool quit = false;
        Application.quitting += () => quit = true;
        ExampleScene scene = args.Length > 0 && args[0] == "demo" ? new DemoScene() : new GameScene();
        Console.WriteLine(scene.Show());
        string line;
        while (!quit && (line = Console.ReadLine()) != null) {
            Console.WriteLine("> " + line);
            string refused = scene.Click(line);
            if (!quit) {
                Console.WriteLine(refused ?? scene.Show());
            }
        }
    }
}
