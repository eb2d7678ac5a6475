// The engine's part for each scene that src/ loads: the objects its scripts need, with their
// names, tags, layers, children and start states, and every public field the scripts use. Art
// and sound are blank placeholders (a clip or material with a name only).
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    static readonly AudioClip Click = Clip("click");

    public static void Register()
    {
        Engine.Builders["Home"] = Home;
        Engine.Builders["Selection"] = Selection;
        Engine.Builders["Levels"] = Levels;
        Engine.Builders["GamePlay"] = GamePlay;
        Engine.Builders["LEvelEnd"] = LevelEnd;
    }

    static GameObject Make(string name, bool active = true, Transform parent = null, bool ui = false)
    {
        GameObject go = ui ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
        go.transform.SetParent(parent);
        go.SetActive(active);
        return go;
    }

    /// <summary>A dialog, button or text: what the screen shows.</summary>
    static GameObject UI(string name, bool active = true, Transform parent = null) => Make(name, active, parent, true);

    static Text Label(string name, string text, Transform parent = null)
    {
        Text label = UI(name, true, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static AudioClip Clip(string name) => new AudioClip { name = name };

    static GameObject MainCamera()
    {
        GameObject cam = Make("Main Camera");
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        cam.AddComponent<AudioSource>();
        return cam;
    }

    static void Home()
    {
        MainCamera();
        MainMenu menu = Make("MainMenu").AddComponent<MainMenu>();
        menu.clickSound = Click;
        menu.playButton = UI("PlayButton");
        menu.moreappsButton = UI("MoreAppsButton");
        menu.exitDialog = UI("ExitDialog", false);
        menu.exitDialogYesButton = UI("ExitYesButton", true, menu.exitDialog.transform);
        menu.exitDialogNoButton = UI("ExitNoButton", true, menu.exitDialog.transform);
        menu.loading = UI("Loading", false);
        PurchaseResults shop = Make("PurchaseResults").AddComponent<PurchaseResults>();
        shop.Purhase_Dialogue = UI("Purhase_Dialogue", false);
        shop.Success_Dialogue = UI("Success_Dialogue", false);
        shop.Purchase_Dialogue_Anim = (RectTransform)UI("Purchase_Dialogue_Anim", true, shop.Purhase_Dialogue.transform).transform;
        shop.Purchase_Dialogue_Anim.gameObject.AddComponent<Animation>();
    }

    static void Selection()
    {
        GameObject cam = MainCamera();
        CarSelectionScript picker = Make("CarSelection").AddComponent<CarSelectionScript>();
        picker.clickSound = Click;
        picker.CarSelectionCamra = new[] { Make("monkey1"), Make("monkey2", false), Make("monkey3", false) };
        picker.Loading_image = UI("Loading_image", false);
        picker.guns = Make("guns");
        picker.MainCameraa = cam;
        picker.MainCanves = UI("MainCanves");
    }

    static void Levels()
    {
        MainCamera();
        LevelSelectionScript levels = Make("LevelSelection").AddComponent<LevelSelectionScript>();
        levels.clickSound = Click;
        levels.Level_Locks = Enumerable.Range(1, 10).Select(i => UI("Level" + i + "_Lock")).ToArray();
        levels.Loading = UI("Loading", false);
    }

    static void LevelEnd()
    {
        MainCamera();
        LevelCompleteScript end = Make("LevelComplete").AddComponent<LevelCompleteScript>();
        end.clickSound = Click;
        end.homeButton = UI("HomeButton");
        end.RefreshButton = UI("RefreshButton");
        end.NextButton = UI("NextButton");
        end.RateDialog = UI("RateDialog");
        end.RateDialogYesButton = UI("RateYesButton", true, end.RateDialog.transform);
        end.RateDialogNoButton = UI("RateNoButton", true, end.RateDialog.transform);
        end.score = Label("Score", "");
        end.overText = Label("GameOverText", "Game Over").gameObject;
        end.CompleteText = Label("CompleteText", "Level Complete").gameObject;
        end.dialogue = UI("Dialogue");
        end.Loading = UI("Loading", false);
    }

    static void GamePlay()
    {
        GameObject cam = MainCamera();
        GameObject controller = Make("GameController");
        GameControllerScript game = controller.AddComponent<GameControllerScript>();
        SetGameObjectives goals = controller.AddComponent<SetGameObjectives>();
        game.clickSound = Click;
        game.Tutorial = UI("Tutorial", false);
        game.ObjectiveDialogue = UI("ObjectiveDialogue", false);
        goals.Start_Objective_Text = Label("Start_Objective_Text", "", game.ObjectiveDialogue.transform);
        game.PauseDialog = UI("PauseDialog", false);
        game.LevelCompletionDialogue = UI("LevelCompletionDialogue", false);
        game.LevelFailDialogue = UI("LevelFailDialogue", false);

        Transform canvas = UI("MAinCanvas").transform;
        game.MAinCanvas = canvas.gameObject;
        game.Time_ = UI("Time_", false, canvas);
        game.PAuseBtn = UI("PAuseBtn", false, canvas);
        game.ScoreBar = UI("ScoreBar", false, canvas);
        goals.Score_Text = Label("Score_Text", "0", game.ScoreBar.transform);
        game.Map = UI("Map", false, canvas);
        game.Target = UI("Target", false, canvas);
        game.JumpButton = UI("JumpButton", false, canvas);
        game.CamButton = UI("CamButton", false, canvas);
        game.JoyStick_obj = UI("JoyStick", false, canvas);
        game.JoyStick_obj.AddComponent<JoyStick>();
        game.JoyStick_obj.AddComponent<Renderer>();
        UI("Knob", true, game.JoyStick_obj.transform).AddComponent<Renderer>();
        goals.Flash_Text = Label("Flash_Text", "", canvas);
        goals.TArget_parent = UI("TArget_parent", true, canvas);
        goals.Icon_Placements = Enumerable.Range(0, 3).Select(i => UI("Icon_Placement" + i, true, goals.TArget_parent.transform)).ToArray();
        for (int i = 0; i < 3; i++) goals.Icon_Placements[i].transform.localPosition = new Vector3(100 * i, 0, 0);
        GameObject Icon(string name)
        {
            GameObject icon = UI(name, false, goals.TArget_parent.transform);
            Label("Count", "0", icon.transform);
            Label("Target", "", icon.transform);
            return icon;
        }
        goals.Apple_Icon_Target = Icon("Apple_Icon_Target");
        goals.Carrot_Icon_Target = Icon("Carrot_Icon_Target");
        goals.PineApple_Icon_Target = Icon("PineApple_Icon_Target");
        goals.Mango_Icon_Target = Icon("Mango_Icon_Target");
        goals.Coin_Icon_Target = Icon("Coin_Icon_Target");
        goals.Bnanna_Icon_Target = Icon("Bnanna_Icon_Target");
        goals.Catagory_A_Score = 30;
        goals.Catagory_B_Score = 20;
        goals.Catagory_C_Score = 10;

        GameObject player = Make("Player");
        PlayerScript move = player.AddComponent<PlayerScript>();
        move.enabled = false;
        player.AddComponent<CharacterController>();
        GameObject monkey = Make("Monkey", true, player.transform);
        monkey.AddComponent<Animation>();
        monkey.AddComponent<Collider>();
        Animalcollision hits = monkey.AddComponent<Animalcollision>();
        game.Monkey_Body = Make("Monkey_Body", true, monkey.transform);
        game.Monkey_Body.AddComponent<Renderer>().material = new Material { name = "scene_Mat" };
        game.monkey_Mats = Enumerable.Range(1, 3).Select(i => new Material { name = "monkey" + i + "_Mat" }).ToArray();
        game.CamsSmoothFollow = Make("CamsSmoothFollow", true, player.transform);
        Make("SmoothTarget", true, player.transform);
        game.Player = player;
        move.moveJoystickObject = game.JoyStick_obj;
        move.PlayerObject = monkey;

        GameObject second = Make("SecondCam");
        second.AddComponent<Camera>().enabled = false;
        second.AddComponent<Animation>();
        hits.MainCam = cam.GetComponent<Camera>();
        hits.SecondCam = second.GetComponent<Camera>();
        hits.GameObjectObjectives = controller;
        hits.GameController_ = controller;
        hits.SparkInstantiate = Make("Spark");
        hits.SparkInstantiate.transform.position = new Vector3(0, -100, 0);
        hits.SparSound = Clip("spark");
        hits.foxSound = Clip("fox");
        hits.stagSound = Clip("stag");
        hits.zebraSound = Clip("zebra");
        hits.cowSound = Clip("cow");
        hits.SheepSound = Clip("sheep");
        hits.raptorSound = Clip("raptor");

        // Five rounds of fruits on the player's path ahead (+z), each with its glow as child 0.
        string[] fruits = { "Apple", "Banana", "Mango", "PineApple", "Carrot", "Coin" };
        for (int round = 0; round < 5; round++)
        {
            for (int i = 0; i < fruits.Length; i++)
            {
                GameObject fruit = Make(fruits[i]);
                fruit.tag = "Fruits";
                fruit.AddComponent<Collider>();
                fruit.transform.position = new Vector3(0, 0, 5 + 10 * round + 1.5f * i);
                Make(fruits[i] + "_Glow", true, fruit.transform);
            }
        }

        int running = LayerMask.NameToLayer("Running_Layer");
        GameObject Animal(string name, string tag, params Vector3[] points)
        {
            GameObject animal = Make(name);
            animal.tag = tag;
            animal.layer = running;
            animal.transform.position = points[0];
            animal.AddComponent<Collider>();
            animal.AddComponent<Animation>();
            WayPath path = animal.AddComponent<WayPath>();
            path.enabled = false;
            path.waypoints = points.Select((p, k) => Make(name + "_Point" + k).transform).ToArray();
            for (int k = 0; k < points.Length; k++) path.waypoints[k].position = points[k];
            return animal;
        }
        move.List_of_Animals = new[]
        {
            Animal("STAG", "Enemy", new Vector3(8, 0, 10), new Vector3(12, 0, 16)),
            Animal("ZEBRA", "Enemy", new Vector3(40, 0, 0), new Vector3(44, 0, -6)),
            Animal("STANDARD_WOLF", "Attacker", new Vector3(0, 0, 90), new Vector3(6, 0, 96)),
        };

        GameObject hurdle = Make("Hurdle");
        hurdle.tag = "Hurdle";
        hurdle.AddComponent<Collider>();
        hurdle.transform.position = new Vector3(-10, 0.5f, 20);
        GameObject water = Make("Water");
        water.tag = "water";
        water.AddComponent<Collider>().size = new Vector3(4, 0.2f, 4);
        water.transform.position = new Vector3(10, -0.3f, 20);
        GameObject ground = Make("Ground");
        ground.AddComponent<MeshCollider>().size = new Vector3(200, 1, 200);
        ground.transform.position = new Vector3(0, -1, 50);
        Make("ComponentRemover").AddComponent<ComponentRemover>();
    }
}
