using UnityEngine;
using UnityEngine.UI;

public class Time_main : MonoBehaviour
{
    public Text time_text;
    public int hour = 12; // Для отладки установите значения часов
    public int minute = -1; // и минут
    public float secondEqual;
    public GameObject dach; // ночое небо
    public GameObject light; // дневное небо
    // Start is called before the first frame update
    void Start()
    {
        InvokeRepeating("ChangeTime",0.00f,secondEqual);
        hour = PlayerPrefs.GetInt("Hour",12); // Активация дневного\ночного неба
        dach.SetActive(true);
        light.SetActive(false);
        if(PlayerPrefs.GetInt("Hour",12) != 12){minute = -1;} // мелкий хак для корректной работы 
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Each call is one in-game minute, every secondEqual seconds. At 60 the minute resets and the
    /// hour wraps 12 → 1.
    /// </summary>
    void ChangeTime() // Рисует и увелечивает время
    {
        minute += 1;
        if(minute >= 60)
        {
            minute = 0;
            if(hour == 12)
            {hour = 1;}
            else
            {
            hour += 1;
            }
        }
        // Hours other than 12 get a leading 0, and minutes under 10 too: hour 3, minute 5 reads
        // "03:05 AM".
        if(minute >= 10)
        {
            if(hour != 12)
            {time_text.text = "0" + hour + ":" + minute + " AM";}
            else
            {time_text.text = hour + ":" + minute + " AM";}
        }
        else
        {
            if(hour != 12)
            {time_text.text = "0" + hour + ":0" + minute + " AM";}
            else
            {time_text.text = hour + ":0" + minute + " AM";}

        }
    }
}
