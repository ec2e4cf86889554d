using UnityEngine;

/// <summary>
/// The exit dialog's flag: while isDb is set, the leaderboard does not open.
/// </summary>
public class closeDb : MonoBehaviour
{
    public static bool isDb;
}
