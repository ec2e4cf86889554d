using UnityEngine;
using ChartboostSDK;

public class MoreGames : MonoBehaviour {
public bool isDb;
	// Use this for initialization
	void Start () {

		
	}
	
	// Update is called once per frame
	void Update ()
	{

	}

	public void Clicked()
	{
		// Blocked while the exit dialog is open. The market scheme opens the Play Store app on
		// Android.
		if (!AppController.isExitDialoge) {
			Application.OpenURL("market://search?q=pub:Sample+Studio");
		}
	}
}
