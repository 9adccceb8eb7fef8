// Starts the game at its first scene and reads typed input, one command a line, until its end,
// which quits the game: the preferences are saved then, as Unity saves them when it quits.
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
            PlayerPrefs.Save();
        }
    }
}
