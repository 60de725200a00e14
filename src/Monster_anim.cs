/*
 * Every 0.1 seconds turns the object toward the player. While its Death component reports neither
 * isDead nor killing and ending is unset, it also sways the object sideways and randomly shows or
 * hides its first child.
 */
using UnityEngine;

public class Monster_anim : MonoBehaviour
{
    public float animload;
    public bool anim;
    public GameObject player;
    public bool ending;
    public Vector3 y = new Vector3(0,3.0f,0);
    public Vector3 x = new Vector3(0.1f,0,0);
    // Start is called before the first frame update
    void Start()
    {
        InvokeRepeating("Anim",0,0.1f);
    }

    // Update is called once per frame
    void Update()
    {
    }
    void Anim(){
        transform.LookAt(player.transform);
        if(gameObject.GetComponent<Death>().isDead == false && gameObject.GetComponent<Death>().killing == false && ending == false){
        // animload bounces between 0 and 2 in steps of 0.5, so anim flips every four ticks, for
        // example 0, 0.5, 1, 1.5, 2, then back down. A shift by x happens only at each turning
        // point.
        if(animload >= 2){anim = false;transform.Translate(x);}
        if(animload <= 0){anim = true;transform.Translate(-x);}
        if(anim == true){animload += 0.5f;}
        if(anim == false){animload -= 0.5f;} 
        if(Random.Range(0,2) == 0){gameObject.transform.GetChild(0).gameObject.SetActive(true);}
        else{gameObject.transform.GetChild(0).gameObject.SetActive(false);}
        }
    }
}
