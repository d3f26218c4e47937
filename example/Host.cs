// The host's part, which Unity and the scene file would do: builds the scene the script expects in code (the
// cubes are blank placeholders that carry their tag), runs the frames, turns typed commands into swipes, button
// clicks and taps, and prints the screen.
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Load must run first: it fills game and layers, which Do, Cell and Screen all read.
/// </summary>
public static class Host {
    public static CubeMatrixController game;
    /// <summary>
    /// This follows the order of the name array in Load; Screen reports which of these are active.
    /// </summary>
    private static GameObject[] layers;

    /// <summary>
    /// The screen is printed once after loading and again after every command. The loop ends at end
    /// of input or on a line that is "quit" after trimming.
    /// </summary>
    public static void Main() {
        Load();
        System.Console.Write(Screen());
        string line;
        while ((line = System.Console.ReadLine()) != null && line.Trim() != "quit") {
            System.Console.WriteLine("> " + line);
            Do(line);
            System.Console.Write(Screen());
        }
    }

    //builds the scene and runs its Start
    public static void Load() {
        EngineHost.NewScene();
        // Unity's Camera.main looks a camera up by this tag.
        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        new GameObject("GameController").AddComponent<GameController>();
        SoundManager sound = new GameObject("SoundManager").AddComponent<SoundManager>();
        sound.swipeSource = Add<AudioSource>(sound.gameObject, "swipe");
        sound.swipeDisableSource = Add<AudioSource>(sound.gameObject, "swipe refused");
        // These four sources are named merge 1 to merge 4; effect_mergeSource clamps higher rounds
        // to the last one.
        sound.mergeSources = Enumerable.Range(1, 4).Select(i => Add<AudioSource>(sound.gameObject, "merge " + i)).ToArray();

        GameObject canvas = new GameObject("Canvas");
        GameObject buttons = Child(canvas, "ButtonGroup");
        Child(buttons, "btnReward").SetActive(false);
        GameObject main = new GameObject("CubeMatrix");
        lblManager labels = main.AddComponent<lblManager>();
        FontsManager fonts = main.AddComponent<FontsManager>();
        game = main.AddComponent<CubeMatrixController>();
        // Each layer name must equal a public field of CubeMatrixController. GetField returns null
        // for a name it doesn't find, and SetValue then throws. Every layer starts inactive, that
        // is, closed.
        layers = new[] { "gameoverLayer", "levelpassedLayer", "levelpassedLayer2", "ShopLayer", "BombLayer" }.Select(name => {
            GameObject layer = Child(canvas, name);
            layer.SetActive(false);
            typeof(CubeMatrixController).GetField(name).SetValue(game, layer);
            return layer;
        }).ToArray();
        // Every public Text field on lblManager and FontsManager gets a Text on a child named
        // after that field.
        foreach (Component owner in new Component[] { labels, fonts }) {
            foreach (FieldInfo f in owner.GetType().GetFields().Where(f => f.FieldType == typeof(Text))) {
                // lblLevelTips sits under the inactive levelpassedLayer; all the other labels go
                // under the canvas.
                f.SetValue(owner, Add<Text>(f.Name == "lblLevelTips" ? game.levelpassedLayer : canvas, f.Name));
            }
        }
        // updateValue reads the Text on its own object, so one is added beside it.
        Add<lbltargetValue>(game.levelpassedLayer, "lblTargetvalue").gameObject.AddComponent<Text>();
        // lblTips is a GameObject field, not a Text, so the loop above skips it;
        // lblTipsController.setText needs a Text on this same object.
        labels.lblTips = Add<Text>(canvas, "lblTips").gameObject;
        labels.lblTips.AddComponent<lblTipsController>();
        game.m_lblManager = labels;
        game.m_fontsManager = fonts;
        game.btnItem01 = Button(buttons, "btnItem01");
        game.btnItem02 = Button(buttons, "btnItem02");
        game.btnItem03 = Button(buttons, "btnItem03");
        game.MaxtixItemsObj = new GameObject("MaxtixItemsObj");

        GameObject prefabs = new GameObject("prefabs");
        // Children of an inactive object are inactive too, so these cubes stay as hidden
        // templates.
        prefabs.SetActive(false);
        // With k running from 1 to 17, the names go from nodetype_2 to nodetype_131072, so index i
        // holds 2 to the power i+1. The tag copies the name, and Cell later parses the part after
        // the underscore. The 0.45 collider is smaller than the 0.54 cell spacing, so neighbouring
        // colliders don't overlap.
        game.mNodeTypeList = Enumerable.Range(1, 17).Select(k => {
            GameObject cube = Child(prefabs, "nodetype_" + (1 << k));
            cube.tag = cube.name;
            cube.layer = LayerMask.NameToLayer("Cube");
            cube.AddComponent<BoxCollider>().size = new Vector3(0.45f, 0.45f, 0.45f);
            return cube;
        }).ToArray();
        // Settle runs frames for as long as EngineHost.Frame returns true.
        Settle();
    }

    //up, down, left, right, item1..3, tap M N
    public static void Do(string command) {
        // An empty line gives no words, so FirstOrDefault returns null and the help text is
        // printed.
        string[] words = command.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault()) {
            case "up": Swipe(0, 1); break;
            case "down": Swipe(0, -1); break;
            case "left": Swipe(-1, 0); break;
            case "right": Swipe(1, 0); break;
            // item1 sets no selected look; item2 and item3 show it first, through Click, and then
            // call their callbacks.
            case "item1": game.btnitem01callback(); break;
            case "item2": Click(game.btnItem02); game.btnitem02callback(); break;
            case "item3": Click(game.btnItem03); game.btnitem03callback(); break;
            // This is the inverse of Cell's mapping: tap 4 4 presses (0.3, 0.3), and tap 0 0
            // presses (-1.86, -1.86). A tap whose numbers don't parse falls to the default case.
            case "tap" when words.Length == 3 && int.TryParse(words[1], out int m) && int.TryParse(words[2], out int n):
                EngineHost.Press(new Vector3((m - 4) * 0.54f + 0.3f, (n - 4) * 0.54f + 0.3f, 0));
                break;
            // The help text returns early, so no frames run.
            default:
                System.Console.WriteLine("commands: up, down, left, right, item1, item2, item3, tap M N, quit");
                return;
        }
        Settle();
    }

    //the number of the cube at cell m,n by the cubes' positions, 0 for none
    public static int Cell(int m, int n) {
        // The first child whose rounded position matches wins. For example, x = 0.84 gives (0.84 -
        // 0.3) / 0.54 = 1, so m = 5, and a tag of nodetype_8 gives 8.
        Transform items = game.MaxtixItemsObj.transform;
        for (int i = 0; i < items.childCount; i++) {
            Transform cube = items.GetChild(i);
            if (System.Math.Round((cube.position.x - 0.3f) / 0.54f) + 4 == m && System.Math.Round((cube.position.y - 0.3f) / 0.54f) + 4 == n) {
                return int.Parse(cube.gameObject.tag.Split('_')[1]);
            }
        }
        return 0;
    }

    /// <summary>
    /// Rows run from 8 down to -1 and columns from -1 to 8, one cell beyond 0..7 on each side. Each
    /// cell is padded to 7 characters, and each cell calls Cell, which scans every child.
    /// </summary>
    public static string Board() {
        StringBuilder s = new StringBuilder();
        for (int n = 8; n >= -1; n--) {
            s.Append(n.ToString().PadLeft(2) + " |");
            for (int m = -1; m <= 8; m++) {
                int cube = Cell(m, n);
                s.Append((cube == 0 ? "." : cube.ToString()).PadLeft(7));
            }
            s.AppendLine();
        }
        return s.ToString();
    }

    public static string Screen() {
        StringBuilder s = new StringBuilder(Board());
        // FindObjectsOfType skips inactive objects, so labels under closed layers, such as
        // lblLevelTips, appear only while their layer is open.
        foreach (Text label in UnityEngine.Object.FindObjectsOfType<Text>()) {
            s.AppendLine(label.gameObject.name + ": " + label.text);
        }
        // Only item buttons 2 and 3 are checked, because only they get a selected look through
        // Click.
        foreach (GameObject selected in new[] { game.btnItem02, game.btnItem03 }.Where(b => b.GetComponent<btnController>().selectedState.activeSelf)) {
            s.AppendLine("selected: " + selected.name);
        }
        foreach (GameObject layer in layers.Where(layer => layer.activeSelf)) {
            s.AppendLine("open: " + layer.name);
        }
        return s.ToString();
    }

    private static void Settle() {
        while (EngineHost.Frame()) { }
    }

    //what the gesture plug-in sends the object it watches
    private static void Swipe(float x, float y) {
        // SendMessage calls OnSwipe on the components of the controller's GameObject; up is +y and
        // right is +x.
        game.gameObject.SendMessage("OnSwipe", new SwipeGesture { Move = new Vector2(x, y) });
    }

    //a clicked button shows its selected look
    private static void Click(GameObject button) {
        button.GetComponent<btnController>().selectedState.SetActive(true);
    }

    /// <summary>
    /// The button's selected look is a child named "selected" that starts hidden.
    /// </summary>
    private static GameObject Button(GameObject parent, string name) {
        btnController button = Add<btnController>(parent, name);
        button.selectedState = Child(button.gameObject, "selected");
        button.selectedState.SetActive(false);
        return button.gameObject;
    }

    private static T Add<T>(GameObject parent, string name) where T : Component, new() {
        return Child(parent, name).AddComponent<T>();
    }

    private static GameObject Child(GameObject parent, string name) {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child;
    }
}
