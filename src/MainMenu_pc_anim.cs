using UnityEngine;

public class MainMenu_pc_anim : MonoBehaviour
{
    public GameObject bg;
    // Start is called before the first frame update
    void Start()
    {
        Change_bg1();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Each toggle schedules the other, so bg flickers on and off with a fresh random 0.1–0.3 s
    /// delay every switch.
    /// </summary>
    void Change_bg1(){
        bg.SetActive(true);
        InvokeRepeating("Change_bg2",Random.Range(0.1f,0.3f),0);
    }
    void Change_bg2(){
        bg.SetActive(false);
        InvokeRepeating("Change_bg1",Random.Range(0.1f,0.3f),0);
    }
}
