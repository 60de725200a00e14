/*
 * Runs a timed ban on one of three servers. Event_start picks server 1, 2 or 3 at random when no
 * ban is active, sets that server's Server.banned flag and schedules Event_end after duration
 * seconds. Event_end clears the same server's flag and lets the next ban start. The banning flag
 * stops a second start from overlapping a running ban, and bannedPoint carries the chosen server
 * from start to end.
 */
using UnityEngine;
using UnityEngine.UI;

public class Banned_point : MonoBehaviour
{
    public int bannedPoint; //забанованый сервер
    public bool banning;
    public int duration = 15;
    public GameObject[] servers = new GameObject[3];

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Event_start()
    {
        if (!banning)
        {
            // This overwrites the field's 15, so every ban started here lasts 45 seconds.
            duration = 45;
            banning = true;
            InvokeRepeating("Event_end", duration, 0f);
            // Integer Random.Range excludes its upper bound, so the result is 1, 2 or 3 and the
            // default case is not reached. For example, 2 bans servers[1].
            bannedPoint = Random.Range(1, 4);
            switch (bannedPoint)
            {
                case 1:
                    {
                        servers[0].GetComponent<Server>().banned = true;
                        break;
                    }
                case 2:
                    {
                        servers[1].GetComponent<Server>().banned = true;
                        break;
                    }
                case 3:
                    {
                        servers[2].GetComponent<Server>().banned = true;
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
        }

    }

    public void Event_end()
    {
        switch (bannedPoint)
        {
            case 1:
                {
                    servers[0].GetComponent<Server>().banned = false;
                    break;
                }
            case 2:
                {
                    servers[1].GetComponent<Server>().banned = false;
                    break;
                }
            case 3:
                {
                    servers[2].GetComponent<Server>().banned = false;
                    break;
                }
            default:
                {
                    break;
                }
        }
        banning = false;
    }
}
