using System.Linq;

/// <summary>
/// State shared by the scripts of both scenes: the chocolate chosen, the item sprite names of each menu
/// category, the category that the menu shows and whether the items picked from it are turned.
/// </summary>
public static class globalScript {

    public static string objectChosen;

    public static string[] extraItems = Enumerable.Range(1, 12).Select(i => "extras/extra" + i).ToArray();
    public static string[] toppingItems = Enumerable.Range(1, 24).Select(i => "toppings/topping" + i).ToArray();
    public static string[] stickerItems = Enumerable.Range(1, 40).Select(i => "stickers/sticker" + i).ToArray();

    public static string[] currentCategory;

    public static bool rotateObject;

    public static void showFullScreenAd()
    {
        FullScreenAd.Show();
    }
}
