// The start: it does the engine's part and no more. It sets the chosen chocolate, builds the fridge
// scene, and chocolateDecorateScene when that is loaded, from code with only the objects and fields
// that the scripts read, then runs one command a line from standard input, in world units:
// tap X Y, drag X1 Y1 X2 Y2, wait SECONDS, next, prev and show.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        // The optional first argument names the chosen chocolate, for example coingold; without
        // one, the chosen chocolate is null.
        Host.Start(args.Length > 0 ? args[0] : null);
        string line;
        // One command is run for each line, until standard input ends.
        while ((line = Console.ReadLine()) != null)
        {
            Host.Run(line);
        }
    }
}

/// <summary>
/// Builds both scenes from code and turns each command line into one or more frames of a single
/// simulated touch.
/// </summary>
public static class Host
{
    /// <summary>
    /// The length of each simulated frame: a tween or wait of 1 second takes 30 frames.
    /// </summary>
    public const float FrameTime = 1f / 30f;

    /// <summary>
    /// These names are used for the sprite objects under "chocolates" and, with "Foil" added, for
    /// the foil sprites, so the index of a chocolate here is also the index of its foil in
    /// foilsSprite.
    /// </summary>
    public static readonly string[] Chocolates = {
        "coincookiescream", "coindarkchoco", "coingold", "coinmilkchoco", "coinorangechoco", "coinrainbowchoco",
        "coinswirlchoco", "coinwhitechoco", "barcookiescream", "bardarkchoco", "barcrisp", "barmilkchoco",
        "barorangechoco", "barrainbowchoco", "barswirlchoco", "barwhitechoco" };

    public static void Start(string chocolate)
    {
        // The chosen chocolate is set before the scene loads, so the scripts can read it in their
        // Start.
        globalScript.objectChosen = chocolate;
        Screen.width = 800;
        Screen.height = 600;
        // build must be set before LoadScene, because SceneManager.Finish calls it when it
        // finishes the load.
        SceneManager.build = Build;
        SceneManager.LoadScene("fridgeScene");
        // LoadScene only records the scene name; this frame builds the scene at its end, so the
        // new scripts get their first Start in the frame of the first command.
        Engine.Frame(FrameTime);
    }

    public static void Run(string line)
    {
        // Extra spaces are dropped; an empty line gives no words, so FirstOrDefault is null and
        // the help text is printed.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Every word after the first is parsed as a number with a dot decimal point; a word that
        // is not a number, or too few numbers for the command, throws out of Run.
        float[] n = words.Skip(1).Select(w => float.Parse(w, CultureInfo.InvariantCulture)).ToArray();

        switch (words.FirstOrDefault())
        {
            case "tap":
                // A tap takes two frames, Began and then Ended at the same point, with no Moved
                // frame between them.
                Touch(TouchPhase.Began, n[0], n[1]);
                Touch(TouchPhase.Ended, n[0], n[1]);
                break;
            case "drag":
                Touch(TouchPhase.Began, n[0], n[1]);
                // A drag sends ten evenly spaced Moved frames: drag 0 0 2 1 moves through (0.2,
                // 0.1), (0.4, 0.2) and so on up to (2, 1), then ends there, for twelve frames in
                // all.
                for (int i = 1; i <= 10; ++i)
                {
                    Touch(TouchPhase.Moved, n[0] + (n[2] - n[0]) * i / 10, n[1] + (n[3] - n[1]) * i / 10);
                }
                Touch(TouchPhase.Ended, n[2], n[3]);
                break;
            case "wait":
                // Seconds are rounded to whole frames: wait 0.5 runs 15 frames, and wait 0.01 runs
                // none.
                for (int i = 0; i < Math.Round(n[0] / FrameTime); ++i)
                {
                    Engine.Frame(FrameTime);
                }
                break;
            // The menu's page buttons, as the scene's UI buttons call them.
            case "next":
            case "prev":
                // FindObjectsOfType returns only active objects, so while objectMenu is inactive
                // the filler is null and next or prev only runs the frame.
                menuFillerClass filler = UnityEngine.Object.FindObjectsOfType<menuFillerClass>().FirstOrDefault();
                if (words[0] == "next")
                {
                    filler?.nextPage();
                }
                else
                {
                    filler?.previousPage();
                }
                Engine.Frame(FrameTime);
                break;
            case "show":
                // Lists every active object in the order it was made, with its world position, z
                // angle, x and y scale, sprite name and tint, and text.
                foreach (GameObject shown in UnityEngine.Object.FindObjectsOfType<GameObject>())
                {
                    SpriteRenderer look = shown.GetComponent<SpriteRenderer>();
                    Text text = shown.GetComponent<Text>();
                    Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} {1} angle {2:F2} scale {3}{4}{5}", shown.name,
                        shown.transform.position, shown.transform.eulerAngles.z, (Vector2)shown.transform.localScale,
                        look == null ? "" : " sprite " + look.sprite?.name + " " + look.material.color,
                        text == null ? "" : " text \"" + text.text + "\""));
                }
                break;
            default:
                Console.WriteLine("commands: tap X Y, drag X1 Y1 X2 Y2, wait SECONDS, next, prev, show");
                break;
        }
    }

    // One frame with the touch at world point (x, y) in the given phase.
    public static void Touch(TouchPhase phase, float x, float y)
    {
        // The world point becomes a screen point because touchController turns it back into a
        // world point. The touch is cleared after its one frame, so later frames see no finger.
        Input.current = new Touch { phase = phase, position = Camera.main.WorldToScreenPoint(new Vector3(x, y, 0f)) };
        Engine.Frame(FrameTime);
        Input.current = null;
    }

    static void Build(string sceneName)
    {
        // At z -10 with orthographicSize 3 and an 800 by 600 screen, the view is 6 units tall, or
        // 100 pixels a unit, and x runs from -4 to 4; world (2, 0) is screen (600, 300).
        GameObject camera = Make("camera", null, 0f, 0f, -10f);
        camera.AddComponent<Camera>().orthographicSize = 3f;
        // The camera, controller and instructions are made for each scene, because finishing a
        // load ends every object.
        Make("touchController", null, 0f, 0f, 0f).AddComponent<touchController>();
        GameObject instructions = Make("instructionsText", null, 0f, 2.6f, 0f);
        instructions.AddComponent<Text>().text = "";
        instructionsTextClass text = instructions.AddComponent<instructionsTextClass>();

        // Any scene name other than chocolateDecorateScene builds the fridge.
        if (sceneName == "chocolateDecorateScene")
        {
            BuildDecorate(text);
        }
        else
        {
            BuildFridge(text);
        }
    }

    static void BuildFridge(instructionsTextClass text)
    {
        GameObject fridge = Make("fridge", null, 2f, 0f, 0f, 2.5f, 4f);
        // The collider is given the fridge's sprite size, because a BoxCollider2D here starts at 1
        // by 1.
        fridge.AddComponent<BoxCollider2D>().size = new Vector2(2.5f, 4f);

        // The clock is wired while inactive; the chocolate activates it.
        GameObject clock = Make("clock", null, -2.5f, 1.5f, 0f, 1.5f, 1.5f);
        clock.SetActive(false);
        foreach (string part in new[] { "face", "hours", "minutes", "seconds" })
        {
            // The clock parts sit at z -0.1, in front of the clock, and stay inactive with it.
            Make(part, clock, -2.5f, 1.5f, -0.1f, 0.1f, 0.6f);
        }
        clock.AddComponent<AudioSource>();
        // clockClass is added while the clock is inactive, so it gets no OnEnable or Start until
        // the clock is activated.
        clock.AddComponent<clockClass>().instructionsText = text;

        chocolateInFridgeClass chocolate = Touchable<chocolateInFridgeClass>("chocolate", null, -2.5f, -1.5f, -1f, 1.5f, 1f);
        chocolate.fridge = fridge;
        chocolate.fridgeClosed = new Sprite("fridgeClosed", 2.5f, 4f);
        chocolate.clock = clock;
        chocolate.instructionsText = text;
    }

    static void BuildDecorate(instructionsTextClass text)
    {
        GameObject chocolates = Make("chocolates", null, 0f, 0f, 0f);
        foreach (string chocolate in Chocolates)
        {
            // All chocolates share the origin and a 3 by 2 size, which matches the foil.
            Make(chocolate, chocolates, 0f, 0f, 0f, 3f, 2f);
        }
        GameObject playGround = Make("playGround", chocolates, 0f, 0f, 0f);

        GameObject decoratePage = Make("decoratePage", null, 0f, 0f, 0f);
        GameObject eatPage = Make("eatPage", null, 0f, 0f, 0f);
        eatPage.SetActive(false);
        GameObject foil = Make("foil", eatPage, 0f, 0f, -3f, 3f, 2f);
        GameObject bites = Make("bites", eatPage, 0f, 0f, 0f);

        fridgeItemSelectionClass selection = chocolates.AddComponent<fridgeItemSelectionClass>();
        selection.foil = foil.GetComponent<SpriteRenderer>();
        selection.foilsSprite = Chocolates.Select(c => new Sprite(c + "Foil", 3f, 2f)).ToArray();

        // Prefabs are kept under an inactive holder, so they never start.
        GameObject prefabs = Make("prefabs", null, 0f, 0f, 0f);
        prefabs.SetActive(false);
        GameObject item = Make("item", prefabs, 0f, 0f, -1f, 1f, 1f);
        item.AddComponent<BoxCollider2D>();
        item.AddComponent<draggableItemClass>();
        itemInMenuClass cell = Touchable<itemInMenuClass>("cell", prefabs, 0f, 0f, -5f, 1f, 1f);
        cell.itemToCreate = item;

        GameObject objectMenu = Make("objectMenu", decoratePage, 0f, 0f, -5f);
        objectMenu.SetActive(false);
        Make("filler", objectMenu, 0f, 0f, -5f).AddComponent<menuFillerClass>().menuItem = cell.gameObject;
        for (int category = 1; category <= 3; ++category)
        {
            // The category buttons go down the left side: categories 1, 2 and 3 sit at y 1.2, 0
            // and -1.2.
            foodMakerButtonClass button = Touchable<foodMakerButtonClass>("categoryButton" + category, decoratePage, -3.3f, 2.4f - category * 1.2f, -2f, 1f, 1f);
            button.objectMenu = objectMenu;
            button.category = category;
        }

        Touchable<undoButtonClass>("undoButton", decoratePage, -3.3f, -2.4f, -2f, 1f, 1f).playGround = playGround;

        // At z 5 the background lies behind everything, and at 8 by 6 it fills the view.
        SpriteRenderer background = Make("background", null, 0f, 0f, 5f, 8f, 6f).GetComponent<SpriteRenderer>();
        trayButtonClass tray = Touchable<trayButtonClass>("trayButton", decoratePage, 3.3f, -2.4f, -2f, 1f, 1f);
        tray.bg = background;
        tray.bgs = Enumerable.Range(0, 3).Select(i => new Sprite("background" + i, 8f, 6f)).ToArray();
        // The first of the three backgrounds is shown at the start.
        background.sprite = tray.bgs[0];

        Touchable<cameraButtonClass>("cameraButton", decoratePage, 3.3f, 2.4f, -2f, 1f, 1f);

        unwrapClass unwrap = Touchable<unwrapClass>("unwrapButton", eatPage, -3.3f, 0f, -2f, 1f, 1f);
        unwrap.foilWrap = foil;
        unwrap.instructionsText = text;

        eatableAreaClass eatableArea = Touchable<eatableAreaClass>("eatableArea", eatPage, 0f, 0f, -2f, 3f, 2f);
        eatableArea.foilWrap = foil;
        eatableArea.maskGroup = bites;
        eatableArea.biteSprite = new Sprite("bite", 0.5f, 0.5f);

        // Both pages get a page button at the same spot; only one page is active at a time, so
        // only its button can be hit, and it switches to the other page.
        foreach (GameObject page in new[] { decoratePage, eatPage })
        {
            changeUIPageClass pageButton = Touchable<changeUIPageClass>("pageButton", page, 3.3f, 0f, -2f, 1f, 1f);
            pageButton.pageToDeactivate = page;
            pageButton.pageToActivate = page == decoratePage ? eatPage : decoratePage;
            pageButton.foilWrap = foil;
            pageButton.bitesGroup = bites;
            pageButton.instructionsText = text;
        }
    }

    // An object at (x, y, z), with a blank sprite of the given size when there is one.
    static GameObject Make(string name, GameObject parent, float x, float y, float z, float width = 0f, float height = 0f)
    {
        GameObject made = new GameObject(name);
        made.transform.parent = parent?.transform;
        // The position is in world units, because a parent here does not move its children.
        made.transform.position = new Vector3(x, y, z);
        if (width > 0f)
        {
            // With no width, the object gets no SpriteRenderer, so GetComponent<SpriteRenderer> on
            // it gives null.
            made.AddComponent<SpriteRenderer>().sprite = new Sprite(name, width, height);
        }
        return made;
    }

    // A touchable object: a sprite, a collider of the same size, a sound and the script T.
    static T Touchable<T>(string name, GameObject parent, float x, float y, float z, float width, float height) where T : MonoBehaviour, new()
    {
        GameObject made = Make(name, parent, x, y, z, width, height);
        made.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        made.AddComponent<AudioSource>();
        // The script is added last, so that an OnEnable sent by AddComponent on an active object
        // already finds the collider and the AudioSource.
        return made.AddComponent<T>();
    }
}
