/*
 * Runs the power-outage event. Event_start marks all servers broken, shuts the PC and use
 * controls, starts a background flicker loop, and schedules the monster's appearances plus
 * Event_end after Events.durations[0] seconds. The light_pr flag blocks a second outage from
 * starting and keeps the flicker running. Event_end has two outcomes: if the player reached
 * safety, it restores the servers with fresh random loads; otherwise it repositions the player and
 * has the monster kill them. Monster_light_problem sets its own flag before calling Event_start,
 * and that changes which appearance timers are used.
 */
using UnityEngine;

public class Light_problem : MonoBehaviour
{
    /// <summary>
    /// True while the outage runs. It guards Event_start against a second start and keeps
    /// Change_bg1 and Change_bg2 cycling.
    /// </summary>
    public bool light_pr;
    public GameObject bg;
    public GameObject use_field;
    public GameObject use_button;
    public GameObject PC_main;
    public GameObject player;
    public GameObject monster;
    public GameObject repair_bg;
    public GameObject run_text;
    public GameObject main_char;

    public AudioClip zamykanie;
    public AudioClip light1;
    public AudioClip light2;
    private AudioSource audio;
    private AudioSource audio2;
    public AudioClip voice;

    /// <summary>
    /// Seconds until Event_end, copied from Events.durations[0] each time the outage starts. As an
    /// int it always gives a whole number of seconds.
    /// </summary>
    public int duration;
    /// <summary>
    /// Each entry must carry a Server component. All of them are broken at the start and restored
    /// only on a safe end.
    /// </summary>
    public GameObject[] servers = new GameObject[3];

    /// <summary>
    /// Set when the help text first appears, so later outage ends in phase 0 no longer schedule it.
    /// </summary>
    public bool help_checked = false;
    public GameObject help_text;

    void Start()
    {
        // Sounds use two sources: outage sounds play on the main character, the voice on the
        // monster.
        audio = main_char.GetComponent<AudioSource>();
        audio2 = monster.GetComponent<AudioSource>();
    }

    void Update()
    {
        
    }

    public void Event_start()
    {
        // The setup below runs only when no outage is active. The repair call and the hour check
        // after this block run on every call.
        if (!light_pr)
        {
            audio2.PlayOneShot(voice);
            audio.PlayOneShot(zamykanie);
            duration = gameObject.GetComponent<Events>().durations[0];
            light_pr = true;

            // When the monster event is not already running, the monster first appears at 3–6 s
            // (Monster_start re-enables its collider 5 s later) and reappears at 7–9.5 s. When it
            // is running, Monster_light_problem has already placed the player, so both timers only
            // reposition.
            if (!gameObject.GetComponent<Monster_light_problem>().monster_pr)
            {
                InvokeRepeating("Monster_start", Random.Range(3f, 6f), 0);
                InvokeRepeating("Second_appearing", Random.Range(7f, 9.5f), 0);
            }
            if (gameObject.GetComponent<Monster_light_problem>().monster_pr)
            {
                InvokeRepeating("Second_appearing", Random.Range(3f, 6f), 0);
                InvokeRepeating("Second_appearing", Random.Range(7f, 9.5f), 0);
            }
            InvokeRepeating("Event_end", duration, 0);
            // The flicker chain checks light_pr, so it must start after the flag is set above.
            Change_bg1();
            use_field.GetComponent<TypeOfUse>().ActionDisable();
            PC_main.GetComponent<PC_main_script>().PC_end();
            use_button.SetActive(false);
            repair_bg.SetActive(false);

            for (int i = 0; i < servers.Length; i++)
            {
                servers[i].GetComponent<Server>().isBroken = true;

            }
            gameObject.GetComponent<Wats>().Message_end();
        }


        gameObject.GetComponent<Brake_point>().Light_problem_repair();

        // At hour 12 a run prompt is shown; Event_end hides it again under the same check.
        if (gameObject.GetComponent<Time_main>().hour == 12)
        {
            run_text.SetActive(true);
        }
    }

    public void Event_end()
    {
        // Clearing the flag and hiding bg stops the flicker loop, unless Events.ending is set.
        light_pr = false;
        bg.SetActive(false);

        // isSafe decides the outcome. If it is true, the outage is survived. If not, the player is
        // placed for the monster and Death.Kill runs.
        if (player.GetComponent<Player_script>().isSafe)
        {
            PC_main.GetComponent<PC_main_script>().Change_safepoint();
            player.GetComponent<Player_script>().isSafe = false;
            player.GetComponent<EnterArea>().TakeBackPosition();

            // Help text is scheduled only in phase 0 and only until it has been shown once. It
            // appears 2 s later and stays 6 s.
            if (gameObject.GetComponent<Events>().phase == 0 && !help_checked)
            {
                InvokeRepeating("HelpTextOn", 2, 0);
            }

            for (int i = 0; i < servers.Length; i++)
            {
                servers[i].GetComponent<Server>().isBroken = false;
                // Comp 1, which is also the default when unset, gives loads in 0.5–0.9. Comp 0
                // gives 0.65–0.9. Any other value leaves load unchanged.
                if (PlayerPrefs.GetInt("Comp", 1) == 1)
                {
                    servers[i].GetComponent<Server>().load = Random.Range(0.5f, 0.9f);
                }
                if (PlayerPrefs.GetInt("Comp", 1) == 0)
                {
                    servers[i].GetComponent<Server>().load = Random.Range(0.65f, 0.9f);
                }
            }
            // Reached only on a safe end, after the servers are restored.
            gameObject.GetComponent<Events>().Check_event();
        }
        else
        {
            player.GetComponent<EnterArea>().TakePosition();
            monster.GetComponent<Death>().Kill();
        }

        if (gameObject.GetComponent<Time_main>().hour == 12)
        {
            run_text.SetActive(false);
        }
    }
    void HelpTextOn()
    {
        help_checked = true;
        help_text.SetActive(true);
        InvokeRepeating("HelpTextOff", 6, 0);
    }
    void HelpTextOff()
    {
        help_text.SetActive(false);
    }

    public void SecondCollision()
    {
        monster.GetComponent<CapsuleCollider>().enabled = true;
    }
    void Monster_start()
    {
        InvokeRepeating("SecondCollision", 5, 0);
        player.GetComponent<EnterArea>().TakePosition();
    }

    void Second_appearing()
    {
        // Skipped once the monster is killing or dead, so a late timer does not move the player
        // after the kill has started.
        if (!monster.GetComponent<Death>().killing && !monster.GetComponent<Death>().isDead)
        {
            player.GetComponent<EnterArea>().TakePosition();
        }
    }

    /// <summary>
    /// Change_bg1 and Change_bg2 schedule each other with 0.1–0.3 s delays, blinking bg on and off
    /// while light_pr or Events.ending holds. Once both are false, the next call does nothing and
    /// the chain stops.
    /// </summary>
    void Change_bg1()
    {
        if (light_pr || gameObject.GetComponent<Events>().ending)
        {
            bg.SetActive(true);
            InvokeRepeating("Change_bg2", Random.Range(0.1f, 0.3f), 0);
            // Integer Random.Range excludes the upper bound. Range 0–2 gives a sound on 2 of 3
            // flashes, and range 0–1 picks light1 or light2 evenly.
            if (Random.Range(0, 3) >= 1)
            {
                if (Random.Range(0, 2) == 0)
                {
                    audio.PlayOneShot(light1);
                }
                else
                {
                    audio.PlayOneShot(light2);
                }
            }

        }
    }
    void Change_bg2()
    {
        if (light_pr || gameObject.GetComponent<Events>().ending)
        {
            bg.SetActive(false);
            InvokeRepeating("Change_bg1", Random.Range(0.1f, 0.3f), 0);
        }
    }

    /// <summary>
    /// Restarts the outage effects without checking or setting light_pr. The flicker therefore
    /// continues only if light_pr or Events.ending is already true, while Event_end is scheduled
    /// the same way.
    /// </summary>
    public void End_light_problem()
    {
        audio.PlayOneShot(zamykanie);
        duration = gameObject.GetComponent<Events>().durations[0];
        InvokeRepeating("Event_end", duration, 0);
        Change_bg1();

        for (int i = 0; i < servers.Length; i++)
        {
            servers[i].GetComponent<Server>().isBroken = true;
        }
        gameObject.GetComponent<Brake_point>().Light_problem_repair();
    }

    /// <summary>
    /// Applies only the UI shutdown half of Event_start, with no timers, sounds or server changes.
    /// </summary>
    public void Prepare_end()
    {
        repair_bg.SetActive(false);
        use_field.GetComponent<TypeOfUse>().ActionDisable();
        PC_main.GetComponent<PC_main_script>().PC_end();
        use_button.SetActive(false);
    }
}
