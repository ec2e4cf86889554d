using UnityEngine;

/// <summary>
/// Holds spinner prefab lists for the inspector; it has no behaviour of its own.
/// </summary>
public class PurchaseSpinnerManager : MonoBehaviour
{
    public GameObject[] CommonSpinner;
    public GameObject[] EpicSpinner;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }    

}
