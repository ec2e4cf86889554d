using UnityEngine;
using UnityEngine.UI;

public class scoreText : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Shows the slot's first child only while the slot holds more than one child, i.e. a
        // spinner.
        if (transform.childCount > 1)
        {
            transform.GetChild(0).gameObject.SetActive(true);
        }
        else
        {
            transform.GetChild(0).gameObject.SetActive(false);
        }
    }
}
