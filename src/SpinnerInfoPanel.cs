using UnityEngine.UI;
using UnityEngine;

/// <summary>
/// Hides the first grandchild marker of every entry in the info list when the panel loads, so
/// entries start unmarked.
/// </summary>
public class SpinnerInfoPanel : MonoBehaviour
{
    void Awake()
    {
        for (int i = 0; i < gameObject.transform.GetChild(1).transform.GetChild(0).childCount; i++)
        {
            gameObject.transform.GetChild(1).transform.GetChild(0).transform.GetChild(i).GetChild(0).transform.GetChild(0).transform.gameObject.SetActive(false);
        }
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
