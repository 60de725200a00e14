/*
 * Kills the player for staring at the monster. Trigger callbacks record whether the monster and a
 * wall are inside the trigger. Checking runs every 0.025 s after a 1 s delay; while the monster is
 * seen without a wall, it narrows the camera and reddens the screen. Leaving the monster's trigger
 * resets zoom, tint and the counter.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Looking_monster : MonoBehaviour
{
    public bool wall, monster, kill;

    public float load;

    public GameObject monster_momo;

    Color tempColor;
    public Image red_bg;

    void Start()
    {
        InvokeRepeating("Checking", 1, 0.025f);
        tempColor.a = 0;
        tempColor.r = 1;
    }

    void Update()
    {

    }

    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Wall")
        {
            wall = true;
        }
        if (col.gameObject.tag == "Monster")
        {
            monster = true;
        }

    }
    private void OnTriggerStay(Collider col)
    {
        if (col.gameObject.tag == "Wall")
        {
            wall = true;
        }
    }
    private void OnTriggerExit(Collider col)
    {
        if (col.gameObject.tag == "Wall")
        {
            wall = false;
        }
        if (col.gameObject.tag == "Monster")
        {
            monster = false;
            Camera.main.fieldOfView = 60;

            load = 0;
            tempColor.a = 0;
            red_bg.color = tempColor;
        }
    }
    public void Checking()
    {
        if (!wall && monster && Camera.main.fieldOfView > 5 && !kill)
        {
            // A wall only pauses growth: load keeps its value until the monster trigger is left.
            load++;
            Camera.main.fieldOfView -= 0.5f;
            // Alpha is load/100 but is applied only below 50, so the tint stops near 0.49. At load
            // 60, about 1.5 s of looking, FOV has gone from 60 to 30 and the kill fires.
            tempColor.a = load / 100;
            if (load < 50)
            {
                red_bg.color = tempColor;
            }

        }
        // kill latches, so Death.Kill is called once and Checking then changes nothing further.
        if (!kill && load >= 60)
        {
            kill = true;
            Camera.main.fieldOfView = 60;
            tempColor.a = 0;
            red_bg.color = tempColor;
            monster_momo.GetComponent<Death>().Kill();
        }

    }

}
