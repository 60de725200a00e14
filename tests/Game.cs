using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;

/// <summary>Opens a scene the way the example does, from a clean state.</summary>
static class Game
{
    public static Play Open(string scene, int phase = 0, int seed = 1, string language = "eng")
    {
        PlayerPrefs.DeleteAll();
        if (language != null) PlayerPrefs.SetString("Language", language);
        if (phase != 0) PlayerPrefs.SetInt("Phase", phase);
        Time.timeScale = 1f;
        Advertisement.isInitialized = false;
        Store.Clear();
        Random.InitState(seed);
        return new Play(scene);
    }

    public static T Get<T>(string name) where T : class
    {
        return Scenes.Find(name).GetComponent<T>();
    }

    public static string Text(string name)
    {
        return Get<UnityEngine.UI.Text>(name).text;
    }

    /// <summary>Runs the commands, one a line; fails on one that was refused.</summary>
    public static string Do(this Play play, params string[] commands)
    {
        string all = "";
        foreach (string c in commands)
        {
            string output = play.Do(c);
            Xunit.Assert.DoesNotContain("not a pressable", output);
            Xunit.Assert.DoesNotContain("not shown", output);
            all += output;
        }
        return all;
    }

    public static bool Shown(string name)
    {
        return Scenes.Find(name).activeInHierarchy;
    }
}
