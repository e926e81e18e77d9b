/*
 * Drives the chocolate example end to end through the Host harness, which starts a chocolate, runs
 * scripted commands and feeds raw touch phases at world coordinates. The tests then check scene
 * objects found by name: their sprites, colours, transforms, child counts and the captured console
 * output. Small static helpers wrap these lookups so that each test reads as a script of player
 * actions. Order matters: Decorate has to run before any touch at decorate-scene coordinates, and
 * Output has to be called before the command whose printed line is checked.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The scripts share static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Tests through the example's scenes and fed touches, in world units: in the decorate scene
/// the category buttons stand at x -3.3 (y 1.2, 0, -1.2), undo at (-3.3, -2.4), tray at (3.3, -2.4),
/// camera at (3.3, 2.4), the page button at (3.3, 0), unwrap at (-3.3, 0), and the menu's first cells at
/// (-2.5, 2), (-1.5, 2).
/// </summary>
public class GameTests
{
    /// <summary>
    /// Hands each command to Host.Run in the given order, so a later tap sees whatever state an
    /// earlier wait or drag left behind; an empty list does nothing.
    /// </summary>
    static void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Host.Run(command);
        }
    }

    /// <summary>
    /// Starts the chosen chocolate first and only then loads the decorate scene, so that scene
    /// shows that chocolate; the trailing 0.1 wait runs before the caller's first touch.
    /// </summary>
    static void Decorate(string chocolate)
    {
        Host.Start(chocolate);
        SceneManager.LoadScene("chocolateDecorateScene");
        Run("wait 0.1");
    }

    static GameObject Find(string name) { return GameObject.Find(name); }

    /// <summary>
    /// Throws if no object has that name, because GameObject.Find returns null and the component
    /// lookup is then made on null.
    /// </summary>
    static string SpriteOf(string name) { return Find(name).GetComponent<SpriteRenderer>().sprite.name; }

    /// <summary>
    /// Reads the material colour, whose red channel drops to 0.7 while a button or item is held and
    /// returns to 1 on release.
    /// </summary>
    static Color ColourOf(GameObject shown) { return shown.GetComponent<Renderer>().material.color; }

    static string Instructions { get { return Find("instructionsText").GetComponent<Text>().text; } }

    /// <summary>
    /// Redirects Console output to a fresh writer and returns it; only text printed after this call
    /// is captured, and the redirect stays in place afterwards.
    /// </summary>
    static StringWriter Output()
    {
        StringWriter output = new StringWriter();
        System.Console.SetOut(output);
        return output;
    }

    [Fact]
    public void ButtonDraggedOffItsColliderTakesBackItsLookAndDoesNothing()
    {
        Decorate("coingold");
        GameObject tray = Find("trayButton");

        // A small move stays on the tray collider, so the button keeps its pressed look: red 0.7
        // and scale 0.8.
        Host.Touch(TouchPhase.Began, 3.3f, -2.4f);
        Host.Touch(TouchPhase.Moved, 3.2f, -2.3f);
        Assert.Equal(0.7f, ColourOf(tray).r);
        Assert.Equal(0.8f, tray.transform.localScale.x, 3);

        // Moving to x 0 leaves the collider; the release there restores colour and scale, and the
        // background is still background0, so the tray action never fired.
        Host.Touch(TouchPhase.Moved, 0f, -2.4f);
        Host.Touch(TouchPhase.Ended, 0f, -2.4f);
        Assert.Equal(1f, ColourOf(tray).r);
        Assert.Equal(1f, tray.transform.localScale.x);
        Assert.Equal("background0", SpriteOf("background"));
    }

    [Fact]
    public void ChocolateDroppedOnTheFridgeClosesItAndStartsTheClock()
    {
        Host.Start("barmilkchoco");
        Assert.Null(Find("clock"));

        // The drag runs from the chocolate's start at (-2.5, -1.5) to the fridge at (2, 0).
        Run("drag -2.5 -1.5 2 0");
        Assert.Equal("fridgeClosed", SpriteOf("fridge"));
        Assert.Null(Find("chocolate"));
        Assert.NotNull(Find("clock"));
        Assert.Equal("Wait until it's Ready!", Instructions);
    }

    [Fact]
    public void ChocolateDroppedBesideTheFridgeFollowsTheDragAndSlidesBack()
    {
        Host.Start("barmilkchoco");
        Transform chocolate = Find("chocolate").transform;

        // While held, the chocolate tracks the touch to (0, -2.5). After a release away from the
        // fridge and 0.5 s, it is back at (-2.5, -1.5), the fridge is still open and no clock
        // exists.
        Host.Touch(TouchPhase.Began, -2.5f, -1.5f);
        Host.Touch(TouchPhase.Moved, 0f, -2.5f);
        Assert.Equal(0f, chocolate.position.x, 3);
        Assert.Equal(-2.5f, chocolate.position.y, 3);

        Host.Touch(TouchPhase.Ended, 0f, -2.5f);
        Run("wait 0.5");
        Assert.Equal(-2.5f, chocolate.position.x);
        Assert.Equal(-1.5f, chocolate.position.y);
        Assert.Equal("fridge", SpriteOf("fridge"));
        Assert.Null(Find("clock"));
    }

    [Fact]
    public void ClockTurnsItsHandsThenSaysWellDoneAndLoadsTheDecorateScene()
    {
        Host.Start("barmilkchoco");
        // A scene name left empty in the inspector is serialized as "", which takes the default.
        Find("chocolate").GetComponent<chocolateInFridgeClass>().clock.GetComponent<clockClass>().nextSceneName = "";
        // After 3 s the hour hand reads -30 degrees and the minute hand a full -360, while the
        // face does not turn.
        Run("drag -2.5 -1.5 2 0", "wait 3");
        Assert.Equal(-30f, Find("hours").transform.eulerAngles.z, 0);
        Assert.Equal(-360f, Find("minutes").transform.eulerAngles.z, 0);
        Assert.Equal(0f, Find("face").transform.eulerAngles.z);

        // 3.1 s later the message shows but the next scene has not loaded; after 2 more seconds
        // the fridge is gone and decoratePage is present.
        Run("wait 3.1");
        Assert.Equal("Well Done!", Instructions);
        Assert.Null(Find("decoratePage"));

        Run("wait 2");
        Assert.Null(Find("fridge"));
        Assert.NotNull(Find("decoratePage"));
    }

    [Theory]
    [InlineData("coingold", 1f)]
    [InlineData("barmilkchoco", 0.48f)]
    public void OnlyTheChosenChocolateShowsWithItsFoil(string chocolate, float foilScale)
    {
        Decorate(chocolate);
        // Of every chocolate name the host knows, exactly the chosen one exists in the scene.
        Assert.Equal(new[] { chocolate }, Host.Chocolates.Where(c => Find(c) != null));
        Assert.NotNull(Find("playGround"));

        // The page button at (3.3, 0) leads to the page that shows the foil, which is sized 1 for
        // a coin and 0.48 for a bar.
        Run("tap 3.3 0");
        Assert.Equal(chocolate + "Foil", SpriteOf("foil"));
        Assert.Equal(foilScale, Find("foil").transform.localScale.x);
    }

    [Fact]
    public void UnknownChocolateShowsTheFirst()
    {
        // An unknown name falls back to coincookiescream.
        Decorate("nothing");
        Assert.Equal(new[] { "coincookiescream" }, Host.Chocolates.Where(c => Find(c) != null));
        Assert.NotNull(Find("playGround"));
    }

    static string[] Cells()
    {
        // Sprite names of every menu cell, in the order FindObjectsOfType returns them, which the
        // assertions compare with the item lists.
        return Object.FindObjectsOfType<itemInMenuClass>().Select(c => c.GetComponent<SpriteRenderer>().sprite.name).ToArray();
    }

    [Fact]
    public void CategoryButtonsFillTheMenuWhosePagesWrapAround()
    {
        Decorate("coingold");
        // The top category button fills the menu with every extra item.
        Run("tap -3.3 1.2");
        Assert.Equal(globalScript.extraItems, Cells());

        // Tapping a cell closes the menu, then the bottom button opens stickers. The first page
        // holds 30 cells, laid out from (-2.5, 2) to (2.5, -2) at z -5.
        Run("tap -2.5 2", "tap -3.3 -1.2");
        Assert.Equal(globalScript.stickerItems.Take(30), Cells());
        itemInMenuClass[] cells = Object.FindObjectsOfType<itemInMenuClass>();
        Assert.Equal(new Vector3(-2.5f, 2f, -5f), cells[0].transform.position);
        Assert.Equal(new Vector3(2.5f, -2f, -5f), cells[29].transform.position);

        // The next page holds the remaining stickers. Another next wraps to sticker1, and prev
        // from there wraps back to the last page, which starts at sticker31.
        Run("next");
        Assert.Equal(globalScript.stickerItems.Skip(30), Cells());
        Run("next");
        Assert.Equal("stickers/sticker1", Cells()[0]);
        Run("prev");
        Assert.Equal("stickers/sticker31", Cells()[0]);

        // With no category chosen, re-enabling the menu leaves it inactive.
        GameObject objectMenu = Find("objectMenu");
        objectMenu.SetActive(false);
        globalScript.currentCategory = null;
        objectMenu.SetActive(true);
        Assert.False(objectMenu.activeSelf);
    }

    static draggableItemClass[] Items() { return Object.FindObjectsOfType<draggableItemClass>(); }

    [Fact]
    public void TappedCellPlacesItsItemOnThePlayGroundAndClosesTheMenu()
    {
        Decorate("coingold");
        // The second sticker cell places sticker2 on playGround at (0, 0, -1) and closes the menu.
        Run("tap -3.3 -1.2", "tap -1.5 2");
        Transform item = Items()[0].transform;
        Assert.Equal("stickers/sticker2", item.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Same(Find("playGround").transform, item.parent);
        Assert.Equal(new Vector3(0f, 0f, -1f), item.position);
        Assert.Null(Find("objectMenu"));

        // Two more items come from the middle and top categories; at least one of the first two
        // found is turned, while the third found is not.
        Run("tap -3.3 0", "tap -1.5 2", "tap -3.3 1.2", "tap -1.5 2");
        float[] angles = Items().Select(i => i.transform.eulerAngles.z).ToArray();
        Assert.Contains(angles.Take(2), a => a != 0f);
        Assert.Equal(0f, angles[2]);
    }

    [Fact]
    public void PlacedItemFollowsADragDarkAndRaisedWhileHeldAndIsMasked()
    {
        Decorate("coingold");
        // The item is placed with a masking component at scale 1; the 0.1 wait runs before it is
        // touched.
        Run("tap -3.3 1.2", "tap -2.5 2", "wait 0.1");
        GameObject item = Items()[0].gameObject;
        SpriteRenderer look = item.GetComponent<SpriteRenderer>();
        Assert.NotNull(item.GetComponent<SpriteMaskingComponent>());
        Assert.Equal(1f, item.transform.localScale.x);

        // Holding the item at its spot (0, 0) darkens it, lifts its sorting order to 1 and moves
        // it with the touch to (1, -1); the release undoes the look and the order.
        Host.Touch(TouchPhase.Began, 0f, 0f);
        Host.Touch(TouchPhase.Moved, 1f, -1f);
        Assert.Equal(0.7f, look.material.color.r);
        Assert.Equal(1, look.sortingOrder);
        Assert.Equal(1f, item.transform.position.x, 3);
        Assert.Equal(-1f, item.transform.position.y, 3);

        Host.Touch(TouchPhase.Ended, 1f, -1f);
        Assert.Equal(1f, look.material.color.r);
        Assert.Equal(0, look.sortingOrder);
    }

    [Fact]
    public void ItemOverTwoUnitsIsShrunkToOneUnitOnItsLongSide()
    {
        Decorate("coingold");
        Run("tap -3.3 1.2", "wait 0.1");
        // A 4 by 2 sprite is swapped into the first cell before it is tapped. The placed item is
        // scaled by 0.25 so its long side is 1, which gives 1 by 0.5, and the collider follows.
        Object.FindObjectsOfType<itemInMenuClass>()[0].GetComponent<SpriteRenderer>().sprite = new Sprite("big", 4f, 2f);
        Run("tap -2.5 2", "wait 0.1");

        GameObject item = Items()[0].gameObject;
        Assert.Equal(1f, item.GetComponent<SpriteRenderer>().bounds.size.x, 3);
        Assert.Equal(0.5f, item.GetComponent<SpriteRenderer>().bounds.size.y, 3);
        Assert.Equal(1f, item.GetComponent<BoxCollider2D>().bounds.size.x, 3);
    }

    [Fact]
    public void UndoRemovesTheNewestItemAndStandsOffScreenWhileNoneIsLeft()
    {
        Decorate("coingold");
        Transform undo = Find("undoButton").transform;
        // With no items, undo waits 10 units left of its place at -3.3.
        Assert.Equal(-13.3f, undo.position.x, 3);

        // Once two extras are placed, undo moves back on screen.
        Run("tap -3.3 1.2", "tap -2.5 2", "tap -3.3 1.2", "tap -1.5 2");
        Assert.Equal(-3.3f, undo.position.x, 3);

        // Undo removes extra2, the newest, and keeps extra1; a second undo empties the board and
        // sends the button off screen again.
        Run("tap -3.3 -2.4");
        Assert.Equal(new[] { "extras/extra1" }, Items().Select(i => i.GetComponent<SpriteRenderer>().sprite.name));

        Run("tap -3.3 -2.4");
        Assert.Empty(Items());
        Assert.Equal(-13.3f, undo.position.x, 3);
    }

    [Fact]
    public void TrayShowsTheNextBackgroundAndAfterTheLastTheFirst()
    {
        Decorate("coingold");
        // One tap shows background1, and two more return to background0, so this scene cycles
        // through three backgrounds.
        Run("tap 3.3 -2.4");
        Assert.Equal("background1", SpriteOf("background"));
        Run("tap 3.3 -2.4", "tap 3.3 -2.4");
        Assert.Equal("background0", SpriteOf("background"));
    }

    [Fact]
    public void CameraButtonSavesAndConfirms()
    {
        Decorate("coingold");
        // The scene is loaded a second time, yet one tap still has to print the confirmation
        // exactly once.
        SceneManager.LoadScene("chocolateDecorateScene");
        Run("wait 0.1");
        StringWriter output = Output();
        Run("tap 3.3 2.4");
        Assert.Single(output.ToString().Split('\n'), line => line == "Confirm: The Image was Saved!");
    }

    [Fact]
    public void PageButtonsSwitchPagesPutTheFoilBackAndRemoveTheBites()
    {
        Decorate("coingold");
        // The page button hides decoratePage and shows the unwrap prompt.
        Run("tap 3.3 0");
        Assert.Null(Find("decoratePage"));
        Assert.Equal("Tap the button to\nunwrap the Chocolate!", Instructions);
        Transform foil = Find("foil").transform;
        Transform bites = Find("bites").transform;
        Vector3 start = foil.position;

        // After unwrapping, a tap on the chocolate at (0.5, 0.5) adds one bite.
        Run("tap -3.3 0", "tap 0.5 0.5");
        Assert.Equal(1, bites.childCount);

        // Going back and waiting 1 s restores the foil's start position and rotation and clears
        // the bites.
        Run("tap 3.3 0", "wait 1");
        Assert.NotNull(Find("decoratePage"));
        Assert.Null(Find("eatPage"));
        Assert.Equal(start, foil.position);
        Assert.Equal(0f, foil.eulerAngles.z);
        Assert.Equal(0, bites.childCount);
    }

    [Fact]
    public void UnwrapSlidesAndTurnsTheFoilAwayShowingOneAd()
    {
        Decorate("coingold");
        StringWriter output = Output();
        // Unwrap sets the eat prompt; after 0.5 s the foil has slid to x 20 and turned 90 degrees.
        Run("tap 3.3 0", "tap -3.3 0");
        Assert.Equal("Tap to Eat!", Instructions);

        Run("wait 0.5");
        Transform foil = Find("foil").transform;
        Assert.Equal(20f, foil.position.x);
        Assert.Equal(90f, foil.eulerAngles.z);

        // A second unwrap on the same visit leaves the cleared text untouched.
        Find("instructionsText").GetComponent<Text>().text = "";
        Run("tap -3.3 0");
        Assert.Equal("", Instructions);

        // After leaving and returning, the foil slides away again, yet the ad line was printed
        // only once in total.
        Run("tap 3.3 0", "tap 3.3 0", "tap -3.3 0", "wait 0.5");
        Assert.Equal(20f, foil.position.x);
        Assert.Single(output.ToString().Split('\n'), line => line == "Full-screen ad shown");
    }

    [Fact]
    public void TapOnTheChocolateAddsABiteOnceTheFoilHasMoved()
    {
        Decorate("coingold");
        // A tap before unwrapping adds no bite.
        Run("tap 3.3 0", "tap 0.5 0.3");
        Transform bites = Find("bites").transform;
        Assert.Equal(0, bites.childCount);

        // After unwrapping and 0.5 s, each of the two taps adds a bite. The first bite sits at its
        // tap point with z 1, sprite "bite" and sorting order 1.
        Run("tap -3.3 0", "wait 0.5", "tap 0.5 0.3", "tap -1 -0.5");
        Assert.Equal(2, bites.childCount);
        Transform bite = bites.GetChild(0);
        Assert.Equal(0.5f, bite.position.x, 3);
        Assert.Equal(0.3f, bite.position.y, 3);
        Assert.Equal(1f, bite.position.z);
        Assert.Equal("bite", bite.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(1, bite.GetComponent<SpriteRenderer>().sortingOrder);
    }
}
