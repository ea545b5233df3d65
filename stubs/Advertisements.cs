// Stand-in for Unity Ads (UnityEngine.Advertisements): there is no ad network here, so no ad
// is ever ready and none is shown.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool IsReady()
        {
            Debug.Log("Ads: no ad ready");
            return false;
        }

        public static void Show() { }
    }
}
