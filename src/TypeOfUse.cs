/*
 * Lets the player use a nearby server, main computer or end door. Trigger entry records the object
 * and shows the use button, and ActionAnable and ActionDisable act as press and release. Entry is
 * ignored while Light_problem reports light_pr. Holding use on a server sets its loading flag and
 * pulses its bar image. Releasing once banned_load has reached static_banned_load calls
 * EnterArea.TakePosition and kills via the monster's Death.
 */
using UnityEngine;
using UnityEngine.UI;
public class TypeOfUse : MonoBehaviour
{
    public bool server;
    public bool PC_main;
    public bool end_door;

    public GameObject use_button;
    public GameObject obj;

    public GameObject use_button_image;
    public Image obj_image;
    RectTransform rt;
    bool change_anim;
    public float alpha_level;
    private Color tempColor;
    public GameObject main;
    public GameObject player;
    public GameObject monster;
    // Start is called before the first frame update
    void Start()
    {
        rt = use_button_image.GetComponent<RectTransform>();
    }

    // Update is called once per frame
    void Update()
    {
        // The pulse swings the image alpha between its stored value alpha_level and 1 by 0.1 per
        // frame, for example from 0.5 up to 1 in five frames and back.
        if(server == true && obj.GetComponent<Server>().loading == true){
            if(change_anim == false && tempColor.a <= alpha_level){change_anim = true;}

            if(change_anim == true && tempColor.a >= 1f){change_anim = false;}

            if(change_anim == true){tempColor.a += 0.1f;obj_image.color = tempColor;}
            if(change_anim == false){tempColor.a -= 0.1f;obj_image.color = tempColor;}
        }
    }
    void OnTriggerEnter(Collider col){
        if(main.GetComponent<Light_problem>().light_pr == false){
            if(col.gameObject.tag == "Server"){
                // obj holds a single object, so entering a second tagged trigger overwrites it,
                // while the server, PC_main and end_door flags can all stay set.
                obj = col.gameObject;
                server = true;
                use_button.SetActive(true);
                obj_image = obj.GetComponent<Server>().image;
                // The original color is kept so exit and release can restore its alpha.
                tempColor = obj_image.color;
                alpha_level = tempColor.a;
            }
            if(col.gameObject.tag == "PC_main"){
                PC_main = true;
                use_button.SetActive(true);
                obj = col.gameObject;
            }
            if(col.gameObject.tag == "End_door"){
                end_door = true;
                use_button.SetActive(true);
                obj = col.gameObject;
            }
        }
    }
    void OnTriggerExit(Collider col){
        // The obj check skips this when obj is already cleared. Leaving resets the server's
        // loading and banned_load and restores the button size and image alpha.
        if(col.gameObject.tag == "Server" && obj != null){
            server = false;
            use_button.SetActive(false);
            obj.GetComponent<Server>().loading = false;
            obj.GetComponent<Server>().banned_load = 0;
            obj = null;
            rt.sizeDelta = new Vector2(65.26f,65.26f);
            tempColor.a = alpha_level;
            obj_image.color = tempColor;
            obj_image = null;
        }
        if(col.gameObject.tag == "PC_main"){
            PC_main = false;
            use_button.SetActive(false);
            obj_image = null;
            obj = null;
        }
        if(col.gameObject.tag == "End_door"){
            end_door = false;
            use_button.SetActive(false);
            obj = null;
        }

    }
    public void ActionAnable(){
        // The button grows from 65.26 to 100 on press and shrinks back on release or exit.
        rt.sizeDelta = new Vector2(100f,100f);
        if(server == true){
            obj.GetComponent<Server>().loading = true;
        }
        if(PC_main == true){
            obj.GetComponent<PC_main_script>().PC_start();
        }
        if(end_door == true){
            main.GetComponent<Events>().Open_end_door();
        }
    }
    public void ActionDisable(){
        if(obj != null){
            rt.sizeDelta = new Vector2(65.26f,65.26f);
        }
        if(server == true && obj != null){
            obj.GetComponent<Server>().loading = false;
            tempColor.a = alpha_level;
            obj_image.color = tempColor;
            // banned_load grows only while the server is banned and loading, by 0.1 per 0.1-second
            // tick. With static_banned_load at 1, holding for about a second reaches this branch.
            if(obj.GetComponent<Server>().banned_load >= obj.GetComponent<Server>().static_banned_load){
                player.GetComponent<EnterArea>().TakePosition();
                monster.GetComponent<Death>().Kill();
            }
            // Reset after every release so separate attempts don't add up.
            obj.GetComponent<Server>().banned_load = 0;
        }
    }
}
