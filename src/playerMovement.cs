/*
 * Runs the player character of a side-scrolling runner. It reads saved settings and unlocks at
 * start, turns taps into jumps whose height depends on how long the button is held, moves the
 * character between land, water and power-up states, and handles death and paid revives. Update is
 * the hub: each frame it checks the water line at y -9.02, runs whichever timer applies (reload,
 * power-up, robot, undead) and then reads input. Collision and trigger callbacks react to objects
 * by name and call the Activate/DeActivate pairs, which share currentPower, powerUpActive, undead
 * and their timers. Most horizontal speed changes go through ResetSpeed.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SocialPlatforms;

/// <summary>
/// Expects SpriteRenderer, Animator, AudioSource, BoxCollider2D, a 2D rigidbody and a pirateScript
/// on the same object, since the methods below fetch them with GetComponent.
/// </summary>
public class playerMovement : MonoBehaviour
{
    /// <summary>
    /// Replaced in Start by the GameManager on the object named "_GM", so whatever the Inspector
    /// holds is overwritten.
    /// </summary>
    public GameManager managerScript;
    /// <summary>
    /// Counts the frames of jump force applied in the current jump, up to 40. Zero when the
    /// character leaves the floor means it walked off rather than jumped, and OnCollisionExit2D
    /// then blocks jumping.
    /// </summary>
    private int JumpNum;
    /// <summary>
    /// X position when a timed power-up or a dive starts. The DeActivate methods and jumpOutWater
    /// add the distance since then to the saved "objmeter" count.
    /// </summary>
    private float startRunBoost = 0;
    /// <summary>
    /// Three indexes into Objective.allObjectives, read from PlayerPrefs with defaults 1, 2 and 3.
    /// Every objective loop below scans these three entries.
    /// </summary>
    private int[] currentObjs;
    private Animator anim;
    private SpriteRenderer spriteRenderer;
    private string currentPowerUp;
    /// <summary>
    /// Set once by a Choose method. While it is true and no power-up is running, reloadTimer grants
    /// the chosen power again every 10 seconds.
    /// </summary>
    public bool UnlimitedBoostActive = false;
    public bool powerUpActive = false;
    /// <summary>
    /// Short invulnerability after some power-ups end, after a revive, or after landing from the
    /// air. Its length is timer4undead, and undeadTimer blinks the sprite while it lasts.
    /// </summary>
    private bool undead = false;
    /// <summary>
    /// The power picked on the start panel; reg means none was picked, and reloadTimer's switch
    /// then does nothing.
    /// </summary>
    private UnlimitedPowerUp currentUnlimitedPower = UnlimitedPowerUp.reg;
    public powerUps currentPower = powerUps.reg;
    /// <summary>
    /// Whether a held button may still add jump force. Floor contact sets it, and it is cleared
    /// after 40 jump frames, on walking off a ledge, in water and on death.
    /// </summary>
    private bool Ready2Jump = true;  
    /// <summary>
    /// False until the first floor contact, which gives the first running push.
    /// </summary>
    private bool start = false;
    /// <summary>
    /// Set when a flight or robot power ends at y 5 or higher away from water. findPlatform2Land
    /// reads it on arrival and then grants one second of undead.
    /// </summary>
    private bool beenInAir = false;
    /// <summary>
    /// True after a "water" trigger has been entered, so reaching the water line starts a dive
    /// rather than a death. jumpOutWater clears it one second after leaving the water.
    /// </summary>
    public bool ready2dive = false;
    /// <summary>
    /// Marks an edge or flip recovery in progress. The next floor contact zeroes velocity and
    /// restarts running speed.
    /// </summary>
    private bool hitEdge = false;
    /// <summary>
    /// True while a coroutine moves the character by script. It blocks jump input, new flips and
    /// the "dead" trigger.
    /// </summary>
    public bool codeAnim = false;
    public float startPos;
    /// <summary>
    /// Incremented by every Activate method except ActivateRobot.
    /// </summary>
    public int PowerupCounter = 0;
    /// <summary>
    /// Current sprite alpha during the undead blink; undeadTimer keeps it between 0.3 and 1.
    /// </summary>
    private float undeadAlphaValue = 1;
    /// <summary>
    /// Sign of the alpha change: -1 fades out and 1 fades in.
    /// </summary>
    private int undeadAlphaChangeDirection = -1;
    public GameObject bubbels;
    public GameObject dust;
    public GameObject lastPlatform;
    public GameObject puf;
    public GameObject Robotarm;
    public GameObject[] backgrounds;
    public Text countertxt;
    public GameObject bar;
    public GameObject Reloadbar;
    public GameObject barIcon;
    public GameObject continuePanel;
    public GameObject continueRewardedButton;
    public Transform idol;
    public GameObject chooshBoostPanel;
    public Button clownBtn;
    public Button skiBtn;
    public Button pirateBtn;
    public Button powerBtn;
    public Button flyBtn;
    public GameObject robotBtn;
    public GameObject robotImg;
    public GameObject upButton;
    public GameObject downButton;
    public Button payupbutton;
    public Button idolbutton;
    /// <summary>
    /// Seconds of invulnerability left. undeadTimer puts it back to 4 when it runs out, so each
    /// caller that sets undead also sets its own length.
    /// </summary>
    public float timer4undead = 4;
    /// <summary>
    /// Seconds left on a timed power-up; the bar scale is timer / 10.
    /// </summary>
    private float timer = 10;
    /// <summary>
    /// Seconds until the chosen unlimited power is granted again; the Reloadbar scale is
    /// timer4reload / 10.
    /// </summary>
    private float timer4reload = 10;
    /// <summary>
    /// Seconds left on the robot power; the bar scale is timer4robot / 30.
    /// </summary>
    private float timer4robot = 30;
    /// <summary>
    /// Force added on the current jump frame. It drops by 5 each frame and is restored by
    /// resetJump: 135 for clown, otherwise 125.
    /// </summary>
    private int jumpforce = 125;
    private bool jumpSoundReady = true;
    private float audioVul;
    public AudioClip death;
    public AudioClip jumpSound;
    public AudioClip powerupSound;
    public AudioClip enterWater;
    public AudioClip fishSound;
    public AudioClip boomSound;
    public AudioClip robotJump;
    /// <summary>
    /// Starting revive prices in coins and idols. continueFunc raises them after each revive, and
    /// dead() shows them on the continue panel.
    /// </summary>
    private int revivePayment = 1500;
    private int idolPayment = 1;
    /// <summary>
    /// Counts fish touched this run while any FISH_ONE objective is current, one per fish.
    /// </summary>
    public int objFishCountOneGame = 0;
    /// <summary>
    /// Set in Awake; if several instances exist, the last one to wake is kept.
    /// </summary>
    public static playerMovement instance;
    public Text revivePaymentText, idolPaymentText;


    /// <summary>
    /// Same values as powerUps but without water, because an unlimited power can never be water.
    /// </summary>
    private enum UnlimitedPowerUp
    {
        reg,fly,clown,ski,power,pirate,robot,
    }

    //An enum that holds all the power ups + reg (aka character with no power up) + water (the character inside the water)
    public enum powerUps
    {
        /// <summary>
        /// reloadTimer, deActivateFunc and the input branches in Update all switch on these values;
        /// reg and water have no DeActivate method.
        /// </summary>
        reg, fly, clown, ski, power, pirate, robot,water
    }

    void Awake() {
        // Set in Awake so other scripts can use instance in their Start, before this Start runs.
        instance = this;
    }

    void Start()
    {
        // These lookups come before chooseInit and before any Update, which all depend on them.
        spriteRenderer = GetComponent<SpriteRenderer>();
        managerScript = GameObject.Find("_GM").GetComponent<GameManager>();
        anim = GetComponent<Animator>();
        // Distance run is measured from this x, both in the on-screen counter and in noThanks.
        startPos = this.transform.position.x;
        // Keys default to 1, 2 and 3 when nothing is saved, so three objectives are always
        // checked.
        currentObjs = new int[] { PlayerPrefs.GetInt("objnum1", 1), PlayerPrefs.GetInt("objnum2", 2), PlayerPrefs.GetInt("objnum3", 3) };
        audioVul = PlayerPrefs.GetFloat("audiovul", 1);
        // A saved volume of 0 mutes this looping AudioSource. The one-shot clips use audioVul as
        // their volume, so they are silenced too.
        if (audioVul == 0)
        {
            GetComponent<AudioSource>().volume = 0;
        }
        jumpforce = 125;
        chooseInit();

    }

    //Check what unlimited powerup he bought in the shop and set the buttons accordingly.
    private void chooseInit()
    {
        // Each shop unlock key defaults to 0, so a power that was never bought has its button
        // disabled.
        if (PlayerPrefs.GetInt("flyunlock", 0) == 0)
        {
            flyBtn.interactable = false;
        }
        if (PlayerPrefs.GetInt("clownunlock", 0) == 0)
        {
            clownBtn.interactable = false;
        }
        if (PlayerPrefs.GetInt("skiunlock", 0) == 0)
        {
            skiBtn.interactable = false;
        }
        if (PlayerPrefs.GetInt("pirateunlock", 0) == 0)
        {
            pirateBtn.interactable = false;
        }
        if (PlayerPrefs.GetInt("strongunlock", 0) == 0)
        {
            powerBtn.interactable = false;
        }
        // Robot is shown with GameObjects rather than a Button: the image when locked, the button
        // when unlocked.
        if (PlayerPrefs.GetInt("robotunlock", 0) == 0)
        {
            robotImg.SetActive(true);
        }
        else
        {
            robotBtn.SetActive(true);
        }
        // The start panel only appears when "boostbuy" is 1; otherwise it is destroyed at once. In
        // that case currentUnlimitedPower stays reg and reloadTimer never runs.
        if (PlayerPrefs.GetInt("boostbuy", 0) == 1)
        {
            StartCoroutine(animateChoose());
        }
        else
        {
            Destroy(chooshBoostPanel.gameObject, 0);
        }
    }
    //Active of choosing powerup from panel unlimited powerup

    public void ChooseClown()
    {
        // Only the first choice in a run counts. If the Activate call refuses,
        // UnlimitedBoostActive is still set, so reloadTimer tries again when its 10 seconds run
        // out.
        if (!UnlimitedBoostActive)
        {
            currentUnlimitedPower = UnlimitedPowerUp.clown;
            UnlimitedBoostActive = true;
            ActivateClown();
        }
    }

    /// <summary>
    /// Same pattern as ChooseClown, for the pirate power.
    /// </summary>
    public void ChoosePirate()
    {
        if (!UnlimitedBoostActive)
        {
            currentUnlimitedPower = UnlimitedPowerUp.pirate;
            UnlimitedBoostActive = true;
            Activatepirate();
        }
    }
    /// <summary>
    /// Same pattern as ChooseClown, for the ski power.
    /// </summary>
    public void ChooseSki()
    {
        if (!UnlimitedBoostActive)
        {
            currentUnlimitedPower = UnlimitedPowerUp.ski;
            UnlimitedBoostActive = true;
            ActivateSki();
        }
    }

    /// <summary>
    /// Same pattern as ChooseClown, for the power power.
    /// </summary>
    public void ChoosePower()
    {
        if (!UnlimitedBoostActive)
        {
            currentUnlimitedPower = UnlimitedPowerUp.power;
            UnlimitedBoostActive = true;
            Activatepower();
        }
    }

    /// <summary>
    /// Same pattern as ChooseClown; the flight power is started through Activatepilot.
    /// </summary>
    public void ChooseFly()
    {
        if (!UnlimitedBoostActive)
        {
            currentUnlimitedPower = UnlimitedPowerUp.fly;
            UnlimitedBoostActive = true;
            Activatepilot();
        }
    }

    /// <summary>
    /// Robot is not activated here. Setting timer4reload to 0 makes the next reloadTimer call run
    /// ActivateRobot at once, as long as no power-up is active and no dive is under way.
    /// </summary>
    public void ChooseRobot()
    {
        if (!UnlimitedBoostActive)
        {
            currentUnlimitedPower = UnlimitedPowerUp.robot;
            UnlimitedBoostActive = true;
            timer4reload = 0;//doing this cause its not activated via ActivateRobotUnlimittedBoost
        }
    }


    //animate panel when game start
    public void choosePanelUp()
    {
        // Runs as a coroutine so the panel slides over several frames.
        StartCoroutine(chooseUp());
    }
    public void choosePanelDown()
    {
        // chooseDown ends by destroying the panel.
        StartCoroutine(chooseDown());
    }
    private IEnumerator animateChoose()
    {
       // Slide the panel up, leave it visible for three seconds, then slide it down. The down
       // slide destroys it.
       StartCoroutine(chooseUp());      
        yield return new WaitForSeconds(3);
        StartCoroutine(chooseDown());  
    }
    private IEnumerator chooseUp()
    {
        // Target anchored position for the shown panel. Movement uses only the y part of the
        // direction, so the x value only affects speed.
        Vector3 target = new Vector3(-376, 63, 0);
        Vector3 current = chooshBoostPanel.GetComponent<RectTransform>().anchoredPosition3D;
        // The loop moves the panel in world space but tests its anchored position. It stops as
        // soon as the anchored y passes 63, and the last line snaps it exactly onto the target.
        while (target.y > current.y)
        {
            current = chooshBoostPanel.GetComponent<RectTransform>().anchoredPosition3D;
            Vector3 directionOfTravel = target - current;
            directionOfTravel.Normalize();
            // 500 units per second scaled by the y share of the normalised direction. When the
            // anchored x differs from -376 the share is below 1 and the slide is slower.
            chooshBoostPanel.transform.Translate(0, directionOfTravel.y * 500 * Time.deltaTime, 0, Space.World);
            yield return null;
        }
        chooshBoostPanel.GetComponent<RectTransform>().anchoredPosition3D = target;
    }
    private IEnumerator chooseDown()
    {
        // Target anchored position for the hidden panel, below the screen edge.
        Vector3 target = new Vector3(-376,-85,0);
        Vector3 current = chooshBoostPanel.GetComponent<RectTransform>().anchoredPosition3D;
        while (target.y < current.y)
        {
            current = chooshBoostPanel.GetComponent<RectTransform>().anchoredPosition3D;
            Vector3 directionOfTravel = target - current;
            directionOfTravel.Normalize();
            chooshBoostPanel.transform.Translate(0, directionOfTravel.y * 500 * Time.deltaTime, 0, Space.World);
            yield return null;
        }
        // The panel is destroyed when it reaches the bottom, so it can slide down only once.
        Destroy(chooshBoostPanel.gameObject, 0);
    }






    //////////////////////////////
    //Water functions
    /////////////////////////////

    //configute the right way to go into water.
    private void waterInConfig()
    {
        // Update calls this every frame while the character is at or below the water line outside
        // the water state. With the run not failed, a valid dive enters the water, and any other
        // touch bounces an undead or robot character back out or kills it. Nothing happens after a
        // failure.
        if (!managerScript.logicScript.failed && ready2dive)
        {
            StartCoroutine(waterIn());
        }
        else if ((!managerScript.logicScript.failed && !ready2dive) || ((currentPower == powerUps.fly) && !managerScript.logicScript.failed))//hit water not using the water platform
        {
            if (undead)
            {
                // The bounce uses up the remaining invulnerability: with timer4undead at 0, the
                // next undeadTimer call clears undead.
                StartCoroutine(Biggerflip());//don't let him got out but bounce him form water
                timer4undead = 0;
            }
            else if (currentPower == powerUps.robot)
            {
                 StartCoroutine(Biggerflip());
            }
            else
            {
                print("dead");
                dead();
            }
        }

    }

    //character jump into water 
    IEnumerator waterIn()
    {
        // The water changes below wait until the frame has finished drawing.
        yield return new WaitForEndOfFrame();//need this do to the refresh by the camera that is being handle in a function call WaitforEndOfFrame.



        AudioSource.PlayClipAtPoint(enterWater, transform.position,audioVul);
        // Gravity drops to 2 and the collider becomes the wide, flat water shape. Jumping is
        // turned off because the water branch of Update handles taps.
        managerScript.MManager.changeToWater();
        //sizing to water environment
        rigidbody2D.gravityScale = 2;
        GetComponent<BoxCollider2D>().size = new Vector2(2.905176f, 1.419836f);
        Ready2Jump = false;
        JumpNum = 0;

        //reset animation and power up
        if (!anim.GetCurrentAnimatorStateInfo(0).IsName("flyAnim") || currentPower==powerUps.fly)
        {
            // Bars are hidden and the puff replayed unless the animator is already in flyAnim
            // under a power other than flight. Switching puf off and on re-runs whatever it does
            // on enable.
            if (powerUpActive || UnlimitedBoostActive)
            {
                barsFunc(false);
                puf.SetActive(false);
                puf.SetActive(true);
            }
        }
        // Every dive ends the power-up by setting currentPower to water and clearing powerUpActive
        // here. No DeActivate method runs on this path.
        anim.SetTrigger("fly");
        anim.SetBool("running", false);
        powerUpActive = false;
        GetComponent<pirateScript>().ready = false;
        // Undoes the one-unit raise of the bar and icon from ActivateRobot, and refills the robot
        // timer for its next use.
        if (currentPower == powerUps.robot)
        {
            bar.transform.position = new Vector3(bar.transform.position.x, bar.transform.position.y - 1, bar.transform.position.z);
            barIcon.transform.position = new Vector3(barIcon.transform.position.x, barIcon.transform.position.y - 1, barIcon.transform.position.z);
            Robotarm.SetActive(false);
            timer4robot = 30;
        }
        currentPower = powerUps.water;
        
        //connecting water 
        rigidbody2D.velocity = new Vector2(0, 0);
        // With an unlimited power the reload bar stays visible under water, though reloadTimer is
        // paused while ready2dive is true.
        if (UnlimitedBoostActive)
        {
            Reloadbar.SetActive(true);
            barIcon.SetActive(true);
        }
        dust.SetActive(false);
        // Dives use a slower speed, 402, than running on land at 600.
        StartCoroutine(ResetSpeed(402));
    }

    //character jump out of water
    private void waterOut()
    {
        // Called from Update when the character rises above -9.02 in the water state, and from
        // continueFunc. It restores land gravity 6 and the standing collider.
        managerScript.MManager.changeToreg();
        //sizing to reg environment
        rigidbody2D.gravityScale = 6;
        GetComponent<BoxCollider2D>().size = new Vector2(1.294261f, 2.15607f);

        //reset connecting water 
        rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, 0);
        // Clearing vertical velocity first makes the 1500 upward force lift the same amount
        // whatever the character was doing.
        rigidbody2D.AddForce(Vector3.up * 1500);
        StartCoroutine(ResetSpeed(600));
        // Leaving the water state here stops Update from calling waterOut again next frame.
        currentPower = powerUps.reg;
    }




    /////////////////
    //Powerup logic & functions
    /////////////////

    //bars for timing the unlimited and none unlimited powerup
    private void barsFunc(bool Active)
    {
        // True shows a full timed bar and hides the reload bar. False hides everything without an
        // unlimited power; with one, it shows the reload bar and its icon instead.
        if (Active)
        {
            if(UnlimitedBoostActive)
            {
                Reloadbar.SetActive(false);
            }
            barIcon.SetActive(true);
            bar.SetActive(true);
            bar.transform.localScale = new Vector3(1, 1, 1);
        }
        else if (!UnlimitedBoostActive)
        {
            barIcon.SetActive(false);
            bar.SetActive(false);
        }
        else
        {
            barIcon.SetActive(true);
            bar.SetActive(false);
            Reloadbar.SetActive(true);
        }
    }

    //call the deactive according to the current powerup
    public void deActivateFunc()
    {
        // Ends whatever power currentPower names. For reg and water nothing happens, so callers
        // may call it without checking.
        switch (currentPower)
        {     
            case powerUps.clown:
                DeActivateClown();
                break;
            case powerUps.fly:
                DeActivatepilot();
                break;
            case powerUps.pirate:
                DeActivatepirate();
                break;
            case powerUps.power:
                DeActivatepower();
                break;
            case powerUps.ski:
                DeActivateSki();
                break;
            case powerUps.robot:
                DeActivateRobot();
                break;
        }
    }



   
    //Activate robot power up
    public void ActivateRobot()
    {
        // Refused while another power-up is active, after failure, or during a dive. The obstacle
        // clone is destroyed so the new form does not start inside it. Unlike the other Activate
        // methods it does not increment PowerupCounter and does not reset a timer: timer4robot is
        // refilled when the robot ends.
        if (!powerUpActive && !managerScript.logicScript.failed && !ready2dive)
        {
            Destroy(managerScript.obsticalScript.currentPrefabClone);
            timer4undead = 0;
            undead = false;
            currentPower = powerUps.robot;
            // A small lift of 500 with gravity lowered to 2, in line with the robot's own 500 tap
            // jump in Update.
            rigidbody2D.AddForce(Vector3.up * 500);
            powerUpActive = true;
            AudioSource.PlayClipAtPoint(powerupSound, transform.position,audioVul);
            Robotarm.SetActive(true);
            // Calls, by name, the method whose name animScript.lastfuction holds, on this object's
            // components. Every Activate and DeActivate method repeats this after changing
            // currentPower.
            gameObject.SendMessage(managerScript.animScript.lastfuction);
            puf.SetActive(false);
            puf.SetActive(true);
            rigidbody2D.gravityScale = 2;
            rigidbody2D.mass = 1;
            managerScript.MManager.changeTopower();
            // Larger collider for the robot. DeActivateRobot and waterIn undo this and the bar
            // offset below.
            GetComponent<BoxCollider2D>().size = new Vector2(3.028755f, 5.013716f);
            // Turns off the looping AudioSource; OnCollisionEnter2D turns it on again on floor
            // contact when the power is neither robot nor ski.
            GetComponent<AudioSource>().enabled = false;

            // Bar and icon move up one unit while the robot is active. Every path that ends the
            // robot must move them back down, or they drift.
            bar.transform.position = new Vector3(bar.transform.position.x, bar.transform.position.y + 1, bar.transform.position.z);
            barIcon.transform.position = new Vector3(barIcon.transform.position.x, barIcon.transform.position.y + 1, barIcon.transform.position.z);
            barsFunc(true);
            spriteRenderer.color = Color.white;
        }

    }

    //Deactive robot power up
    public void DeActivateRobot()
    {
        // Called by robotTimer when time runs out, and through deActivateFunc. After the robot
        // comes four seconds of undead.
        currentPower = powerUps.reg;
        powerUpActive = false;
        Robotarm.SetActive(false);       
        undead = true;
        timer4undead = 4;
        GetComponent<BoxCollider2D>().size = new Vector2(1.294261f, 2.15607f);
        gameObject.SendMessage(managerScript.animScript.lastfuction);
        puf.SetActive(false);
        puf.SetActive(true);
        rigidbody2D.gravityScale = 6;
        rigidbody2D.mass = 1;
        // Refills the robot timer to 30 seconds for the next activation.
        timer4robot = 30;
        managerScript.MManager.changeToreg();
        bar.transform.position = new Vector3(bar.transform.position.x, bar.transform.position.y - 1, bar.transform.position.z);
        barIcon.transform.position = new Vector3(barIcon.transform.position.x, barIcon.transform.position.y - 1, barIcon.transform.position.z);
        barsFunc(false);
        // Above y 5 and away from water, landing should also be protected: findPlatform2Land reads
        // beenInAir when it arrives.
        if (transform.position.y >= 5 && !ready2dive)
        {
            beenInAir = true;
        }
    }

    //Activate pirate power up
    public void Activatepirate()
    {
        // Same guard and start sequence as the other timed powers. It also sets
        // pirateScript.ready, which DeActivatepirate and waterIn clear.
        if (!powerUpActive && !managerScript.logicScript.failed && !ready2dive)
        {
            Destroy(managerScript.obsticalScript.currentPrefabClone);
            timer4undead = 0;
            undead = false;
            timer = 10;
            currentPower = powerUps.pirate;
            AudioSource.PlayClipAtPoint(powerupSound, transform.position,audioVul);
            managerScript.MManager.changeTopower();
            startRunBoost = transform.position.x;
            powerUpActive = true;
            GetComponent<pirateScript>().ready = true;
            puf.SetActive(false);
            puf.SetActive(true);
            gameObject.SendMessage(managerScript.animScript.lastfuction);
            PowerupCounter++;
            barsFunc(true);
            spriteRenderer.color = Color.white;
        }
    }

    //Deactive pirate power up
    public void DeActivatepirate()
    {
        // Only the first current objective that is RUN_TOTAL for PIRATE gets the metres. Example:
        // started at x 120.4 and ended at 310.9 adds (int)190.5 = 190 to "objmeter". Pirate gives
        // no undead afterwards.
        currentPower = powerUps.reg;
        for (int i = 0; i < currentObjs.Length; i++)
        {
            int index = currentObjs[i];
            if (Objective.allObjectives[index]._Type == Objective.Type.RUN_TOTAL && Objective.allObjectives[index]._Costume == Objective.Costume.PIRATE)
            {
                PlayerPrefs.SetInt("objmeter", PlayerPrefs.GetInt("objmeter", 0) + (int)(transform.position.x - startRunBoost));
                break;
            }
        }
        managerScript.MManager.changeToreg();
        powerUpActive = false;
        GetComponent<pirateScript>().ready = false;
        puf.SetActive(false);
        puf.SetActive(true);
        gameObject.SendMessage(managerScript.animScript.lastfuction);
        StartCoroutine(ResetSpeed(600));
        barsFunc(false);
    }

    //Activate power power up
    public void Activatepower()
    {
        // Starts the knight-like power with a slower running speed of 480. flip also uses 480
        // while this power is on, so edge recoveries keep that pace.
        if (!powerUpActive && !managerScript.logicScript.failed && !ready2dive)
        {
            Destroy(managerScript.obsticalScript.currentPrefabClone);
            timer4undead = 0;
            undead = false;
            timer = 10;
            currentPower = powerUps.power;
            managerScript.MManager.changeTopower();
            AudioSource.PlayClipAtPoint(powerupSound, transform.position,audioVul);
            startRunBoost = transform.position.x;
            powerUpActive = true;
            puf.SetActive(false);
            puf.SetActive(true);
            gameObject.SendMessage(managerScript.animScript.lastfuction);
            StartCoroutine(ResetSpeed(480));
            PowerupCounter++;
            barsFunc(true);
            spriteRenderer.color = Color.white;
        }
    }
    //Deactive power power up
    void DeActivatepower()
    {
        // Metres go to the KNIGHT costume objective; afterwards come two seconds of undead.
        currentPower = powerUps.reg;
        for (int i = 0; i < currentObjs.Length; i++)
        {
            int index = currentObjs[i];
            if (Objective.allObjectives[index]._Type == Objective.Type.RUN_TOTAL && Objective.allObjectives[index]._Costume == Objective.Costume.KNIGHT)
            {
                PlayerPrefs.SetInt("objmeter", PlayerPrefs.GetInt("objmeter", 0) + (int)(transform.position.x - startRunBoost));
                break;
            }
        }
        managerScript.MManager.changeToreg();
        powerUpActive = false;
        timer4undead = 2;
        undead = true;
        StartCoroutine(ResetSpeed(600));
        puf.SetActive(false);
        puf.SetActive(true);
        gameObject.SendMessage(managerScript.animScript.lastfuction);
        barsFunc(false);
    }

    //Activate ski power up
    public void ActivateSki()
    {
        // Ski runs at 900, the fastest speed, and turns off the looping run sound.
        if (!powerUpActive && !managerScript.logicScript.failed && !ready2dive)
        {
            Destroy(managerScript.obsticalScript.currentPrefabClone);
            timer4undead = 0;
            undead = false;
            timer = 10;
            currentPower = powerUps.ski;
            managerScript.MManager.changeTopower();
            AudioSource.PlayClipAtPoint(powerupSound, transform.position,audioVul);
            startRunBoost = transform.position.x;
            powerUpActive = true;
            StartCoroutine(ResetSpeed(900));
            puf.SetActive(false);
            puf.SetActive(true);
            gameObject.SendMessage(managerScript.animScript.lastfuction);
            PowerupCounter++;
            GetComponent<AudioSource>().enabled = false;
            barsFunc(true);
            spriteRenderer.color = Color.white;
        }
    }
    //Deactive ski power up
    private void DeActivateSki()
    {
        // Two seconds of undead follow. The spike handler in OnTriggerEnter2D also ends ski early
        // when it smashes a spike.
        currentPower = powerUps.reg;
        for (int i = 0; i < currentObjs.Length; i++)
        {
            int index = currentObjs[i];
            if (Objective.allObjectives[index]._Type == Objective.Type.RUN_TOTAL && Objective.allObjectives[index]._Costume == Objective.Costume.SKI)
            {
                PlayerPrefs.SetInt("objmeter", PlayerPrefs.GetInt("objmeter", 0) + (int)(transform.position.x - startRunBoost));
                break;
            }
        }
        managerScript.MManager.changeToreg();
        powerUpActive = false;
        timer4undead = 2;
        undead = true;
        StartCoroutine(ResetSpeed(600));
        puf.SetActive(false);
        puf.SetActive(true);
        gameObject.SendMessage(managerScript.animScript.lastfuction);
        barsFunc(false);
    }

    //Activate clown power up
    public void ActivateClown()
    {
        // Unlike the other Activate methods, this one does not clear undead or timer4undead, so
        // running invulnerability continues. The higher clown jump force applies from the next
        // resetJump.
        if (!powerUpActive && !managerScript.logicScript.failed && !ready2dive)
        {
            Destroy(managerScript.obsticalScript.currentPrefabClone);
            timer = 10;
            currentPower = powerUps.clown;
            managerScript.MManager.changeTopower();
            AudioSource.PlayClipAtPoint(powerupSound, transform.position,audioVul);
            startRunBoost = transform.position.x;
            powerUpActive = true;
            puf.SetActive(false);
            puf.SetActive(true);
            gameObject.SendMessage(managerScript.animScript.lastfuction);
            PowerupCounter++;
            barsFunc(true);
            spriteRenderer.color = Color.white;
        }
    }
    //Deactive clown power up
    private void DeActivateClown()
    {
        // No undead is granted here; the spike handler adds two seconds when clown ends on a
        // spike.
        currentPower = powerUps.reg;
        for (int i = 0; i < currentObjs.Length; i++)
        {
            int index = currentObjs[i];
            if (Objective.allObjectives[index]._Type == Objective.Type.RUN_TOTAL && Objective.allObjectives[index]._Costume == Objective.Costume.CLOWN)
            {
                PlayerPrefs.SetInt("objmeter", PlayerPrefs.GetInt("objmeter", 0) + (int)(transform.position.x - startRunBoost));
                break;
            }
        }
        managerScript.MManager.changeToreg();
        powerUpActive = false;
        puf.SetActive(false);
        puf.SetActive(true);
        gameObject.SendMessage(managerScript.animScript.lastfuction);
        StartCoroutine(ResetSpeed(600));
        barsFunc(false);
    }

    //Activate pilot power up
    public void Activatepilot()
    {
        // The 2500 upward force is only applied at the next physics step, so zeroing the y
        // velocity a few lines later clears current motion without cancelling the lift.
        if (!powerUpActive && !managerScript.logicScript.failed && !ready2dive)
        {
            Destroy(managerScript.obsticalScript.currentPrefabClone);
            timer4undead = 0;
            undead = false;
            timer = 10;
            currentPower = powerUps.fly;
            rigidbody2D.AddForce(Vector3.up * 2500);
            anim.SetTrigger("fly");
            managerScript.MManager.changeTopower();
            AudioSource.PlayClipAtPoint(powerupSound, transform.position,audioVul);
            startRunBoost = transform.position.x;
            powerUpActive = true;
            puf.SetActive(false);
            puf.SetActive(true);
            gameObject.SendMessage(managerScript.animScript.lastfuction);
            rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, 0);
            PowerupCounter++;
            StartCoroutine(ResetSpeed(600));
            barsFunc(true);
            spriteRenderer.color = Color.white;
        }
    }

    //Deactive pilot power up
    private void DeActivatepilot()
    {
        // Called when a flight lands on the floor or when its timer runs out. Five seconds of
        // undead follow, and JumpNum is reset so a new ground jump can start.
        currentPower = powerUps.reg;
        for (int i = 0; i < currentObjs.Length; i++)
        {
            int index = currentObjs[i];
            if (Objective.allObjectives[index]._Type == Objective.Type.RUN_TOTAL && Objective.allObjectives[index]._Costume == Objective.Costume.FLIGHT)
            {
                PlayerPrefs.SetInt("objmeter", PlayerPrefs.GetInt("objmeter", 0) + (int)(transform.position.x - startRunBoost));
                break;
            }
        }
        managerScript.MManager.changeToreg();
        powerUpActive = false;
        timer = 10;
        JumpNum = 0;
        puf.SetActive(false);
        puf.SetActive(true);
        spriteRenderer.color = Color.white;     
        undead = true;
        timer4undead = 5;
        gameObject.SendMessage(managerScript.animScript.lastfuction);
        StartCoroutine(ResetSpeed(600));
        barsFunc(false);
        // A flight ending at y 5 or higher over land lets findPlatform2Land give one extra second
        // of undead on arrival.
        if (transform.position.y >= 5 && !ready2dive)
        {
            beenInAir = true;
        }
    }


 
    //reset speed
    IEnumerator ResetSpeed(float speed2)
    {
        // Waits for the end of the frame so it runs after other velocity changes made that frame,
        // then replaces horizontal speed with a single push. Nothing keeps pushing afterwards, so
        // the resulting speed depends on this one step's force, the mass and any drag.
        yield return new WaitForEndOfFrame();
        rigidbody2D.velocity = new Vector2(0, rigidbody2D.velocity.y);
        rigidbody2D.AddForce(Vector3.right * speed2);
    }

    //jump out of water in the water platform
    IEnumerator jumpOutWater()
    {
        // Triggered by "waterPlatform(Clone)". The collider becomes a trigger for one second so
        // the jump passes through level geometry, and input is blocked by codeAnim.
        codeAnim = true;
        hitEdge = true;
        Ready2Jump = false;
        GetComponent<BoxCollider2D>().isTrigger = true;
        rigidbody2D.velocity = new Vector2(0, 0);
        // Deeper starts (below y -25) get 3500 upward instead of 2500, so the jump still clears
        // the surface.
        if (transform.position.y >= -25)
        {
            rigidbody2D.AddForce(new Vector2(600, 2500));
        }
        else
        {
            rigidbody2D.AddForce(new Vector2(600, 3500));
        }
        yield return new WaitForSeconds(1);
        GetComponent<BoxCollider2D>().isTrigger = false;
        ready2dive = false;
        // Metres from the dive start (set when the water trigger was entered) go to the first
        // UNDERWATER RUN_TOTAL objective.
        for (int i = 0; i < currentObjs.Length; i++)
        {
            int index = currentObjs[i];
            if (Objective.allObjectives[index]._Type == Objective.Type.RUN_TOTAL && Objective.allObjectives[index]._Costume == Objective.Costume.UNDERWATER)
            {
                PlayerPrefs.SetInt("objmeter", PlayerPrefs.GetInt("objmeter", 0) + (int)(transform.position.x - startRunBoost));
                break;
            }
        }
        Ready2Jump = true;
        codeAnim = false;
        anim.ResetTrigger("fly");
        anim.SetTrigger("jump");
        // Resets the jump count and force so a normal jump is possible after landing.
        resetJump();
    }

    //find platform to land on
    IEnumerator findPlatform2Land()
    {
        // Does nothing without a last platform. Otherwise the body becomes kinematic, the animator
        // is paused, and the character glides at 20 units per second toward a point 1.2 above
        // lastPlatform.
        if (lastPlatform != null)
        {
            codeAnim = true;
            rigidbody2D.isKinematic = true;
            float movespeed = 20;
            Vector3 currentPosition = transform.position;
            Vector3 targetPosition = new Vector3(lastPlatform.transform.position.x + 1, lastPlatform.transform.position.y + 1.2f, transform.position.z);
            // If the character is already past the platform's x, the target becomes one unit
            // before its endPoint, so it lands further along the same platform.
            if (currentPosition.x > lastPlatform.transform.position.x)
            {
                targetPosition = new Vector3(lastPlatform.GetComponent<PlatformScript>().endPoint.transform.position.x - 1, lastPlatform.transform.position.y + 1.2f, transform.position.z);
            }
            int i = 1;
            anim.enabled = false;
            // Only x is tested: the glide ends within one unit of the target x. If the target is
            // behind the character, the loop is skipped.
            while (targetPosition.x > currentPosition.x + 1)
            {
                currentPosition = transform.position;
                transform.position = Vector3.MoveTowards(currentPosition, targetPosition, movespeed * Time.deltaTime);
                // Calls Flip1 to Flip9 in turn, one per physics step, and wraps back to 1 after 9.
                SendMessage("Flip" + i);
                i++;
                if(i == 10)
                {
                    i = 1;
                }
                yield return new WaitForFixedUpdate();

            }
            anim.enabled = true;
            rigidbody2D.isKinematic = false;
            codeAnim = false;
            // After the glide, a dive-ready character gets the dive speed of 402, and any other
            // the running speed of 600.
            if (ready2dive)
            {
                StartCoroutine(ResetSpeed(402));
            }
            else
            {
                StartCoroutine(ResetSpeed(600));
            }
            // beenInAir is set by the DeActivate methods, which can run just after this coroutine
            // starts, as robotTimer does. It is read only here on arrival, so that late write is
            // still seen.
            if (beenInAir)
            {
                print("beenInAir");
                undead = true;
                timer4undead = 1;
            }
        }
    }

    //reset needed parameters for the jump froce
    void resetJump()
    {
        // Called on floor contact, after a jump's 40 frames, after a water exit jump and on
        // revive. The sound flag re-arms so the next jump plays its clip once.
        jumpSoundReady = true;
        if (currentPower == powerUps.clown)
        {
            jumpforce = 135;
        }
        else
        {
            jumpforce = 125;
        }
        JumpNum = 0;
    }

    //flid the character for a certain missition
    IEnumerator flip(Vector3 target)
    {
        // Ignored while another scripted move runs. The body becomes a kinematic trigger so it can
        // pass through the edge it hit.
        if (!codeAnim)
        {
            codeAnim = true;
            rigidbody2D.isKinematic = true;
            GetComponent<BoxCollider2D>().isTrigger = true;
            float movespeed = 15;
            Vector3 currentPosition = transform.position;
            // Only the target y ends the loop, stopping within 0.1. A target below the start ends
            // it at once. The SmoothDamp velocity is recreated each frame, so each step starts
            // from the same value.
            while (target.y > currentPosition.y + 0.1f)
            {
                Vector3 velocity = new Vector3(1, 1, 0);
                currentPosition = transform.position;
                transform.position = Vector3.SmoothDamp(currentPosition, target, ref velocity, 0.06f);
                yield return null;
            }
            rigidbody2D.isKinematic = false;
            GetComponent<BoxCollider2D>().isTrigger = false;
            float speed;
            // Running speed is restored to match the power: 900 for ski, 480 for power, 600
            // otherwise.
            if (currentPower == powerUps.ski)
            {
                speed = 900;
            }
            else if (currentPower == powerUps.power)
            {
                speed = 480;
            }
            else
            {
                speed = 600;
            }
            StartCoroutine(ResetSpeed(speed));
            hitEdge = false;
            codeAnim = false;
        }
    }

    IEnumerator Biggerflip()
    {
        // Bounces the character out of the water when the dive was not valid. It is skipped after
        // failure and clears hitEdge when finished.
        if (!managerScript.logicScript.failed)
        {
            codeAnim = true;
            GetComponent<BoxCollider2D>().isTrigger = true;
            // Both branches reset velocity; the robot gets 500 rather than 400 of forward push
            // with the same 1300 of lift.
            if (currentPower != powerUps.robot)
            {
                rigidbody2D.velocity = new Vector2(0, 0);
                rigidbody2D.AddForce(new Vector2(400, 1300));
            }
            else
            {
                rigidbody2D.velocity = new Vector2(0, 0);
                rigidbody2D.AddForce(new Vector2(500, 1300));
            }
            yield return new WaitForSeconds(1);
            GetComponent<BoxCollider2D>().isTrigger = false;
            hitEdge = false;
            StartCoroutine(ResetSpeed(600));
            codeAnim = false;
        }
    }

    //skip continue ad
    public void noThanks()
    {
        // Declining the revive ends the run, passing distance as the x run since startPos.
        managerScript.logicScript.finishFunc(transform.position.x - startPos);
    }

    //get backgrounds back to there original position 
    private void backgroundsBack2Place(Vector3 cameraPos)
    {
        // Used on revive after the camera has jumped. Each background is put under the camera, and
        // every child except the last is destroyed; the kept child is moved to its parent's x.
        foreach (GameObject background in backgrounds)
        {
            background.transform.position = new Vector3(cameraPos.x, background.transform.position.y, background.transform.position.z);
            // Every pass writes the same camera position, so BackGroundMove treats the jump as
            // already seen.
            Camera.main.GetComponent<BackGroundMove>().previousCamPos = cameraPos;
            int childCount = background.transform.childCount;
            // childCount is read once, and Destroy takes effect only after the frame, so
            // GetChild(i) still sees every child while the loop runs.
            for (int i = 0; i < childCount; i++)
            {
                if (i == childCount - 1)
                {
                    background.transform.GetChild(i).position = new Vector3(background.transform.position.x, background.transform.GetChild(i).position.y, background.transform.GetChild(i).position.z);
                }
                else
                {
                    Destroy(background.transform.GetChild(i).gameObject, 0);
                }
            }
        }
    }


    //Function for the continue button
    public void continueFunc()
    {
        // Each revive doubles both prices: coins 1500, 3000, 6000 ... and idols 1, 2, 4 ...; each
        // is capped on its own, coins at 15000 (after 12000) and idols at 100 (after 64).
        revivePayment *= 2;
        // Prices are raised before anything else, so the next death shows the higher price.
        idolPayment *= 2;
        if (revivePayment > 15000)
            revivePayment = 15000;
        if (idolPayment > 100)
        {
            idolPayment = 100;
        }
        // Only the first REVIVER objective gets one more revive counted.
        for (int i = 0; i < currentObjs.Length; i++)
        {
            int index = currentObjs[i];
            if (Objective.allObjectives[index]._Type == Objective.Type.REVIVER)
            {
                PlayerPrefs.SetInt("objrevivercount", PlayerPrefs.GetInt("objrevivercount", 0) + 1);
                break;
            }
        }
        // Kinematic while the character is placed by hand, so physics does not move it during the
        // setup below.
        rigidbody2D.isKinematic = true;
        if (lastPlatform != null)
        {
            // Placed one unit before the last platform and ten units above it, so
            // findPlatform2Land can glide down onto it.
            transform.position = new Vector3(lastPlatform.transform.position.x - 1, lastPlatform.transform.position.y + 10, transform.position.z);
            // With only one active platform, the next one is built at the current x plus the last
            // platform's endPoint offset, so there is ground ahead.
            if (PlatformScript.activePlatforms == 1)
            {
                GameManager.instance.GetComponent<GenerateObsticale>().BuildPlatform(transform.position.x + lastPlatform.GetComponent<PlatformScript>().endPoint.transform.localPosition.x);
            }

        }
        else
        {
            transform.position = new Vector3(transform.position.x, 5, transform.position.z);
        }
        // The camera is put six units ahead and one up of the character.
        Camera.main.transform.position = new Vector3(transform.position.x + 6, transform.position.y + 1, Camera.main.transform.position.z);
        Vector3 cameraPos = Camera.main.transform.position;
        backgroundsBack2Place(cameraPos);
        // deActivateFunc must run before waterOut, because waterOut sets currentPower to reg,
        // after which deActivateFunc would end nothing.
        deActivateFunc();
        anim.SetTrigger("flip");
        // Runs even when the character was not in water, to restore land gravity, the standing
        // collider and an upward push.
        waterOut();
        resetJump();
        hitEdge = true;
        // Three seconds of invulnerability. beenInAir is cleared so landing does not add its own
        // second.
        undead = true;
        timer4undead = 3;
        beenInAir = false;
        puf.SetActive(false);
        puf.SetActive(true);
        // Clearing failed resumes the Update logic.
        managerScript.logicScript.failed = false;
        GetComponent<BoxCollider2D>().isTrigger = false;
        rigidbody2D.isKinematic = false;   
        barsFunc(false);
        dust.SetActive(false);
        // Calls MoveToContinuePosition on the sharkFollowScript of the object named "shark".
        GameObject.Find("shark").GetComponent<sharkFollowScript>().MoveToContinuePosition();
        StartCoroutine(findPlatform2Land());
    }

    public void payIdol()
    {
        // The price is the current idolPayment, which continueFunc doubles up to 100.
        if (PlayerPrefs.GetInt("idol", 0) >= idolPayment)
        {
            PlayerPrefs.SetInt("idol", PlayerPrefs.GetInt("idol", 0) - idolPayment);
            continueFunc();
        }
    }

    public void payUp()
    {
        // Coins are taken from the saved total and also from logicScript.startcoin by the same
        // amount.
        if (PlayerPrefs.GetInt("coin", 0) >= revivePayment)
        {
            PlayerPrefs.SetInt("coin", PlayerPrefs.GetInt("coin", 0) - revivePayment);
            managerScript.logicScript.startcoin -= revivePayment;
            continueFunc();
        }
    }

    //dead func
    private void dead()
    {
        // An active power-up is ended first, so its objective metres are saved before the run is
        // marked failed.
        if (powerUpActive)
        {
            deActivateFunc();
        }
        rigidbody2D.velocity = new Vector2(0, rigidbody2D.velocity.y);
        // Setting failed stops most of Update and makes the Activate methods refuse.
        managerScript.logicScript.failed = true;
        AudioSource.PlayClipAtPoint(death, transform.position,audioVul);
        // The camera is unparented, so it no longer moves with any parent.
        Camera.main.transform.parent = null;
        anim.SetTrigger("dead");
        Ready2Jump = false;
        dust.SetActive(false);
        rigidbody2D.gravityScale = 6;
        GetComponent<BoxCollider2D>().isTrigger = true;
        // Moved to z 6 with a trigger collider, and launched straight up at 20 before falling
        // through the level.
        transform.position = new Vector3(transform.position.x, transform.position.y, 6);
        rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, 0);
        rigidbody2D.velocity = new Vector2(0, 20);
        // The "#,#" format adds group separators, so 1500 shows as "1,500" under a culture that
        // uses commas.
        revivePaymentText.text = revivePayment.ToString("#,#");
        idolPaymentText.text = "X " + idolPayment;
        // Pay buttons stay disabled when the saved balance is below the current price.
        if (PlayerPrefs.GetInt("coin", 0) < revivePayment)
        {
            payupbutton.interactable = false;
        }
        if (PlayerPrefs.GetInt("idol", 0) < idolPayment)
        {
            idolbutton.interactable = false;
        }
        continuePanel.SetActive(true);
        // idolPayment above 1 means at least one revive has happened, so the rewarded continue is
        // offered only before the first revive and while rewarded advertisers remain. When it is
        // hidden, the idol option moves to x -80.
        if (idolPayment > 1 || AdsManager.remainingRewardedVideoAdvertisers.Count == 0)
        {
            continueRewardedButton.SetActive(false);
            idol.localPosition = new Vector3(-80, idol.localPosition.y);
        }
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        // Landing on the floor re-arms jumping and the jump force. Robot and ski run without dust
        // or the looping sound, and a flight ends on landing.
        if (col.gameObject.name == "floor" && !managerScript.logicScript.failed)
        {
            anim.SetBool("running", true);
            resetJump();
            if (currentPower != powerUps.robot && currentPower != powerUps.ski)
            {
                GetComponent<AudioSource>().enabled = true;
                dust.SetActive(true);
            }
            Ready2Jump = true;
            if (currentPower == powerUps.fly)
            {
                DeActivatepilot();
            }
            // Finishes an edge or flip recovery by stopping and restarting at the running speed.
            if (hitEdge)
            {
                rigidbody2D.velocity = new Vector2(0, 0);
                StartCoroutine(ResetSpeed(600));
                hitEdge = false;
            }
            // The first floor contact of the run gives the initial running push.
            if (!start)
            {
                StartCoroutine(ResetSpeed(600));
                start = true;
            }
        }
        // Hitting "buttom" sets the upward speed to 5, pushing the character back up.
        if (col.gameObject.name == "buttom")
        {
            rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, 5);
        }
        // A solid left edge starts a flip to three units past the edge and 4.5 above it, unless a
        // scripted move is already running.
        if (col.gameObject.name == "edgeleft" && !managerScript.logicScript.failed && !codeAnim)
        {
            hitEdge = true;
            StartCoroutine(flip(new Vector3(col.transform.position.x + 3, col.transform.position.y + 4.5f, transform.position.z)));
        }
    }

    void OnCollisionStay2D(Collision2D col)
    {
        // Runs every physics step on the floor, so jumping stays available even if a jump frame
        // cleared it.
        if (col.gameObject.name == "floor" && !managerScript.logicScript.failed)
        {
            anim.SetBool("running", true);
            if (currentPower != powerUps.robot && currentPower != powerUps.ski)
            {
                dust.SetActive(true);
            }
            Ready2Jump = true;
        }
    }

    void OnCollisionExit2D(Collision2D col)
    {
        // A JumpNum of 0 means no jump force was applied, so the character walked off an edge and
        // may not jump in the air. After a real jump, holding the button keeps adding force.
        if (col.gameObject.name == "floor" && !managerScript.logicScript.failed)
        {
            GetComponent<AudioSource>().enabled = false;
            anim.SetTrigger("jump");
            anim.SetBool("running", false);
            dust.SetActive(false);
            if (JumpNum == 0)
            {
                Ready2Jump = false;
            }
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        // Any object whose name starts with "water" counts, and only the first one sets the dive
        // start.
        if (col.gameObject.name.StartsWith("water") && !ready2dive)
        {
            ready2dive = true;
            // Entering water marks a valid dive and starts the underwater metre count; the water
            // pieces met while diving do not restart it.
            startRunBoost = transform.position.x;
        }

        // An ANY objective adds one fish and stops the scan. A costume objective adds one only
        // when the current power matches, and the scan goes on, so later objectives are still
        // checked. The robot and reg states match no costume.
        if (col.gameObject.name == "fish")
        {
            AudioSource.PlayClipAtPoint(fishSound, transform.position,audioVul);
            for (int i = 0; i < currentObjs.Length; i++)
            {
                int index = currentObjs[i];
                if (Objective.allObjectives[index]._Type == Objective.Type.FISH_TOTAL)
                {
                    if (Objective.allObjectives[index]._Costume == Objective.Costume.ANY)
                    {
                        PlayerPrefs.SetInt("objfishcount", PlayerPrefs.GetInt("objfishcount", 0) + 1);
                        break;
                    }
                    else
                    {
                        switch (currentPower)
                        {
                            case powerUps.fly:
                                if (Objective.allObjectives[index]._Costume == Objective.Costume.FLIGHT)
                                {
                                    PlayerPrefs.SetInt("objfishcount", PlayerPrefs.GetInt("objfishcount", 0) + 1);
                                }
                                break;
                            case powerUps.clown:
                                if (Objective.allObjectives[index]._Costume == Objective.Costume.CLOWN)
                                {
                                    PlayerPrefs.SetInt("objfishcount", PlayerPrefs.GetInt("objfishcount", 0) + 1);
                                }
                                break;
                            case powerUps.ski:
                                if (Objective.allObjectives[index]._Costume == Objective.Costume.SKI)
                                {
                                    PlayerPrefs.SetInt("objfishcount", PlayerPrefs.GetInt("objfishcount", 0) + 1);
                                }
                                break;
                            case powerUps.power:
                                if (Objective.allObjectives[index]._Costume == Objective.Costume.KNIGHT)
                                {
                                    PlayerPrefs.SetInt("objfishcount", PlayerPrefs.GetInt("objfishcount", 0) + 1);
                                }
                                break;
                            case powerUps.pirate:
                                if (Objective.allObjectives[index]._Costume == Objective.Costume.PIRATE)
                                {
                                    PlayerPrefs.SetInt("objfishcount", PlayerPrefs.GetInt("objfishcount", 0) + 1);
                                }
                                break;
                            case powerUps.water:
                                if (Objective.allObjectives[index]._Costume == Objective.Costume.UNDERWATER)
                                {
                                    PlayerPrefs.SetInt("objfishcount", PlayerPrefs.GetInt("objfishcount", 0) + 1);
                                }
                                break;
                        }
                    }
                }
            }
            // At most one increment per fish, however many FISH_ONE objectives are current.
            for (int i = 0; i < currentObjs.Length; i++)
            {
                int index = currentObjs[i];
                if (Objective.allObjectives[index]._Type == Objective.Type.FISH_ONE)
                {
                    objFishCountOneGame++;
                    break;
                }
            }
        }

        // A "dead" trigger kills unless the character is undead or a robot. Those are flipped to
        // 5.5 above the hazard instead.
        if (col.gameObject.name == "dead" && !managerScript.logicScript.failed && !codeAnim)
        {
            if (!undead && currentPower != powerUps.robot)
            {
                dead();
            }
            else
            {
                anim.SetTrigger("flip");
                StartCoroutine(flip(new Vector3(transform.position.x + 3, col.transform.position.y + 5.5f, transform.position.z)));
            }
        }
        
        // The floor trigger turns the collider solid again after a flip or jump that made it a
        // trigger.
        if (col.gameObject.name == "floor" && !managerScript.logicScript.failed)
        {
            GetComponent<BoxCollider2D>().isTrigger = false;
        }

        if(col.gameObject.name == "spike1" || col.gameObject.name == "bird(Clone)")
        {
            // Only power, ski, clown, robot or undead survive. For example, flight clears undead
            // when it starts, so a flying character with no undead left dies here.
            if (!managerScript.logicScript.failed && currentPower != powerUps.power && !undead && currentPower != powerUps.ski && currentPower != powerUps.clown && currentPower != powerUps.robot)
            {
                dead();
            }
            else if((!managerScript.logicScript.failed && !undead) || (currentPower == powerUps.ski || currentPower == powerUps.clown || currentPower == powerUps.robot))
            {
                col.GetComponent<spikeScript>().destroySpike();
                AudioSource.PlayClipAtPoint(boomSound, transform.position, audioVul);
                // Clown and ski are used up by a spike and leave two seconds of undead; power and
                // robot keep going.
                if (currentPower == powerUps.clown)
                {
                    DeActivateClown();
                    timer4undead = 2;
                    undead = true;
                }
                if (currentPower == powerUps.ski)
                {
                    DeActivateSki();
                    timer4undead = 2;
                    undead = true;
                }
            }
            else if (undead)
            {
                col.GetComponent<spikeScript>().destroySpike();
                AudioSource.PlayClipAtPoint(boomSound, transform.position, audioVul);
            }
        }

        // Also flips while a scripted move runs, because this check has no codeAnim test; flip
        // itself then does nothing.
        if (col.gameObject.name == "edgeleft" && !managerScript.logicScript.failed)
        {
            hitEdge = true;
            anim.SetTrigger("flip");
            StartCoroutine(flip(new Vector3(col.transform.position.x + 3, col.transform.position.y + 4.5f, transform.position.z)));
        }

        if (col.gameObject.name == "waterPlatform(Clone)")
        {
            StartCoroutine(jumpOutWater());
        }

        // The Activate methods check failed, any running power-up and dive state themselves, so a
        // pickup during a power-up does nothing.
        if (col.gameObject.name == "power(Clone)" && !managerScript.logicScript.failed)
        {
            Activatepower();
        }

        if (col.gameObject.name == "pilot(Clone)" && !managerScript.logicScript.failed)
        {
            Activatepilot();
        }

        if (col.gameObject.name == "clown(Clone)" && !managerScript.logicScript.failed)
        {
            ActivateClown();
        }

        if (col.gameObject.name == "ski(Clone)" && !managerScript.logicScript.failed)
        {
            ActivateSki();
        }

        if (col.gameObject.name == "pirate(Clone)" && !managerScript.logicScript.failed)
        {
            Activatepirate();
        }
    }

    //Timer for characters with power up
    void robotTimer()
    {
        // Update calls this whenever currentPower is robot, whether or not powerUpActive is set.
        // The glide starts before DeActivateRobot so the character is already kinematic when
        // gravity returns to 6.
        if (timer4robot <= 0)
        {
            if (transform.position.y >= 5)
            {
                StartCoroutine(findPlatform2Land());
            }
            DeActivateRobot();
        }
        else
        {
            // Bar scale is the remaining share of 30 seconds: 15 seconds left gives 0.5.
            bar.transform.localScale = new Vector3(timer4robot / 30, 1, 1);
            timer4robot -= Time.deltaTime * 1f;
        }
    }

    //Timer for characters when being undead
    void undeadTimer()
    {
        // When time runs out, the sprite returns to opaque white, undead clears and the timer goes
        // back to its default of 4.
        if (timer4undead <= 0)
        {
            undeadAlphaChangeDirection = -1;
            undeadAlphaValue = 1;
            spriteRenderer.color = Color.white;
            undead = false;
            timer4undead = 4;
        }
        else
        {
            timer4undead -= Time.deltaTime * 1f;
            // Alpha moves 4 per second between 0.3 and 1, so each fade takes about 0.175 seconds.
            // On the frame it passes a limit it is clamped, the direction flips and the colour
            // keeps its previous value.
            undeadAlphaValue += undeadAlphaChangeDirection * Time.deltaTime * 4;
            if (undeadAlphaValue >= 0.3f && undeadAlphaValue <= 1)
            {
                spriteRenderer.color = new Color(1, 1, 1, undeadAlphaValue);
            }
            else
            {
                undeadAlphaChangeDirection = -undeadAlphaChangeDirection;
                undeadAlphaValue = undeadAlphaValue < 0.3f ? 0.3f : 1;
            }
        }   
    }

    //Timer for power ups
    void timer4PowerUp()
    {
        // Only Update calls this, for timed powers other than robot. Time running out ends the
        // power, and a flight above y 5 first glides to a platform.
        if (timer <= 0)
        {
            // Reset before deActivateFunc so the next power starts with a full 10 seconds.
            timer = 10;
            if (currentPower == powerUps.fly)
            {
                if (transform.position.y >= 5)
                {
                    StartCoroutine(findPlatform2Land());
                }
            }
            deActivateFunc();
        }
        else
        {
            // Bar scale is the remaining share of 10 seconds: 2.5 seconds left gives 0.25.
            bar.transform.localScale = new Vector3(timer / 10, 1, 1);
            timer -= Time.deltaTime * 1f;
        }
    }

    //Timer for unlimited boosts
    void reloadTimer()
    {
        if (timer4reload <= 0)
        {
            // At zero the chosen power is granted again. The reset to 10 happens whether or not
            // the Activate guard accepted it.
            switch (currentUnlimitedPower)
            {
                case UnlimitedPowerUp.clown:
                    ActivateClown();
                    break;
                case UnlimitedPowerUp.pirate:
                    Activatepirate();
                    break;
                case UnlimitedPowerUp.ski:
                    ActivateSki();
                    break;
                case UnlimitedPowerUp.power:
                    Activatepower();
                    break;
                case UnlimitedPowerUp.robot:
                    ActivateRobot();
                    break;
                case UnlimitedPowerUp.fly:
                    Activatepilot();
                    break;
            }
            timer4reload = 10;
        }
        else
        {
            // The reload bar shrinks as the 10-second wait runs down.
            Reloadbar.transform.localScale = new Vector3(timer4reload / 10, 1, 1);
            timer4reload -= Time.deltaTime * 1f;
        }
    }

    void Update()
    {
        //return everything if the player is dead.
        if (managerScript.logicScript.failed)
        {
            // While the run is failed only this runs: the collider stays a trigger and horizontal
            // speed is held at 0 so the body falls straight.
            GetComponent<BoxCollider2D>().isTrigger = true;
            rigidbody2D.velocity = new Vector2(0, rigidbody2D.velocity.y);
            return;
        }
        else
        {
            // Distance is shown as x run since the start, with group separators.
            countertxt.text = (transform.position.x - startPos).ToString("#,#");
        }
        // Above y 46 the upward speed is replaced with a downward 5, keeping the character below
        // that height.
        if (transform.position.y > 46)
        {
            rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, 0);
            rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, -5);
        }
        // The same -9.02 line both starts a water contact and ends a swim, so entering and leaving
        // use one threshold.
        if (transform.position.y <= -9.02f && currentPower != powerUps.water)
        {
            waterInConfig();
        }
        if (currentPower == powerUps.water && !managerScript.logicScript.failed)
        {
            if (transform.position.y > -9.02f)
            {
                waterOut();
            }
        }


        //unlimited power up timer, time4reload is used as the timer 4unlimited boosts by default
        if (powerUpActive || UnlimitedBoostActive || undead)
        {
            // The reload timer pauses during timed power-ups and dives.
            if (UnlimitedBoostActive && !powerUpActive && !ready2dive)
            {
                reloadTimer();
            }
            //none limited powerups timer 4powerup is used for the timer 
            if (powerUpActive && currentPower != powerUps.robot)
            {
                // Robot has its own 30-second timer. Undead ticks only when no timed power or
                // robot is running, so the blink waits until they end.
                timer4PowerUp();
            }
            else if (currentPower == powerUps.robot)
            {
                robotTimer();
            }
            //while undead timet4undead is the tiemr
            else if (undead)
            {
                undeadTimer();
            }
            
        }

        // Bubbles show only below y -12, deeper than the water line at -9.02.
        if (transform.position.y <= -12)
        {
            bubbels.SetActive(true);
        }
        else
        {
            bubbels.SetActive(false);
        }
        
        // Clicks and taps on UI do not jump.
        if (EventSystem.current.IsPointerOverGameObject())
            return;

        foreach (Touch touch in Input.touches)
        {
            int fingerId = touch.fingerId;
            if (EventSystem.current.IsPointerOverGameObject(fingerId))
            {
                return;
            }
            // Any touch ending this frame skips jump input for the whole frame.
            if (touch.phase == TouchPhase.Ended)//get rid of double jumps while using a touch device;
            {
                return;
            }
        }

        //regular jump
        if (Input.GetMouseButton(0) && currentPower != powerUps.water && currentPower != powerUps.fly && Ready2Jump && !codeAnim && currentPower != powerUps.robot)
        {
            //adds a force every frame the mouse is held, up to the max force available for that player.
            if (JumpNum < 40)
            {
                // Force falls by 5 each frame: 125, 120 and so on, reaching 0 on the 26th frame. A
                // full hold adds 125 + 120 + ... + 5 = 1625 over the 40 frames, or 1890 from the
                // clown's 135. Frames 27 to 40 add nothing. After 40 frames jumping stops until
                // the next floor contact.
                if (jumpSoundReady)
                {
                    AudioSource.PlayClipAtPoint(jumpSound, transform.position,audioVul);
                    jumpSoundReady = false;
                }
                rigidbody2D.AddForce(new Vector2(0, jumpforce));
                JumpNum++;
                if (jumpforce > 0)
                {
                    jumpforce -= 5;
                }
                else
                {
                    jumpforce = 0;
                }
            }
            else
            {
                Ready2Jump = false;
                resetJump();
            }
        }
        //jump in the water

        else if (currentPower == powerUps.water && Input.GetMouseButtonDown(0) && !codeAnim)
        {
            // Each press in water gives the same stroke: vertical speed is zeroed, then 450 is
            // added upward.
            rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, 0);
            rigidbody2D.AddForce(Vector3.up * 450);
        }
        //jump while flying
        else if (currentPower == powerUps.fly && Input.GetMouseButtonDown(0) && !codeAnim)
        {
            // Flight taps only work while rising slower than 20, so repeated taps cannot stack
            // speed.
            if (rigidbody2D.velocity.y < 20)
            {
                rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, 0);
                rigidbody2D.AddForce(Vector3.up * 1000);
            }
        }
        //jump while having robot power up
        else if (currentPower == powerUps.robot && Input.GetMouseButtonDown(0) && !codeAnim)
        {
            // Robot jumps are allowed only while moving right faster than 0.1, not while stalled
            // against something.
            if (rigidbody2D.velocity.x > 0.1f)
            {
                AudioSource.PlayClipAtPoint(robotJump, transform.position, audioVul);
                anim.SetTrigger("jump");
                anim.SetBool("running", true);
                rigidbody2D.velocity = new Vector2(rigidbody2D.velocity.x, 0);
                rigidbody2D.AddForce(Vector3.up * 500);
            }
        }

        
    }

}
