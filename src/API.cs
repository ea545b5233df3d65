using UnityEngine.Advertisements;

public class API
{
    // Shows a full-screen ad when one is ready.
    public static void ShowFull()
    {
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
    }
}
