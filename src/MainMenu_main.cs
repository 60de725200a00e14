/*
 * Drives the main menu. Start picks and stores a language, fills the labels for it, and enables
 * Continue only when a saved phase exists. The other public methods are button handlers that swap
 * which panels are visible. A new game runs through an optional overwrite prompt, a difficulty
 * choice saved as Comp, and the three-page guide, whose end button hands off to Chat. Language,
 * Comp and Phase live in PlayerPrefs, so choices persist, and changing language reloads the menu
 * scene to relabel it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenu_main : MonoBehaviour
{
    public GameObject load_bg;

    public GameObject newGame_button;
    public GameObject continue_button;
    public GameObject guide_button;
    public GameObject exit_button;
    public GameObject about_button;

    public GameObject newGame_bg;
    public GameObject mama_logo;

    public GameObject guide_GUI;
    public GameObject button_left;
    public GameObject button_right;
    public GameObject button_end;
    /// <summary>
    /// Each guide page shows two images: sprite_N_1 and sprite_N_2 fill image1 and image2 on page
    /// N.
    /// </summary>
    public Text page_number;
    public Text htp_text;
    public Image image1;
    public Image image2;
    public Text phase_text;
    public Sprite sprite_1_1;
    public Sprite sprite_1_2;
    public Sprite sprite_2_1;
    public Sprite sprite_2_2;
    public Sprite sprite_3_1;
    public Sprite sprite_3_2;
    /// <summary>
    /// True only when the guide was opened from the menu. Go_end uses it to tell that case apart
    /// from the new-game flow.
    /// </summary>
    public bool guide = false;

    public GameObject History_GUI;
    public GameObject History_exit_button;
    /// <summary>
    /// Typewriter state for the history screen. number_char indexes arr (the characters of
    /// message), and text_cashed holds the shown text without the trailing underscore cursor.
    /// </summary>
    public int number_char;
    public char[] arr;
    public string message = string.Empty;
    public Text history_text;
    public string text_cashed;

    /// <summary>
    /// Hidden whenever a guide panel opens, and shown again only when the menu guide closes.
    /// </summary>
    public GameObject server;

    public Slider slider;
    public GameObject fpc;

    public GameObject options_GUI;

    public Text newgame_text;
    public Text continue_text;
    public Text guide_text;
    public Text options_text;

    public Text htp_title;
    public Text sensitivity_text;
    public Text move_area;

    public Text start_newgame_text;
    public Text start_yes;
    public Text start_no;

    public GameObject settings_GUI;
    public GameObject language_GUI;
    public GameObject complexity_GUI;

    public Text settings_title;
    public Text settings_lang;
    public Text settings_comp;
    public Text settings_sens;

    public Text language_title;
    public Text complexity_title;

    public Text complexity_easy;
    public Text complexity_hard;

    /// <summary>
    /// Close button of the complexity panel, hidden during a new game so a difficulty must be
    /// chosen.
    /// </summary>
    public GameObject comp_close;

    /// <summary>
    /// Set by Button_yes. It makes the difficulty buttons continue into the guide instead of
    /// returning to settings.
    /// </summary>
    public bool starting = false;


    /// <summary>
    /// Current guide page, from 1 to 3. The arrow handlers keep the arrow buttons, images and page
    /// label in step with it.
    /// </summary>
    public int page = 1;
    void Start()
    {
        // Runs only when no language is stored yet. Russian, Portuguese and Spanish system
        // languages map to their codes; everything else maps to eng.
        if (PlayerPrefs.GetString("Language", string.Empty) == string.Empty)
        {
            if (Application.systemLanguage == SystemLanguage.Russian)
            {
                PlayerPrefs.SetString("Language", "rus");
            }
            else if (Application.systemLanguage == SystemLanguage.Portuguese)
            {
                PlayerPrefs.SetString("Language", "port");
            }
            else if (Application.systemLanguage == SystemLanguage.Spanish)
            {
                PlayerPrefs.SetString("Language", "span");
            }
            else
            {
                PlayerPrefs.SetString("Language", "eng");
            }
        }

        // Phase 0 or missing means there is no save. Otherwise the label is built with a leading
        // 0, so phase 3 reads 03:00 AM.
        if (PlayerPrefs.GetInt("Phase", 0) != 0)
        {
            phase_text.text = "0" + PlayerPrefs.GetInt("Phase", 0) + ":00 AM";
            continue_button.GetComponent<Button>().interactable = true;
        }
        else
        {
            phase_text.text = string.Empty;
            continue_button.GetComponent<Button>().interactable = false;
        }

        // Each of the four codes fills the same set of labels. A stored code outside these four
        // leaves the scene's default texts.
        if (PlayerPrefs.GetString("Language", string.Empty) == "rus")
        {
            newgame_text.text = "Новая игра";
            continue_text.text = "Продолжить";
            guide_text.text = "Гайд";
            options_text.text = "Настройки";

            htp_title.text = "Как играть:";
            sensitivity_text.text = "Чувствительность:";
            move_area.text = "Зона управления";

            start_newgame_text.text = "Начать новую игру?";
            start_yes.text = "Да";
            start_no.text = "Нет";

            settings_title.text = "Найстройки";
            settings_lang.text = "Язык";
            settings_comp.text = "Сложность";
            settings_sens.text = "Чувствительность";

            language_title.text = "Язык";
            complexity_title.text = "Сложность";

            complexity_easy.text = "Легко";
            complexity_hard.text = "Стандарт\n(Сложно)";
        }
        if (PlayerPrefs.GetString("Language", string.Empty) == "port")
        {
            newgame_text.text = "Novo Jogo";
            continue_text.text = "Continuar";
            guide_text.text = "Guia";
            options_text.text = "Configurações";

            htp_title.text = "Como jogar:";
            sensitivity_text.text = "Sensibilidade:";
            move_area.text = "Mover área";

            start_newgame_text.text = "Você quer começar um novo jogo?";
            start_yes.text = "Sim";
            start_no.text = "Não";

            settings_title.text = "Configurações";
            settings_lang.text = "Língua";
            settings_comp.text = "Complexidade";
            settings_sens.text = "Sensibilidade";

            language_title.text = "Língua";
            complexity_title.text = "Complexidade";

            complexity_easy.text = "Fácil";
            complexity_hard.text = "Padrão\n(Difícil)";

        }
        if (PlayerPrefs.GetString("Language", string.Empty) == "eng")
        {
            newgame_text.text = "New game";
            continue_text.text = "Continue";
            guide_text.text = "Guide";
            options_text.text = "Settings";

            htp_title.text = "How to play:";
            sensitivity_text.text = "Sensitivity:";
            move_area.text = "Move Area";

            start_newgame_text.text = "Do you want to start a new game?";
            start_yes.text = "Yes";
            start_no.text = "No";

            settings_title.text = "Settings";
            settings_lang.text = "Language";
            settings_comp.text = "Complexity";
            settings_sens.text = "Sensitivity";

            language_title.text = "Language";
            complexity_title.text = "Complexity";

            complexity_easy.text = "Easy";
            complexity_hard.text = "Standard\n(Hard)";
        }
        if (PlayerPrefs.GetString("Language", string.Empty) == "span")
        {
            newgame_text.text = "Nuevo juego";
            continue_text.text = "Continuar";
            guide_text.text = "Guía";
            options_text.text = "Configuraciones";

            htp_title.text = "Cómo jugar:";
            sensitivity_text.text = "Sensibilidad";
            move_area.text = "Área de movimiento";

            start_newgame_text.text = "¿Quieres comenzar un nuevo juego?";
            start_yes.text = "Sí";
            start_no.text = "No";

            settings_title.text = "Configuraciones";
            settings_lang.text = "Idioma";
            settings_comp.text = "Complejidad";
            settings_sens.text = "Sensibilidad";

            language_title.text = "Idioma";
            complexity_title.text = "Complejidad";

            complexity_easy.text = "Fácil";
            complexity_hard.text = "Estándar\n(Difícil)";
        }
    }

    void Update()
    {
        
    }

    /// <summary>
    /// Keeps the saved PlayerPrefs and loads the game scene after showing the loading panel.
    /// </summary>
    public void Continue()
    {
        Loading();
        SceneManager.LoadScene("SampleScene");
    }
    public void New_game()
    {
        // With a saved phase, the menu is hidden behind the confirmation panel. Without one, there
        // is nothing to overwrite, so Button_yes runs directly.
        if (PlayerPrefs.GetInt("Phase", 0) != 0)
        {
            newGame_button.SetActive(false);
            continue_button.SetActive(false);
            guide_button.SetActive(false);
            exit_button.SetActive(false);
            about_button.SetActive(false);
            mama_logo.SetActive(false);
    
            newGame_bg.SetActive(true);
        }
        else
        {
            Button_yes();
        }

    }
    /// <summary>
    /// Starts a new game by opening the difficulty panel with its close button hidden. The starting
    /// flag routes the chosen difficulty into the guide.
    /// </summary>
    public void Button_yes()
    {
        starting = true;
        complexity_GUI.SetActive(true);
        comp_close.SetActive(false);
        newGame_bg.SetActive(false);
        newGame_button.SetActive(false);
        continue_button.SetActive(false);
        guide_button.SetActive(false);
        exit_button.SetActive(false);
    }
    /// <summary>
    /// Restores the menu after the confirmation is declined; saved progress is left untouched.
    /// </summary>
    public void Button_no()
    {
        newGame_button.SetActive(true);
        continue_button.SetActive(true);
        guide_button.SetActive(true);
        exit_button.SetActive(true);
        about_button.SetActive(true);
        mama_logo.SetActive(true);
        newGame_bg.SetActive(false);
    }
    private void Loading()
    {
        load_bg.SetActive(true);
    }

    /// <summary>
    /// Sets the page-1 text only. The page number, arrows and images rely on page already being 1,
    /// which is the initial value and what Go_end restores when the guide closes.
    /// </summary>
    public void Guide()
    {
        server.SetActive(false);
        guide = true;
        guide_GUI.SetActive(true);
        if (PlayerPrefs.GetString("Language", string.Empty) == "rus")
        {
            htp_text.text = "Заряжай сервера нажимая на них.\nНе позволь им разрядиться!";
        }
        if (PlayerPrefs.GetString("Language", string.Empty) == "eng")
        {
            htp_text.text = "Charge the servers by pressing on them.\nDo not let any of them be discharged!";
        }
        if (PlayerPrefs.GetString("Language", string.Empty) == "port")
        {
            htp_text.text = "Carregue os servidores pressionando neles.\nNão deixe nenhum deles ser descarregado!";
        }
        if (PlayerPrefs.GetString("Language", string.Empty) == "span")
        {
            htp_text.text = "Cargue los servidores presionando sobre ellos.\n¡No permita que ninguno de ellos se descargue!";
        }
    }
    

    /// <summary>
    /// The page 2 branch comes before the page 1 branch. In the other order, one click on page 1
    /// would set page 2, fall into the next check and land on page 3.
    /// </summary>
    public void Go_right()
    {
        // Page 2 to 3: the right arrow is replaced by the end button.
        if (page == 2)
        {
            button_right.SetActive(false);
            button_end.SetActive(true);
            if (PlayerPrefs.GetString("Language", string.Empty) == "rus")
            {
                htp_text.text = "Сервера могут поломаться. Их надо быстро чинить, используя главный ПК! Открой входную дверь в 7 АМ! ";
            }
            if (PlayerPrefs.GetString("Language", string.Empty) == "eng")
            {
                htp_text.text = "Servers may crash.\nYou need to fix on Main PC!\nOpen the front door at 7 AM!";
            }
            if (PlayerPrefs.GetString("Language", string.Empty) == "port")
            {
                htp_text.text = "Servidores podem falhar.\nVocê precisa corrigir no PC principal!\nAbra a porta da frente às 7 da manhã!";
            }
            if (PlayerPrefs.GetString("Language", string.Empty) == "span")
            {
                htp_text.text = "Los servidores pueden bloquearse.\n ¡Necesitas arreglar Main PC!\n Abra la puerta de entrada a las 7 AM!";
            }
            image1.sprite = sprite_3_1;
            image2.sprite = sprite_3_2;
            page = 3;
            page_number.text = "[" + page + "/3]";
        }
        // Page 1 to 2: the left arrow appears.
        if (page == 1)
        {
            button_left.SetActive(true);
            if (PlayerPrefs.GetString("Language", string.Empty) == "rus")
            {
                htp_text.text = "Находясь в сейвпоинте, ты в безопасности. Сейвпоинт меняется после появления Момо, проверяй главный ПК.";
            }
            if (PlayerPrefs.GetString("Language", string.Empty) == "eng")
            {
                htp_text.text = "You should be safe at the Savepoint \nSavepoint changes after Momo appears,\n check Main PC.";
            }
            if (PlayerPrefs.GetString("Language", string.Empty) == "port")
            {
                htp_text.text = "Estando no Savepoint, você está seguro. O Savepoint muda após o aparecimento do Momo, verifique o PC principal.";
            }
            if (PlayerPrefs.GetString("Language", string.Empty) == "span")
            {
                htp_text.text = "Al estar en Savepoint, estás a salvo. El Savepoint cambia después de la aparición de Momo, verifique la PC principal.";
            }
            image1.sprite = sprite_2_1;
            image2.sprite = sprite_2_2;
            page = 2;
            page_number.text = "[" + page + "/3]";
        }

    }
    /// <summary>
    /// Same ordering rule as Go_right: page 2 is tested before page 3, so a click on page 3 stops
    /// at 2 instead of going on to 1.
    /// </summary>
    public void Go_left()
    {
        // Page 2 to 1: the left arrow hides, since there is no earlier page.
        if (page == 2)
        {
            button_left.SetActive(false);
            if (PlayerPrefs.GetString("Language", string.Empty) == "rus")
            {
                htp_text.text = "Заряжай сервера нажимая на них.\nНе позволь им разрядиться!";
            }
            if (PlayerPrefs.GetString("Language", string.Empty) == "eng")
            {
                htp_text.text = "Charge the servers by pressing on them.\nDo not let any of them be discharged!";
            }
            if (PlayerPrefs.GetString("Language", string.Empty) == "port")
            {
                htp_text.text = "Carregue os servidores pressionando neles.\nNão deixe nenhum deles ser descarregado!";
            }
            if (PlayerPrefs.GetString("Language", string.Empty) == "span")
            {
                htp_text.text = "Cargue los servidores presionando sobre ellos.\n¡No permita que ninguno de ellos se descargue!";
            }
            image1.sprite = sprite_1_1;
            image2.sprite = sprite_1_2;
            page = 1;
            page_number.text = "[" + page + "/3]";
        }
        // Page 3 to 2: the right arrow returns and the end button hides.
        if (page == 3)
        {
            button_right.SetActive(true);
            button_end.SetActive(false);
            if (PlayerPrefs.GetString("Language", string.Empty) == "rus")
            {
                htp_text.text = "Находясь в сейвпоинте, ты в безопасности. Сейвпоинт меняется после появления Момо, проверяй главный ПК.";
            }
            if (PlayerPrefs.GetString("Language", string.Empty) == "eng")
            {
                htp_text.text = "You should be safe at the Savepoint \nSavepoint changes after Momo appears,\n check Main PC.";
            }
            if (PlayerPrefs.GetString("Language", string.Empty) == "port")
            {
                htp_text.text = "Estando no Savepoint, você está seguro. O Savepoint muda após o aparecimento do Momo, verifique o PC principal.";
            }
            if (PlayerPrefs.GetString("Language", string.Empty) == "span")
            {
                htp_text.text = "Al estar en Savepoint, estás a salvo. El Savepoint cambia después de la aparición de Momo, verifique la PC principal.";
            }
            image1.sprite = sprite_2_1;
            image2.sprite = sprite_2_2;
            page = 2;
            page_number.text = "[" + page + "/3]";
        }
    }

    /// <summary>
    /// In the new-game flow (guide false), the end button starts Chat. In the menu guide, it
    /// restores the server object, closes the guide and steps back twice, 3 to 2 to 1, so page,
    /// arrows and images are ready for the next opening.
    /// </summary>
    public void Go_end()
    {
        if (!guide)
        {
            gameObject.GetComponent<Chat>().Chat_start();
        }

        if (guide)
        {
            server.SetActive(true);
            guide = false;
            guide_GUI.SetActive(false);
            Go_left();
            Go_left();
        }

    }

    /// <summary>
    /// Hides the four main buttons and shows the settings panel; Settings_exit brings them back.
    /// </summary>
    public void Settings()
    {
        newGame_button.SetActive(false);
        continue_button.SetActive(false);
        guide_button.SetActive(false);
        exit_button.SetActive(false);

        settings_GUI.SetActive(true);
    }

    public void Settings_exit()
    {
        newGame_button.SetActive(true);
        continue_button.SetActive(true);
        guide_button.SetActive(true);
        exit_button.SetActive(true);
        mama_logo.SetActive(true);
        settings_GUI.SetActive(false);
    }

    /// <summary>
    /// The language and complexity panels each replace the settings panel, and their exit handlers
    /// swap it back.
    /// </summary>
    public void Language()
    {
        settings_GUI.SetActive(false);

        language_GUI.SetActive(true);
    }

    public void Language_exit()
    {
        settings_GUI.SetActive(true);
        language_GUI.SetActive(false);
    }

    /// <summary>
    /// Each language button stores its code and reloads the menu scene, so Start applies the new
    /// labels.
    /// </summary>
    public void Lang_eng()
    {
        PlayerPrefs.SetString("Language", "eng");
        SceneManager.LoadScene("MainMenu");
    }
    public void Lang_port()
    {
        PlayerPrefs.SetString("Language", "port");
        SceneManager.LoadScene("MainMenu");
    }
    public void Lang_rus()
    {
        PlayerPrefs.SetString("Language", "rus");
        SceneManager.LoadScene("MainMenu");
    }
    public void Lang_span()
    {
        PlayerPrefs.SetString("Language", "span");
        SceneManager.LoadScene("MainMenu");
    }

    /// <summary>
    /// Opened from settings with starting false, so the chosen difficulty returns to settings.
    /// </summary>
    public void Compexity()
    {
        settings_GUI.SetActive(false);

        complexity_GUI.SetActive(true);
    }

    public void Compexity_exit()
    {
        settings_GUI.SetActive(true);
        complexity_GUI.SetActive(false);
    }

    /// <summary>
    /// Comp 0 is stored either way. With starting set, the guide opens on its page-1 text and the
    /// server object hides. Otherwise control returns to settings.
    /// </summary>
    public void Compexity_easy()
    {
        if (starting)
        {
            PlayerPrefs.SetInt("Comp", 0);
            guide_GUI.SetActive(true);
            server.SetActive(false);
            if (PlayerPrefs.GetString("Language", string.Empty) == "rus")
            {
                htp_text.text = "Заряжай сервера нажимая на них.\nНе позволь им разрядиться!";
            }
            if (PlayerPrefs.GetString("Language", string.Empty) == "eng")
            {
                htp_text.text = "Charge the servers by pressing on them.\nDo not let any of them be discharged!";
            }
            if (PlayerPrefs.GetString("Language", string.Empty) == "port")
            {
                htp_text.text = "Carregue os servidores pressionando neles.\nNão deixe nenhum deles ser descarregado!";
            }
            if (PlayerPrefs.GetString("Language", string.Empty) == "span")
            {
                htp_text.text = "Cargue los servidores presionando sobre ellos.\n¡No permita que ninguno de ellos se descargue!";
            }

            complexity_GUI.SetActive(false);
        }
        else
        {
            PlayerPrefs.SetInt("Comp", 0);

            settings_GUI.SetActive(true);
            complexity_GUI.SetActive(false);
        }
    }
    /// <summary>
    /// Same as Compexity_easy but stores Comp 1, which Light_problem also assumes when Comp is
    /// unset.
    /// </summary>
    public void Compexity_hard()
    {
        if (starting)
        {
            PlayerPrefs.SetInt("Comp", 1);
            guide_GUI.SetActive(true);
            server.SetActive(false);
            if (PlayerPrefs.GetString("Language", string.Empty) == "rus")
            {
                htp_text.text = "Заряжай сервера нажимая на них.\nНе позволь им разрядиться!";
            }
            if (PlayerPrefs.GetString("Language", string.Empty) == "eng")
            {
                htp_text.text = "Charge the servers by pressing on them.\nDo not let any of them be discharged!";
            }
            if (PlayerPrefs.GetString("Language", string.Empty) == "port")
            {
                htp_text.text = "Carregue os servidores pressionando neles.\nNão deixe nenhum deles ser descarregado!";
            }
            if (PlayerPrefs.GetString("Language", string.Empty) == "span")
            {
                htp_text.text = "Cargue los servidores presionando sobre ellos.\n¡No permita que ninguno de ellos se descargue!";
            }

            complexity_GUI.SetActive(false);
        }
        else
        {
            PlayerPrefs.SetInt("Comp", 1);

            settings_GUI.SetActive(true);
            complexity_GUI.SetActive(false);
        }
    }

    /// <summary>
    /// Swaps the menu for the options GUI and the fpc object. The menu's own object is deactivated
    /// here, and Sensitivity_exit reactivates it.
    /// </summary>
    public void Sensitivity()
    {
        mama_logo.SetActive(false);
        settings_GUI.SetActive(false);
        fpc.SetActive(true);
        gameObject.SetActive(false);
        options_GUI.SetActive(true);
    }

    public void Sensitivity_exit()
    {
        mama_logo.SetActive(true);
        settings_GUI.SetActive(true);
        gameObject.SetActive(true);
        fpc.SetActive(false);
        options_GUI.SetActive(false);
    }
    /// <summary>
    /// Splits message into characters and starts typing after 2 s. An empty message goes straight
    /// to the exit button on that first call.
    /// </summary>
    void History_start()
    {
        History_GUI.SetActive(true);
        arr = message.ToCharArray(0, message.Length);
        InvokeRepeating("History_main", 2, 0);
    }
    void History_main()
    {
        // Each call restores the clean text, appends the next character, shows it with an
        // underscore cursor and reschedules itself after 0.001–0.08 s. For message ab, the screen
        // shows a_ and then ab_.
        if (number_char < arr.Length)
        {
            history_text.text = text_cashed;
            text_cashed = history_text.text + arr[number_char];
            history_text.text = history_text.text + arr[number_char] + "_";
            number_char++;
            InvokeRepeating("History_main", Random.Range(0.001f, 0.08f), 0);
        }
        // Checked after the increment, so the last character and the exit button arrive in the
        // same call.
        if (number_char == arr.Length)
        {
            History_end();
        }
    }
    void History_end()
    {
        History_exit_button.SetActive(true);
    }
    /// <summary>
    /// Deletes the saved Phase and Hour before loading the game scene. The game scene then finds no
    /// save, and the menu's Continue stays disabled until a new phase is stored.
    /// </summary>
    public void History_exit()
    {
        History_exit_button.SetActive(false);
        history_text.text = string.Empty;
        PlayerPrefs.DeleteKey("Phase");
        PlayerPrefs.DeleteKey("Hour");
        SceneManager.LoadScene("SampleScene");
    }

}
