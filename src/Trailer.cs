/*
 * Drives a scripted sequence. Main runs every 0.0103 seconds, bobbing the character and steering
 * it and the monster. Trailer_start schedules a timeline that flips the flags and moves the
 * waypoints Main reads. move_1 walks the character to trailer_target, which slides toward
 * move_1_pos while turn_1 is set, so moving move_1_pos redirects the walk; move_2 walks toward
 * change_7. The sequence ends by stopping the bob and killing the monster.
 */
using UnityEngine;

public class Trailer : MonoBehaviour
{
    public bool animation_on = true;
    public float load;
    public bool anim;
    public Vector3 anim_vect;

    public AudioClip zvuk1;
    public AudioClip zvuk2;
    public AudioClip zvuk3;
    AudioSource audio;

    public GameObject main_character;
    public Transform main_character_trans;

    public Transform trailer_target;

    public bool trailer_started;

    public bool turn_1;
    public bool move_1;
    public bool move_2;
    public Transform move_1_pos;
    public Transform change_1;
    public Transform change_2;
    public Transform change_3;
    public Transform change_4;
    public Transform change_5;
    public Transform change_6;
    public Transform change_7;
    public Transform change_8;
    public Transform change_9;
    public Transform change_10;
    public Transform change_11;

    public Transform monster;
    public Transform first_place;
    public Transform ap_8;

    public bool monster_appears;

    public GameObject server3;

    // Start is called before the first frame update
    void Start()
    {
        audio = main_character.GetComponent<AudioSource>();
        InvokeRepeating("Main",0,0.0103f);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    void Main()
    {
        if(animation_on == true)
        {
            // The bob offset grows with load. load goes from 0 to 1 and back in steps of 0.01,
            // shifting by load/700 each tick, so one rise moves roughly 0.07 units.
            anim_vect = new Vector3(0,load / 700,0);
            if(load >= 1){anim = false;}
            if(load <= 0){anim = true;}
            // move_1_pos is shifted by the same offset as the character.
            if(anim == false){load -= 0.01f;main_character_trans.position -= anim_vect;move_1_pos.position -= anim_vect;}
            if(anim == true){load += 0.01f;main_character_trans.position += anim_vect;move_1_pos.position += anim_vect;}
        }
        if(trailer_started == true)
        {
            main_character.transform.LookAt(trailer_target);
        }
        // Arrival checks run before the movement steps, so a walk stops on the tick after it comes
        // within 1 unit.
        if(Vector3.Distance(main_character_trans.position,trailer_target.position) <= 1)
        {
            move_1 = false;
        }
        if(Vector3.Distance(main_character_trans.position,change_7.position) <= 1)
        {
            move_2 = false;
        }
        if(turn_1 == true)
        {
            // trailer_target advances 0.05 per tick, faster than the character's 0.03, so LookAt
            // turns the character toward a new point before it arrives there.
            trailer_target.position = Vector3.MoveTowards(trailer_target.position,move_1_pos.position,0.05f);
        }
        if(move_1 == true)
        {
            main_character_trans.position = Vector3.MoveTowards(main_character_trans.position,trailer_target.position,0.03f);
        }
        if(move_2 == true)
        {
            main_character_trans.position = Vector3.MoveTowards(main_character_trans.position,change_7.position,0.02f);
        }
        // The monster heads for ap_8 only while monster_appears is set; otherwise it just keeps
        // facing the character.
        if(monster_appears == true)
        {
            monster.LookAt(ap_8.position);
            monster.position = Vector3.MoveTowards(monster.position,ap_8.position,0.25f);
        }
        else{monster.LookAt(main_character_trans.position);}
    }
    /// <summary>
    /// Schedules the timeline, with each entry run once after its delay in seconds. Walks restart
    /// at 3.5, 5.5, 7.5, 18.8, 27.8 and 38.5, and the last step fires at 45. Move_1 only sets the
    /// flag; each leg ends when the character reaches trailer_target.
    /// </summary>
    public void Trailer_start()
    {
        audio.PlayOneShot(zvuk1);
        trailer_started = true;
        InvokeRepeating("Turn_1",1,0f);
        InvokeRepeating("Move_1",3.5f,0f);
        InvokeRepeating("Change_1",4.3f,0);
        InvokeRepeating("Move_1",5.5f,0f);
        InvokeRepeating("Change_2",6.8f,0);
        InvokeRepeating("Move_1",7.5f,0f);
        InvokeRepeating("Change_3",11,0);
        InvokeRepeating("Change_4",13,0);
        InvokeRepeating("Change_5",16.5f,0);
        InvokeRepeating("Change_6",17,0);
        InvokeRepeating("Move_1",18.8f,0f);
        InvokeRepeating("Change_7",19.48f,0);
        InvokeRepeating("Change_8",24,0);
        InvokeRepeating("Change_9",27,0);
        InvokeRepeating("Move_1",27.8f,0f);
        InvokeRepeating("Change_10",31,0);
        InvokeRepeating("Change_11",31.6f,0);
        InvokeRepeating("Change_12",35,0);
        InvokeRepeating("Move_1",38.5f,0f);
        InvokeRepeating("Change_13",42,0);
        InvokeRepeating("Change_14",44,0);
        InvokeRepeating("Change_15",45,0);
    }
    void Turn_1(){turn_1 = true;}
    void Move_1(){move_1 = true;}
    /// <summary>
    /// Most Change_n methods retarget move_1_pos. The method index and the waypoint index differ
    /// from Change_6 on, because Change_5 only plays a sound.
    /// </summary>
    void Change_1(){move_1_pos.position = change_1.position;}
    void Change_2(){move_1_pos.position = change_2.position;}
    void Change_3(){move_1_pos.position = change_3.position;}
    void Change_4(){move_1_pos.position = change_4.position;}
    void Change_5(){audio.PlayOneShot(zvuk2);}
    void Change_6(){move_1_pos.position = change_5.position;}
    void Change_7(){move_1_pos.position = change_6.position;}
    /// <summary>
    /// Places the monster at first_place and sends it toward ap_8 at 0.25 per tick, while the
    /// character is pushed back 0.3 on z.
    /// </summary>
    void Change_8()
    {
        audio.PlayOneShot(zvuk3);
        monster.position = first_place.position;
        monster_appears = true;
        main_character_trans.position += new Vector3(0,0,-0.3f);
    }
    /// <summary>
    /// Clearing monster_appears stops the monster's approach, and it returns to facing the
    /// character.
    /// </summary>
    void Change_9(){move_2 = true;monster_appears = false;main_character_trans.GetChild(1).gameObject.GetComponent<EnterArea>().TakeBackPosition();}
    void Change_10(){move_1_pos.position = change_8.position;}
    void Change_11(){move_1_pos.position = change_9.position;}
    /// <summary>
    /// Moves the change_7 waypoint itself, so the move_2 walk started here heads to change_10's
    /// position.
    /// </summary>
    void Change_12(){change_7.position = change_10.position;move_2 = true;}
    void Change_13()
    {
        audio.PlayOneShot(zvuk2);
        // Sets loading on server3 directly, so its charge rises without any use input.
        server3.GetComponent<Server>().loading = true;
    }
    void Change_14()
    {
        main_character_trans.GetChild(1).gameObject.GetComponent<EnterArea>().TakePosition();
        move_1_pos.position = change_11.position;
    }
    void Change_15()
    {
        // animation_on false stops the bob, and clearing trailer_started stops the character from
        // facing trailer_target.
        animation_on = false;
        trailer_started = false; // Задействован с проверкой выключенного ПК, если скрипт отыграл не до полного конца, значит пользователь не с первого раза запустил ПК
        monster.gameObject.GetComponent<Death>().Kill();
    }
}
