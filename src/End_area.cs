/*
 * Ends the game when the player enters this trigger, or after 180 s regardless. Killing reveals
 * the monster, places it through EnterArea.TakePosition and starts Death.Kill; The_end then shows
 * end_bg, and Main_menu loads the MainMenu scene 7 s later.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class End_area : MonoBehaviour
{
    public GameObject monster;
    public bool killing;

    public GameObject end_bg;
    public GameObject player;

    // Start is called before the first frame update
    void Start()
    {

        InvokeRepeating("Killing", 180, 0);

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider col)
    {

        // killing stops a second entry from rescheduling; the monster stays hidden for the 4 s
        // before Killing.
        if (col.gameObject.tag == "Player" && !killing)
        {
            monster.SetActive(false);
            killing = true;
            InvokeRepeating("Killing", 4f, 0);
        }

    }

    void Killing()
    {
        

        monster.SetActive(true);

        player.GetComponent<EnterArea>().TakePosition();

        monster.GetComponent<Death>().Kill();

        InvokeRepeating("The_end", 1f, 0);
    }

    void The_end()
    {
        end_bg.SetActive(true);

        InvokeRepeating("Main_menu", 7f, 0);
    }

    void Main_menu()
    {
        SceneManager.LoadScene("MainMenu");
    }
}
