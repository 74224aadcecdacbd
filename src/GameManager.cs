using UnityEngine;

/// <summary>
/// Sits on "_GM" beside gameLogic, GenerateObsticale and objectiveLogic and hands the run's scripts
/// to the others. It finds them itself, the player's by the name "player", so no scene has to set
/// them.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager instance;
    public playerMovement playerScript;
    public gameLogic logicScript;
    public objectiveLogic objScript;
    public GenerateObsticale obsticalScript;
    public playerAnim animScript;
    public musicManager MManager;

    void Awake()
    {
        instance = this;
        logicScript = GetComponent<gameLogic>();
        objScript = GetComponent<objectiveLogic>();
        obsticalScript = GetComponent<GenerateObsticale>();
        GameObject player = GameObject.Find("player");
        playerScript = player.GetComponent<playerMovement>();
        animScript = player.GetComponent<playerAnim>();
        MManager = FindObjectOfType<musicManager>();
    }
}
