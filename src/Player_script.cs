/*
 * Tracks whether the player stands in the currently active safe zone and writes "saved" or "." to
 * text_saved every frame. Trigger entry and exit only count for the collider whose tag matches
 * PC_main_script's current safepoint.
 */
using UnityEngine;
using UnityEngine.UI;

public class Player_script : MonoBehaviour
{
    public bool isSafe;

    public GameObject PC_main;

    public Text text_saved;

    public GameObject gm1;
    public GameObject gm2;
    public GameObject gm3;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(isSafe){text_saved.text = "saved";}
        if(!isSafe){
            text_saved.text = ".";
        }
    }
    /// <summary>
    /// A zone tagged Safe2 sets isSafe only while safepoint is 2; entering any other tag leaves
    /// isSafe unchanged.
    /// </summary>
    void OnTriggerEnter(Collider col){
        if(col.gameObject.tag == "Safe1" && PC_main.GetComponent<PC_main_script>().safepoint == 1){
            isSafe = true;
        }
        if(col.gameObject.tag == "Safe2" && PC_main.GetComponent<PC_main_script>().safepoint == 2){
            isSafe = true;
        }
        if(col.gameObject.tag == "Safe3" && PC_main.GetComponent<PC_main_script>().safepoint == 3){
            isSafe = true;
        }
    }
    /// <summary>
    /// Exit uses the same tag-and-safepoint test, so whether isSafe clears depends on safepoint at
    /// the moment of leaving.
    /// </summary>
    void OnTriggerExit(Collider col){
        if(col.gameObject.tag == "Safe1" && PC_main.GetComponent<PC_main_script>().safepoint == 1){
            isSafe = false;
        }
        if(col.gameObject.tag == "Safe2" && PC_main.GetComponent<PC_main_script>().safepoint == 2){
            isSafe = false;
        }
        if(col.gameObject.tag == "Safe3" && PC_main.GetComponent<PC_main_script>().safepoint == 3){
            isSafe = false;
        }
    }
}
