/*
 * Runs the opening and closing beats of the end scene. Start hides the controls and narrows the
 * camera to a field of view of 1, and Starting widens it by 0.5 every 0.05 s. Once it reaches 60,
 * Start_end restores the controls 2 s later, and Message_momo sends the chat greeting 25 s after
 * that, switching on the PC monitor and retagging the PC. Continue_end, called from
 * Chat.Chat_end_end, moves the monster to m_pos, activates end_area and sets the chat text.
 */
using UnityEngine;
using UnityEngine.UI;

public class End_scene_main : MonoBehaviour
{
    public GameObject loadbar_1;
    public GameObject loadbar_2;
    public GameObject loadbar_3;
    public GameObject time_text;
    public GameObject cursor;
    public GameObject touch_field;
    public GameObject fixed_joystick;
    public GameObject use_button;
    public GameObject PC_monitor;
    public GameObject Sleep_text;
    public GameObject wats_button;

    public Text wats_text;

    public bool starting;

    public GameObject PC;
    public Transform monster;
    public Transform m_pos;

    public GameObject end_area;

    public Text sleep_text;

    // Start is called before the first frame update
    void Start()
    {
        Start_first();
        
        



        // A missing or unrecognised Language key leaves sleep_text as set in the scene.
        if (PlayerPrefs.GetString("Language", string.Empty) == "rus")
        {
            sleep_text.text = "- Я спал?";
            
        }

        if (PlayerPrefs.GetString("Language", string.Empty) == "eng")
        {
            sleep_text.text = "- Was i dreaming?";
        }

        if (PlayerPrefs.GetString("Language", string.Empty) == "port")
        {
            sleep_text.text = "- Eu estava sonhando?";
        }

        if (PlayerPrefs.GetString("Language", string.Empty) == "span")
        {
            sleep_text.text = "- ¿Estaba soñando?";
        }


        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// use_button and PC_monitor are hidden here but not restored by Start_end; the monitor returns
    /// only with Message_momo.
    /// </summary>
    void Start_first()
    {
        starting = true;
        Camera.main.fieldOfView = 1;
        PC_monitor.SetActive(false);
        use_button.SetActive(false);
        fixed_joystick.SetActive(false);
        touch_field.SetActive(false);
        cursor.SetActive(false);
        time_text.SetActive(false);
        loadbar_1.SetActive(false);
        loadbar_2.SetActive(false);
        loadbar_3.SetActive(false);
        wats_button.SetActive(false);

        Starting();

        wats_text.text = "...";

    }

    void Starting()
    {
        if(starting)
        {
            // Going from 1 to 60 in steps of 0.5 takes 118 calls, about 5.9 s at 0.05 s apart.
            Camera.main.fieldOfView = Camera.main.fieldOfView + 0.5f;
            if(Camera.main.fieldOfView >= 60)
            {
                starting = false;
                Camera.main.fieldOfView = 60;
                InvokeRepeating("Start_end", 2, 0);
            }
            // Scheduled even on the final step; that call finds starting false and ends the chain.
            InvokeRepeating("Starting", 0.05f, 0);
        }
    }
    
    void Start_end()
    {
        Sleep_text.SetActive(false);
        fixed_joystick.SetActive(true);
        touch_field.SetActive(true);
        cursor.SetActive(true);
        time_text.SetActive(true);
        loadbar_1.SetActive(true);
        loadbar_2.SetActive(true);
        loadbar_3.SetActive(true);
        wats_button.SetActive(true);

        InvokeRepeating("Message_momo", 25, 0);
    }

    /// <summary>
    /// Sets the pending text on the Wats component before Message sends it; an unrecognised
    /// language leaves wats_text_cash unchanged.
    /// </summary>
    void Message_momo()
    {
        if (PlayerPrefs.GetString("Language", string.Empty) == "rus")
        {
            gameObject.GetComponent<Wats>().wats_text_cash = "Привет.";
        }

        if (PlayerPrefs.GetString("Language", string.Empty) == "eng")
        {
            gameObject.GetComponent<Wats>().wats_text_cash = "Hello.";
        }

        if (PlayerPrefs.GetString("Language", string.Empty) == "port")
        {
            gameObject.GetComponent<Wats>().wats_text_cash = "Olá.";
        }

        if (PlayerPrefs.GetString("Language", string.Empty) == "span")
        {
            gameObject.GetComponent<Wats>().wats_text_cash = "Hola.";
        }


        gameObject.GetComponent<Wats>().Message();
        PC_monitor.SetActive(true);
        PC.tag = "PC_main";
    }

    public void Continue_end()
    {
        // Moves the monster to its end spot before the end area is switched on.
        monster.position = m_pos.position;
        end_area.SetActive(true);

        if (PlayerPrefs.GetString("Language", string.Empty) == "rus")
        {
            wats_text.text = "Нет.";

        }

        if (PlayerPrefs.GetString("Language", string.Empty) == "eng")
        {
            wats_text.text = "No.";
        }

        if (PlayerPrefs.GetString("Language", string.Empty) == "port")
        {
            wats_text.text = "Não.";
        }

        if (PlayerPrefs.GetString("Language", string.Empty) == "span")
        {
            wats_text.text = "No.";
        }
    }



}
