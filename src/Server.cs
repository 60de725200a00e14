/*
 * Models a server whose charge, load, drains slowly and refills while loading is set by TypeOfUse.
 * The bar image's right anchor tracks load. Time1 drains and CheckLoading refills every 0.1
 * seconds. When load falls to 0.2 or below, main's Brake_point is marked broken and its event
 * ended once.
 */
using UnityEngine;
using UnityEngine.UI;

public class Server : MonoBehaviour
{
    public float load = 1;
    public float banned_load;
    public float static_banned_load = 1;
    public float speed = 1.5f;

    public Image image;
    RectTransform rt;
    public bool loading;
    public bool isBroken;

    public bool discharged;
    public bool banned;

    public GameObject main;

    public AudioClip shum;
    AudioSource audio;

    // Start is called before the first frame update
    void Start()
    {
        rt = image.GetComponent<RectTransform>();
        InvokeRepeating("Time1",0,0);
        InvokeRepeating("CheckLoading",0,0.1f);
        audio = gameObject.GetComponent<AudioSource>();
        audio.clip = shum;
        audio.Play();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    void Time1(){
        // Each drain step removes 0.01 and schedules the next one speed seconds later. Going from
        // 1 to 0.2 takes 80 steps, about 120 seconds at speed 1.5. Steps are skipped while
        // loading, but rescheduling continues.
        if(load > 0.2){ 
            InvokeRepeating("Time1",speed,0); 
            if(loading == false && isBroken == false){load -= 0.01f;rt.anchorMax = new Vector2(load,0.6998643f);}
        }
        else{if(discharged == false){discharged = true;main.GetComponent<Brake_point>().broken = true;main.GetComponent<Brake_point>().Event_end();}; }
    }
    void CheckLoading(){
        // Refill adds 0.015 per 0.1-second tick, about 0.15 per second, until load reaches 1.
        if(loading == true && load < 1 && isBroken == false && banned == false){load += 0.015f;rt.anchorMax = new Vector2(load,0.6998643f);}
        // While banned, holding use fills banned_load by 0.1 per tick and flashes the third child
        // for 0.05 seconds instead of charging. TypeOfUse compares banned_load with
        // static_banned_load on release.
        if(loading == true && isBroken == false && banned == true){banned_load += 0.1f;gameObject.transform.GetChild(2).gameObject.SetActive(true);InvokeRepeating("setActive_false",0.05f,0);}
        // banned lifts by itself once load drops below 0.4.
        if(load < 0.4){banned = false;}
    }
    void setActive_false(){
        gameObject.transform.GetChild(2).gameObject.SetActive(false);
    }
}
