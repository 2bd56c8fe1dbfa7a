// Plays the game's part against the stand-ins in stubs/: starts the ad service, then caches and shows
// ads through AdPlugin. Between calls it runs the activity's UI thread, as Android's main loop would.
using System;
using System.Runtime.CompilerServices;
using com.selvolix.unityplugin;
using com.unity3d.player;
using selvolix;

AdPlugin plugin = new AdPlugin();
plugin.initializeAd(new LogCallback(Console.WriteLine));
android.app.Activity uiThread = UnityPlayer.currentActivity;

plugin.showPopup();
uiThread.runPosted();
plugin.cachePopup("menu");
uiThread.runPosted();
plugin.showPopup();
uiThread.runPosted();

Console.WriteLine(plugin.isReadyVideo());
plugin.cacheVideo("reward");
uiThread.runPosted();
Console.WriteLine(plugin.isReadyVideo());
plugin.showVideo("reward");
plugin.loadVideo();

plugin.createBanner("bottom");
Console.WriteLine(FenvedorUtil.bannerZone);

// The game's callback: each ad event goes to the log as its method name, with its argument where it has one.
public class LogCallback : AdPlugin.AdCallback
{
    private readonly Action<string> log;

    public LogCallback(Action<string> log)
    {
        this.log = log;
    }

    private void Log(string argument = "", [CallerMemberName] string name = "")
    {
        log(name + argument);
    }

    public void onPopupReady() { Log(); }
    public void onPopupShow() { Log(); }
    public void onPopupFail() { Log(); }
    public void onPopupRequest() { Log(); }
    public void onPopupClose() { Log(); }
    public void onPopupClick() { Log(); }
    public void onVideoReady() { Log(); }
    public void onVideoFail() { Log(); }
    public void onVideoRequest() { Log(); }
    public void onVideoStart() { Log(); }
    public void onVideoClick() { Log(); }
    public void onVideoResult(bool state) { Log(" " + state); }
}
