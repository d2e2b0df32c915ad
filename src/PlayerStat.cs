using UnityEngine;

/// <summary>
/// hp and score are static, so they carry across scene loads; only PlayerGame in the main menu
/// resets them.
/// </summary>
public class PlayerStat : MonoBehaviour {
    public static int hp = 5;
    public static int score = 0;
    public static bool isAlive;

    void Start() {
        isAlive = true;
    }
}
