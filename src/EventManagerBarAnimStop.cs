/*
 * Ends the event by clearing the shared flag and hiding this bar.
 */
using UnityEngine;

public class EventManagerBarAnimStop : MonoBehaviour {

	public void animationStop()
	{
		AppController.isEventStarted = false;
		this.gameObject.SetActive (false);
	}
}
