/*
 * Checks AdPlugin against the Java side under stubs. Each job gets a new plugin whose LogCallback
 * adds every event name to events. Work the plugin posts to the UI thread only runs when runPosted
 * drains the activity's queue. Each job then compares the recorded events, in order, with what it
 * expects.
 */
using System.Collections.Generic;
using System.Linq;
using com.selvolix.unityplugin;
using com.unity3d.player;
using selvolix;
using Xunit;

// The Java side keeps static state, as Java would, so the jobs run one after another in this one class,
// each leaving nothing cached.
public class AdPluginTests
{
    private readonly List<string> events = new List<string>();
    private readonly AdPlugin plugin = new AdPlugin();

    public AdPluginTests()
    {
        // Clearing the static listener first means the registration check can only pass if this
        // job's initializeAd set it.
        FenvedorUtil.listener = null;
        plugin.initializeAd(new LogCallback(events.Add));
    }

    [Fact]
    public void StartRegistersTheGamesCallback()
    {
        Assert.IsType<AdPlugin.AndroidAdCallback>(FenvedorUtil.listener);
        Assert.NotNull(plugin.m_activity);
        Assert.NotNull(plugin.instance);
    }

    [Fact]
    public void EveryAdEventReachesTheGame()
    {
        // Both listeners are driven directly, as Java would call them, so the expected list is
        // popup, video, the true result, then video again and the false result.
        string[] popup = { "onPopupReady", "onPopupShow", "onPopupFail", "onPopupRequest", "onPopupClose", "onPopupClick" };
        string[] video = { "onVideoReady", "onVideoFail", "onVideoRequest", "onVideoStart", "onVideoClick" };
        var videoListener = new AdPlugin.AndroidAdVideoCallback(new LogCallback(events.Add));
        foreach (string name in popup.Concat(video))
        {
            FenvedorUtil.listener.Invoke(name, new object[0]);
        }
        FenvedorUtil.listener.Invoke("onVideoResult", new object[] { true });
        foreach (string name in video)
        {
            videoListener.Invoke(name, new object[0]);
        }
        videoListener.Invoke("onVideoResult", new object[] { false });

        Assert.Equal(popup.Concat(video).Append("onVideoResult True").Concat(video).Append("onVideoResult False"), events);
    }

    [Fact]
    public void PopupsAreCachedOnTheUiThreadAndUsedUpWhenShown()
    {
        // Nothing is logged until runPosted, so all three calls are queued. Tracing the popup
        // count: the first show fails at 0, the two caches take it to 2, and the next shows go 1,
        // 0 and then fail.
        plugin.showPopup();
        plugin.cachePopup();
        plugin.cachePopup("menu");
        Assert.Empty(events);
        UnityPlayer.currentActivity.runPosted();
        plugin.showPopup();
        plugin.showPopup();
        plugin.showPopup();
        UnityPlayer.currentActivity.runPosted();

        Assert.Equal(new[] { "onPopupFail", "onPopupRequest", "onPopupReady", "onPopupRequest", "onPopupReady",
            "onPopupShow", "onPopupShow", "onPopupFail" }, events);
    }

    [Fact]
    public void VideosAreReadyOnceCachedAndShownForTheirZone()
    {
        // Videos are a set of zones, and showing a zone removes it. The first show fails with
        // nothing cached. The empty-zone cache and loadVideo each add the zone, and the next show
        // removes it, so the set ends empty. loadVideo's events arrive before its show with no
        // runPosted.
        Assert.False(plugin.isReadyVideo());
        plugin.showVideo("reward");
        plugin.cacheVideo("reward");
        UnityPlayer.currentActivity.runPosted();
        Assert.True(plugin.isReadyVideo());
        plugin.showVideo("reward");
        plugin.cacheVideo();
        UnityPlayer.currentActivity.runPosted();
        plugin.showVideo("");
        plugin.loadVideo();
        plugin.showVideo("");
        Assert.False(plugin.isReadyVideo());

        string[] cached = { "onVideoRequest", "onVideoReady" };
        string[] shown = { "onVideoStart", "onVideoResult True" };
        Assert.Equal(new[] { "onVideoFail" }.Concat(cached).Concat(shown).Concat(cached).Concat(shown)
            .Concat(cached).Concat(shown), events);
    }

    [Fact]
    public void BannerShowsTheGivenZoneOrTheDefault()
    {
        plugin.createBanner("bottom");
        Assert.Equal("bottom", FenvedorUtil.bannerZone);
        plugin.createBanner();
        Assert.Equal("", FenvedorUtil.bannerZone);
    }
}
