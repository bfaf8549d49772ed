/*
 * Drives an Android Java plugin from Unity for testing. Start initializes the plugin, and an IMGUI
 * panel of four buttons runs a plugin probe, an interstitial, nothing, and a toast. Every call
 * returns at once when not on Android. InitAd, ShowAd and showToast get the current activity
 * through UnityPlayer and post their Java work to the Android UI thread.
 */
using UnityEngine;

public class TestSdk : MonoBehaviour {

	// Use this for initialization
	void Start () {
        InitAd();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    /// <summary>
    /// OnGUI can run several times per frame, but GUI.Button returns true only for the click event,
    /// so each press triggers its action once.
    /// </summary>
    void OnGUI()
    {
        if (GUI.Button(new Rect(10,10,300,50),"Toast"))
        {
            InitAd2();
        }
        if (GUI.Button(new Rect(10, 70, 300, 50), "ShowInterstitial"))
        {
            ShowAd();
        }
        if (GUI.Button(new Rect(10, 130, 300, 50), "Toast3"))
        {
        }
        if (GUI.Button(new Rect(10, 190, 300, 50), "dddd"))
        {
            showToast("dddd");
        }
    }

    /// <summary>
    /// Static, so other code can show a toast without an instance. The duration argument 1 is
    /// Android's long toast length.
    /// </summary>
    public static void showToast(string msg)
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }
        AndroidJavaClass UnityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = UnityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");

        // Android widgets must be created on the UI thread, so the toast is built inside a
        // Runnable posted to the activity rather than on Unity's thread.
        currentActivity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
        {
            using (AndroidJavaClass ToastClass = new AndroidJavaClass("android.widget.Toast"))
            {
                AndroidJavaObject toastObject = ToastClass.CallStatic<AndroidJavaObject>("makeText", currentActivity, msg, 1);
                toastObject.Call("show");
            }
        }));
    }
    /// <summary>
    /// Runs on Unity's thread without runOnUiThread. It reports each step of reaching the plugin
    /// singleton through toasts.
    /// </summary>
    void InitAd2()
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }

        //获取Unity的UnityPlayer类对象
        AndroidJavaClass UnityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        if (UnityPlayerClass == null)
        {
            showToast("11111111");
        }
        //获取Unity的当前Activity对象
        AndroidJavaObject currentActivity = UnityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");
        if (currentActivity == null)
        {
            showToast("22222");
        }
        //获取插件类的java单例对象
        AndroidJavaClass pluginClass = new AndroidJavaClass("com.Guider");
        if (pluginClass == null)
            showToast("3333");

        if (pluginClass != null)
        {
            // Instance is a static Java method on the plugin class. A null result and a non-null
            // result show different toasts.
            AndroidJavaObject instance = pluginClass.CallStatic<AndroidJavaObject>("Instance");
            if (instance == null)
            {
                showToast("444");
            }
            else
            {
                showToast("5555");
            }
        }

    }
	/// <summary>
	/// Hands the current activity to the plugin's onCreate. Start calls this once for each enabled
	/// component.
	/// </summary>
	void InitAd()
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }

        AndroidJavaClass UnityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = UnityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
        {
            using (AndroidJavaClass pluginClass = new AndroidJavaClass("com.Guider"))
            {
                AndroidJavaObject instance = pluginClass.CallStatic<AndroidJavaObject>("Instance");
                instance.Call("onCreate", currentActivity);
            }
        }));
    }

    /// <summary>
    /// Asks the plugin to show an interstitial for the current activity. Nothing here waits for or
    /// reports the result.
    /// </summary>
    public void ShowAd()
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }

        AndroidJavaClass UnityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = UnityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
        {
            using (AndroidJavaClass pluginClass = new AndroidJavaClass("com.Guider"))
            {
                AndroidJavaObject instance = pluginClass.CallStatic<AndroidJavaObject>("Instance");
                instance.Call("ShowInterstitial", currentActivity);
            }
        }));
    }
}
