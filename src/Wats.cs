using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the stalker's messages. Text is first put in wats_text_cash, and Message copies it to the
/// screen only when no message is open and light_pr on Light_problem is false. Otherwise that
/// message is dropped, not queued.
/// </summary>
public class Wats : MonoBehaviour
{
    // Изображения сообщения без противостояния в зуме и мобильном.
    public GameObject
        wats_image;

    // Изображения сообщения с противостоянием в зуме и мобильном.
    public GameObject
        wats_image_momo;

    // Текст сообщения в игре.
    public GameObject
        wats_text_UI;

    // Wats текст.
    public Text
        wats_text;

    // Подготовленный текст следующего сообщения.
    public string
        wats_text_cash;

    // Звук Wats.
    private AudioSource
        audio;

    // Расположение аудио клипа Wats.
    public AudioClip
        wats_sound;

    // Расположение игрока.
    public GameObject
        main_character;

    // Номер случаного текста события.
    public int
        message_number;

    // Wats написал сообщение.
    public bool
        messaging;

    // Метод начала кадра разработчика.
    void Start()
    {
        // Получить компонент.
        audio = main_character.GetComponent <AudioSource> ();

        // Задать начальный текст сообщению.
        if (PlayerPrefs.GetString("Language", string.Empty) == "rus")
        {
            // Русский язык.
            wats_text.text = "Давай сыграем, подожди...";
        }

        // Each language check stands alone. If the stored "Language" is missing or none of the
        // four codes, the text set in the scene stays.
        if (PlayerPrefs.GetString("Language", string.Empty) == "eng")
        {
            // Английский язык.
            wats_text.text = "Let's play, wait...";
        }

        if (PlayerPrefs.GetString("Language", string.Empty) == "port")
        {
            // Португальский язык.
            wats_text.text = "Vamos brincar, espere...";
        }

        if (PlayerPrefs.GetString("Language", string.Empty) == "span")
        {
            // Испанский язык.
            wats_text.text = "Vamos a jugar, espera...";
        }
    }

    // Метод действия кадра разработчика.
    void Update()
    {

    }

    // Метод начала противостояния с игроком.
    public void Wats_start()
	{
		// Начать серии сообщений.
		InvokeRepeating ("First_message", 20, 0);
		// Delays count in seconds from this call. The first message comes after 20 s, and the
		// second 4 s before first_zamyk, so first_zamyk 60 gives 56 s.
		InvokeRepeating ("Second_message", gameObject.GetComponent <Events> ().first_zamyk - 4, 0);
		// The third comes 4 s before second_zamyk. Both values are read once, here, so changing
		// them later does not move the messages.
		InvokeRepeating ("Third_message", gameObject.GetComponent <Events> ().second_zamyk - 4, 0);
	}

	// Первое сообщение.
	void First_message()
	{
		// Сообщение.
		if (PlayerPrefs.GetString("Language", string.Empty) == "rus")
        {
            // Русский язык.
            wats_text_cash = "Ты в сейвпоинте? Я уже иду!";
		}

		// With an unknown language no branch runs and wats_text_cash keeps the previous message,
		// which Message then shows again.
		if (PlayerPrefs.GetString("Language", string.Empty) == "eng")
        {
            // Английский язык.
            wats_text_cash = "Are you at the Savepoint? I'm coming!";
		}

		if (PlayerPrefs.GetString("Language", string.Empty) == "port")
        {
            // Португальский язык.
            wats_text_cash = "Você está no Savepoint? Estou chegando!";
		}

		if (PlayerPrefs.GetString("Language", string.Empty) == "span")
        {
            // Испанский язык.
            wats_text_cash = "¿Estás en el Savepoint? ¡Ya voy!";
		}

		// Написать сообщение.
		Message ();
	}

    // Второе сообщение.
    void Second_message()
	{
		// Сообщение.
		if (PlayerPrefs.GetString("Language", string.Empty) == "rus")
        {
            // Русский язык.
            wats_text_cash = "Я УЖЕ ЗДЕСЬ!";
		}

		if (PlayerPrefs.GetString("Language", string.Empty) == "eng")
        {
            // Английский язык.
            wats_text_cash = "I AM HERE!";
		}

		if (PlayerPrefs.GetString("Language", string.Empty) == "port")
        {
            // Португальский язык.
            wats_text_cash = "EU ESTOU AQUI!";
		}

		if (PlayerPrefs.GetString("Language", string.Empty) == "span")
        {
            // Испанский язык.
            wats_text_cash = "¡ESTOY AQUÍ!";
		}

		// Написать сообщение.
		Message ();
	}

    // Третье сообщение.
    void Third_message()
	{
		// Сообщение.
		if (PlayerPrefs.GetString("Language", string.Empty) == "rus")
        {
            // Русский язык.
            wats_text_cash = "Давай сыграем!";
		}

		if (PlayerPrefs.GetString("Language", string.Empty) == "eng")
        {
            // Английский язык.
            wats_text_cash = "Let's play!";
		}

		if (PlayerPrefs.GetString("Language", string.Empty) == "port")
        {
            // Португальский язык.
            wats_text_cash = "Vamos jogar!";
		}

		if (PlayerPrefs.GetString("Language", string.Empty) == "span")
        {
            // Испанский язык.
            wats_text_cash = "¡Vamos a jugar!";
		}

		// Написать сообщение.
		Message ();
	}

	// Последнее сообщение.
	public void Last_message()
	{
		// Сообщение.
		if (PlayerPrefs.GetString("Language", string.Empty) == "rus")
        {
            // Русский язык.
            wats_text_cash = "Пришло время умереть!";
		}

		// Last_message goes through the same gate in Message, so it is lost if an earlier message
		// is still open or light_pr is true.
		if (PlayerPrefs.GetString("Language", string.Empty) == "eng")
        {
            // Английский язык.
            wats_text_cash = "Now you die!";
		}

		if (PlayerPrefs.GetString("Language", string.Empty) == "port")
        {
            // Португальский язык.
            wats_text_cash = "Está na hora de morrer!";
		}

		if (PlayerPrefs.GetString("Language", string.Empty) == "span")
        {
            // Испанский язык.
            wats_text_cash = "¡Es hora de morir!";
		}

		// Написать сообщение.
		Message ();
	}

    // Показать сообщение.
    public void Message()
    {
		// Если игрок не достает фонарик и не пишет Wats.
		if (!gameObject.GetComponent <Light_problem> ().light_pr && !messaging)
		{
			// Сообщение.
			wats_text.text = wats_text_cash;

			// Написать сообщение.
			messaging = true;

			// Звук сообщения.
			audio.PlayOneShot (wats_sound);

			// Отключить изображение без противостояния.
			wats_image.SetActive (false);

			// Включить изображение с противостоянием.
			wats_image_momo.SetActive (true);

			// Показать сообщение.
			wats_text_UI.SetActive (true);

			// Начать закрытие сообщения.
			InvokeRepeating ("Message_end", 10, 0);
		}
    }

    // Закрыть сообщение.
    public void Message_end()
    {
		// Сообщение закрыто.
		messaging = false;

		// Вернуть изображения в исходное состояние.
		wats_image.SetActive (true);
        // This runs 10 s after Message shows a text. Clearing messaging is what lets the next
        // Message call display.
        wats_image_momo.SetActive (false);
		wats_text_UI.SetActive (false);
    }

	// Показать сообщение.
	public void Message_show ()
	{
		// This shows whatever wats_text already holds and leaves messaging untouched, so a Message
		// call during these 5 s still goes through.
		if (!gameObject.GetComponent <Light_problem> ().light_pr)
		{
			// Отключить изображение без противостояния.
			wats_image.SetActive (false);

			// Включить изображение с противостоянием.
			wats_image_momo.SetActive (true);

			// Показать сообщение.
			wats_text_UI.SetActive (true);

			// Отключить Wats.
			InvokeRepeating ("Message_hide", 5, 0);
		}
	}

	// Отключить Wats.
	void Message_hide ()
	{
		// If a real message opened in the meantime, it stays up here and is closed by Message_end
		// on its own timer.
		if (!messaging)
		{
			// Включить изображение без противостояния.
			wats_image.SetActive (true);

			// Отключить изображение с противостоянием.
			wats_image_momo.SetActive (false);

			// Отключить текст сообщения.
			wats_text_UI.SetActive (false);
		}
	}

	// Сообщение перед событием.
	public void Message_make_event ()
	{
		// Random.Range with ints excludes the upper bound, so message_number is 0 to 3, one per
		// text below. Message is then scheduled at Events.time minus a random 2 to 10 s, so time
		// 30 gives 20 to 28 s.
		if (gameObject.GetComponent <Events> ().event_number == 1 || gameObject.GetComponent <Events> ().event_number == 2)
		{
			// Установить случайный номер сообщения.
			message_number = Random.Range (0, 4);

			// Считать язык.
			if (PlayerPrefs.GetString("Language", string.Empty) == "rus")
			{
				// Русский язык.
				if (message_number == 0)
				{
					wats_text_cash = "Где ты?";
				}

				if (message_number == 1)
				{
					wats_text_cash = "Я убью тебя!";
				}

				if (message_number == 2)
				{
					wats_text_cash = "Я знаю где ты.";
				}

				if (message_number == 3)
				{
					wats_text_cash = "Я рядом!";
				}
			}

			if (PlayerPrefs.GetString("Language", string.Empty) == "eng")
			{
				// Английский язык.
				if (message_number == 0)
				{
					wats_text_cash = "Where are you?";
				}

				if (message_number == 1)
				{
					wats_text_cash = "I'm going to kill you!";
				}

				if (message_number == 2)
				{
					wats_text_cash = "I know where you are!";
				}

				if (message_number == 3)
				{
					wats_text_cash = "I'm near.";
				}
			}

			if (PlayerPrefs.GetString("Language", string.Empty) == "port")
			{
				// Португальский язык.
				if (message_number == 0)
				{
					wats_text_cash = "Onde está voce?";
				}

				if (message_number == 1)
				{
					wats_text_cash = "Eu vou te matar!";
				}

				if (message_number == 2)
				{
					wats_text_cash = "Eu sei onde você está!";
				}

				if (message_number == 3)
				{
					wats_text_cash = "Eu estou perto.";
				}
			}

			if (PlayerPrefs.GetString("Language", string.Empty) == "span")
			{
				// Испанский язык.
				if (message_number == 0)
				{
					wats_text_cash = "¿Dónde estás?";
				}

				if (message_number == 1)
				{
					wats_text_cash = "¡Voy a matarte!";
				}

				if (message_number == 2)
				{
					wats_text_cash = "¡Sé donde estás!";
				}

				if (message_number == 3)
				{
					wats_text_cash = "Estoy cerca.";
				}
			}

			// Ожидать время события минус случайные от 2 до 10 секунд.
			InvokeRepeating ("Message", gameObject.GetComponent <Events> ().time - Random.Range (2f, 10f), 0);
		}

		// This check is independent of the one above. When both hold, this block overwrites
		// wats_text_cash and Message is scheduled a second time. Message reads the cache only when
		// it fires, so any write in between changes the shown text.
		if (gameObject.GetComponent <Events> ().event_number == 3 || gameObject.GetComponent <Events> ().event_number == 4 || gameObject.GetComponent <Events> ().combination_number == 1 || gameObject.GetComponent <Events> ().combination_number == 2)
        {
            // Установить случайный номер сообщения.
            message_number = Random.Range(0, 4);

            // Считать язык.
            if (PlayerPrefs.GetString("Language", string.Empty) == "rus")
            {
                // Русский язык.
                if (message_number == 0)
                {
                    wats_text_cash = "Я сломаю тебя!";
                }

                if (message_number == 1)
                {
                    wats_text_cash = "Я сейчас делаю что-то плохое.";
                }

                if (message_number == 2)
                {
                    wats_text_cash = "Иди ко мне!";
                }

                if (message_number == 3)
                {
                    wats_text_cash = "Я жду тебя!";
                }
            }

            if (PlayerPrefs.GetString("Language", string.Empty) == "eng")
            {
                // Английский язык.
                if (message_number == 0)
                {
                    wats_text_cash = "I'll break you!";
                }

                if (message_number == 1)
                {
                    wats_text_cash = "I'm doing something bad.";
                }

                if (message_number == 2)
                {
                    wats_text_cash = "Come to me!";
                }

                if (message_number == 3)
                {
                    wats_text_cash = "I'm waiting for you!";
                }
            }

            if (PlayerPrefs.GetString("Language", string.Empty) == "port")
            {
                // Португальский язык.
                if (message_number == 0)
                {
                    wats_text_cash = "Eu vou te quebrar!";
                }

                if (message_number == 1)
                {
                    wats_text_cash = "Eu estou fazendo algo ruim.";
                }

                if (message_number == 2)
                {
                    wats_text_cash = "Venha até mim!";
                }

                if (message_number == 3)
                {
                    wats_text_cash = "Eu estou esperando por você!";
                }
            }

            if (PlayerPrefs.GetString("Language", string.Empty) == "span")
            {
                // Испанский язык.
                if (message_number == 0)
                {
                    wats_text_cash = "¡Te romperé!";
                }

                if (message_number == 1)
                {
                    wats_text_cash = "Estoy haciendo algo malo.";
                }

                if (message_number == 2)
                {
                    wats_text_cash = "¡Ven a mi!";
                }

                if (message_number == 3)
                {
                    wats_text_cash = "¡Te estoy esperando!";
                }
            }

            // Ожидать время события минус случайные от 2 до 10 секунд.
            InvokeRepeating("Message", gameObject.GetComponent <Events>().time - Random.Range(2f, 10f), 0);
		}
	}
}
