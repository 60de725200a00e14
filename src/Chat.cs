/*
 * Plays a scripted two-column chat on a UI panel, then ends it in one of two ways. Start fills the
 * message strings for the language stored in PlayerPrefs. Chat_start and Chat_end_start then
 * schedule the Message_ steps by time delay. Each step plays a sound and rearranges which of the
 * eight bubble images are shown and which string sits in each text. Chat_start ends in the
 * Start_light/End_light flicker, which calls MainMenu_main.History_exit, while Chat_end_start ends
 * in Chat_end_end, which calls End_scene_main.Continue_end; both components are fetched from this
 * same GameObject.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class Chat : MonoBehaviour
{
    public GameObject Chat_GUI;
    /// <summary>
    /// Counts the light-off flashes in Start_light; the loop stops when it reaches 10, so with i at
    /// 0 when the flicker begins there are ten flashes.
    /// </summary>
    public int i;
    public bool light;
    public GameObject light_bg;

    /// <summary>
    /// Assigned in Start, so Chat_start, Chat_end_start and every Message_ step rely on Start
    /// having run before they are called.
    /// </summary>
    private AudioSource audio;
    /// <summary>
    /// Message_2, _4, _6, _7, _9 and Message_4_end play wats_sound; Chat_start and Message_1, _3,
    /// _5, _8 play wats_send; zamyk plays on each light flash and when the chat closes.
    /// </summary>
    public AudioClip wats_sound;
    public AudioClip zamyk;
    public AudioClip wats_send;


    /// <summary>
    /// image_1_* and text_1_* are the four slots of the first column, image_2_* and text_2_* those
    /// of the second; a slot is visible only while its image is active, and each step rewrites the
    /// texts so earlier lines move to other slots.
    /// </summary>
    public GameObject image_1_1;
    public GameObject image_1_2;
    public GameObject image_1_3;
    public GameObject image_1_4;
    public Text text_1_1;
    public Text text_1_2;
    public Text text_1_3;
    public Text text_1_4;

    public GameObject image_2_1;
    public GameObject image_2_2;
    public GameObject image_2_3;
    public GameObject image_2_4;
    public Text text_2_1;
    public Text text_2_2;
    public Text text_2_3;
    public Text text_2_4;

    /// <summary>
    /// message_1_* fill the first column and message_2_* the second; the inspector values stay
    /// unless Start matches a language key.
    /// </summary>
    public string message_1_1;
    public string message_1_2;
    public string message_1_3;
    public string message_1_4;

    public string message_2_1;
    public string message_2_2;
    public string message_2_3;
    public string message_2_4;
    public string message_2_5;

    /// <summary>
    /// Shown by Message_4_end in place of message_2_2; otherwise that step repeats Message_4.
    /// </summary>
    public string message_2_2_end;

    public GameObject wats_close;

    // Start is called before the first frame update
    void Start()
    {
        audio = gameObject.GetComponent<AudioSource>();

        // Each language block overwrites all ten strings; a missing or unrecognised Language key
        // matches no block and leaves the inspector strings in place.
        if (PlayerPrefs.GetString("Language", string.Empty) == "rus")
        {
            message_1_1 = "Привет";
            message_1_2 = "Ты реальна?";
            message_1_3 = "Ахах, ну да, конечно!";
            message_1_4 = "Что?? Стоп, как ты узнала?";


            message_2_1 = "Привет.";
            message_2_2 = "Я знаю все о тебе..";
            message_2_3 = "Ты ночной администратор.";
            message_2_4 = "И заряжаешь сервера ночью.";
            message_2_5 = "Давай сыграем, подожди...";

            message_2_2_end = "Нет.";
        }

        if (PlayerPrefs.GetString("Language", string.Empty) == "eng")
        {
            message_1_1 = "Hello";
            message_1_2 = "Are you real?";
            message_1_3 = "Ahah, come on, stop kidding me!";
            message_1_4 = "What?? Stop, how do you know?";


            message_2_1 = "Hello.";
            message_2_2 = "I know everything about you..";
            message_2_3 = "You work as overnight admin";
            message_2_4 = "And support the servers at night";
            message_2_5 = "Let's play, wait...";

            message_2_2_end = "No.";
        }

        if (PlayerPrefs.GetString("Language", string.Empty) == "port")
        {
            message_1_1 = "Olá";
            message_1_2 = "Você é real?";
            message_1_3 = "Ahah, vamos lá, pare de brincar!";
            message_1_4 = "O que?? Pare, como você sabe?";


            message_2_1 = "Olá.";
            message_2_2 = "Eu sei tudo sobre você..";
            message_2_3 = "Você trabalha como admin nocturno";
            message_2_4 = "E apoiar os servidores à noite";
            message_2_5 = "Vamos brincar, espere...";

            message_2_2_end = "Não.";
        }

        if (PlayerPrefs.GetString("Language", string.Empty) == "span")
        {
            message_1_1 = "Hola";
            message_1_2 = "¿Eres real?";
            message_1_3 = "¡Ajá, vamos, deja de bromear!";
            message_1_4 = "¿¿Qué?? Para, ¿cómo lo sabes?";


            message_2_1 = "Hola.";
            message_2_2 = "Sé todo sobre ti..";
            message_2_3 = "Usted trabaja como admin nocturno";
            message_2_4 = "Y servidores de apoyo en la noche";
            message_2_5 = "Vamos a jugar, espera...";

            message_2_2_end = "No.";
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Shorter script: Message_2 runs at once, then Message_3 after 3 s, Message_4_end after 10 s
    /// and Chat_end_end after 15 s. It does not activate Chat_GUI itself.
    /// </summary>
    public void Chat_end_start()
    {
        Message_2();

        // The three delays are all counted from this call, not from one another.
        InvokeRepeating("Message_3", 3, 0);
        InvokeRepeating("Message_4_end", 10, 0);
        InvokeRepeating("Chat_end_end", 15, 0);

    }

    /// <summary>
    /// Same slot layout as Message_4; only the second column's slot 1 text differs.
    /// </summary>
    void Message_4_end()
    {
        audio.PlayOneShot(wats_sound);

        image_1_1.SetActive(false);
        image_1_2.SetActive(true);
        image_1_3.SetActive(false);
        image_1_4.SetActive(true);
        text_1_4.text = message_1_1;
        text_1_2.text = message_1_2;

        image_2_1.SetActive(true);
        image_2_2.SetActive(false);
        image_2_3.SetActive(true);
        text_2_3.text = message_2_1;
        text_2_1.text = message_2_2_end;
    }

    /// <summary>
    /// Hides the panel and hands off to Continue_end on this GameObject, which moves the monster
    /// and switches on the end area.
    /// </summary>
    void Chat_end_end()
    {

        Chat_GUI.SetActive(false);
        audio.PlayOneShot(zamyk);

        gameObject.GetComponent<End_scene_main>().Continue_end();

    }

    /// <summary>
    /// Opens the panel and queues the full script, with every delay counted from this call:
    /// Message_1 at 4 s through Message_9 at 38 s, then the flicker at 42 s.
    /// </summary>
    public void Chat_start()
    {

        audio.PlayOneShot(wats_send);

        Chat_GUI.SetActive(true);

        InvokeRepeating("Message_1", 4, 0);
        InvokeRepeating("Message_2", 8, 0);
        InvokeRepeating("Message_3", 10, 0);
        InvokeRepeating("Message_4", 16, 0);
        InvokeRepeating("Message_5", 19, 0);
        InvokeRepeating("Message_6", 26, 0);
        InvokeRepeating("Message_7", 29, 0);
        InvokeRepeating("Message_8", 33, 0);
        InvokeRepeating("Message_9", 38, 0);
        InvokeRepeating("Start_light", 42, 0);

    }

    /// <summary>
    /// First bubble; only slot 1 of the first column becomes visible.
    /// </summary>
    void Message_1()
    {
        audio.PlayOneShot(wats_send);

        image_1_1.SetActive(true);
        text_1_1.text = message_1_1;
        wats_close.SetActive(true);
    }
    /// <summary>
    /// message_1_1 moves from slot 1 to slot 2 of the first column, and the second column's slot 1
    /// receives message_2_1.
    /// </summary>
    void Message_2()
    {
        audio.PlayOneShot(wats_sound);

        image_1_1.SetActive(false);
        image_1_2.SetActive(true);
        text_1_2.text = message_1_1;

        image_2_1.SetActive(true);
        text_2_1.text = message_2_1;
    }
    /// <summary>
    /// From here the column that gains a line uses slots 1 and 3, newest in slot 1. The other
    /// column moves its lines to slots 2 and 4, so the two columns alternate rows at each step.
    /// </summary>
    void Message_3()
    {
        audio.PlayOneShot(wats_send);

        image_1_1.SetActive(true);
        image_1_2.SetActive(false);
        image_1_3.SetActive(true);
        text_1_3.text = message_1_1;
        text_1_1.text = message_1_2;

        image_2_1.SetActive(false);
        image_2_2.SetActive(true);
        text_2_2.text = message_2_1;
    }
    /// <summary>
    /// Second column's turn: its lines take slots 1 and 3, and the first column's lines drop to
    /// slots 4 and 2.
    /// </summary>
    void Message_4()
    {
        audio.PlayOneShot(wats_sound);

        image_1_1.SetActive(false);
        image_1_2.SetActive(true);
        image_1_3.SetActive(false);
        image_1_4.SetActive(true);
        text_1_4.text = message_1_1;
        text_1_2.text = message_1_2;

        image_2_1.SetActive(true);
        image_2_2.SetActive(false);
        image_2_3.SetActive(true);
        text_2_3.text = message_2_1;
        text_2_1.text = message_2_2;
    }
    /// <summary>
    /// First column's turn again: message_1_3 enters slot 1 and message_1_2 drops to slot 3.
    /// </summary>
    void Message_5()
    {
        audio.PlayOneShot(wats_send);

        image_1_1.SetActive(true);
        image_1_2.SetActive(false);
        image_1_3.SetActive(true);
        image_1_4.SetActive(false);
        text_1_1.text = message_1_3;
        text_1_3.text = message_1_2;

        image_2_1.SetActive(false);
        image_2_2.SetActive(true);
        image_2_3.SetActive(false);
        image_2_4.SetActive(true);
        text_2_4.text = message_2_1;
        text_2_2.text = message_2_2;
    }
    /// <summary>
    /// The second column gets its third line, message_2_3, in slot 1.
    /// </summary>
    void Message_6()
    {
        audio.PlayOneShot(wats_sound);

        image_1_1.SetActive(false);
        image_1_2.SetActive(true);
        image_1_3.SetActive(false);
        image_1_4.SetActive(true);
        text_1_2.text = message_1_3;
        text_1_4.text = message_1_2;

        image_2_1.SetActive(true);
        image_2_2.SetActive(false);
        image_2_3.SetActive(true);
        image_2_4.SetActive(false);
        text_2_1.text = message_2_3;
        text_2_3.text = message_2_2;
    }
    /// <summary>
    /// The second column sends twice in a row here. It takes slots 1, 2 and 4 from newest to
    /// oldest, and the first column keeps only message_1_3, in slot 3.
    /// </summary>
    void Message_7()
    {
        audio.PlayOneShot(wats_sound);

        image_1_1.SetActive(false);
        image_1_2.SetActive(false);
        image_1_3.SetActive(true);
        image_1_4.SetActive(false);
        text_1_3.text = message_1_3;

        image_2_1.SetActive(true);
        image_2_2.SetActive(true);
        image_2_3.SetActive(false);
        image_2_4.SetActive(true);
        text_2_1.text = message_2_4;
        text_2_2.text = message_2_3;
        text_2_4.text = message_2_2;
    }
    /// <summary>
    /// First column answers with message_1_4 in slot 1; the second column keeps its two latest
    /// lines in slots 2 and 3.
    /// </summary>
    void Message_8()
    {
        audio.PlayOneShot(wats_send);

        image_1_1.SetActive(true);
        image_1_2.SetActive(false);
        image_1_3.SetActive(false);
        image_1_4.SetActive(true);
        text_1_1.text = message_1_4;
        text_1_4.text = message_1_3;

        image_2_1.SetActive(false);
        image_2_2.SetActive(true);
        image_2_3.SetActive(true);
        image_2_4.SetActive(false);
        text_2_2.text = message_2_4;
        text_2_3.text = message_2_3;
    }
    /// <summary>
    /// Last chat step: the second column again fills three slots, with message_2_5 newest in slot
    /// 1. The first column keeps only message_1_4, in slot 2.
    /// </summary>
    void Message_9()
    {
        audio.PlayOneShot(wats_sound);

        image_1_1.SetActive(false);
        image_1_2.SetActive(true);
        image_1_3.SetActive(false);
        image_1_4.SetActive(false);
        text_1_2.text = message_1_4;

        image_2_1.SetActive(true);
        image_2_2.SetActive(false);
        image_2_3.SetActive(true);
        image_2_4.SetActive(true);
        text_2_1.text = message_2_5;
        text_2_3.text = message_2_4;
        text_2_4.text = message_2_3;
    }

    /// <summary>
    /// Works with End_light as a loop: light off, count, play zamyk, then End_light after a random
    /// 0.1–0.3 s. End_light turns the light back on and calls this again after another 0.1–0.3 s,
    /// so ten cycles take roughly 2–6 s before History_exit.
    /// </summary>
    void Start_light()
    {
        if (i < 10)
        {
            light_bg.SetActive(false);
            i = i + 1;
            audio.PlayOneShot(zamyk);
            InvokeRepeating("End_light", UnityEngine.Random.Range(0.1f, 0.3f), 0);
        }
        else
        {
            // Leaves the light on before exiting through MainMenu_main on this GameObject.
            light_bg.SetActive(true);
            gameObject.GetComponent<MainMenu_main>().History_exit();
        }

    }

    void End_light()
    {
        light_bg.SetActive(true);
        InvokeRepeating("Start_light", UnityEngine.Random.Range(0.1f, 0.3f), 0);
    }
}
