/*
 * Runs the monster's kill sequence and the death-to-restart flow. OnTriggerEnter, or an outside
 * caller, starts Kill, which freezes the player and hides the controls. After 0.1 s WaitForKill
 * switches to the killing state, and Update moves the monster until it is close enough to mark the
 * player dead. Unless ending is set, U_dead then saves progress and uses the ad_counter pref to
 * schedule either a rewarded ad or a reload of the MainMenu scene.
 */
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;
using UnityEngine.SceneManagement;

using UnityEngine.Advertisements;


public class Death : MonoBehaviour
{

    /// <summary>
    /// The three phases run in order: Kill sets prepare_killing, WaitForKill turns it into killing,
    /// and Update turns killing into isDead.
    /// </summary>
    public bool isDead;
    public bool killing;
    public bool prepare_killing;

    public GameObject player;
    public GameObject main_char;
    public Transform player_trans;

    public GameObject joystick;
    public GameObject time;
    public GameObject button;
    public GameObject touchField;
    public GameObject loadField1;
    public GameObject loadField2;
    public GameObject loadField3;

    public GameObject cursor;
    public GameObject mainCamera;
    public GameObject main;

    /// <summary>
    /// dist is refreshed every frame; dist2 tracks the dist_cube's offset along its own z, which
    /// steps 0.1 per frame toward dist / 2.
    /// </summary>
    public float dist;
    public float dist2;

    Rigidbody m_Rigidbody;

    public AudioClip din;
    AudioSource audio;

    public GameObject Dead_bg;
    /// <summary>
    /// Makes U_dead choose a restart path only on its first call.
    /// </summary>
    public bool ad_start;

    public GameObject momo_end;
    public Transform dist_cube;

    /// <summary>
    /// When set, the dist_cube stops updating and Kill schedules no U_dead.
    /// </summary>
    public bool ending;

    // Use this for initialization
    void Start()
    {
        m_Rigidbody = main_char.GetComponent<Rigidbody>();
        audio = main_char.GetComponent<AudioSource>();

        

        // A missing key reads as -1 and is left for U_dead to increment; values above 6 restart
        // the cycle at 0, which is one of the ad values.
        if (PlayerPrefs.GetInt("ad_counter", -1) > 6)
        {
            PlayerPrefs.SetInt("ad_counter", 0);
        }
        
    }

    // Update is called once per frame
    void Update()
    {
        dist = Vector3.Distance(player_trans.position, transform.position); // get the dist between the two gameobjects

        if (!ending)
        {
            // Stretches the cube to the full gap and walks it toward the midpoint. For example,
            // dist 4 with dist2 0 moves it 0.1 per frame, reaching the midpoint after about 20
            // frames.
            dist_cube.localScale = new Vector3(0.3f, 0.3f, dist);
            if (dist2 < dist / 2)
            {
                dist_cube.Translate(0f, 0f, 0.1f);
                dist2 = dist2 + 0.1f;
            }
            if (dist2 > dist / 2)
            {
                dist_cube.Translate(0f, 0f, -0.1f);
                dist2 = dist2 - 0.1f;
            }
        }

        if (dist > 0.6f && killing)
        {
            // Speed scales with the gap. At dist 3 the monster moves 30 units per second along its
            // own forward, and it slows as the gap closes.
            transform.Translate(Vector3.forward * Time.deltaTime * 10 * dist);
        }

        if (killing || isDead || prepare_killing)
        {
            // Turns the player's parent to face the monster during all three phases.
            player_trans.parent.LookAt(transform);
        }


        // Because 0.7 is above the 0.6 cutoff for moving, any gap small enough to stop the
        // movement also completes the kill.
        if (dist < 0.7f && killing)
        {
            killing = false;
            isDead = true;
            momo_end.SetActive(true);
            gameObject.transform.GetChild(0).gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// Ignored once the player is dead. Freezes every position and rotation axis of the player's
    /// rigidbody and zeroes the camera's pitch.
    /// </summary>
    public void Kill()
    {

        if (!isDead)
        {
            gameObject.transform.GetChild(0).gameObject.SetActive(true);

            prepare_killing = true;
            // killing, and with it the movement in Update, begins only when WaitForKill runs 0.1 s
            // later.
            InvokeRepeating("WaitForKill", 0.1f, 0);

            main_char.GetComponent<RigidbodyFirstPersonController>().enabled = false;
            joystick.SetActive(false);
            time.SetActive(false);
            button.SetActive(false);
            touchField.SetActive(false);
            loadField1.SetActive(false);
            loadField2.SetActive(false);
            loadField3.SetActive(false);

            cursor.SetActive(false);
            m_Rigidbody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezePositionY;
            mainCamera.transform.eulerAngles = new Vector3(0, mainCamera.transform.eulerAngles.y, mainCamera.transform.eulerAngles.z);
            audio.PlayOneShot(din);

            // With ending set, no restart is scheduled from here.
            if (!ending)
            {
                InvokeRepeating("U_dead", 1f, 0);
            }

            
        }
    }

    void WaitForKill()
    {
        prepare_killing = false;
        killing = true;
    }

    void OnTriggerEnter(Collider col)
    {

        if (col.gameObject.tag == "Player" && !killing && !isDead)
        {

            Kill();

        }

    }



    /// <summary>
    /// Falls back to a reload after 2.5 s when the rewarded placement is not ready.
    /// </summary>
    public void Ad_start()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
        else
        {
            InvokeRepeating("Restart", 2.5f, 0);
        }
    }

    /// <summary>
    /// All three results reload the menu after 2.5 s; only the log line differs.
    /// </summary>
    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                InvokeRepeating("Restart", 2.5f, 0);
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                InvokeRepeating("Restart", 2.5f, 0);
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                InvokeRepeating("Restart", 2.5f, 0);
                break;
        }
    }



    public void Restart()
    {
        SceneManager.LoadScene("MainMenu");
    }

    /// <summary>
    /// Saves Hour and Phase before choosing a restart path so the next run resumes from them.
    /// ad_counter values 0 and 6 trigger an ad, after which it restarts at 1; any other value is
    /// incremented.
    /// </summary>
    void U_dead()
    {

        Dead_bg.SetActive(true);
        // Progress is written before any restart is scheduled, so the saved values are in place
        // when the scene reloads.
        PlayerPrefs.SetInt("Hour", main.GetComponent<Time_main>().hour);
        PlayerPrefs.SetInt("Phase", main.GetComponent<Events>().phase);

        if (!ad_start)
        {
            ad_start = true;

            // The counter is reset to 1 only when ads are ready, so if they are not it stays at 0
            // or 6 and the next death tries again. With no_ads the reset still happens, but the
            // menu reloads instead of showing an ad.
            if(PlayerPrefs.GetInt("ad_counter", -1) == 0 || PlayerPrefs.GetInt("ad_counter", -1) == 6)
            {
                if(Advertisement.IsReady())
                {
                    if (!main.GetComponent<Events>().no_ads)
                    {
                        InvokeRepeating("Ad_start", 4.5f, 0);
                    }
                    else
                    {
                        InvokeRepeating("Restart", 4.5f, 0);
                    }

                    PlayerPrefs.SetInt("ad_counter", 1);
                }
                else
                {
                    InvokeRepeating("Restart", 4.5f, 0);
                }

                
            }
            else
            {
                // Example: a missing key (-1) becomes 0, and 5 becomes 6, so in both cases the
                // next death takes the ad branch.
                if (PlayerPrefs.GetInt("ad_counter", -1) != 0)
                {
                    PlayerPrefs.SetInt("ad_counter", PlayerPrefs.GetInt("ad_counter", -1) + 1);
                }

                InvokeRepeating("Restart", 4.5f, 0);
            }

            Debug.Log(PlayerPrefs.GetInt("ad_counter", -1));
        }
        

        // Sits outside the ad_start guard, so it runs on every call and queues a reload whenever
        // ads are not initialized or not ready.
        if (!Advertisement.isInitialized || !Advertisement.IsReady())
        {
            InvokeRepeating("Restart", 4.5f, 0);
        }
    }
}
