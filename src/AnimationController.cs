/*
 * Toggles scene objects on request: StartPartical turns on the particle object, and
 * AnimationOnMerge hides both separate hands and shows the single one.
 */
using UnityEngine;

public class AnimationController : MonoBehaviour {

    public GameObject particalSystem, oneHand, RightHand, LeftHand;

    
	void Start () {
		
	}
	
	
	void Update () {
		
	}

    public void StartPartical()
    {
        particalSystem.SetActive(true);
    }

    public void AnimationOnMerge()
    {
        RightHand.SetActive(false);
        LeftHand.SetActive(false);
        oneHand.SetActive(true);
    }
}
