// The player's scene table and prefab table: what the Unity editor's scenes and Resources folder
// held. Objects carry the components and inspector references the scripts read; no art.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using NorlaNo;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Scenes
{
    /// <summary>
    /// Program.Start accepts only these names; any that Build does not handle gets an object whose
    /// type has the scene's name.
    /// </summary>
    public static readonly string[] Names =
    {
        "Splash", "Menu", "Game", "PR_Menu_Main", "PR_Menu_APITests", "PR_Menu_FacebookDialogs",
        "PR_Menu_FacebookWorkFlow", "PR_Menu_InAppPurchases", "PR_Menu_PushNotification",
        "PR_Menu_Utilities", "TestPelteRia", "AdunionEntry"
    };

    /// <summary>Fills the engine's scene and prefab tables.</summary>
    public static void Register()
    {
        // The table is cleared first so that calling Register again does not add each scene twice.
        Engine.Scenes.Clear();
        foreach (string name in Names)
        {
            // The lambda captures this local, so each entry builds the scene it was registered
            // under.
            string scene = name;
            Engine.Scenes.Add(new KeyValuePair<string, Action>(scene, () => Build(scene)));
        }
        // From here on, every prefab the engine loads is made by Prefab.
        Engine.Prefabs = Prefab;
    }

    static void Build(string scene)
    {
        // Every scene has a camera tagged MainCamera, because QuadUI raycasts through Camera.main.
        Obj("Main Camera", null, typeof(Camera)).tag = "MainCamera";
        switch (scene)
        {
            case "Splash": Obj("SplashMenu", null, typeof(SplashMenu)); break;
            case "Menu": Menu(); break;
            case "Game": Game(); break;
            case "TestPelteRia": Obj("TestPelteRia", null, typeof(TestPelteRia), typeof(PelteRia_Connector)); break;
            case "AdunionEntry": Obj("AdunionEntry", null, typeof(AdunionEntry)); break;
            default:
                // The scene's type is looked up by the scene's name, and the SDK managers and
                // PR_Utility are added beside it.
                Obj(scene, null, Engine.FindType(scene));
                Managers();
                Obj("PR_Utility", null, typeof(PR_Utility));
                break;
        }
    }

    /// <summary>The SDK's managers: plug-in answers reach them by object name.</summary>
    static void Managers()
    {
        Obj("PR_Connector", null, typeof(PR_Connector));
        Obj("PR_PluginsManager", null, typeof(PR_PluginsManager));
        Obj("PR_PushManager", null, typeof(PR_PushManager));
        Obj("PR_StoreKitManager", null, typeof(PR_StoreKitManager));
    }

    /// <summary>Objects both the menu and the game scene hold.</summary>
    static void Common(Type music)
    {
        Obj("UIManager", null, typeof(UIManager));
        Obj("MenuResources", null, typeof(MenuResources));
        Obj("AdsManager", null, typeof(AdsManager));
        Obj("AchievementsManager", null, typeof(AchievementsManager));
        Fill(Obj("AchievementUtility", null, typeof(AchievementUtility)));
        Fill(Obj("Localisation", null, typeof(Localisation)));
        // The MeshRenderer gives FadeManager a renderer whose alpha LeanTween can fade.
        Obj("FadeManager", null, typeof(FadeManager), typeof(MeshRenderer));
        // The music object is named after its type, and its clip takes the same name.
        GameObject musicObj = Obj(music.Name, null, music, typeof(AudioSource));
        musicObj.audio.clip = new AudioClip { name = music.Name };
        // SoundManager.backgroundMusic is linked to this scene's music source, so pausing and
        // resuming act on it.
        Obj("SoundManager", null, typeof(SoundManager)).GetComponent<SoundManager>().backgroundMusic = musicObj.audio;
        Obj("QuadUI", null, typeof(QuadUI));
        Managers();
        Obj("PR_Utility", null, typeof(PR_Utility));
    }

    static void Menu()
    {
        // MenuSystem and all of its menus share one object.
        Obj("MenuSystem", null, typeof(MenuSystem), typeof(MainMenu), typeof(LevelSelectionMenu), typeof(ShopMenu),
            typeof(EnvironmentSelectionMenu), typeof(AchievementMenu), typeof(MoreGamesMenu));
        Obj("Back_Main", null, typeof(MeshRenderer));
        Common(typeof(MenuMusic));
        Fill(Obj("PlayerInfoBox", null, typeof(PlayerInfoBox)));
        Fill(Obj("BusyIndicatorBox", null, typeof(BusyIndicatorBox)));
        Obj("StoreKitManager", null, typeof(StoreKitManager));
        Obj("PelteRia_Connector", null, typeof(PelteRia_Connector));
    }

    static void Game()
    {
        // levelToLoad is set before Fill; Fill leaves this field alone, since a boxed int is never
        // null.
        Obj("LevelsConfig", null, typeof(LevelsConfig)).GetComponent<LevelsConfig>().levelToLoad = -1;
        Fill(GameObject.Find("LevelsConfig").GetComponent<LevelsConfig>());
        Fill(Obj("ConfigurationManager", null, typeof(ConfigurationManager)));
        Obj("GameResources", null, typeof(GameResources));
        Obj("LevelBehaviors", null, typeof(LevelBehaviors));
        Common(typeof(GameMusic));
        // The HUD is built from two panes: level number and health bar on the left, rings, coins,
        // pause and camera buttons on the right.
        GameObject left = Obj("LeftPane", null, typeof(MeshRenderer));
        GameObject right = Obj("RightPane", null, typeof(MeshRenderer));
        Obj("HealthBar", left.transform, typeof(MeshRenderer));
        Text("Txt_LevelNo", left.transform);
        Text("Txt_Rings", right.transform);
        Text("Txt_Coins", right.transform);
        Button("btnPause", right.transform, typeof(QuadButton));
        Button("btnCamera", right.transform, typeof(QuadButton));
        GameObject brake = Obj("BrakeSystem", left.transform, typeof(BrakeSystem));
        Fill(brake.GetComponent<BrakeSystem>());
        Obj("InGameGUIManager", null, typeof(InGameGUIManager));
        Obj("InGameMenuSystem", null, typeof(InGameMenuSystem), typeof(InGameMainMenu), typeof(InGameSummaryMenu));
        GameObject cam = GameObject.Find("Main Camera");
        // CameraControl goes onto the existing Main Camera rather than onto a new object.
        Fill(cam.AddComponent<CameraControl>());
        GameObject warnings = Obj("WarningManager", null, typeof(WarningManager));
        GameObject txt = Text("Txt_Warning", warnings.transform);
        // Txt_Warning carries a Unity TextMesh as well as its tk2d text.
        txt.AddComponent<TextMesh>();
        // The three limit objects are children of WarningManager, placed at fixed world positions.
        Obj("BackLimit", warnings.transform).transform.position = new Vector3(-500, 0, 0);
        Obj("FrontLimit", warnings.transform).transform.position = new Vector3(500, 0, 0);
        Obj("TopLimit", warnings.transform).transform.position = new Vector3(0, 300, 0);
    }

    // ---- prefabs ----

    static readonly Dictionary<string, int> arrays = new Dictionary<string, int> { { "Tutorials", 3 } };

    static Object Prefab(string path)
    {
        // The prefab's name is the last path segment: "Prefabs/Jets/Jet_Jay" gives "Jet_Jay".
        string name = path.Substring(path.LastIndexOf('/') + 1);
        if (path.StartsWith("SoundEffects/")) return new AudioClip { name = name };
        // HUD prefabs other than the IconType icons, GameLogo and Planes come back null.
        if (path.StartsWith("2DToolkitResources/HUDs/") && !Enum.IsDefined(typeof(IconType), name) && name != "GameLogo" && name != "Planes")
            return null;
        // Engine.Asset is given the name and a callback that fills the new object.
        return Engine.Asset(name, go => Fill(go, path, name));
    }

    static void Fill(GameObject go, string path, string name)
    {
        // Every prefab object gets a renderer and a box collider before its path-specific parts
        // are added.
        go.AddComponent<MeshRenderer>();
        go.AddComponent<BoxCollider>();
        if (path.StartsWith("2DToolkitResources/Buttons/"))
        {
            // btnMusic becomes a filled MusicButton; every other button prefab becomes a
            // QuadButton.
            if (name == "btnMusic") Fill(go.AddComponent<MusicButton>());
            else MakeButton(go, typeof(QuadButton));
            return;
        }
        if (path.StartsWith("Prefabs/Jets/"))
        {
            // The Player tag is how Program.Hit finds the jet; its rigidbody has no gravity and a
            // drag of 0.5.
            go.tag = "Player";
            go.AddComponent<Rigidbody>().useGravity = false;
            go.rigidbody.drag = 0.5f;
            go.AddComponent<PlayerControl>();
            return;
        }
        if (path.StartsWith("Prefabs/Levels/"))
        {
            // A level has a start point 100 units up and a collider tagged Ground.
            Obj("JetStartPoint", go.transform).transform.position = new Vector3(0, 100, 0);
            Obj("Ground", go.transform, typeof(BoxCollider)).tag = "Ground";
            return;
        }
        if (path.StartsWith("Prefabs/LevelRings/"))
        {
            // "Forest_07" reads LevelsForest.json's entry with ID 7; if no such entry exists, the
            // prefab gets no rings or coins but still gets one obstacle and one health pack.
            Hashtable level = LevelData(name);
            int rings = level == null ? 0 : Convert.ToInt32(level["RingsToPass"]);
            int coins = level == null ? 0 : Convert.ToInt32(level["CoinsToCollect"]);
            // Each ring and coin is its own tagged collider, named Ring0, Ring1 and so on.
            for (int i = 0; i < rings; i++) Obj("Ring" + i, go.transform, typeof(BoxCollider)).tag = "Ring";
            for (int i = 0; i < coins; i++) Obj("Coin" + i, go.transform, typeof(BoxCollider)).tag = "Coin";
            Obj("Obstacle", go.transform, typeof(BoxCollider)).tag = "Obstacle";
            Obj("HealthPack", go.transform, typeof(BoxCollider)).tag = "HealthPack";
            return;
        }
        if (path.StartsWith("Prefabs/ParticleEffects/")) { go.AddComponent<ParticleSystem>(); return; }
        if (name == "Coin") go.tag = "Coin";
        if (name == "Prefab_HealthPack") go.tag = "HealthPack";
        // Any other prefab gets the script whose type has the prefab's name, but only if that type
        // is a MonoBehaviour; other prefabs stay plain objects.
        Type type = Engine.FindType(name);
        if (type == null || !typeof(MonoBehaviour).IsAssignableFrom(type)) return;
        Component box = go.AddComponent(type);
        Fill(box);
        switch (name)
        {
            case "LevelSelectionBox":
                Transform levels = ((LevelSelectionBox)box).Levels;
                // The level box gets twelve stage buttons, Stage1 to Stage12, under its Levels
                // transform.
                for (int i = 0; i < 12; i++) Fill(Obj("Stage" + (i + 1), levels, typeof(StageButton)));
                break;
            case "StoreBox":
                // One JetItem is made for each entry in JetProperties.json, named after the jet;
                // its equip button reads "Buy".
                foreach (Hashtable jet in Data("JetProperties").Cast<Hashtable>())
                {
                    GameObject item = Obj((string)jet["name"], go.transform, typeof(JetItem));
                    JetItem j = item.GetComponent<JetItem>();
                    j.type = (JetType)Enum.Parse(typeof(JetType), (string)jet["name"]);
                    j.name = (string)jet["name"];
                    j.price = Convert.ToInt32(jet["price"]);
                    Fill(j);
                    j.btnEqiup.Text = "Buy";
                }
                break;
            case "TutorialsBox":
                TutorialScreens screens = Obj("TutorialScreens", go.transform, typeof(TutorialScreens)).GetComponent<TutorialScreens>();
                Fill(screens);
                // The three tutorial pages sit 1024 units apart on x.
                for (int i = 0; i < 3; i++)
                    Page(Obj("Page" + (i + 1), screens.Screens, typeof(MeshRenderer)), i).transform.localPosition = new Vector3(1024 * i, 0, 0);
                break;
            case "InGameTutorialBox":
                // The Tutorials array was already filled with three objects by Fill(box) above;
                // here each one gets its caption.
                for (int i = 0; i < 3; i++) Page(((InGameTutorialBox)box).Tutorials[i], i);
                break;
            case "MoreGamesBox":
                ((MoreGamesBox)box).SpawnPoint.gameObject.AddComponent<VerticalScroller>();
                break;
            case "AchievementsBox":
                ((AchievementsBox)box).SpawnpointAchievements.gameObject.AddComponent<VerticalScroll>();
                break;
            case "AchievementItem":
                AchievementItem a = (AchievementItem)box;
                // The tick and cross icons get a QuadBase each.
                a.Icon_Tick.AddComponent<QuadBase>();
                a.Icon_Cross.AddComponent<QuadBase>();
                break;
        }
    }

    /// <summary>A tutorial page: its picture is blank, its caption names the tutorial.</summary>
    static GameObject Page(GameObject page, int type)
    {
        // The caption is the TutorialType name at this index: 0 is Accelerator.
        page.AddComponent<tk2dTextMesh>().text = ((TutorialType)type).ToString();
        return page;
    }

    // ---- building blocks ----

    static GameObject Obj(string name, Transform parent, params Type[] components)
    {
        GameObject go = new GameObject(name);
        // A child object is placed at its parent's origin.
        if (parent != null) { go.transform.parent = parent; go.transform.localPosition = Vector3.zero; }
        foreach (Type t in components) go.AddComponent(t);
        return go;
    }

    static GameObject Text(string name, Transform parent)
    {
        return Obj(name, parent, typeof(MeshRenderer), typeof(tk2dTextMesh));
    }

    static GameObject Button(string name, Transform parent, Type type)
    {
        GameObject go = Obj(name, parent, typeof(MeshRenderer), typeof(BoxCollider));
        MakeButton(go, type);
        return go;
    }

    /// <summary>A Quad UI button: sprite, tk2d button and a label text mesh as a child.</summary>
    static void MakeButton(GameObject go, Type type)
    {
        // The sprite and tk2dButton are added before the QuadBase type, so the three references
        // can be linked afterwards; the child named "Label" is the one Program.Show skips.
        go.AddComponent<tk2dSprite>();
        go.AddComponent<tk2dButton>();
        QuadBase q = (QuadBase)go.AddComponent(type);
        q.textMesh = Text("Label", go.transform).GetComponent<tk2dTextMesh>();
        q.sprite = go.GetComponent<tk2dSprite>();
        q.button = go.GetComponent<tk2dButton>();
    }

    static void Fill(GameObject go)
    {
        foreach (MonoBehaviour m in go.GetComponents<MonoBehaviour>()) Fill(m);
    }

    /// <summary>Gives each empty inspector reference of a script a child object named after the
    /// field, carrying what the field's type needs; text assets come from the data files.</summary>
    static void Fill(Component c)
    {
        // The walk climbs base types while they belong to the game's assembly, so engine base
        // classes are not filled; DeclaredOnly makes each level report only its own fields.
        for (Type t = c.GetType(); t.Assembly == typeof(MenuSystem).Assembly; t = t.BaseType)
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
            {
                // A field that is already set is kept; an empty array counts as unset.
                if (f.GetValue(c) != null && !(f.GetValue(c) is Array && ((Array)f.GetValue(c)).Length == 0)) continue;
                // A TextAsset field is read from the file that dataFiles maps its name to; an
                // unmapped name stays null.
                if (f.FieldType == typeof(TextAsset)) { f.SetValue(c, TextAsset(f.Name)); continue; }
                if (f.FieldType.IsArray)
                {
                    int n;
                    // The array length comes from arrays, with 3 as the default; elements are
                    // named from 1, so StarsFull gives StarsFull1 to StarsFull3.
                    if (!arrays.TryGetValue(f.Name, out n)) n = 3;
                    Array arr = Array.CreateInstance(f.FieldType.GetElementType(), n);
                    for (int i = 0; i < n; i++) arr.SetValue(Part(f.Name + (i + 1), c.transform, f.FieldType.GetElementType()), i);
                    // Each star element gets "*" as its text; an element may be a GameObject or a
                    // Component.
                    if (f.Name == "StarsFull" || f.Name == "objStars")
                        foreach (object star in arr) (star as GameObject ?? ((Component)star).gameObject).AddComponent<tk2dTextMesh>().text = "*";
                    f.SetValue(c, arr);
                }
                else
                {
                    object part = Part(f.Name, c.transform, f.FieldType);
                    // A field whose type can't be built is left unset.
                    if (part != null) f.SetValue(c, part);
                }
            }
    }

    /// <summary>
    /// QuadButton types become full buttons, and QuadBase and text fields get their own shapes; any
    /// other field gets a plain object with a renderer and a collider.
    /// </summary>
    static object Part(string name, Transform parent, Type type)
    {
        if (typeof(QuadButton).IsAssignableFrom(type)) return Button(name, parent, type).GetComponent(type);
        if (type == typeof(QuadBase)) return Obj(name, parent, typeof(MeshRenderer), typeof(BoxCollider), typeof(QuadBase)).GetComponent<QuadBase>();
        if (type == typeof(tk2dTextMesh)) return Text(name, parent).GetComponent<tk2dTextMesh>();
        GameObject go = Obj(name, parent, typeof(MeshRenderer), typeof(BoxCollider));
        if (type == typeof(GameObject)) return go;
        if (type == typeof(Transform)) return go.transform;
        // A non-component field type, such as a data class, gets no object; the temporary one is
        // destroyed.
        if (!typeof(Component).IsAssignableFrom(type)) { Object.DestroyImmediate(go); return null; }
        // A field asking for a renderer or collider reuses the one just added instead of adding a
        // second.
        Component part = go.GetComponent(type) ?? go.AddComponent(type);
        // A script part is filled in turn, so nested inspector references are built as well.
        if (part is MonoBehaviour) Fill(part);
        return part;
    }

    // ---- data files (the TextAssets) ----

    static readonly Dictionary<string, string> dataFiles = new Dictionary<string, string>
    {
        { "JSON_JetProperties", "JetProperties" }, { "configField", "LevelsField" }, { "configForest", "LevelsForest" },
        { "configOcean", "LevelsOcean" }, { "configDesert", "LevelsDesert" }, { "achievementConfig", "Achievements" },
        { "LanguageConfig_Achievements", "LanguageAchievements" }
    };

    static TextAsset TextAsset(string field)
    {
        string file;
        if (!dataFiles.TryGetValue(field, out file)) return null;
        // The file is read from Resources/<name>.json beside the program.
        return new TextAsset(file, File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", file + ".json")));
    }

    static ArrayList Data(string file)
    {
        // The file's top-level JSON value is cast to a list.
        return (ArrayList)MiniJSON.jsonDecode(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", file + ".json")));
    }

    /// <summary>The level a ring prefab is laid out for, e.g. "Forest_07".</summary>
    static Hashtable LevelData(string ringPrefab)
    {
        // "Forest_07" gives "Forest" and 7, so the entry with ID 7 in LevelsForest.json is used.
        string[] parts = ringPrefab.Split('_');
        return Data("Levels" + parts[0]).Cast<Hashtable>().FirstOrDefault(l => Convert.ToInt32(l["ID"]) == int.Parse(parts[1]));
    }
}
