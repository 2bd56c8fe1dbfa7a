/*
 * Bridges a Unity game to an Android ad library by calling Java classes through Unity's JNI
 * wrappers. initializeAd must run first. It stores the current Unity activity and a Java helper
 * object in fields that the other methods read. It also registers a proxy that sends Java ad
 * events to a C# AdCallback. The popup and video caching calls, and showPopup, are posted to the
 * Android UI thread. showVideo, isReadyVideo, loadVideo and createBanner call into Java directly
 * on the calling thread.
 */
using UnityEngine;

namespace selvolix
{
    public class AdPlugin
    {
        /// <summary>
        /// The activity captured by initializeAd. It is null until then, so any method that calls
        /// through it fails if it runs before initialization.
        /// </summary>
        public AndroidJavaObject m_activity;
        /// <summary>
        /// The Java helper object created in initializeAd. showVideo and loadVideo call through it,
        /// so both depend on initialization having run.
        /// </summary>
        public AndroidJavaObject instance;
        public void initializeAd(AdCallback callback)
        {

            AndroidJavaClass unity_activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject activity = unity_activity.GetStatic<AndroidJavaObject>("currentActivity");

            instance = new AndroidJavaObject("com.selvolix.unityplugin.FenvedorUtil");
            this.m_activity = activity;
            // CallStatic on an object invokes a static method of that object's Java class. The
            // proxy wraps the C# callback so that events from the Java listener reach AdCallback.
            this.instance.CallStatic("setCallBackListener", new AndroidAdCallback(callback), activity);
        }

        /// <summary>
        /// AndroidJavaProxy matches incoming Java calls to these methods by name. Each method name
        /// must therefore equal the Java interface's method name exactly, or that event is not
        /// delivered. Proxy methods run on whichever Java thread invokes them.
        /// </summary>
        public class AndroidAdCallback : AndroidJavaProxy
        {
            private AdCallback cb;
            public AndroidAdCallback(AdCallback callback) : base(
                "com.selvolix.unityplugin.fenvedorCallback")
            {
                this.cb = callback;
            }
            public void onPopupReady()
            {
                cb.onPopupReady();
            }
            public void onPopupShow()
            {
                cb.onPopupShow();
            }
            public void onPopupFail()
            {
                cb.onPopupFail();
            }
            public void onPopupRequest()
            {
                cb.onPopupRequest();
            }
            public void onPopupClose()
            {
                cb.onPopupClose();
            }
            public void onPopupClick()
            {
                cb.onPopupClick();
            }
            public void onVideoReady()
            {
                cb.onVideoReady();
            }
            public void onVideoFail()
            {
                cb.onVideoFail();
            }
            public void onVideoRequest()
            {
                cb.onVideoRequest();
            }
            public void onVideoStart()
            {
                cb.onVideoStart();
            }
            public void onVideoClick()
            {
                cb.onVideoClick();
            }
            /// <summary>
            /// The result flag comes from the Java caller and is passed to the callback unchanged.
            /// </summary>
            public void onVideoResult(bool state)
            {
                cb.onVideoResult(state);
            }
        }
        /// <summary>
        /// Sends only the six video events to an AdCallback, bound to a different Java listener
        /// interface than AndroidAdCallback.
        /// </summary>
        public class AndroidAdVideoCallback : AndroidJavaProxy
        {
            private AdCallback cb;
            public AndroidAdVideoCallback(AdCallback callback) : base(
                "com.selvolix.VideoAdListener")
            {
                this.cb = callback;
            }
            public void onVideoReady()
            {
                cb.onVideoReady();
            }
            public void onVideoFail()
            {
                cb.onVideoFail();
            }
            public void onVideoRequest()
            {
                cb.onVideoRequest();
            }
            public void onVideoStart()
            {
                cb.onVideoStart();
            }
            public void onVideoClick()
            {
                cb.onVideoClick();
            }
            public void onVideoResult(bool state)
            {
                cb.onVideoResult(state);
            }
        }

        /// <summary>
        /// Implemented by game code to receive ad lifecycle events. Every member must be
        /// implemented, even events the game ignores, since the proxies call each one without
        /// checks.
        /// </summary>
        public interface AdCallback
        {
            void onPopupReady();
            void onPopupShow();
            void onPopupFail();
            void onPopupRequest();
            void onPopupClose();
            void onPopupClick();
            void onVideoReady();
            void onVideoFail();
            void onVideoRequest();
            void onVideoStart();
            void onVideoClick();
            void onVideoResult(bool state);
        }

        public void cachePopup()
        {
            // runOnUiThread only queues the lambda, so this method returns before the Java cache
            // call actually runs on the Android UI thread.
            m_activity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
            {
                AndroidJavaClass javaClass = new AndroidJavaClass("com.fenvedor.Fenvedor");
                javaClass.CallStatic("cachePopup", new System.Object[] { m_activity });
            }));
        }
        /// <summary>
        /// The same as the overload above, but the zone name is passed as the second Java argument.
        /// </summary>
        public void cachePopup(string zone_name)
        {
            m_activity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
            {
                AndroidJavaClass javaClass = new AndroidJavaClass("com.fenvedor.Fenvedor");
                javaClass.CallStatic("cachePopup", new System.Object[] { m_activity, zone_name });
            }));
        }

        public void showPopup()
        {
            m_activity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
            {
                AndroidJavaClass javaClass = new AndroidJavaClass("com.fenvedor.Fenvedor");
                javaClass.CallStatic("showPopup", new System.Object[] { m_activity });
            }));
        }

        public void cacheVideo(string zone_name)
        {
            m_activity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
            {
                AndroidJavaClass javaClass = new AndroidJavaClass("com.fenvedor.Fenvedor");
                javaClass.CallStatic("cacheVideo", new System.Object[] { m_activity, zone_name });
            }));
        }
        public void cacheVideo()
        {
            m_activity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
            {
                AndroidJavaClass javaClass = new AndroidJavaClass("com.fenvedor.Fenvedor");
                javaClass.CallStatic("cacheVideo", new System.Object[] { m_activity });
            }));
        }
        /// <summary>
        /// Unlike the cache methods, this is not posted to the UI thread. It hands the activity
        /// plus the activity class object to the helper's gotoVideo method.
        /// </summary>
        public void showVideo(string zone_name)
        {
            AndroidJavaClass javaClass = new AndroidJavaClass("com.selvolix.unityplugin.FenvedorActivity");
            instance.CallStatic("gotoVideo", new System.Object[] { m_activity, javaClass, zone_name });
        }
        /// <summary>
        /// A synchronous JNI call whose Java boolean result is returned directly to the caller.
        /// </summary>
        public bool isReadyVideo()
        {
            AndroidJavaClass javaClass = new AndroidJavaClass("com.fenvedor.Fenvedor");
            return javaClass.CallStatic<bool>("isReadyVideo", new System.Object[] { m_activity });
        }
        public void createBanner(string zone_name)
        {
            AndroidJavaClass javaClass = new AndroidJavaClass("com.selvolix.unityplugin.FenvedorUtil");
            javaClass.CallStatic("showBanner", new System.Object[] { zone_name, m_activity });
        }

        /// <summary>
        /// An instance call on the helper object, as opposed to the static calls used elsewhere.
        /// </summary>
        public void loadVideo()
        {
            instance.Call("loadVideo");
        }

        public void createBanner()
        {
            AndroidJavaClass javaClass = new AndroidJavaClass("com.selvolix.unityplugin.FenvedorUtil");
            // Calls the same Java method as createBanner(string), but with an empty string in the
            // zone argument.
            javaClass.CallStatic("showBanner", new System.Object[] { "", m_activity });
        }
    }
}
