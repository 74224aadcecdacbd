/*
 * Swaps the player's SpriteRenderer sprite one frame at a time, taking each sprite from a set of
 * costume arrays chosen by the power held in the player movement script that the GameManager
 * exposes. Start must run first: it finds the object named "_GM", caches its GameManager, and
 * caches this object's SpriteRenderer, and every frame method reads both. Each run, jump, fly and
 * flip method picks its costume array with a switch on currentPower, writes the sprite at a fixed
 * index and records its own name in lastfuction. The dead methods skip both the switch and the
 * name record and always draw from the single dead array.
 */
using UnityEngine;

/// <summary>
/// The frame methods are public and take no arguments, and no method in this class calls them, so
/// they are driven from outside. The class keeps no timer or frame counter of its own, so the order
/// and pace of frames is whatever order the caller uses.
/// </summary>
public class playerAnim: MonoBehaviour
{
    /// <summary>
    /// Public, but Start overwrites it with the result of the "_GM" lookup, so a value set in the
    /// Inspector does not last past Start.
    /// </summary>
    public GameManager managerScript;
    private Animator anim;
    public GameObject player;
    /// <summary>
    /// The renderer whose sprite every frame method replaces. Start takes it from this GameObject,
    /// not from the player field, so this script must sit on the object that draws the player.
    /// </summary>
    private SpriteRenderer playerRender;


    /// <summary>
    /// Holds the exact name of the run, jump, fly or flip method that ran last, for example
    /// "Flip4". Renaming one of those methods does not change the string it stores unless its
    /// literal is edited too. The dead methods never write it, so during a death sequence it keeps
    /// the name of the last frame drawn before death.
    /// </summary>
    public string lastfuction;//nombre de la ultima funcion(animacion)
    /// <summary>
    /// Run1 to Run9 read indexes 0 to 8, so each of the six run arrays needs at least nine sprites.
    /// Otherwise the matching frame throws IndexOutOfRangeException while that costume is active.
    /// The plain run array is the fallback for any power without its own case.
    /// </summary>
    public Sprite[] run;
    public Sprite[] runClown;
    public Sprite[] runPower;
    public Sprite[] runSki;
    public Sprite[] runPirate;
    public Sprite[] runRobot;

    /// <summary>
    /// Jump1 to Jump5 read indexes 0 to 4, so each jump array needs at least five sprites. The
    /// plain jump array is used for every power except robot, pirate, ski, clown and power.
    /// </summary>
    public Sprite[] jump;
    public Sprite[] jumpClown;
    public Sprite[] jumpPower;
    public Sprite[] jumpSki;
    public Sprite[] jumpPirate;
    public Sprite[] jumpRobot;



    /// <summary>
    /// Fly1 to Fly9 read indexes 0 to 8. flyPilot is used only while the power is fly, and fly is
    /// used for every other power, so both arrays need nine sprites.
    /// </summary>
    public Sprite[] fly;
    public Sprite[] flyPilot;

    /// <summary>
    /// Dead1 to Dead9 read indexes 0 to 8 whatever the power is, so one set of nine sprites covers
    /// every costume.
    /// </summary>
    public Sprite[] dead;

    /// <summary>
    /// Flip1 to Flip9 use the same costume order and fallback as the run arrays and need nine
    /// sprites in each array.
    /// </summary>
    public Sprite[] flip;
    public Sprite[] flipClown;
    public Sprite[] flipPower;
    public Sprite[] flipSki;
    public Sprite[] flipPirate;
    public Sprite[] flipRobot;


    /// <summary>
    /// Runs once before this object's first Update. A frame method called before it finds
    /// playerRender still null and throws.
    /// </summary>
    void Start()
    {
		// GameObject.Find returns null when no active object is named "_GM", and the GetComponent
		// call on that null then throws. The two assignments below are then never reached.
		managerScript = GameObject.Find ("_GM").GetComponent<GameManager> ();
        // Taken from this same GameObject, like the renderer below.
        anim = GetComponent<Animator>();
        // Every frame method assigns to this reference, so the SpriteRenderer must be on the same
        // object as this script.
        playerRender = GetComponent<SpriteRenderer>();
    }



    /// <summary>
    /// Draws run frame 1, index 0. The switch runs on every call, so if the power changes
    /// mid-cycle, the next frame comes from the new costume at the same position in the cycle.
    /// Example: with currentPower set to clown, Run1 shows runClown[0]. With fly, or any value that
    /// has no case, it shows run[0].
    /// </summary>
    public void Run1()
    {
        // currentPower is read through managerScript.playerScript, so both must be non-null
        // whenever a frame fires.
        switch (managerScript.playerScript.currentPower)
        {
            case playerMovement.powerUps.robot:
                playerRender.sprite = runRobot[0];
                break;
            case playerMovement.powerUps.pirate:
                playerRender.sprite = runPirate[0];
                break;
            case playerMovement.powerUps.ski:
                playerRender.sprite = runSki[0];
                break;
            case playerMovement.powerUps.clown:
                playerRender.sprite = runClown[0];
                break;
            case playerMovement.powerUps.power:
                playerRender.sprite = runPower[0];
                break;
            // Catches every power not listed above, fly included, so a new power value falls back
            // to the plain run sprites until a case is added for it.
            default:
                playerRender.sprite = run[0];
                break;
        }
                // Stored only after the sprite is set. If the array read above throws, lastfuction
                // keeps the previous frame's name.
                lastfuction = "Run1";
    }
    /// <summary>
    /// Same switch as Run1, one index further. Example: with the robot power, runRobot[1] is shown
    /// and lastfuction becomes "Run2".
    /// </summary>
    public void Run2()
    {
        switch (managerScript.playerScript.currentPower)
        {
            case playerMovement.powerUps.robot:
                playerRender.sprite = runRobot[1];
                break;
            case playerMovement.powerUps.pirate:
                playerRender.sprite = runPirate[1];
                break;
            case playerMovement.powerUps.ski:
                playerRender.sprite = runSki[1];
                break;
            case playerMovement.powerUps.clown:
                playerRender.sprite = runClown[1];
                break;
            case playerMovement.powerUps.power:
                playerRender.sprite = runPower[1];
                break;
            default:
                playerRender.sprite = run[1];
                break;
        }
                lastfuction = "Run2";
    }


                /// <summary>
                /// Index 2. Example: with ski active, runSki[2] is shown and lastfuction becomes
                /// "Run3".
                /// </summary>
                public void Run3()
    {
        switch (managerScript.playerScript.currentPower)
        {
            case playerMovement.powerUps.robot:
                playerRender.sprite = runRobot[2];
                break;
            case playerMovement.powerUps.pirate:
                playerRender.sprite = runPirate[2];
                break;
            case playerMovement.powerUps.ski:
                playerRender.sprite = runSki[2];
                break;
            case playerMovement.powerUps.clown:
                playerRender.sprite = runClown[2];
                break;
            case playerMovement.powerUps.power:
                playerRender.sprite = runPower[2];
                break;
            default:
                playerRender.sprite = run[2];
                break;
        }
        lastfuction = "Run3";
    }
            /// <summary>
            /// Index 3. Example: with pirate active, runPirate[3] is drawn.
            /// </summary>
            public void Run4()
    {
        switch (managerScript.playerScript.currentPower)
        {
            case playerMovement.powerUps.robot:
                playerRender.sprite = runRobot[3];
                break;
            case playerMovement.powerUps.pirate:
                playerRender.sprite = runPirate[3];
                break;
            case playerMovement.powerUps.ski:
                playerRender.sprite = runSki[3];
                break;
            case playerMovement.powerUps.clown:
                playerRender.sprite = runClown[3];
                break;
            case playerMovement.powerUps.power:
                playerRender.sprite = runPower[3];
                break;
            default:
                playerRender.sprite = run[3];
                break;
        }
        lastfuction = "Run4";
    }

            /// <summary>
            /// Index 4. Example: with the power case, runPower[4] is drawn and lastfuction becomes
            /// "Run5".
            /// </summary>
            public void Run5()
    {

        switch (managerScript.playerScript.currentPower)
        {
            case playerMovement.powerUps.robot:
                playerRender.sprite = runRobot[4];
                break;
            case playerMovement.powerUps.pirate:
                playerRender.sprite = runPirate[4];
                break;
            case playerMovement.powerUps.ski:
                playerRender.sprite = runSki[4];
                break;
            case playerMovement.powerUps.clown:
                playerRender.sprite = runClown[4];
                break;
            case playerMovement.powerUps.power:
                playerRender.sprite = runPower[4];
                break;
            default:
                playerRender.sprite = run[4];
                break;
        }
        lastfuction = "Run5";
    }

            /// <summary>
            /// Index 5. Any costume array with only five sprites fails from this frame on.
            /// </summary>
            public void Run6()
    {
        switch (managerScript.playerScript.currentPower)
        {
            case playerMovement.powerUps.robot:
                playerRender.sprite = runRobot[5];
                break;
            case playerMovement.powerUps.pirate:
                playerRender.sprite = runPirate[5];
                break;
            case playerMovement.powerUps.ski:
                playerRender.sprite = runSki[5];
                break;
            case playerMovement.powerUps.clown:
                playerRender.sprite = runClown[5];
                break;
            case playerMovement.powerUps.power:
                playerRender.sprite = runPower[5];
                break;
            default:
                playerRender.sprite = run[5];
                break;
        }
        lastfuction = "Run6";
    }
            /// <summary>
            /// Index 6, with the same costume order as the earlier run frames.
            /// </summary>
            public void Run7()
    {
        switch (managerScript.playerScript.currentPower)
        {
            case playerMovement.powerUps.robot:
                playerRender.sprite = runRobot[6];
                break;
            case playerMovement.powerUps.pirate:
                playerRender.sprite = runPirate[6];
                break;
            case playerMovement.powerUps.ski:
                playerRender.sprite = runSki[6];
                break;
            case playerMovement.powerUps.clown:
                playerRender.sprite = runClown[6];
                break;
            case playerMovement.powerUps.power:
                playerRender.sprite = runPower[6];
                break;
            default:
                playerRender.sprite = run[6];
                break;
        }
        lastfuction = "Run7";
    }

            /// <summary>
            /// Index 7. Example: with no matching power, run[7] is drawn.
            /// </summary>
            public void Run8()
    {
        switch (managerScript.playerScript.currentPower)
        {
            case playerMovement.powerUps.robot:
                playerRender.sprite = runRobot[7];
                break;
            case playerMovement.powerUps.pirate:
                playerRender.sprite = runPirate[7];
                break;
            case playerMovement.powerUps.ski:
                playerRender.sprite = runSki[7];
                break;
            case playerMovement.powerUps.clown:
                playerRender.sprite = runClown[7];
                break;
            case playerMovement.powerUps.power:
                playerRender.sprite = runPower[7];
                break;
            default:
                playerRender.sprite = run[7];
                break;
        }
        lastfuction = "Run8";
    }

            /// <summary>
            /// The last run frame, index 8. It is the highest index any run array is read at, which
            /// is why each run array needs nine sprites.
            /// </summary>
            public void Run9()
    {


        switch (managerScript.playerScript.currentPower)
        {
            case playerMovement.powerUps.robot:
                playerRender.sprite = runRobot[8];
                break;
            case playerMovement.powerUps.pirate:
                playerRender.sprite = runPirate[8];
                break;
            case playerMovement.powerUps.ski:
                playerRender.sprite = runSki[8];
                break;
            case playerMovement.powerUps.clown:
                playerRender.sprite = runClown[8];
                break;
            case playerMovement.powerUps.power:
                playerRender.sprite = runPower[8];
                break;
            default:
                playerRender.sprite = run[8];
                break;
        }
        lastfuction = "Run9";
    }
    //////////////
    ////jump////
    /////////////
    public void Jump1()
    {
        // Jump frame 1, index 0, with the same five costume cases and plain fallback as the run
        // frames. With the fly power active this falls through to jump[0].
        switch (managerScript.playerScript.currentPower)
        {
            case playerMovement.powerUps.robot:
                playerRender.sprite = jumpRobot[0];
                break;
            case playerMovement.powerUps.pirate:
                playerRender.sprite = jumpPirate[0];
                break;
            case playerMovement.powerUps.ski:
                playerRender.sprite = jumpSki[0];
                break;
            case playerMovement.powerUps.clown:
                playerRender.sprite = jumpClown[0];
                break;
            case playerMovement.powerUps.power:
                playerRender.sprite = jumpPower[0];
                break;
            default:
                playerRender.sprite = jump[0];
                break;
        }
        lastfuction = "Jump1";
    }
    /// <summary>
    /// Index 1. Example: with clown active, jumpClown[1] is drawn and lastfuction becomes "Jump2".
    /// </summary>
    public void Jump2()
    {
        switch (managerScript.playerScript.currentPower)
        {
            case playerMovement.powerUps.robot:
                playerRender.sprite = jumpRobot[1];
                break;
            case playerMovement.powerUps.pirate:
                playerRender.sprite = jumpPirate[1];
                break;
            case playerMovement.powerUps.ski:
                playerRender.sprite = jumpSki[1];
                break;
            case playerMovement.powerUps.clown:
                playerRender.sprite = jumpClown[1];
                break;
            case playerMovement.powerUps.power:
                playerRender.sprite = jumpPower[1];
                break;
            default:
                playerRender.sprite = jump[1];
                break;
        }
        lastfuction = "Jump2";
    }


    /// <summary>
    /// Index 2, chosen by the same switch on currentPower.
    /// </summary>
    public void Jump3()
    {
        switch (managerScript.playerScript.currentPower)
        {
            case playerMovement.powerUps.robot:
                playerRender.sprite = jumpRobot[2];
                break;
            case playerMovement.powerUps.pirate:
                playerRender.sprite = jumpPirate[2];
                break;
            case playerMovement.powerUps.ski:
                playerRender.sprite = jumpSki[2];
                break;
            case playerMovement.powerUps.clown:
                playerRender.sprite = jumpClown[2];
                break;
            case playerMovement.powerUps.power:
                playerRender.sprite = jumpPower[2];
                break;
            default:
                playerRender.sprite = jump[2];
                break;
        }
        lastfuction = "Jump3";
    }

    /// <summary>
    /// Index 3. Example: with ski active, jumpSki[3] is drawn.
    /// </summary>
    public void Jump4()
    {

        switch (managerScript.playerScript.currentPower)
        {
            case playerMovement.powerUps.robot:
                playerRender.sprite = jumpRobot[3];
                break;
            case playerMovement.powerUps.pirate:
                playerRender.sprite = jumpPirate[3];
                break;
            case playerMovement.powerUps.ski:
                playerRender.sprite = jumpSki[3];
                break;
            case playerMovement.powerUps.clown:
                playerRender.sprite = jumpClown[3];
                break;
            case playerMovement.powerUps.power:
                playerRender.sprite = jumpPower[3];
                break;
            default:
                playerRender.sprite = jump[3];
                break;
        }
        lastfuction = "Jump4";
    }
    /// <summary>
    /// The last jump frame, index 4. The jump set stops at five frames, so no jump array is read
    /// past index 4.
    /// </summary>
    public void Jump5()
    {

        switch (managerScript.playerScript.currentPower)
        {
            case playerMovement.powerUps.robot:
                playerRender.sprite = jumpRobot[4];
                break;
            case playerMovement.powerUps.pirate:
                playerRender.sprite = jumpPirate[4];
                break;
            case playerMovement.powerUps.ski:
                playerRender.sprite = jumpSki[4];
                break;
            case playerMovement.powerUps.clown:
                playerRender.sprite = jumpClown[4];
                break;
            case playerMovement.powerUps.power:
                playerRender.sprite = jumpPower[4];
                break;
            default:
                playerRender.sprite = jump[4];
                break;
        }
        lastfuction = "Jump5";
    }

    //////////////
    ////fly////
    /////////////
    public void Fly1()
    {
        // Only two outcomes here. The fly power selects flyPilot, and every other power, including
        // robot or clown, uses the plain fly sprites. Example: with ski active, Fly1 shows fly[0]
        // and lastfuction becomes "Fly1".
        switch (managerScript.playerScript.currentPower)
        {
			case playerMovement.powerUps.fly:
				playerRender.sprite = flyPilot[0];
				break;

			default:
				playerRender.sprite = fly[0];
				break;
        }
        lastfuction = "Fly1";
    }
    public void Fly2()
    {
        // Index 1. With the fly power this draws flyPilot[1], otherwise fly[1].
        switch (managerScript.playerScript.currentPower)
        {
			case playerMovement.powerUps.fly:
				playerRender.sprite = flyPilot[1];
				break;

			default:
				playerRender.sprite = fly[1];
				break;
        }
        lastfuction = "Fly2";
    }
    public void Fly3()
    {
        // Index 2, with the same two-way choice as Fly1.
        switch (managerScript.playerScript.currentPower)
        {
			case playerMovement.powerUps.fly:
				playerRender.sprite = flyPilot[2];
				break;

			default:
				playerRender.sprite = fly[2];
				break;
        }
        lastfuction = "Fly3";
    }
    public void Fly4()
    {


        // Index 3. Example: with pirate active, fly[3] is drawn, because only fly selects the
        // pilot sprites.
        switch (managerScript.playerScript.currentPower)
        {
			case playerMovement.powerUps.fly:
				playerRender.sprite = flyPilot[3];
				break;

			default:
				playerRender.sprite = fly[3];
				break;
        }
        lastfuction = "Fly4";
    }

    public void Fly5()
    {
        // Index 4, with the same two-way choice.
        switch (managerScript.playerScript.currentPower)
        {
			case playerMovement.powerUps.fly:
				playerRender.sprite = flyPilot[4];
				break;

			default:
				playerRender.sprite = fly[4];
				break;
        }
        lastfuction = "Fly5";
    }

    public void Fly6()
    {
        // Index 5. From here on, a flyPilot or fly array with fewer than six sprites throws.
        switch (managerScript.playerScript.currentPower)
        {
			case playerMovement.powerUps.fly:
				playerRender.sprite = flyPilot[5];
				break;

			default:
				playerRender.sprite = fly[5];
				break;
        }
        lastfuction = "Fly6";
    }

    public void Fly7()
    {
        // Index 6, with the same two-way choice.
        switch (managerScript.playerScript.currentPower)
        {
			case playerMovement.powerUps.fly:
				playerRender.sprite = flyPilot[6];
				break;

			default:
				playerRender.sprite = fly[6];
				break;
        }
        lastfuction = "Fly7";
    }

    public void Fly8()
    {
        // Index 7, with the same two-way choice.
        switch (managerScript.playerScript.currentPower)
        {
			case playerMovement.powerUps.fly:
				playerRender.sprite = flyPilot[7];
				break;

			default:
				playerRender.sprite = fly[7];
				break;
        }
        lastfuction = "Fly8";
    }

    public void Fly9()
    {


        // The last fly frame, index 8, which is why both fly arrays need nine sprites.
        switch (managerScript.playerScript.currentPower)
        {
			case playerMovement.powerUps.fly:
				playerRender.sprite = flyPilot[8];
				break;

			default:
				playerRender.sprite = fly[8];
				break;
        }
        lastfuction = "Fly9";
    }

    //////////////
    ////Dead////
    /////////////

    public void Dead1()
    {
        // Has no costume switch and no lastfuction update, so every power gets dead[0] and the
        // stored name stays as the last run, jump, fly or flip frame.
        playerRender.sprite = dead[0];
    }
    public void Dead2()
    {
        // Index 1 of dead, whatever power is active.
        playerRender.sprite = dead[1];
    }
    public void Dead3()
    {
        // Index 2 of dead.
        playerRender.sprite = dead[2];
    }
    public void Dead4()
    {
        // Index 3 of dead.
        playerRender.sprite = dead[3];
    }
    public void Dead5()
    {
        // Index 4 of dead.
        playerRender.sprite = dead[4];
    }
    public void Dead6()
    {
        // Index 5 of dead.
        playerRender.sprite = dead[5];
    }
    public void Dead7()
    {
        // Index 6 of dead.
        playerRender.sprite = dead[6];
    }
    public void Dead8()
    {
        // Index 7 of dead.
        playerRender.sprite = dead[7];
    }


    public void Dead9()
    {
        // The last dead frame, index 8, so dead needs nine sprites.
        playerRender.sprite = dead[8];
    }



    /// <summary>
    /// Flip frame 1, index 0, with the same case order and plain fallback as the run frames.
    /// Example: with the power case active, flipPower[0] is drawn and lastfuction becomes "Flip1".
    /// </summary>
    public void Flip1()
    {
        switch (managerScript.playerScript.currentPower)
        {
            case playerMovement.powerUps.robot:
                playerRender.sprite = flipRobot[0];
                break;
            case playerMovement.powerUps.pirate:
                playerRender.sprite = flipPirate[0];
                break;
            case playerMovement.powerUps.ski:
                playerRender.sprite = flipSki[0];
                break;
            case playerMovement.powerUps.clown:
                playerRender.sprite = flipClown[0];
                break;
            case playerMovement.powerUps.power:
                playerRender.sprite = flipPower[0];
                break;
			default:
				playerRender.sprite = flip[0];
				break;
		}
		lastfuction = "Flip1";
	}
	public void Flip2()
	{
        // Index 1. Example: with robot active, flipRobot[1] is drawn.
        switch (managerScript.playerScript.currentPower)
        {
            case playerMovement.powerUps.robot:
                playerRender.sprite = flipRobot[1];
                break;
            case playerMovement.powerUps.pirate:
                playerRender.sprite = flipPirate[1];
                break;
            case playerMovement.powerUps.ski:
                playerRender.sprite = flipSki[1];
                break;
            case playerMovement.powerUps.clown:
                playerRender.sprite = flipClown[1];
                break;
            case playerMovement.powerUps.power:
                playerRender.sprite = flipPower[1];
                break;
			default:
				playerRender.sprite = flip[1];
				break;
		}
		lastfuction = "Flip2";
	}


	public void Flip3()
	{
        // Index 2, chosen by the same switch on currentPower.
        switch (managerScript.playerScript.currentPower)
        {
            case playerMovement.powerUps.robot:
                playerRender.sprite = flipRobot[2];
                break;
            case playerMovement.powerUps.pirate:
                playerRender.sprite = flipPirate[2];
                break;
            case playerMovement.powerUps.ski:
                playerRender.sprite = flipSki[2];
                break;
            case playerMovement.powerUps.clown:
                playerRender.sprite = flipClown[2];
                break;
            case playerMovement.powerUps.power:
                playerRender.sprite = flipPower[2];
                break;
			default:
				playerRender.sprite = flip[2];
				break;
		}
		lastfuction = "Flip3";
	}
	public void Flip4()
	{
        // Index 3. With the fly power this falls to flip[3].
        switch (managerScript.playerScript.currentPower)
        {
            case playerMovement.powerUps.robot:
                playerRender.sprite = flipRobot[3];
                break;
            case playerMovement.powerUps.pirate:
                playerRender.sprite = flipPirate[3];
                break;
            case playerMovement.powerUps.ski:
                playerRender.sprite = flipSki[3];
                break;
            case playerMovement.powerUps.clown:
                playerRender.sprite = flipClown[3];
                break;
            case playerMovement.powerUps.power:
                playerRender.sprite = flipPower[3];
                break;
			default:
				playerRender.sprite = flip[3];
				break;
		}
		lastfuction = "Flip4";
	}

	public void Flip5()
	{
        // Index 4, with the same costume order.
        switch (managerScript.playerScript.currentPower)
        {
            case playerMovement.powerUps.robot:
                playerRender.sprite = flipRobot[4];
                break;
            case playerMovement.powerUps.pirate:
                playerRender.sprite = flipPirate[4];
                break;
            case playerMovement.powerUps.ski:
                playerRender.sprite = flipSki[4];
                break;
            case playerMovement.powerUps.clown:
                playerRender.sprite = flipClown[4];
                break;
            case playerMovement.powerUps.power:
                playerRender.sprite = flipPower[4];
                break;
			default:
				playerRender.sprite = flip[4];
				break;
		}
		lastfuction = "Flip5";
	}

	public void Flip6()
	{
        // Index 5. From here on, any flip array with only five sprites throws.
        switch (managerScript.playerScript.currentPower)
        {
            case playerMovement.powerUps.robot:
                playerRender.sprite = flipRobot[5];
                break;
            case playerMovement.powerUps.pirate:
                playerRender.sprite = flipPirate[5];
                break;
            case playerMovement.powerUps.ski:
                playerRender.sprite = flipSki[5];
                break;
            case playerMovement.powerUps.clown:
                playerRender.sprite = flipClown[5];
                break;
            case playerMovement.powerUps.power:
                playerRender.sprite = flipPower[5];
                break;
			default:
				playerRender.sprite = flip[5];
				break;
		}
		lastfuction = "Flip6";
	}
	public void Flip7()
	{
        // Index 6, with the same costume order.
        switch (managerScript.playerScript.currentPower)
        {
            case playerMovement.powerUps.robot:
                playerRender.sprite = flipRobot[6];
                break;
            case playerMovement.powerUps.pirate:
                playerRender.sprite = flipPirate[6];
                break;
            case playerMovement.powerUps.ski:
                playerRender.sprite = flipSki[6];
                break;
            case playerMovement.powerUps.clown:
                playerRender.sprite = flipClown[6];
                break;
            case playerMovement.powerUps.power:
                playerRender.sprite = flipPower[6];
                break;
			default:
				playerRender.sprite = flip[6];
				break;
		}
		lastfuction = "Flip7";
	}

	public void Flip8()
	{
        // Index 7. Example: with ski active, flipSki[7] is drawn and lastfuction becomes "Flip8".
        switch (managerScript.playerScript.currentPower)
        {
            case playerMovement.powerUps.robot:
                playerRender.sprite = flipRobot[7];
                break;
            case playerMovement.powerUps.pirate:
                playerRender.sprite = flipPirate[7];
                break;
            case playerMovement.powerUps.ski:
                playerRender.sprite = flipSki[7];
                break;
            case playerMovement.powerUps.clown:
                playerRender.sprite = flipClown[7];
                break;
            case playerMovement.powerUps.power:
                playerRender.sprite = flipPower[7];
                break;
			default:
				playerRender.sprite = flip[7];
				break;
		}
		lastfuction = "Flip8";
	}

	public void Flip9()
	{
        // The last flip frame, index 8, which sets the nine-sprite minimum for each flip array.
        switch (managerScript.playerScript.currentPower)
        {
            case playerMovement.powerUps.robot:
                playerRender.sprite = flipRobot[8];
                break;
            case playerMovement.powerUps.pirate:
                playerRender.sprite = flipPirate[8];
                break;
            case playerMovement.powerUps.ski:
                playerRender.sprite = flipSki[8];
                break;
            case playerMovement.powerUps.clown:
                playerRender.sprite = flipClown[8];
                break;
            case playerMovement.powerUps.power:
                playerRender.sprite = flipPower[8];
                break;
			default:
				playerRender.sprite = flip[8];
				break;
		}
		lastfuction = "Flip9";
	}
    /// <summary>
    /// Nothing runs per frame here. The sprite changes only when one of the frame methods above is
    /// called.
    /// </summary>
    void Update()
	{
    }
    }
