/*
 * Directs the game's timeline. Start applies the stored language, then either plays the intro
 * camera zoom for a fresh game or resumes the saved phase. Each phase method sets server speeds,
 * the per-event durations and the range_a–range_b delay window, saves progress and schedules the
 * next phase after 60 × secondEqual seconds. Check_event picks the next event or combination and
 * schedules it, and event components and end timers call Check_event again when they finish, which
 * forms a loop. After phase 6 a chain of timed calls plays the ending and loads the end scene.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Purchasing;



public class Events : MonoBehaviour
{
    public GameObject event1;
    public GameObject event2;
    public GameObject event3;
    public GameObject event4;
    public GameObject show_button;
    public GameObject safe_text;
    public GameObject saving_text;
    public GameObject use_button;
    public GameObject PC_monitor;
    public GameObject PC;
    /// <summary>
    /// Set while Do_combination's events run; Check_event schedules nothing new until
    /// End_combination clears it.
    /// </summary>
    public bool isCombDoing;

    public GameObject[] servers = new GameObject[3];
    public Image show_events_button;
    Color tempColor;

    /// <summary>
    /// Current phase, 0 to 6; Saving stores it as "Phase" and Start reads it back.
    /// </summary>
    public int phase;
    /// <summary>
    /// Do_event reads this when it runs, not when it is scheduled: 1 Light_problem, 2
    /// Monster_light_problem, 3 Brake_point, 4 fast discharge.
    /// </summary>
    public int event_number;
    public int combination_number;
    public int fast_discharging_number;
    /// <summary>
    /// Speed the discharging server had before Start_fast_discharging changed it; restored
    /// afterwards.
    /// </summary>
    public float saved_server_speed;
    public float first_zamyk;
    public float second_zamyk;
    /// <summary>
    /// Copied from Time_main in Start and used to scale phase lengths, delays and the
    /// remaining-time check.
    /// </summary>
    public float secondEqual;
    public float time;
    /// <summary>
    /// Bounds of the random delay Check_event waits before the next event or combination.
    /// </summary>
    public float range_a;
    public float range_b;
    /// <summary>
    /// True from End_1 until the end door is opened; while it is set, Knocking keeps rescheduling
    /// itself.
    /// </summary>
    public bool ending;
    /// <summary>
    /// Set by End_2; Update uses it once to move the monster to ap10.
    /// </summary>
    public bool monster_end;
    public AudioClip knock;
    public AudioClip door_sound;
    public AudioClip din;
    public AudioClip creepy_sound;
    public GameObject End_door;
    public AudioClip scream;
    /// <summary>
    /// Starts as the main character's AudioSource and is switched to End_door's in End_3, so every
    /// later sound plays from the door.
    /// </summary>
    AudioSource audio;
    public Rigidbody player_rig;
    public GameObject fixed_joystick;
    public GameObject touch_field;
    public GameObject cursor;
    public GameObject time_text;
    public GameObject loadbar_1;
    public GameObject loadbar_2;
    public GameObject loadbar_3;
    public GameObject light_problem_bg;
    public GameObject end_bg;
    public GameObject wats;
    public Transform monster;
    public Transform ap10;
    public bool starting;
    public AudioClip PC_on;
    public GameObject main_character;

    public Text run_text;
    public Text check_text;

    public GameObject momo_screamer;
    public GameObject support_GUI;

    public bool no_ads;
    public GameObject ads_text;

    /// <summary>
    /// Length of each event at index event_number - 1, so [2] is the breakdown that Brake_point
    /// reads; [4] is checked for combinations. Every phase method replaces the array.
    /// </summary>
    public int[] durations = new int[5];
    public Text sup_text;
    public Text sup_title;



    void Start()
    {
        // Subscribes so that a completed non-consumable purchase runs Support.
        PurchaseManager.OnPurchaseNonConsumable += PurchaseManager_OnPurchaseNonConsumable;



        Debug.Log("" + PlayerPrefs.GetInt("Comp", 1));
        // -1 means the key was never stored, so on a first launch the counter starts at 5.
        if (PlayerPrefs.GetInt("ad_counter", -1) == -1)
        {
            PlayerPrefs.SetInt("ad_counter", 5);
        }
        // Only these four language codes change the texts; any other value leaves the texts the
        // scene already has.
        if (PlayerPrefs.GetString("Language", "") == "rus")
        {
            run_text.text = "БЕГИТЕ К СЕЙВПОИНТУ!";
            check_text.text = "СЕЙВПОИНТ ИЗМЕНИЛСЯ, ПРОВЕРЬ ПК.";
            sup_text.text = "Привет, меня зовут Jaldeno, и я молодой разработчик! Вы можете поддержать меня и мою работу, купив «no-ads» за 1,99$ . Конечно, если вы хотите и можете! Спасибо! Наслаждайтесь игрой!";
            sup_title.text = "Минутку внимания!";
        }

        if (PlayerPrefs.GetString("Language", "") == "eng")
        {
            run_text.text = "RUN TO THE SAVEPOINT!";
            check_text.text = "SAVEPOINT HAS CHANGED, CHECK THE PC.";
            sup_text.text = "Hi, my name is Solbetor and I'm young developer! You can support me and my work by purchasing 'no-ads' for 1.99$ .Of course if you want and if you can! Thank you! Enjoy the game!";
            sup_title.text = "Give me a second!";
        }

        if (PlayerPrefs.GetString("Language", "") == "port")
        {
            run_text.text = "CORRER AO SAVEPOINT!";
            check_text.text = "O SAVEPOINT MUDOU, VERIFIQUE O PC.";
            sup_text.text = "Oi, meu nome é Solbetor e sou jovem desenvolvedor! Você pode apoiar-me e ao meu trabalho comprando 'no-ads' por US $ 1,99. Claro, se você quiser e se puder! Obrigado! Aproveite o jogo!";
            sup_title.text = "Me dê um segundo!";
        }

        if (PlayerPrefs.GetString("Language", "") == "span")
        {
            run_text.text = "¡CORRE EL SAVEPOINT!";
            check_text.text = "SAVEPOINT HA CAMBIADO, COMPRUEBE LA PC.";
            sup_text.text = "Hola, mi nombre es Solbetor y soy joven desarrollador. Puede ayudarme a mí y a mi trabajo comprando 'no anuncios' por 1.99 $. ¡Por supuesto si quieres y si puedes! ¡Gracias! ¡Disfruta el juego!";
            sup_title.text = "Dame un segundo";
        }

        // Must be read before the phase methods below, which multiply their timings by it.
        secondEqual = gameObject.GetComponent<Time_main>().secondEqual;

        tempColor = show_events_button.color;

        audio = main_character.GetComponent<AudioSource>();

        phase = PlayerPrefs.GetInt("Phase", 0);

        // Any saved phase makes the events button fully transparent.
        if (phase != 0)
        {
            tempColor.a = 0f;
            show_events_button.color = tempColor;
        }


        // A fresh game hides the servers and plays the intro; Start_end shows them again.
        if (phase == 0)
        {

            for (int i = 0; i < servers.Length; i++)
            {
                servers[i].SetActive(false);
            }

            Start_first();
        }

        // Resuming: each method PhaseNk(N+1) sets phase to N, so a saved phase 3 reruns Phase3k4
        // and re-enters phase 3.
        if (phase == 1)
        {
            Phase1k2();
        }

        if (phase == 2)
        {
            Phase2k3();
        }

        if (phase == 3)
        {
            Phase3k4();
        }

        if (phase == 4)
        {
            Phase4k5();
        }

        if (phase == 5)
        {
            Phase5k6();
        }

        if (phase == 6)
        {
            Phase6k7();
        }
    }




    /// <summary>
    /// Begins the intro by narrowing the camera to a 1° field of view and hiding the gameplay UI
    /// until the zoom ends.
    /// </summary>
    void Start_first()
    {
        starting = true;
        Camera.main.fieldOfView = 1f;
        PC_monitor.SetActive(false);
        use_button.SetActive(false);
        fixed_joystick.SetActive(false);
        touch_field.SetActive(false);
        cursor.SetActive(false);
        time_text.SetActive(false);
        loadbar_1.SetActive(false);
        loadbar_2.SetActive(false);
        loadbar_3.SetActive(false);
        wats.SetActive(false);

        Starting();
    }

    /// <summary>
    /// Widens the field of view by 0.5° every 0.05 s. Starting from 1°, it reaches 60° after 118
    /// steps, about 5.9 s; it then schedules Start_end two seconds later and stops rescheduling
    /// itself.
    /// </summary>
    void Starting()
    {

        if (starting)
        {
            Camera.main.fieldOfView = Camera.main.fieldOfView + 0.5f;

            if (Camera.main.fieldOfView >= 60f)
            {
                starting = false;
                Camera.main.fieldOfView = 60f;
                InvokeRepeating("Start_end", 2f, 0f);
            }

            InvokeRepeating("Starting", 0.05f, 0f);
        }
    }

    /// <summary>
    /// Ends the intro: plays the power-on sound, shows the servers and UI again, and enters phase
    /// 0.
    /// </summary>
    void Start_end()
    {

        audio.PlayOneShot(PC_on);
        for (int i = 0; i < servers.Length; i++)
        {
            servers[i].SetActive(true);
        }
        PC_monitor.SetActive(true);
        fixed_joystick.SetActive(true);
        touch_field.SetActive(true);
        cursor.SetActive(true);
        time_text.SetActive(true);
        loadbar_1.SetActive(true);
        loadbar_2.SetActive(true);
        loadbar_3.SetActive(true);
        wats.SetActive(true);

        Phase0k1();

    }

    // Update is called once per frame
    void Update()
    {
        // Once the ending has started and the first child's EnterArea reports the player outside
        // area6, the monster moves to ap10 one time only.
        if (monster_end && !gameObject.transform.GetChild(0).GetComponent<EnterArea>().area6)
        {
            monster.position = ap10.position;
            monster_end = false;
        }
    }

    /// <summary>
    /// Phase 0 schedules two events at random times, 10–25 and 35–45 × secondEqual, and Do_event
    /// reads the event_number of 1 set here. Unlike the later phases it neither calls Saving nor
    /// starts Check_event.
    /// </summary>
    void Phase0k1()
    {
        InvokeRepeating("Phase1k2", 60f * secondEqual, 0f);
        if (PlayerPrefs.GetInt("Sup", 0) == 0)
        {
            // The support popup comes 2 s after the next phase begins, and only while "Sup" is 0.
            InvokeRepeating("Support_start", 60f * secondEqual + 2f, 0f);
        }
        for (int i = 0; i < servers.Length; i++)
        {
            servers[i].GetComponent<Server>().speed = 2.5f;
        }
        phase = 0;
        // Comp defaults to 1; with 0, breakdowns and combinations last longer and the delay window
        // is later.
        if (PlayerPrefs.GetInt("Comp", 1) == 1)
        {
            durations = new int[5] { 15, 15, 30, 7, 30 };
            range_a = 19f;
            range_b = 25f;
        }

        if (PlayerPrefs.GetInt("Comp", 1) == 0)
        {
            durations = new int[5] { 15, 15, 45, 7, 45 };
            range_a = 25f;
            range_b = 35f;
        }
        event_number = 1;
        first_zamyk = Random.Range(10f * secondEqual, 25f * secondEqual);
        second_zamyk = Random.Range(35f * secondEqual, 45f * secondEqual);
        InvokeRepeating("Do_event", first_zamyk, 0f);
        InvokeRepeating("Do_event", second_zamyk, 0f);
        gameObject.GetComponent<Wats>().Wats_start();
    }

    /// <summary>
    /// Stores "Sup" so the popup is not scheduled again, then closes it.
    /// </summary>
    public void Support()
    {
        no_ads = true;

        PlayerPrefs.SetInt("Sup", 1);
        Debug.Log("purchased!");
        Support_end();
    }

    private void PurchaseManager_OnPurchaseNonConsumable(PurchaseEventArgs args)
    {
        Support();

    }

    /// <summary>
    /// Pauses the game with timeScale 0 while the popup is shown; Invoke calls run on scaled time
    /// and wait until Support_end sets it back to 1.
    /// </summary>
    public void Support_start()
    {
        if (PlayerPrefs.GetInt("Sup", 0) == 0)
        {
            Time.timeScale = 0f;
            support_GUI.SetActive(true);
        }
    }

    public void Support_end()
    {
        Time.timeScale = 1f;
        support_GUI.SetActive(false);
        PlayerPrefs.SetInt("Sup", 1);
    }

    /// <summary>
    /// Phase 1 starts the Check_event loop 2 s in and chains to Phase2k3 after 60 × secondEqual.
    /// </summary>
    void Phase1k2()
    {
        tempColor.a = 0f;
        show_events_button.color = tempColor;


        for (int i = 0; i < servers.Length; i++)
        {
            servers[i].GetComponent<Server>().speed = 2f;
        }
        phase = 1;
        Saving();

        if (PlayerPrefs.GetInt("Comp", 1) == 1)
        {
            durations = new int[5] { 15, 15, 30, 7, 30 };
            range_a = 19f;
            range_b = 25f;
        }

        if (PlayerPrefs.GetInt("Comp", 1) == 0)
        {
            durations = new int[5] { 15, 15, 45, 7, 45 };
            range_a = 25f;
            range_b = 35f;
        }

        InvokeRepeating("Phase2k3", 60f * secondEqual, 0f);
        if (PlayerPrefs.GetInt("Sup", 0) == 0)
        {
            InvokeRepeating("Support_start", 60f * secondEqual + 2f, 0f);
        }
        InvokeRepeating("Check_event", 2f, 0f);
    }

    /// <summary>
    /// Phases 2 to 6 repeat this pattern; with Comp at 1 they lower server speeds and tighten the
    /// delay window.
    /// </summary>
    void Phase2k3()
    {
        for (int i = 0; i < servers.Length; i++)
        {
            servers[i].GetComponent<Server>().speed = 1.8f;
        }
        phase = 2;
        Saving();

        if (PlayerPrefs.GetInt("Comp", 1) == 1)
        {
            durations = new int[5] { 10, 10, 35, 7, 35 };
            range_a = 15f;
            range_b = 25f;
        }

        if (PlayerPrefs.GetInt("Comp", 1) == 0)
        {
            durations = new int[5] { 15, 15, 45, 7, 45 };
            range_a = 20f;
            range_b = 30f;
        }

        InvokeRepeating("Phase3k4", 60f * secondEqual, 0f);
        if (PlayerPrefs.GetInt("Sup", 0) == 0)
        {
            InvokeRepeating("Support_start", 60f * secondEqual + 2f, 0f);
        }
        InvokeRepeating("Check_event", 2f, 0f);
    }

    void Phase3k4()
    {
        for (int i = 0; i < servers.Length; i++)
        {
            servers[i].GetComponent<Server>().speed = 1.8f;
        }
        phase = 3;
        Saving();

        if (PlayerPrefs.GetInt("Comp", 1) == 1)
        {
            durations = new int[5] { 10, 10, 35, 7, 35 };
            range_a = 15f;
            range_b = 23f;
        }

        if (PlayerPrefs.GetInt("Comp", 1) == 0)
        {
            durations = new int[5] { 10, 10, 35, 7, 35 };
            range_a = 20f;
            range_b = 30f;
        }

        InvokeRepeating("Phase4k5", 60f * secondEqual, 0f);
        if (PlayerPrefs.GetInt("Sup", 0) == 0)
        {
            InvokeRepeating("Support_start", 60f * secondEqual + 2f, 0f);
        }
        InvokeRepeating("Check_event", 2f, 0f);
    }

    void Phase4k5()
    {
        for (int i = 0; i < servers.Length; i++)
        {
            servers[i].GetComponent<Server>().speed = 1.6f;
        }
        phase = 4;
        Saving();

        if (PlayerPrefs.GetInt("Comp", 1) == 1)
        {
            durations = new int[5] { 10, 10, 30, 7, 35 };
            range_a = 15f;
            range_b = 20f;
        }

        if (PlayerPrefs.GetInt("Comp", 1) == 0)
        {
            durations = new int[5] { 10, 10, 35, 7, 35 };
            range_a = 20f;
            range_b = 25f;
        }

        InvokeRepeating("Phase5k6", 60f * secondEqual, 0f);
        if (PlayerPrefs.GetInt("Sup", 0) == 0)
        {
            InvokeRepeating("Support_start", 60f * secondEqual + 2f, 0f);
        }
        InvokeRepeating("Check_event", 2f, 0f);
    }

    void Phase5k6()
    {
        for (int i = 0; i < servers.Length; i++)
        {
            servers[i].GetComponent<Server>().speed = 1.6f;
        }
        phase = 5;
        Saving();

        if (PlayerPrefs.GetInt("Comp", 1) == 1)
        {
            durations = new int[5] { 10, 10, 27, 7, 35 };
            range_a = 15f;
            range_b = 20f;
        }

        if (PlayerPrefs.GetInt("Comp", 1) == 0)
        {
            durations = new int[5] { 10, 10, 35, 7, 35 };
            range_a = 15f;
            range_b = 25f;
        }

        // From phase 5 on, no support popup is scheduled.
        InvokeRepeating("Phase6k7", 60f * secondEqual, 0f);
        InvokeRepeating("Check_event", 2f, 0f);
    }

    void Phase6k7()
    {
        for (int i = 0; i < servers.Length; i++)
        {
            servers[i].GetComponent<Server>().speed = 1.6f;
        }
        phase = 6;
        Saving();

        if (PlayerPrefs.GetInt("Comp", 1) == 1)
        {
            durations = new int[5] { 10, 10, 22, 7, 35 };
            range_a = 13f;
            range_b = 15f;
        }

        if (PlayerPrefs.GetInt("Comp", 1) == 0)
        {
            durations = new int[5] { 10, 10, 35, 7, 35 };
            range_a = 15f;
            range_b = 20f;
        }

        // After phase 6 the ending follows 62–65 × secondEqual later, instead of another phase.
        InvokeRepeating("End_1", (60f * secondEqual) + Random.Range(2f * secondEqual, 5f * secondEqual), 0f);
        InvokeRepeating("Check_event", 2f, 0f);
    }

    /// <summary>
    /// Starts the ending: a 120-second breakdown begins at once through Do_event, the PC monitor
    /// and collider are removed, and End_2 follows after 25 s.
    /// </summary>
    void End_1()
    {
        ending = true;
        durations = new int[5] { 120, 10, 120, 7, 35 };
        InvokeRepeating("End_2", 25f, 0f);
        event_number = 3;
        Do_event();
        PC_monitor.SetActive(false);
        Destroy(PC.GetComponent<BoxCollider>());
        gameObject.GetComponent<Light_problem>().Prepare_end();
    }

    /// <summary>
    /// Flags the monster move for Update, sends the last message and ends the light problem, then
    /// schedules End_3 for 10 s later.
    /// </summary>
    void End_2()
    {
        monster_end = true;
        gameObject.GetComponent<Wats>().Last_message();
        gameObject.GetComponent<Light_problem>().End_light_problem();
        InvokeRepeating("End_3", 10f, 0f);


    }

    void End_3()
    {
        // From here on, sounds play from the door's AudioSource instead of the main one.
        audio = End_door.GetComponent<AudioSource>();
        End_door.SetActive(true);
        Knocking();
    }

    /// <summary>
    /// Plays a knock and reschedules itself every 5–10 s until Open_end_door clears ending.
    /// </summary>
    void Knocking()
    {
        if (ending)
        {
            audio.PlayOneShot(knock);
            InvokeRepeating("Knocking", Random.Range(5f, 10f), 0f);
        }
    }

    /// <summary>
    /// Freezes the player's rigidbody, hides the controls and HUD, and brings the final sound and
    /// end screen one second later.
    /// </summary>
    public void Open_end_door()
    {
        player_rig.constraints = RigidbodyConstraints.FreezeAll;
        audio.PlayOneShot(door_sound);
        use_button.SetActive(false);
        fixed_joystick.SetActive(false);
        touch_field.SetActive(false);
        cursor.SetActive(false);
        time_text.SetActive(false);
        loadbar_1.SetActive(false);
        loadbar_2.SetActive(false);
        loadbar_3.SetActive(false);
        light_problem_bg.SetActive(false);

        ending = false;
        InvokeRepeating("The_end", 1f, 0f);
    }

    void The_end()
    {
        audio.PlayOneShot(din);
        end_bg.SetActive(true);
        // The end screen stays for 7 s before the scene change.
        InvokeRepeating("Main_menu", 7f, 0f);
    }

    /// <summary>
    /// Loads the scene named End_scene.
    /// </summary>
    public void Main_menu()
    {
        SceneManager.LoadScene("End_scene");
    }

    /// <summary>
    /// Chooses what happens next and when. In phase p, combination_temp is 0 to p, so a combination
    /// is possible only from phase 2 on (temp 2–4): 1 in 3 in phase 2, 3 in 7 in phase 6. Each
    /// choice must fit the remaining time: its duration may not exceed 58 × secondEqual − minute ×
    /// secondEqual − range_b. For example, with secondEqual 1, minute 20 and range_b 25 the limit
    /// is 13, so a durations[0] of 15 is rejected.
    /// </summary>
    public void Check_event()
    {
        if (phase != 0 && !isCombDoing)
        {
            int combination_temp = Random.Range(0, 1 + phase);
            if (combination_temp > 1 && combination_temp < 5 && durations[4] <= 58f * secondEqual - gameObject.GetComponent<Time_main>().minute * secondEqual - range_b)
            {
                // Combination type 1 or 2, which Do_combination starts after a delay between
                // range_a and range_b.
                combination_number = Random.Range(1, 3);
                time = Random.Range(range_a, range_b);
                InvokeRepeating("Do_combination", time, 0f);
                // Two times in three, a Wats message announces it.
                if (Random.Range(0, 3) != 2)
                {
                    gameObject.GetComponent<Wats>().Message_make_event();
                }
            }
            else
            {
                // Tries a random event 1–4 first. If it is too long, only the two light events are
                // retried; if that also fails, nothing is scheduled and time becomes 0.
                event_number = Random.Range(1, 5);
                if (durations[event_number - 1] <= 58f * secondEqual - gameObject.GetComponent<Time_main>().minute * secondEqual - range_b)
                {
                    time = Random.Range(range_a, range_b);
                    InvokeRepeating("Do_event", time, 0f);
                    // The fast discharge (4) is never announced by a message.
                    if (Random.Range(0, 3) != 2 && event_number != 4)
                    {
                        gameObject.GetComponent<Wats>().Message_make_event();
                    }
                }
                else
                {
                    event_number = Random.Range(1, 3);
                    if (durations[event_number - 1] <= 58f * secondEqual - gameObject.GetComponent<Time_main>().minute * secondEqual - range_b)
                    {
                        time = Random.Range(range_a, range_b);
                        InvokeRepeating("Do_event", time, 0f);
                        if (Random.Range(0, 3) != 2 && event_number != 4)
                        {
                            gameObject.GetComponent<Wats>().Message_make_event();
                        }
                    }
                    else
                    {
                        time = 0f;
                    } 
                }
            }
            // When something was scheduled, a creepy sound (1 in 6), or else a screamer (1 in 5),
            // may come before it, from 3 s in until a few seconds before the event.
            if (time != 0)
            {
                if (Random.Range(0, 6) == 0)
                {
                    InvokeRepeating("Play_creepy_sound", Random.Range(3f, time - 2f), 0f);
                }
                else if (Random.Range(0, 5) == 0)
                {
                    InvokeRepeating("Momo_screamer_on", Random.Range(3f, time - 4f), 0f);
                }
            }



            

        }

        // The purchase state is checked on every call, even when no event gets scheduled.
        Debug.Log("CHECKING");
        if (PurchaseManager.CheckBuyState("no_ads"))
        {
            no_ads = true;
            PlayerPrefs.SetInt("Sup", 1);
        }
        

        // Ads are initialized in test mode only when ad_counter is 0 or 6 and no purchase is
        // recorded.
        if (PlayerPrefs.GetInt("ad_counter", -1) == 0 || PlayerPrefs.GetInt("ad_counter", -1) == 6)
        {
            if (no_ads == false)
            {
                if (Advertisement.isInitialized == false || Advertisement.IsReady() == false)
                {
                    Advertisement.Initialize("YOUR_GAME_ID", true);
                }
            }
        }
    }

    /// <summary>
    /// Starts the event that event_number selects; values outside 1–4 start none. Outside phase 0
    /// there is also a separate 1 in 3 chance of banning a server.
    /// </summary>
    void Do_event()
    {
        if (event_number == 1)
        {
            gameObject.GetComponent<Light_problem>().Event_start();
        }

        if (event_number == 2)
        {
            gameObject.GetComponent<Monster_light_problem>().Event_start();
        }

        if (event_number == 3)
        {
            gameObject.GetComponent<Brake_point>().Event_start();
        }

        if (event_number == 4)
        {
            Start_fast_discharging();
        }

        if (Random.Range(0, 3) == 2 && phase != 0)
        {
            gameObject.GetComponent<Banned_point>().Event_start();
        }
    }

    /// <summary>
    /// Type 1 starts a breakdown now and a light event during it; for example, durations 10, 10, 35
    /// give a delay of 5–14 s, and End_combination runs after the breakdown's 35 s. Type 2 starts a
    /// fast discharge now, then event 1–3 after 10–20 s, and ends after that event's duration plus
    /// 20 s.
    /// </summary>
    void Do_combination()
    {
        isCombDoing=true;
        if (combination_number == 1)
        {
            event_number = 3;
            Do_event();
            event_number = Random.Range(1, 3);
            InvokeRepeating("Do_event", Random.Range(5, durations[2] - durations[1] - 10), 0f);
            InvokeRepeating("End_combination", durations[2], 0f);
        }

        if (combination_number == 2)
        {
            Start_fast_discharging();
            event_number = Random.Range(1, 4);
            InvokeRepeating("Do_event", Random.Range(10f, 20f), 0f);
            InvokeRepeating("End_combination", durations[event_number-1]+20, 0f);
        }
    }

    /// <summary>
    /// Lifts the combination lock and restarts the Check_event loop.
    /// </summary>
    void End_combination()
    {
        isCombDoing=false;
        Check_event();
    }

    /// <summary>
    /// Drops a random server's speed to 0.1 and saves the old value; Check_fast_discharging and
    /// End_fast_discharging both restore it.
    /// </summary>
    void Start_fast_discharging()
    {
        fast_discharging_number = Random.Range(0, 3);
        saved_server_speed = servers[fast_discharging_number].GetComponent<Server>().speed;
        servers[fast_discharging_number].GetComponent<Server>().speed = 0.1f;

        Check_fast_discharging();
        InvokeRepeating("End_fast_discharging", 7f, 0f);
    }

    /// <summary>
    /// Polls every 0.1 s until the server's load is at most 0.43, then restores its speed early.
    /// </summary>
    void Check_fast_discharging()
    {
        if (servers[fast_discharging_number].GetComponent<Server>().load > 0.43f) {
            InvokeRepeating("Check_fast_discharging", 0.1f, 0f);
        }
        else
        {
            servers[fast_discharging_number].GetComponent<Server>().speed = saved_server_speed;
        }
    }

    /// <summary>
    /// After 7 s this restores the speed in any case and continues the Check_event loop.
    /// </summary>
    void End_fast_discharging()
    {
        servers[fast_discharging_number].GetComponent<Server>().speed = saved_server_speed;
        Check_event();
    }

    /// <summary>
    /// Stores the hour from Time_main and the phase in PlayerPrefs and shows the saving text for
    /// 2.5 s.
    /// </summary>
    public void Saving()
    {
        InvokeRepeating("Saving_end", 2.5f, 0f);
        saving_text.SetActive(true);
        PlayerPrefs.SetInt("Hour", gameObject.GetComponent<Time_main>().hour);
        PlayerPrefs.SetInt("Phase", phase);
    }

    void Saving_end()
    {
        saving_text.SetActive(false);
    }

    void Play_creepy_sound()
    {
        audio.PlayOneShot(creepy_sound);
    }

    /// <summary>
    /// Shows the screamer with its sound for 1.5 s.
    /// </summary>
    void Momo_screamer_on()
    {
        momo_screamer.SetActive(true);
        audio.PlayOneShot(scream);
        InvokeRepeating("Momo_screamer_off", 1.5f, 0f);
    }

    void Momo_screamer_off()
    {
        momo_screamer.SetActive(false);
    }

    /// <summary>
    /// Starts a light problem 2 s after being called.
    /// </summary>
    public void Start2()
    {
        InvokeRepeating("Start_fun", 2f, 0f);
    }

    void Start_fun()
    {
        gameObject.GetComponent<Light_problem>().Event_start();
    }

    /// <summary>
    /// Shows the four event panels and the safe text for 4 s and hides the show button in the
    /// meantime.
    /// </summary>
    public void Events_show()
    {
        event1.SetActive(true);
        event2.SetActive(true);
        event3.SetActive(true);
        event4.SetActive(true);
        show_button.SetActive(false);
        safe_text.SetActive(true);
        InvokeRepeating("Events_hide", 4f, 0f);
    }

    void Events_hide()
    {
        event1.SetActive(false);
        event2.SetActive(false);
        event3.SetActive(false);
        event4.SetActive(false);
        show_button.SetActive(true);
        safe_text.SetActive(false);
    }
}
