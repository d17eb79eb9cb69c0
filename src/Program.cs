using System;
using UnityEngine;

// The start: registers the scenes built in code, loads the title and hands standard input to the player.
public static class Program
{
    public static void RegisterScenes()
    {
        Player.RegisterScene("title", TitleScene.Build);
        Player.RegisterScene("main", MainScene.Build);
    }

    public static void Main()
    {
        RegisterScenes();
        Player.LoadScene("title");
        Player.Run(Console.In, Console.Out);
    }
}
