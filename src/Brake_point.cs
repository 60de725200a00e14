/*
 * Drives the server breakdown event and its code-entry repair. Event_start breaks a random server
 * other than the PC_main safepoint, shows its repair UI, writes a random five-digit code and
 * starts a countdown whose length comes from Events.durations[2]. While the breakdown lasts, the
 * ten keypad buttons are reshuffled every four seconds. Button_clicked checks pressed digits
 * against the code in order and marks the server fixed after five correct ones. When the countdown
 * ends, Event_end either returns control to Events.Check_event or, if unfixed, clears the
 * safepoint and starts Monster_light_problem.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Brake_point : MonoBehaviour
{
    public GameObject PC_main;
    public GameObject player;
    public GameObject repair_bg;
    public Text timer_text;
    public Text[] textButtonArr = new Text[10];
    public Text[] textToEnter = new Text[5];

    public GameObject[] servers = new GameObject[3];
    public GameObject[] servers_image = new GameObject[3];
    public GameObject[] servers_repair_image = new GameObject[3];
    public GameObject[] servers_loadBar = new GameObject[3];
    public GameObject[] servers_repair_button = new GameObject[3];
    public GameObject main_char;
    public AudioClip polomka;
    AudioSource audio;

    /// <summary>
    /// Replaced from Events.durations[2] each time a breakdown starts.
    /// </summary>
    public int duration=30; //время ломки
    public int seconds;
    public int brokenPoint; //сломанный сервер
    public bool fix;
    public bool broken; //чекает что есть поломка
    public int numberArr;
    public Transform button_text;
    public int globalNumber;
    /// <summary>
    /// Indexed by button slot; holds the digit shown on that button, or -1 while MixNumber is still
    /// filling it.
    /// </summary>
    public int[] myArr;

    // Start is called before the first frame update
    void Start()
    {
        InvokeRepeating("Timer", 1f, 1f); //Это просто для таймера
        InvokeRepeating("Timer_for_mix", 0f, 4f); //Это просто для взаимодествия с кнопками
        audio = main_char.GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Counts the on-screen countdown down once per second and stops at zero; Event_start sets
    /// seconds again for each breakdown.
    /// </summary>
    void Timer()
    {
        if (seconds > 0)
        {
            seconds--;
            timer_text.text = "" + seconds;
        }
    }

    /// <summary>
    /// Runs every four seconds but reshuffles the keypad only while a breakdown is active.
    /// </summary>
    void Timer_for_mix()
    {
        if (broken)
        {
            MixNumber();
        }
    }

    public void Event_start()
    {
        if (!broken)
        {
            audio.PlayOneShot(polomka);
            duration = gameObject.GetComponent<Events>().durations[2];
            broken = true;
            fix = false;
            globalNumber = 0;
            // Event_end runs after duration seconds whether or not the code was entered; the fix
            // flag decides what it does.
            InvokeRepeating("Event_end", duration, 0f);
            seconds = duration;
            timer_text.text = "" + seconds;
            brokenPoint = Random.Range(1, 4);

            for (int i=0; i<textToEnter.Length; i++)
            {
                textToEnter[i].text = "" + Random.Range(0, 10);
            }

            // Rerolls until the broken server differs from the PC_main safepoint; at most one of
            // the three values is excluded, so safepoint 2 leaves 1 or 3.
            while (brokenPoint == PC_main.GetComponent<PC_main_script>().safepoint)
            {
                brokenPoint = Random.Range(1, 4);
            }
            // brokenPoint is 1-based, so index brokenPoint - 1 selects that server's UI objects.
            servers_image[brokenPoint - 1].SetActive(true);
            servers_repair_image[brokenPoint - 1].SetActive(true);
            servers[brokenPoint - 1].GetComponent<Server>().isBroken = true;
            servers_repair_button[brokenPoint - 1].SetActive(true);
            servers_loadBar[brokenPoint - 1].SetActive(false);

            MixNumber();
        }
    }

    public void Event_end()
    {
        

        // Not repaired in time: the safepoint and player safety are cleared and the monster event
        // begins; broken stays true on this path.
        if (!fix)
        {
            PC_main.GetComponent<PC_main_script>().safepoint = 0;
            player.GetComponent<Player_script>().isSafe = false;
            gameObject.GetComponent<Monster_light_problem>().Event_start();
        }

        else
        {
            // Repaired: clear the flags and let Events schedule the next event.
            fix = false;
            broken = false;
            gameObject.GetComponent<Events>().Check_event();
        }

        
    }

    /// <summary>
    /// Places digits 0–9 on the ten buttons in random order by rejection sampling: each digit i
    /// keeps drawing slots until it finds one still at -1. For example, if slots 3 and 7 are taken,
    /// digit 2 redraws whenever it hits them. myArr and textButtonArr both need ten entries.
    /// </summary>
    public void MixNumber()
    {
        myArr = new int[10];

        for (int i=0; i<myArr.Length; i++)
        {
            myArr[i] = -1;
        }

        for (int i=0; i<myArr.Length; i++)
        {
            numberArr = Random.Range(0, 10);
            while (myArr[numberArr] != -1)
            {
                numberArr = Random.Range(0, 10);
            }
            myArr[numberArr] = i;
            textButtonArr[numberArr].text = ""+i;
        }
    }

    public void Button_clicked()
    {
        // The pressed button comes from the EventSystem's current selection; its first child must
        // hold the Text with the digit.
        button_text = EventSystem.current.currentSelectedGameObject.transform.GetChild(0);


        // Compares the press with the next required digit. A wrong press sends progress back to
        // the first digit and turns all code digits white again.
        if (button_text.GetComponent<Text>().text == textToEnter[globalNumber].text)
        {
            textToEnter[globalNumber].color = new Color(0, 0.6f, 0);
            globalNumber = globalNumber + 1;
        }
        else
        {
            globalNumber = 0;
            for (int i=0; i<textToEnter.Length; i++)
            {
                textToEnter[i].color = new Color(1, 1, 1);
            }
        }


        // Five matches complete the code, one per textToEnter entry. The server is restored here,
        // but broken stays true until Event_end runs and sees fix.
        if (globalNumber==5) {

            globalNumber = 0;
            fix = true;
            repair_bg.SetActive(false);
            servers_image[brokenPoint - 1].SetActive(false);
            servers_repair_image[brokenPoint - 1].SetActive(false);
            servers[brokenPoint - 1].GetComponent<Server>().isBroken = false;
            servers_repair_button[brokenPoint - 1].SetActive(false);
            servers_loadBar[brokenPoint - 1].SetActive(true);

            for (int i=0; i<textToEnter.Length; i++)
            {
                textToEnter[i].color = new Color(1, 1, 1);
            }
        }
    }

    public void Repair_bg()
    {
        repair_bg.SetActive(true);
    }

    /// <summary>
    /// Repairs the server without the code: it sets fix and hides the repair UI the way a completed
    /// code does, but leaves Server.isBroken as it is.
    /// </summary>
    public void Light_problem_repair()
    {
        if (broken)
        {
            globalNumber = 0;
            fix = true;
            repair_bg.SetActive(false);
            servers_image[brokenPoint - 1].SetActive(false);
            servers_repair_image[brokenPoint - 1].SetActive(false);
            servers_repair_button[brokenPoint - 1].SetActive(false);
            servers_loadBar[brokenPoint - 1].SetActive(true);

            for (int i = 0; i < textToEnter.Length; i++)
            {
                textToEnter[i].color = new Color(1, 1, 1);
            }
        }
    }
}
