/*
 * Tracks the player's three active missions and replaces finished ones; each is an objective
 * number stored under the PlayerPrefs keys "objnum1" to "objnum3". checkObjectives reads the three
 * slots and tests each objective's progress against its Quantity. For each one met it calls
 * objLevelUp, which picks a successor whose type differs from the other two slots and records the
 * finished number in doneObjs. Finished slots are collected in complete, which startObjComplete
 * then turns into on-screen rewards and coins through the ObjectiveComplete coroutine. The static
 * lists are shared with the main menu's skip buttons, which call objLevelUp directly.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class objectiveLogic : MonoBehaviour
{

    private playerMovement playerScript;
    private static gameLogic logicScript;
    public GameObject player, ObjPanel;
    public Text objheader;
    /// <summary>
    /// Per-slot objects switched on when that slot's mission is rewarded, indexed by slot 0 to 2.
    /// </summary>
    public GameObject[] v;
    /// <summary>
    /// Objective numbers passed over by the upward search because their type matched another active
    /// slot; objLevelUp offers them first next time. Like doneObjs, it is held only in memory, and
    /// nothing here writes it to PlayerPrefs.
    /// </summary>
    public static List<int> notSelectedBecauseOfMultipleKinds = new List<int>();
    /// <summary>
    /// Objective numbers already finished or skipped; isDoneObj scans it linearly, and both
    /// searches in objLevelUp skip its entries.
    /// </summary>
    public static List<int> doneObjs = new List<int>();
    private bool ready2Anim = true;
    /// <summary>
    /// Maps slot index (0 to 2) to the objective number that slot just finished; checkObjectives
    /// fills it and ObjectiveComplete reads it.
    /// </summary>
    private Dictionary<int, int> complete = new Dictionary<int, int>();

    // Use this for initialization
    private void Start()
    {
        // Objects are looked up by scene name, so ones named exactly "player" and "_GM" must exist
        // when Start runs.
        playerScript = GameObject.Find("player").GetComponent<playerMovement>();
        logicScript = GameObject.Find("_GM").GetComponent<gameLogic>();
    }

    public static bool isDoneObj(int obj)
    {
        foreach (int n in doneObjs)
        {
            if(n == obj)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Plays the completion panel in timed stages: 0.5 s, then the animator is switched on, then
    /// 1.5 s before rewards are shown and credited, then 1.5 s more before codeAnim is cleared.
    /// Coins are only added here, so each entry of complete is paid about 2 s after the coroutine
    /// starts.
    /// </summary>
    private IEnumerator ObjectiveComplete()
    {
        ObjPanel.GetComponent<stopAnim>().codeAnim = true;
        yield return new WaitForSeconds(0.5f);
        ready2Anim = false;
        ObjPanel.GetComponent<Animator>().enabled = true;
        yield return new WaitForSeconds(1.5f);
        ready2Anim = false;
        objheader.text = "YOU WIN!";
        foreach (var com in complete)
        {
            // The reward comes from the finished objective stored in complete, not from the slot's
            // replacement.
            logicScript.outofTxts[com.Key].text = Objective.allObjectives[com.Value].Reward.ToString();
            PlayerPrefs.SetInt("coin", PlayerPrefs.GetInt("coin", 0) + Objective.allObjectives[com.Value].Reward);
            v[com.Key].SetActive(true);
        }
        yield return new WaitForSeconds(1.5f);
        ObjPanel.GetComponent<Animator>().enabled = true;
        ObjPanel.GetComponent<stopAnim>().codeAnim = false;
    }

    public void startObjComplete()
    {
        StartCoroutine(ObjectiveComplete());
    }

    /// <summary>
    /// count is the 1-based slot being replaced, and objNumbers holds the three current objective
    /// numbers; the array is changed in place, so callers see the successor. A candidate fits when
    /// each of the two other slots is either empty (0) or holds an objective of a different type.
    /// Deferred candidates are tried first, then higher numbers.
    /// </summary>
    public static void objLevelUp(int count, int[] objNumbers)
    {
        int level = -1;

        // The loop stops as soon as level is set, so the first fitting deferred entry in list
        // order wins.
        for (int i = 0; level == -1 && i < notSelectedBecauseOfMultipleKinds.Count; i++)
        {
            // Removing shifts the list, so the same index is looked at again.
            if(isDoneObj(notSelectedBecauseOfMultipleKinds[i])){
                notSelectedBecauseOfMultipleKinds.Remove(notSelectedBecauseOfMultipleKinds[i]);
                i--;
                continue;
            }

            // Each case compares against the two slots other than count; for count 2 these are
            // indexes 0 and 2.
            switch (count)
            {
                case 1:
                    {
                        if (objNumbers[1] == 0 || Objective.allObjectives[objNumbers[1]]._Type != Objective.allObjectives[notSelectedBecauseOfMultipleKinds[i]]._Type)
                        {
                            if (objNumbers[2] == 0 || Objective.allObjectives[objNumbers[2]]._Type != Objective.allObjectives[notSelectedBecauseOfMultipleKinds[i]]._Type)
                            {
                                level = notSelectedBecauseOfMultipleKinds[i];
                            }
                        }
                    }
                    break;
                case 2:
                    {
                        if (objNumbers[0] == 0 || Objective.allObjectives[objNumbers[0]]._Type != Objective.allObjectives[notSelectedBecauseOfMultipleKinds[i]]._Type)
                        {
                            if (objNumbers[2] == 0 || Objective.allObjectives[objNumbers[2]]._Type != Objective.allObjectives[notSelectedBecauseOfMultipleKinds[i]]._Type)
                            {
                                level = notSelectedBecauseOfMultipleKinds[i];
                            }
                        }
                    }
                    break;
                case 3:
                    {
                        if (objNumbers[0] == 0 || Objective.allObjectives[objNumbers[0]]._Type != Objective.allObjectives[notSelectedBecauseOfMultipleKinds[i]]._Type)
                        {
                            if (objNumbers[1] == 0 || Objective.allObjectives[objNumbers[1]]._Type != Objective.allObjectives[notSelectedBecauseOfMultipleKinds[i]]._Type)
                            {
                                level = notSelectedBecauseOfMultipleKinds[i];
                            }
                        }
                    }
                    break;
            }
        }

        if (level == -1)
        {
            // Example: slots {4, 5, 6} with count 2 start the search at 7. If 7 shares a type with
            // objective 4 or 6, it is deferred; if 8 differs from both, slot 2 becomes 8, 5 goes
            // into doneObjs and "objnum2" is saved as 8. Numbers below the highest are only
            // reached again through the deferred list.
            int maxLevel = Mathf.Max(objNumbers);
            
            // Missions are numbered 0 to Count - 1, so the search ends at the last one.
            for (int i = maxLevel + 1; level == -1 && i < Objective.allObjectives.Count; i++)
            {
                if(isDoneObj(i))
                {
                    continue;
                }

                switch (count)
                {
                    case 1:
                        {
                            if (objNumbers[1] == 0|| Objective.allObjectives[objNumbers[1]]._Type != Objective.allObjectives[i]._Type)
                            {
                                if (objNumbers[2] == 0 || Objective.allObjectives[objNumbers[2]]._Type != Objective.allObjectives[i]._Type)
                                {
                                    level = i;
                                }
                            }
                            // Deferred whenever it clashes, so that it is not lost to the upward
                            // search; an empty slot cannot clash by type.
                            if(level == -1)
                            {
                                notSelectedBecauseOfMultipleKinds.Add(i);
                            }
                        }
                        break;
                    case 2:
                        {
                            if (objNumbers[0] == 0 || Objective.allObjectives[objNumbers[0]]._Type != Objective.allObjectives[i]._Type)
                            {
                                if (objNumbers[2] == 0 || Objective.allObjectives[objNumbers[2]]._Type != Objective.allObjectives[i]._Type)
                                {
                                    level = i;
                                }
                            }
                            if (level == -1)
                            {
                                notSelectedBecauseOfMultipleKinds.Add(i);
                            }
                        }
                        break;
                    case 3:
                        {
                            if (objNumbers[0] == 0 || Objective.allObjectives[objNumbers[0]]._Type != Objective.allObjectives[i]._Type)
                            {
                                if (objNumbers[1] == 0 || Objective.allObjectives[objNumbers[1]]._Type != Objective.allObjectives[i]._Type)
                                {
                                    level = i;
                                }
                            }
                            if (level == -1)
                            {
                                notSelectedBecauseOfMultipleKinds.Add(i);
                            }
                        }
                        break;
                }
            }
            if(level == -1)
            {
                // With no successor the slot becomes 0, which the type checks treat as empty, so
                // it blocks no other slot's choice.
                doneObjs.Add(objNumbers[count - 1]);
                print("no found");
                objNumbers[count - 1] = 0;
                PlayerPrefs.SetInt("objnum" + count, 0);
            }
            else
            {
                doneObjs.Add(objNumbers[count - 1]);
                objNumbers[count - 1] = level;
                PlayerPrefs.SetInt("objnum" + count, level);
            }
        }
        else
        {
            print(objNumbers[count - 1]);
            doneObjs.Add(objNumbers[count -1]);
            objNumbers[count-1] = level;
            PlayerPrefs.SetInt("objnum"+count, level);
            // The chosen entry leaves the deferred list so it is not offered to a second slot.
            notSelectedBecauseOfMultipleKinds.Remove(level);
        }
        // Counts finished missions across sessions; at exactly 10, 20 and 50 an AppsFlyer event
        // reports that total.
        PlayerPrefs.SetInt("finish objectives", PlayerPrefs.GetInt("finish objectives",0)+1);
        switch(PlayerPrefs.GetInt("finish objectives",0))
        {
            case 10:
            case 20:
            case 50:
            Dictionary<string, string> d = new Dictionary<string, string>();
            d.Add("af_quantity",PlayerPrefs.GetInt("finish objectives",0).ToString());
            AppsFlyer.trackRichEvent("af_finish_missions", d);
            break;
        }
    }

    /// <summary>
    /// Returns whether complete holds any entries; the defaults 1, 2 and 3 apply to slots that have
    /// never been saved.
    /// </summary>
    public bool checkObjectives()
    {
        int[] objectiveNumbers = new int[3] { PlayerPrefs.GetInt("objnum1", 1), PlayerPrefs.GetInt("objnum2", 2), PlayerPrefs.GetInt("objnum3", 3) };
        for (int i = 0; i < objectiveNumbers.Length; i++)
        {
            bool objCom = false;
            // Read before objLevelUp replaces the slot, so complete records the finished objective
            // rather than its successor.
            int completed = objectiveNumbers[i];
            // Slots are checked in order, and objLevelUp updates objectiveNumbers in place, so a
            // later slot's replacement already sees an earlier slot's new objective when avoiding
            // duplicate types. A newly assigned objective is not tested until the next call.
            switch (Objective.allObjectives[objectiveNumbers[i]]._Type)
            {
                case Objective.Type.RUN_ONE:
                    {
                        // Progress is the x gain since playerScript.startPos in the current run;
                        // this type has no counter to reset.
                        if (player.transform.position.x - playerScript.startPos >= Objective.allObjectives[objectiveNumbers[i]].Quantity)
                        {
                            objCom = true;
                            objLevelUp(i + 1, objectiveNumbers);
                        }
                    }
                    break;
                case Objective.Type.FISH_ONE:
                    {
                        if (playerScript.objFishCountOneGame >= Objective.allObjectives[objectiveNumbers[i]].Quantity)
                        {
                            // Counters are zeroed on completion so progress toward the next
                            // objective starts fresh; the total-type counters are kept in
                            // PlayerPrefs and survive restarts.
                            playerScript.objFishCountOneGame = 0;
                            objCom = true;
                            objLevelUp(i + 1, objectiveNumbers);
                        }
                    }
                    break;
                case Objective.Type.RUN_TOTAL:
                    {
                        if (PlayerPrefs.GetInt("objmeter", 0) >= Objective.allObjectives[objectiveNumbers[i]].Quantity)
                        {
                            PlayerPrefs.SetInt("objmeter", 0);
                            objCom = true;
                            objLevelUp(i + 1, objectiveNumbers);
                        }
                    }
                    break;
                case Objective.Type.FISH_TOTAL:
                    {
                        if (PlayerPrefs.GetInt("objfishcount", 0) >= Objective.allObjectives[objectiveNumbers[i]].Quantity)
                        {
                            PlayerPrefs.SetInt("objfishcount", 0);
                            objCom = true;
                            objLevelUp(i + 1, objectiveNumbers);
                        }
                    }
                    break;
                case Objective.Type.POWERUP_ONE:
                    {
                        if (playerScript.PowerupCounter >= Objective.allObjectives[objectiveNumbers[i]].Quantity)
                        {
                            playerScript.PowerupCounter = 0;
                            objCom = true;
                            objLevelUp(i + 1, objectiveNumbers);
                        }
                    }
                    break;
                case Objective.Type.REVIVER:
                    {
                        if (PlayerPrefs.GetInt("objrevivercount", 0) >= Objective.allObjectives[objectiveNumbers[i]].Quantity)
                        {
                            PlayerPrefs.SetInt("objrevivercount", 0);
                            objCom = true;
                            objLevelUp(i + 1, objectiveNumbers);
                        }
                    }
                    break;
            }
            if (objCom)
            {
                complete.Add(i, completed);
            }
        }
        return complete.Count > 0;
    }

    // Update is called once per frame
    private void Update()
    {

    }
}
