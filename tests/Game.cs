using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;

/// <summary>Opens a scene the way the example does, from a clean state.</summary>
static class Game
{
    public static Play Open(string scene, int phase = 0, int seed = 1)
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetString("Language", "eng");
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

    public static bool Shown(string name)
    {
        return Scenes.Find(name).activeInHierarchy;
    }
}
