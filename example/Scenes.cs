// The engine's part: the game's three scenes, built in code as the scene files would hold them.
// Objects are named after the scripts' fields; art and sounds are blank placeholders with a name.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>The use button's press and release, as the scene's event trigger sends them.</summary>
public class PointerEvents : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    /// <summary>
    /// Both delegates must be set before any press, because the handlers call them without a check.
    /// </summary>
    public Action down;
    public Action up;

    /// <summary>
    /// Play's "down use_button X Y" command reaches this method through its IPointerDownHandler
    /// loop.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData) { down(); }

    public void OnPointerUp(PointerEventData eventData) { up(); }
}

/// <summary>
/// Each builder creates a scene's objects, attaches scripts, fills their public fields by name
/// through Wire, and then hides the objects that start hidden.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Play calls this before LoadScene, which looks up the builders by these names.
    /// </summary>
    public static void Register()
    {
        SceneManager.Register("MainMenu", MainMenu);
        SceneManager.Register("SampleScene", SampleScene);
        SceneManager.Register("End_scene", End_scene);
    }

    /// <summary>
    /// The match on names is exact and case-sensitive. The first active match in list order wins;
    /// when no match is active, the first match wins; with no match the result is null.
    /// </summary>
    public static GameObject Find(string name)
    {
        GameObject found = null;
        foreach (GameObject go in EngineLoop.objects)
        {
            if (go.name == name && (found == null || go.activeInHierarchy && !found.activeInHierarchy)) found = go;
        }
        return found;
    }

    /// <summary>
    /// The constructor adds the new object to EngineLoop.objects. A tag also adds a BoxCollider,
    /// which lets the object serve as the other party of the enter and exit commands.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, string tag = null)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        if (tag != null)
        {
            go.tag = tag;
            go.AddComponent<BoxCollider>();
        }
        return go;
    }

    static GameObject Button(string name, Action click, GameObject parent = null, string label = null)
    {
        GameObject go = Obj(name, parent);
        go.AddComponent<Button>().onClick.AddListener(click);
        // The label is a child of the button, so it is hidden along with the button.
        if (label != null) Obj(label, go).AddComponent<Text>();
        return go;
    }

    /// <summary>
    /// Every name must already exist: Find returns null for an unknown one, and SetActive on null
    /// throws. When a name is shared, the active object is the one hidden.
    /// </summary>
    static void Hide(params string[] names)
    {
        foreach (string n in names) Find(n).SetActive(false);
    }

    /// <summary>
    /// As with Hide, the name must exist.
    /// </summary>
    static void At(string name, float x, float y, float z)
    {
        Find(name).transform.position = new Vector3(x, y, z);
    }

    /// <summary>
    /// Fills each unset public field of the scripts with the object of that name (or the one that
    /// alias names), made when there is none, and its component of the field's type.
    /// </summary>
    static void Wire(Dictionary<string, string> alias, params MonoBehaviour[] scripts)
    {
        foreach (MonoBehaviour script in scripts)
        {
            foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                // These three field names are never filled.
                if (f.Name == "obj" || f.Name == "obj_image" || f.Name == "button_text") continue;
                // An existing array is filled slot by slot, and preset slots are kept. A null
                // array falls through to Make, which returns null for array types, so it stays
                // null.
                if (f.FieldType.IsArray && f.GetValue(script) is Array arr)
                {
                    for (int i = 0; i < arr.Length; i++)
                    {
                        // For example, a field x with three empty slots gets objects named x_1,
                        // x_2 and x_3, or their aliases.
                        if (arr.GetValue(i) == null) arr.SetValue(Make(f.Name + "_" + (i + 1), f.FieldType.GetElementType(), alias), i);
                    }
                }
                else if (f.GetValue(script) == null)
                {
                    // Only null fields are filled, so fields assigned before Wire keep their
                    // values. Value-type fields are never null and are never touched.
                    object v = Make(f.Name, f.FieldType, alias);
                    if (v != null) f.SetValue(script, v);
                }
            }
        }
    }

    static object Make(string name, Type type, Dictionary<string, string> alias)
    {
        // Clips and sprites are new placeholders named after the field; the alias is not used for
        // them.
        if (type == typeof(AudioClip)) return new AudioClip(name);
        if (type == typeof(Sprite)) return new Sprite(name);
        // Any other type that is neither a GameObject nor a Component gets null, so its field
        // stays unset.
        if (type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type)) return null;
        if (alias.TryGetValue(name, out string other)) name = other;
        // An existing object is reused, the active one first. Otherwise a new top-level active
        // object is made, and later fields naming it reuse it.
        GameObject go = Find(name) ?? Obj(name);
        if (type == typeof(GameObject)) return go;
        if (typeof(Transform).IsAssignableFrom(type)) return go.transform;
        // A component of that type or of a subclass is reused; otherwise one is added.
        return go.GetComponent(type) ?? go.AddComponent(type);
    }

    /// <summary>The objects that the fields of the night's and the end's scripts name otherwise.</summary>
    static Dictionary<string, string> Alias()
    {
        // Each key is a field name, and each value is the object name that Make uses instead, so
        // fields of different scripts share one object. For example, main_character, main_char and
        // use_field all resolve to player.
        return new Dictionary<string, string>
        {
            ["main_character"] = "player", ["main_char"] = "player", ["use_field"] = "player", ["main"] = "Main", ["PC_main"] = "PC",
            ["bg"] = "light_problem_bg", ["MoveJoystick"] = "fixed_joystick", ["joystick"] = "fixed_joystick", ["TouchField"] = "touch_field",
            ["touchField"] = "touch_field", ["time"] = "time_text", ["button"] = "use_button", ["loadField1"] = "loadbar_1",
            ["loadField2"] = "loadbar_2", ["loadField3"] = "loadbar_3", ["mainCamera"] = "camera", ["player_trans"] = "camera",
            ["monster_momo"] = "monster",
        };
    }

    /// <summary>The player's body: controller, use trigger, areas, camera and view.</summary>
    static GameObject Player(GameObject parent)
    {
        // The Player tag gives the player a BoxCollider.
        GameObject player = Obj("player", parent, "Player");
        player.AddComponent<Rigidbody>();
        player.AddComponent<AudioSource>();
        player.AddComponent<UnityStandardAssets.Characters.FirstPerson.RigidbodyFirstPersonController>();
        GameObject camera = Obj("camera", player, "MainCamera");
        camera.AddComponent<Camera>();
        Obj("View", camera).AddComponent<Looking_monster>();
        Obj("Wall", null, "Wall");
        GameObject monster = Obj("monster");
        // The tag is set directly rather than through Obj, so the monster gets no BoxCollider; the
        // CapsuleCollider added below is what trigger commands find.
        monster.tag = "Monster";
        monster.AddComponent<AudioSource>();
        monster.AddComponent<CapsuleCollider>();
        Obj("monster_face", monster);
        Obj("monster_home").transform.position = new Vector3(0, 0, 40);
        monster.transform.position = new Vector3(0, 0, 40);
        for (int i = 1; i <= 10; i++)
        {
            // The x position is 2i - 11, so ap1 stands at -9 and ap10 at 9, all at z 6. Area1 to
            // Area10 each carry a tag equal to their name.
            Obj("ap" + i).transform.position = new Vector3(i * 2 - 11, 0, 6);
            Obj("Area" + i, null, "Area" + i);
        }
        for (int i = 1; i <= 3; i++) Obj("Safe" + i, null, "Safe" + i);
        // main is set before Wire, so Wire keeps it.
        player.AddComponent<EnterArea>().main = Find("monster_home").transform;
        return player;
    }

    static void Joysticks()
    {
        // Both casts hold because every transform is a RectTransform.
        FixedJoystick fixedStick = Obj("fixed_joystick").AddComponent<FixedJoystick>();
        fixedStick.background = (RectTransform)Obj("fixed_background", fixedStick.gameObject).transform;
        fixedStick.background.position = new Vector3(150, 150, 0);
        fixedStick.background.sizeDelta = new Vector2(200, 200);
        fixedStick.handle = (RectTransform)Obj("fixed_handle", fixedStick.background.gameObject).transform;
        Obj("touch_field").AddComponent<FixedTouchField>();
    }

    /// <summary>The messenger button and its message, and the use button for the player's trigger.</summary>
    static TypeOfUse Messenger_and_use(Wats wats, string button, GameObject player)
    {
        // The messenger button calls wats.Message_show; its name differs between the scenes.
        GameObject messenger = Button(button, wats.Message_show);
        Obj("wats_image", messenger);
        Obj("wats_image_momo", messenger);
        // wats_text is a child of wats_text_UI, which both scenes hide, so the text starts hidden.
        Obj("wats_text", Obj("wats_text_UI")).AddComponent<Text>();
        GameObject use = Obj("use_button");
        Obj("use_button_image", use);
        // Pressing and releasing use_button call the player's TypeOfUse handlers, as in "down
        // use_button 0 0" followed by "up use_button".
        TypeOfUse typeOfUse = player.AddComponent<TypeOfUse>();
        PointerEvents press = use.AddComponent<PointerEvents>();
        press.down = typeOfUse.ActionAnable;
        press.up = typeOfUse.ActionDisable;
        return typeOfUse;
    }

    /// <summary>The chat window: four bubbles a side, each with its text.</summary>
    static void Chat_window(Chat chat, Action close)
    {
        // Eight hidden bubbles, image_1_1 to image_2_4, each with a Text child named text_S_N. The
        // whole window is hidden at the end.
        GameObject gui = Obj("Chat_GUI");
        for (int side = 1; side <= 2; side++)
        {
            for (int slot = 1; slot <= 4; slot++)
            {
                GameObject image = Obj("image_" + side + "_" + slot, gui);
                image.SetActive(false);
                Obj("text_" + side + "_" + slot, image).AddComponent<Text>();
            }
        }
        // This field is assigned before Wire, so Wire keeps it.
        chat.wats_close = Button("History_exit", close, gui);
        chat.gameObject.AddComponent<AudioSource>();
        gui.SetActive(false);
    }

    static void MainMenu()
    {
        GameObject menu = Obj("Menu");
        MainMenu_main mm = menu.AddComponent<MainMenu_main>();
        Chat chat = menu.AddComponent<Chat>();
        mm.newGame_button = Button("New_game", mm.New_game, menu, "newgame_text");
        mm.continue_button = Button("Continue", mm.Continue, menu, "continue_text");
        mm.guide_button = Button("Guide", mm.Guide, menu, "guide_text");
        // The Settings button is stored in mm.exit_button.
        mm.exit_button = Button("Settings", mm.Settings, menu, "options_text");
        Obj("phase_text", menu).AddComponent<Text>();
        Obj("mama_logo", menu);
        GameObject dialog = Obj("newGame_bg", menu);
        Obj("start_newgame_text", dialog).AddComponent<Text>();
        Button("Button_yes", mm.Button_yes, dialog, "start_yes");
        Button("Button_no", mm.Button_no, dialog, "start_no");
        GameObject settings = Obj("settings_GUI", menu);
        Obj("settings_title", settings).AddComponent<Text>();
        Button("Language", mm.Language, settings, "settings_lang");
        // Commands name these objects exactly as spelled, as in "click Compexity_easy".
        Button("Compexity", mm.Compexity, settings, "settings_comp");
        Button("Sensitivity", mm.Sensitivity, settings, "settings_sens");
        Button("Settings_exit", mm.Settings_exit, settings);
        GameObject language = Obj("language_GUI", menu);
        Obj("language_title", language).AddComponent<Text>();
        Button("Lang_eng", mm.Lang_eng, language);
        Button("Lang_port", mm.Lang_port, language);
        Button("Lang_rus", mm.Lang_rus, language);
        Button("Lang_span", mm.Lang_span, language);
        Button("Language_exit", mm.Language_exit, language);
        GameObject complexity = Obj("complexity_GUI", menu);
        Obj("complexity_title", complexity).AddComponent<Text>();
        Button("Compexity_easy", mm.Compexity_easy, complexity, "complexity_easy");
        Button("Compexity_hard", mm.Compexity_hard, complexity, "complexity_hard");
        mm.comp_close = Button("Compexity_exit", mm.Compexity_exit, complexity);
        GameObject guide = Obj("guide_GUI", menu);
        foreach (string n in new[] { "htp_title", "htp_text", "page_number" }) Obj(n, guide).AddComponent<Text>();
        Obj("image1", guide).AddComponent<Image>();
        Obj("image2", guide).AddComponent<Image>();
        mm.button_left = Button("Go_left", mm.Go_left, guide);
        mm.button_right = Button("Go_right", mm.Go_right, guide);
        mm.button_end = Button("Go_end", mm.Go_end, guide);
        // options_GUI and History_GUI are top-level objects, not children of Menu.
        GameObject options = Obj("options_GUI");
        Obj("sensitivity_text", options).AddComponent<Text>();
        Obj("move_area", options).AddComponent<Text>();
        Obj("slider", options).AddComponent<Slider>();
        Button("Sensitivity_exit", mm.Sensitivity_exit, options);
        GameObject history = Obj("History_GUI");
        Obj("history_text", history).AddComponent<Text>();
        mm.History_exit_button = Button("History_exit_button", mm.History_exit, history);
        Chat_window(chat, mm.History_exit);
        GameObject pc = Obj("PC_screen");
        pc.AddComponent<MainMenu_pc_anim>().bg = Obj("bg", pc);
        // Wire runs after the objects are made, so fields named after them reuse them instead of
        // creating top-level duplicates.
        Wire(new Dictionary<string, string>(), mm, chat);
        // page_number, image1 and image2 are the Text and Image objects made above. The sprites
        // are placeholders that Wire made for the sprite fields.
        mm.page_number.text = "[1/3]";
        mm.image1.sprite = mm.sprite_1_1;
        mm.image2.sprite = mm.sprite_1_2;
        // fpc and load_bg are not made above, so they must come from Wire through fields of those
        // names.
        Hide("newGame_bg", "settings_GUI", "language_GUI", "complexity_GUI", "guide_GUI", "Go_left", "Go_end", "options_GUI",
            "History_GUI", "History_exit_button", "fpc", "load_bg");
    }

    static void SampleScene()
    {
        GameObject main = Obj("Main");
        Time_main clock = main.AddComponent<Time_main>();
        // Wire never fills value fields, so this one is set here.
        clock.secondEqual = 1f;
        Events events = main.AddComponent<Events>();
        Light_problem light = main.AddComponent<Light_problem>();
        Monster_light_problem monsterLight = main.AddComponent<Monster_light_problem>();
        Brake_point brake = main.AddComponent<Brake_point>();
        Banned_point ban = main.AddComponent<Banned_point>();
        Wats wats = main.AddComponent<Wats>();
        // The touch controls update before the player's Controller, which reads them in the same frame.
        Joysticks();
        // The player is a child of Main, so it is hidden whenever Main is hidden.
        GameObject player = Player(main);
        Obj("Trailer_area", player).AddComponent<EnterArea>().main = Find("monster_home").transform;
        Obj("floating_joystick").AddComponent<FloatingJoystick>();
        Obj("fixed_button").AddComponent<FixedButton>();
        // The PC_main tag gives the PC a BoxCollider; the alias points fields named PC_main at
        // this object.
        GameObject pc = Obj("PC", null, "PC_main");
        PC_main_script pcScript = pc.AddComponent<PC_main_script>();
        GameObject plan = Obj("plan");
        // safe1 to safe3 are distinct from the tagged Safe1 to Safe3, because Find is
        // case-sensitive.
        for (int i = 1; i <= 3; i++) Obj("safe" + i, plan);
        GameObject[] servers = new GameObject[3];
        GameObject repair = Obj("repair_bg");
        Obj("timer_text", repair).AddComponent<Text>();
        for (int i = 0; i < 3; i++)
        {
            // This builds server_1 to server_3, tagged Server with colliders, each with a light, a
            // lamp and a hidden ban child. Each server's load bar Image is shared with
            // Brake_point.
            servers[i] = Obj("server_" + (i + 1), null, "Server");
            servers[i].AddComponent<AudioSource>();
            Obj("server_" + (i + 1) + "_light", servers[i]);
            Obj("server_" + (i + 1) + "_lamp", servers[i]);
            Obj("server_" + (i + 1) + "_ban", servers[i]).SetActive(false);
            Server server = servers[i].AddComponent<Server>();
            server.image = Obj("loadbar_" + (i + 1)).AddComponent<Image>();
            // These arrays are indexed before Wire runs, so Brake_point must already provide them
            // with at least three slots.
            brake.servers_loadBar[i] = server.image.gameObject;
            brake.servers_repair_button[i] = Button("Repair_bg_" + (i + 1), brake.Repair_bg, plan);
        }
        // All four scripts hold the same array object.
        events.servers = light.servers = brake.servers = ban.servers = servers;
        for (int i = 0; i < 10; i++)
        {
            // Ten key buttons, key_0 to key_9, sit inside repair_bg and all call Button_clicked.
            // Five Texts, code_1 to code_5, hold the entered code.
            GameObject key = Button("key_" + i, brake.Button_clicked, repair);
            brake.textButtonArr[i] = Obj("key_" + i + "_label", key).AddComponent<Text>();
        }
        for (int i = 0; i < 5; i++) brake.textToEnter[i] = Obj("code_" + (i + 1), repair).AddComponent<Text>();
        GameObject door = Obj("End_door", null, "End_door");
        door.AddComponent<AudioSource>();
        GameObject support = Obj("support_GUI");
        foreach (string n in new[] { "sup_title", "sup_text", "ads_text" }) Obj(n, support).AddComponent<Text>();
        Button("Support_end", events.Support_end, support);
        // PurchaseManager's Start, which runs on the first frame, initialises the store.
        Button("Buy_no_ads", Obj("Purchaser").AddComponent<PurchaseManager>().Buy_no_ads, support);
        Button("Events_show", events.Events_show);
        Button("Start2", events.Start2);
        TypeOfUse typeOfUse = Messenger_and_use(wats, "wats", player);
        Trailer trailer = Obj("Trailer").AddComponent<Trailer>();
        Button("Trailer_start", trailer.Trailer_start);
        GameObject monster = Find("monster");
        Dictionary<string, string> alias = Alias();
        // The alias is extended for this scene only, because Alias returns a new dictionary on
        // each call.
        alias["player_rig"] = alias["main_character_trans"] = "player";
        alias["show_events_button"] = alias["show_button"] = "Events_show";
        alias["ap_8"] = "ap8";
        alias["server3"] = "server_3";
        // A field naming an object that does not exist yet creates it for the first script that
        // names it, and later scripts reuse it. Player_script and Controller are added to the
        // player here.
        Wire(alias, events, clock, light, monsterLight, brake, ban, wats, pcScript, typeOfUse, trailer,
            player.AddComponent<Player_script>(), player.GetComponent<EnterArea>(), Find("Trailer_area").GetComponent<EnterArea>(),
            player.AddComponent<Controller>(), Find("View").GetComponent<Looking_monster>(),
            monster.AddComponent<Death>(), monster.AddComponent<Monster_anim>());
        foreach (GameObject s in servers) Wire(alias, s.GetComponent<Server>());
        // The floating joystick's background, 200 by 200, and its handle child are set up after
        // Wire.
        FloatingJoystick floating = Find("floating_joystick").GetComponent<FloatingJoystick>();
        floating.background = (RectTransform)Obj("floating_background", floating.gameObject).transform;
        floating.background.sizeDelta = new Vector2(200, 200);
        floating.handle = (RectTransform)Obj("floating_handle", floating.background.gameObject).transform;
        // x is i % 3 - 1, so change_1 is at (0,0,1), change_2 at (1,0,2) and change_3 at (-1,0,3).
        // The objects come from Wire.
        for (int i = 1; i <= 11; i++) At("change_" + i, i % 3 - 1, 0, i);
        At("first_place", 4, 0, 3);
        At("trailer_target", 0, 0, 3);
        At("move_1_pos", 0, 0, 3);
        // Many of these names exist only because Wire made them from field names.
        Hide("repair_bg", "plan", "End_door", "support_GUI", "wats_text_UI", "wats_image_momo", "light_problem_bg", "end_bg", "Dead_bg",
            "momo_end", "momo_screamer", "event1", "event2", "event3", "event4", "safe_text", "saving_text", "run_text", "check_text",
            "help_text", "use_button", "servers_image_1", "servers_image_2", "servers_image_3", "servers_repair_image_1",
            "servers_repair_image_2", "servers_repair_image_3", "Repair_bg_1", "Repair_bg_2", "Repair_bg_3", "monster_face", "light");
    }

    static void End_scene()
    {
        GameObject main = Obj("Main");
        End_scene_main end = main.AddComponent<End_scene_main>();
        Wats wats = main.AddComponent<Wats>();
        Chat chat = main.AddComponent<Chat>();
        Light_problem light = main.AddComponent<Light_problem>();
        Joysticks();
        GameObject player = Player(main);
        // This PC has no tag, so its BoxCollider is added explicitly.
        GameObject pc = Obj("PC");
        pc.AddComponent<BoxCollider>();
        PC_main_script pcScript = pc.AddComponent<PC_main_script>();
        pcScript.end_scene = true;
        // Here History_exit runs an empty action.
        Chat_window(chat, () => { });
        TypeOfUse typeOfUse = Messenger_and_use(wats, "wats_button", player);
        Obj("sleep_text", Obj("Sleep_text")).AddComponent<Text>();
        GameObject monster = Find("monster");
        Death death = monster.AddComponent<Death>();
        death.ending = true;
        Dictionary<string, string> alias = Alias();
        // A field named wats resolves to the Chat_GUI object.
        alias["wats"] = "Chat_GUI";
        Wire(alias, end, wats, chat, light, pcScript, typeOfUse, player.AddComponent<Player_script>(), player.GetComponent<EnterArea>(),
            player.AddComponent<Controller>(), Find("View").GetComponent<Looking_monster>(), death, monster.AddComponent<Monster_anim>());
        // end_area must have been made by the first Wire; End_area is wired once its object
        // exists.
        Wire(alias, Find("end_area").AddComponent<End_area>());
        // The collider lets end_area serve as the target of trigger commands.
        Find("end_area").AddComponent<BoxCollider>();
        At("m_pos", 0, 0, 10);
        // end_area starts hidden, so commands that name it are refused until a script shows it.
        Hide("end_area", "end_bg", "plan", "wats_text_UI", "wats_image_momo", "light_problem_bg", "Dead_bg", "momo_end", "monster_face",
            "repair_bg", "run_text", "help_text", "use_button");
    }
}
