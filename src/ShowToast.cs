using UnityEngine;

/// <summary>
/// Shows a short message. On the phone it is an Android toast made through Unity's Java bridge;
/// elsewhere the message goes to the log.
/// </summary>
public class ShowToast {

	public void MyShowToastMethod(string message){
#if UNITY_ANDROID && !UNITY_EDITOR
		AndroidJavaObject activity = new AndroidJavaClass ("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject> ("currentActivity");
		activity.Call ("runOnUiThread", new AndroidJavaRunnable (() => {
			new AndroidJavaClass ("android.widget.Toast").CallStatic<AndroidJavaObject> ("makeText", activity, message, 0).Call ("show");
		}));
#else
		Debug.Log ("toast: " + message);
#endif
	}
}
