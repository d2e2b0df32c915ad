using UnityEngine;

/// <summary>
/// hp and score are static, so they carry across scene loads; PlayGame in the main menu and the
/// retry buttons reset them.
/// </summary>
public class PlayerStat : MonoBehaviour {
    public static int hp = 5;
    public static int score = 0;
    public static bool isAlive;

    void Start() {
        isAlive = true;
    }
}
