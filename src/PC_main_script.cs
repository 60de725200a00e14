/*
 * Runs the main computer. Before end_scene is set, using it shows plan; afterwards the first use
 * shows wats and starts the ending chat. It also picks which of three safe points is active, and
 * Player_script reads safepoint to judge safety.
 */
using UnityEngine;

public class PC_main_script : MonoBehaviour
{
    public GameObject plan;

    public int safepoint;

    public GameObject safe1;
    public GameObject safe2;
    public GameObject safe3;

    public bool end_scene = false;

    public GameObject wats;

    public GameObject main;

    public bool wats_checked = false;
    // Start is called before the first frame update
    void Start()
    {
        Change_safepoint();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void PC_start(){
        if(end_scene == false){
            plan.SetActive(true);
        }
        else{
            // wats_checked lets this branch run at most once.
            if(wats_checked == false){
                wats_checked = true;
                wats.SetActive(true);
                main.GetComponent<Chat>().Chat_end_start();
            }
        }
    }
    public void PC_end(){
        plan.SetActive(false);
    }
    public void Change_safepoint(){
        // The integer Random.Range excludes its upper bound, so safepoint is 1, 2 or 3. All three
        // are hidden first so exactly one stays active.
        safepoint = Random.Range(1,4);
        safe1.SetActive(false);
        safe2.SetActive(false);
        safe3.SetActive(false);
        if(safepoint == 1){safe1.SetActive(true);}
        if(safepoint == 2){safe2.SetActive(true);}
        if(safepoint == 3){safe3.SetActive(true);}
    }
}
