/*
 * Starts the monster variant of the outage. It sets monster_pr, schedules its own end after
 * Events.durations[1] seconds, runs Light_problem.Event_start, and places the player while the
 * monster's collider is off for 5 s.
 */
using UnityEngine;

public class Monster_light_problem : MonoBehaviour
{
    public GameObject player;
    public GameObject monster;
    public int chance;
    public bool monster_pr;

    public int duration;
    void Start()
    {
        
    }

    void Update()
    {
        
    }
    public void Event_start()
    {
        if (!monster_pr)
        {
            duration = gameObject.GetComponent<Events>().durations[1];
            // Set before Light_problem.Event_start, so that method takes its
            // monster-already-active branch.
            monster_pr = true;
            InvokeRepeating("Event_end", duration, 0);

            InvokeRepeating("SecondCollision", 5, 0);
            gameObject.GetComponent<Light_problem>().Event_start();
            player.GetComponent<EnterArea>().TakePosition();
            // Integer range 1–9, upper bound excluded. A roll of 8 or 9, a 2 in 9 chance, marks
            // the player safe unless Brake_point reports broken.
            chance = Random.Range(1, 10);
            monster.GetComponent<CapsuleCollider>().enabled = false;
            if (chance >= 8 && !gameObject.GetComponent<Brake_point>().broken)
            {
                player.GetComponent<Player_script>().isSafe = true;
            }
        }
    }

    public void Event_end()
    {
        monster_pr = false;
    }


    public void SecondCollision()
    {
        monster.GetComponent<CapsuleCollider>().enabled = true;
    }

}
