using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Shared state of the game that the scripts read and write, and the main menu's Play button.
/// </summary>
public class AppController : MonoBehaviour
{
    public static float eventSpeedTimer;
    public static bool isEventStarted;
    // True at launch, so the first main-menu visit shows the interstitial; MainMenuChartBoost clears it.
    public static bool chartBoostMainMenu = true;
    public static bool isExitDialoge;
    public static bool coinAndGem;
    public static bool AnimationBool;
    public static bool isPanelActivated;
    public static bool isMusic;
    public static int inAppCoinsAdded;

    public void PlayBtn()
    {
        // Build index 2 is the gameplay scene.
        SceneManager.LoadScene(2);
    }
}
