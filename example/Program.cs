// Starts the game at its first scene and reads typed input, one command a line, until its end.
using System;
using System.IO;
using UnityEngine;

namespace Example
{
    public static class Program
    {
        public static void Main()
        {
            PlayerPrefs.Load(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "platformer", "PlayerPrefs.txt"));
            Host.Boot();
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                Host.Run(line);
            }
        }
    }
}
