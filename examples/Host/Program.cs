// The start: does the engine's part at start-up and no more. It calls every
// [RuntimeInitializeOnLoadMethod] method of the game assembly (licence and data start-up), prints
// what start-up produced and ends through GameManager.OnApplicationQuit().
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        EngineHost.RunRuntimeInitializeMethods(typeof(GameManager).Assembly);

        Console.WriteLine("Licence:  " + (ProductManager.IsActivated() ? "activated, ID " + ProductManager.GetLicense().GetActivationID() : "none, demo version"));
        Console.WriteLine("Data:     " + GameManager.GetApplicationDataPath());
        Console.WriteLine("Profiles: " + string.Join(", ", ProfileRepository.GetInstance().FindAll().Select(profile => profile.GetName())));
        Console.WriteLine("Language: " + GameManager.GetLanguage().GetEnglishName() + " (" + GameManager.GetLanguage().GetId() + ")");
        foreach (GameCategory category in GameCategoryRepository.GetInstance().FindAll())
        {
            Console.WriteLine("Category " + category.GetId() + ": " + string.Join(", ", category.GetGames().Select(g => g.GetId() + (g.IsFullVersionAvailable() ? "" : " (demo)"))));
        }

        GameManager.OnApplicationQuit();
    }
}
