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
        if (phase != 0)
        {
            PlayerPrefs.SetInt("Phase", phase);
            PlayerPrefs.SetInt("Hour", phase);
        }
        Time.timeScale = 1f;
        Advertisement.isInitialized = false;
        Advertisement.notReady.Clear();
        Store.Clear();
        AudioSource.played.Clear();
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

    /// <summary>Types the commands, one a line, as into the example; fails on one that was refused.</summary>
    public static string Type(this Play play, params string[] commands)
    {
        string all = "";
        foreach (string c in commands)
        {
            string output = play.Do(c, out string refused);
            Xunit.Assert.True(refused == null, c + ": " + output);
            all += output;
        }
        return all;
    }

    /// <summary>Types a command that the example must refuse; returns its answer.</summary>
    public static string Refused(this Play play, string command)
    {
        play.Do(command, out string refused);
        Xunit.Assert.NotNull(refused);
        return refused;
    }

    /// <summary>
    /// Plays as a careful player would: hides at the safepoint in a blackout and repairs a
    /// breakdown at once.
    /// </summary>
    public static void Survive(this Play play, float seconds)
    {
        Brake_point brake = Get<Brake_point>("Main");
        Light_problem light = Get<Light_problem>("Main");
        PC_main_script pc = Get<PC_main_script>("PC");
        Player_script player = Get<Player_script>("player");
        for (float t = 0; t < seconds && UnityEngine.SceneManagement.SceneManager.active == "SampleScene"; t += 0.5f)
        {
            if (brake.broken && !brake.fix && !light.light_pr && pc.GetComponent<UnityEngine.Collider>() != null) play.Repair();
            for (int i = 1; i <= 3 && !light.light_pr; i++)
            {
                Server server = Get<Server>("server_" + i);
                if (server.load > 0.45f || server.banned || server.isBroken) continue;
                play.Type("enter player server_" + i, "down use_button 0 0", "wait 2", "up use_button", "exit player server_" + i);
                t += 2;
            }
            if (light.light_pr && !player.isSafe && pc.safepoint > 0) play.Type("enter player Safe" + pc.safepoint);
            EngineLoop.Run(0.5f);
        }
    }

    /// <summary>Repairs the broken server at the PC with the code it shows.</summary>
    public static void Repair(this Play play)
    {
        Brake_point brake = Get<Brake_point>("Main");
        play.Type("enter player PC", "down use_button 0 0", "up use_button", "exit player PC", "click Repair_bg_" + brake.brokenPoint);
        foreach (UnityEngine.UI.Text digit in brake.textToEnter) play.Type("click " + Key(digit.text));
    }

    /// <summary>The keypad key that shows the digit.</summary>
    public static string Key(string digit)
    {
        for (int i = 0; i < 10; i++)
        {
            if (Text("key_" + i + "_label") == digit) return "key_" + i;
        }
        return null;
    }

    public static bool Shown(string name)
    {
        return Scenes.Find(name).activeInHierarchy;
    }
}
