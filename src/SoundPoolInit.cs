/*
 * Creates a Java sound-pool object on Android at start and initializes it with the current Unity
 * activity.
 */
using UnityEngine;

public class SoundPoolInit : MonoBehaviour {

	AndroidJavaObject testobj, playerActivityContext;
	/// <summary>
	/// Public and static, so other scripts can call the Java object once Start has run.
	/// </summary>
	public static AndroidJavaObject activity;
	void Start () 
	{
		AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		playerActivityContext = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

		activity = new AndroidJavaObject("com.garvavex.soundpool.SoundPoool");
		activity.Call("initSound", playerActivityContext);
	}
}
