// Stand-in for the Waps ad SDK's Unity bridge: init and the ad actions do nothing and show no ad.
public class WapsUnitySDK
{
    public static void init() { }
    public static void initUninstallAdAction() { }
    public static void removeBannerAdAction() { }
    public static void popAdShowAction() { }
    public static void bannerAdShowAction() { }
}
