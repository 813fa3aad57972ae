/*
 * On Android only, reads the device's Android ID from the secure settings and the name of the
 * first Google-type account from AccountManager through JNI, then writes both to the log. No other
 * platform runs any of it, accountName keeps the account name, and Update does nothing.
 */
using UnityEngine;

public class IDVerifiers : MonoBehaviour {

    string accountName = string.Empty;


	// Use this for initialization
	void Start () 
    {

        if (Application.platform == RuntimePlatform.Android)
        {
            // The current activity supplies the ContentResolver that Settings.Secure.getString
            // requires.
            AndroidJavaClass u = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

            AndroidJavaObject currentActivity = u.GetStatic<AndroidJavaObject>("currentActivity");

            AndroidJavaObject context = currentActivity.Call<AndroidJavaObject>("getContentResolver");

            AndroidJavaClass u2 = new AndroidJavaClass("android.provider.Settings$Secure");

            string deviceId = u2.CallStatic<string>("getString", context, "android_id");



            AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

            AndroidJavaObject currentActivity2 = unity.GetStatic<AndroidJavaObject>("currentActivity");

            AndroidJavaClass jc = new AndroidJavaClass("android.accounts.AccountManager");

            AndroidJavaObject _medApplicationContext = jc.CallStatic<AndroidJavaObject>("get", currentActivity2);

            // The Java array is converted to managed wrappers. With no accounts, accountName stays
            // empty and only the ID is meaningful in the log.
            AndroidJavaObject accounts = _medApplicationContext.Call<AndroidJavaObject>("getAccountsByType", "com.google");


            AndroidJavaObject[] objectArray = AndroidJNIHelper.ConvertFromJNIArray <AndroidJavaObject[]>(accounts.GetRawObject());



            if (objectArray.Length > 0)
            {
                accountName = objectArray[0].Get<string>("name");
            }

            Debug.Log("Email: " + accountName + "ID: " + deviceId);
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
