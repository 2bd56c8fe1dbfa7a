// Stand-in for the Java side: Android's activity, Unity's player, the plug-in's Java part and the ad
// service, which fetches no ads but keeps what is cached and sends the events.
using System;
using System.Collections.Generic;
using android.app;
using com.fenvedor;
using com.unity3d.player;
using UnityEngine;
using static com.selvolix.unityplugin.FenvedorUtil;

namespace android.app
{
    public class Activity
    {
        private readonly Queue<AndroidJavaRunnable> posted = new Queue<AndroidJavaRunnable>();

        /// <summary>
        /// This queues the action until runPosted and never runs it at once; Android's
        /// runOnUiThread runs it at once when called on the UI thread, and otherwise posts it to
        /// the main looper.
        /// </summary>
        public void runOnUiThread(AndroidJavaRunnable action) => posted.Enqueue(action);

        // Runs what was posted to the UI thread, as Android's main loop would.
        public void runPosted()
        {
            while (posted.Count > 0)
            {
                posted.Dequeue()();
            }
        }
    }
}

namespace com.unity3d.player
{
    public class UnityPlayer
    {
        public static Activity currentActivity = new Activity();
    }
}

namespace com.selvolix.unityplugin
{
    public class FenvedorUtil
    {
        public static AndroidJavaProxy listener;
        public static string bannerZone;

        public static void setCallBackListener(AndroidJavaProxy listener, Activity activity) => FenvedorUtil.listener = listener;

        public static void showBanner(string zone, Activity activity) => bannerZone = zone;

        public static void gotoVideo(Activity activity, Type activityClass, string zone)
        {
            if (!Fenvedor.videos.Remove(zone))
            {
                send("onVideoFail");
                return;
            }
            send("onVideoStart");
            send("onVideoResult", true);
        }

        public void loadVideo() => Fenvedor.cacheVideo(UnityPlayer.currentActivity);

        internal static void send(string methodName, params object[] args) => listener.Invoke(methodName, args);
    }

    public class FenvedorActivity : Activity { }
}

namespace com.fenvedor
{
    public class Fenvedor
    {
        private static int popups;
        internal static readonly HashSet<string> videos = new HashSet<string>();

        public static void cachePopup(Activity activity) => cachePopup(activity, "");

        public static void cachePopup(Activity activity, string zone)
        {
            send("onPopupRequest");
            popups++;
            send("onPopupReady");
        }

        public static void showPopup(Activity activity)
        {
            if (popups == 0)
            {
                send("onPopupFail");
                return;
            }
            popups--;
            send("onPopupShow");
        }

        public static void cacheVideo(Activity activity) => cacheVideo(activity, "");

        public static void cacheVideo(Activity activity, string zone)
        {
            send("onVideoRequest");
            videos.Add(zone);
            send("onVideoReady");
        }

        public static bool isReadyVideo(Activity activity) => videos.Count > 0;
    }
}
