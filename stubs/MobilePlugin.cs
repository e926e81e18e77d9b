// Stand-in for the mobile plug-in (a device's camera roll and message box), plain: a screenshot save
// reports its result through OnImageSaved, and a native message prints its title and text.
using System;

namespace SA.Common.Pattern
{
    public class Singleton<T> where T : class, new()
    {
        static T instance;

        public static T Instance { get { return instance ??= new T(); } }
    }
}

public class UM_Camera : SA.Common.Pattern.Singleton<UM_Camera>
{
    public event Action<UM_ImageSaveResult> OnImageSaved = delegate { };

    // There is no screen to capture here; the save is reported as done.
    public void SaveScreenshotToGallery()
    {
        OnImageSaved(new UM_ImageSaveResult(true));
    }
}

public class UM_ImageSaveResult
{
    public bool IsSucceeded { get; private set; }

    public UM_ImageSaveResult(bool isSucceeded) { IsSucceeded = isSucceeded; }
}

public class MobileNativeMessage
{
    public MobileNativeMessage(string title, string message)
    {
        Console.WriteLine(title + ": " + message);
    }
}
