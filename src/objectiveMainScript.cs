/*
 * Shows the three active missions in the main menu and lets the player skip one for three times
 * its reward. Each time the window is enabled, it rereads the "objnum" slots from PlayerPrefs. A
 * paid skip passes the same array to objectiveLogic.objLevelUp, then the list is redrawn. Closing,
 * Escape and the store button hide this window and set the menu's windowOpen flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class objectiveMainScript : MonoBehaviour
{
    public Text[] texts, moneyToSkipTexts;
    public Button[] skips;
    private int[] currentObjs;
    private mainMenu menuScript;
    public GameObject mainCanvas, storeCanvas, backButton;
    public WindowManeger wm;
    private bool ready;
    public AudioClip click;
    private float audioVul = 1.0f;

    // Use this for initialization
    private void Start()
    {
        menuScript = GameObject.Find("Main Camera").GetComponent<mainMenu>();
        ready = true;
    }

    private void OnEnable()
    {
        initObjList();
    }

    public void initObjList()
    {
        // Defaults 1, 2 and 3 match those in objectiveLogic.checkObjectives, so both read the same
        // slots before any has been saved.
        currentObjs = new int[3] { PlayerPrefs.GetInt("objnum1", 1), PlayerPrefs.GetInt("objnum2", 2), PlayerPrefs.GetInt("objnum3", 3) };
        for (int i = 0; i < texts.Length; i++)
        {
            print(currentObjs[i]);
            texts[i].text = Objective.allObjectives[currentObjs[i]].ToString();
            // The skip cost is Reward * 3, so a reward of 50 shows 150.
            moneyToSkipTexts[i].text = (Objective.allObjectives[currentObjs[i]].Reward * 3) + "";
            if (texts[i].text == string.Empty)
            {
                skips[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// objnum is the 1-based slot of the pressed button. Example: with 160 coins and a cost of 150,
    /// the skip goes through and leaves 10 coins.
    /// </summary>
    public void skipButton(int objnum)
    {
        if (PlayerPrefs.GetInt("coin", 0) >= Objective.allObjectives[currentObjs[objnum - 1]].Reward * 3)
        {
            AudioSource.PlayClipAtPoint(click, transform.position,PlayerPrefs.GetFloat("audiovul",1f));
            PlayerPrefs.SetInt("coin", PlayerPrefs.GetInt("coin", 0) - Objective.allObjectives[currentObjs[objnum - 1]].Reward * 3);
            objectiveLogic.objLevelUp(objnum, currentObjs);
            // All three total counters are reset, not only the one matching the skipped slot's
            // type.
            PlayerPrefs.SetInt("objrevivercount", 0);
            PlayerPrefs.SetInt("objmeter", 0);
            PlayerPrefs.SetInt("objfishcount", 0);
            initObjList();
        }
        else
        {
            // With too few coins, window 1 is closed through the window manager.
            wm.CloseWindow(1);
        }
    }

    public void back()
    {
        AudioSource.PlayClipAtPoint(click, transform.position, PlayerPrefs.GetFloat("audiovul", 1f));
    }

    public void AfterClose()
    {
        mainCanvas.SetActive(true);
        menuScript.windowOpen = false;
        gameObject.SetActive(false);
    }

    public void OpenStore()
    {
        storeCanvas.SetActive(true);
        menuScript.windowOpen = true;
        gameObject.SetActive(false);
    }


    // Update is called once per frame
    private void Update()
    {
        // ready is set in Start, so Escape does nothing before Start has run.
        if (Input.GetKeyDown(KeyCode.Escape) && ready)
        {
            mainCanvas.SetActive(true);
            menuScript.windowOpen = false;
            gameObject.SetActive(false);
        }
    }
}
