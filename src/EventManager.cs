/*
 * Picks a timed event when enabled and shows its heading and description. The event's duration
 * goes into the shared AppController.eventSpeedTimer. The three parallel tables are matched by
 * index.
 */
using UnityEngine;
using UnityEngine.UI;

public class EventManager : MonoBehaviour {

	public static int randomEventNumber;

    public Text eventText,eventHeading;

	/// <summary>
	/// Random.Range with int arguments excludes the upper bound, so this picks indexes 0 through 12
	/// only.
	/// </summary>
	void OnEnable()
	{
		randomEventNumber = Random.Range(0,13);
		EventManagerData (randomEventNumber);
    }
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Any index outside 0 to 20 throws. For example, index 2 sets the timer to 15 and shows "All
	/// Spinners are worth 10x for 15 seconds".
	/// </summary>
	public void EventManagerData(int EventNumber)
	{

        string[] eventList = new string[21] {
            "All Spinners are worth 2x", "All Spinners are worth 3x", "All Spinners are worth 10x", "All Spinners are worth 25x" , "All Spinners are worth 50x",
            "Spinner will be delivered one level higher", "Spinner will be delivered two level higher", "Spinner will be delivered three level higher", "Spinner will be delivered four level higher",
			"Each Successful fussion will give you 1 gem", "Each Successful fussion will give you 2 gem", "Each Successful fussion will give you 3 gem", "Each Successful fussion will give you 4 gem", "Each Successful fussion will give you 5 gem", "All fusions will create spinners one tires higher",
		    "All fusions will create spinners two tires higher", "All fusions will create spinners three tires higher",
			"seventeen", "eighteen","nineteen","twentry"
		};

		string[] eventHeadingList = new string[21] {
			"Score Production","Score Production","Score Production","Score Production","Score Production",
			"Spinner Production","Spinner Production","Spinner Production","Spinner Production", 
			"Fussion Reward","Fussion Reward","Fussion Reward","Fussion Reward","Fussion Reward",
			"All fusions will create spinners one tires higher", "All fusions will create spinners two tires higher", "All fusions will create spinners three tires higher",
			"seventeen", "eighteen","nineteen","twentry"
		};



		float[] eventTimerList = new float[21] { 
			60f, 45f, 15f, 10f , 5f,
			30f,15f,10f,5f,
			30f,20f,15f,10f,5f, 30f,
			10f, 5f,
			120f,20f,20f,20f
		};

		AppController.eventSpeedTimer = eventTimerList [EventNumber];
		eventHeading.text = eventHeadingList[EventNumber];
		eventText.text = eventList [EventNumber] + " for " + AppController.eventSpeedTimer + " seconds";

	}

}
