/*
 * Drives a level's two player boxes, moving both upward each frame once the game starts; holding a
 * key or one screen half halts one box. While a box is held back, StopSign checks the gap, and
 * beyond boxDistance it freezes the leading box and shows a stop sign until the gap closes. In a
 * non-endless level, crossing the finish line plays a sound and zooms the camera. It then slows
 * time briefly, stops the boxes, shows the level-complete screen and unlocks the next level. Any
 * moving box switches ScrollUV scrolling on and any halted one switches it off.
 */
using System.Collections;
using UnityEngine;

public class G1_Movement : Movement
{
    private Box box1Script;
    private Box box2Script;
    private bool isPressingLeft, isPressingRight;
    private GameObject finishLine;
    private Vector3 finishLinePos;
    private GameObject stopSign;
    private TouchPhase touchStationary;
    private ScrollUV scrollUV;
    private bool isFinishlineSoundPlayed;
    private bool isFinishLineReached;

    //Gamemanagers
    private GameControl gameControl;
    private SoundManager soundManager;
    private InGameManager inGameManager;

    public override void Start()
    {
        base.Start();
        gameControl = GameControl.instance.GetComponent<GameControl>();
        soundManager = SoundManager.instance.GetComponent<SoundManager>();
        inGameManager = InGameManager.gm.GetComponent<InGameManager>();
        scrollUV = ScrollUV.instance.GetComponent<ScrollUV>();

        box1Script = box1.GetComponent<Box>();
        box2Script = box2.GetComponent<Box>();

        if(!inGameManager.isEndlessMode)
        {
            // The finish line is looked up only outside endless mode, and Update reads
            // finishLinePos under the same condition.
            finishLine = GameObject.FindGameObjectWithTag("FinishLine");
            finishLinePos = finishLine.transform.position;
        }
       

        // FindGameObjectWithTag finds only active objects, so the stop sign is cached before being
        // hidden, and later code toggles the cached reference.
        stopSign = GameObject.FindGameObjectWithTag("StopSign");
        stopSign.SetActive(false);
        touchStationary = TouchPhase.Stationary;
    }

    public override void Update()
    {
        base.Update();

        if(inGameManager.startGame)
        {
            BoxMovement();
        }
        
        // A hit on either box calls CamZoom on every frame the flag is set.
        if(box1Script.isHitBox || box2Script.isHitBox)
        {
            CamZoom();
        }

        // This runs on every frame while the midpoint is past the line. Only the sound and the
        // FinishLine coroutine are guarded here. NextLevel advances just once, because after the
        // first call buildIndex no longer equals levelReached.
        if(!inGameManager.isEndlessMode && midpoint.y > finishLinePos.y)
        {
            if(!soundManager.audioSource.isPlaying && !isFinishlineSoundPlayed)
            {
                soundManager.LevelComplete();
                isFinishlineSoundPlayed = true;
            }
            
            camZoomSize = 13f;
            CamZoom();
            if(!isFinishLineReached)
            {
                isFinishLineReached = true;
                StartCoroutine("FinishLine");
            }
            inGameManager.NextLevel();
        }
    }

    void BoxMovement()
    {
        //pc control
        if(!gameControl.isMobileInput)
        {
            // Holding A, or a stop already set for box 1, halts box 1 and runs StopSign, which
            // clears stopBox1 once distance is back to boxDistance or below; only then does
            // MoveBox1 run again. D works the same way for box 2.
            if (Input.GetKey(KeyCode.A) || stopBox1)
            {
                StopSign();
                scrollUV.isScrolling = false;
            }
            else
            {
                MoveBox1();
            }

            if (Input.GetKey(KeyCode.D) || stopBox2)
            {
                StopSign();
                scrollUV.isScrolling = false;
            }
            else
            {
                MoveBox2();
            }
        }
       
        //mobile touch input
        if(gameControl.isMobileInput)
        {
            if (Input.touchCount == 1)
            {
                foreach (Touch touch in Input.touches)
                {
                    // && binds tighter than ||, so this reads (stationary touch on the left half)
                    // or stopBox1; a moving touch does not count. With Screen.width 1080 the split
                    // is at x 540, and the left half includes it.
                    if (touch.phase == touchStationary && touch.position.x <= Screen.width / 2 || stopBox1)
                    {
                        // isPressingLeft and isPressingRight are set here and never cleared in
                        // this class. So on a one-touch frame, box 1 moves only after the right
                        // half has been held once, and box 2 only after the left half has.
                        isPressingLeft = true;
                        scrollUV.isScrolling = false;
                    }
                    else if (isPressingRight)
                    {
                        MoveBox1();
                    }

                    if (touch.phase == touchStationary && touch.position.x > Screen.width / 2 || stopBox2)
                    {
                        isPressingRight = true;
                        scrollUV.isScrolling = false;
                    }
                    else if(isPressingLeft)
                    {
                        MoveBox2();
                    }

                    StopSign();
                }
            }

            // With no touch both boxes move regardless of stop flags and the sign hides; with two
            // touches neither box moves.
            if (Input.touchCount == 0)
            {
                MoveBox1();
                MoveBox2();
                stopSign.SetActive(false);
            }

            if (Input.touchCount == 2)
            {
                scrollUV.isScrolling = false;
            }
        }
    }

    void StopSign()
    {
        // Stops whichever box leads. With boxDistance 5, distance 6 and box 1 higher, stopBox1 is
        // set and the sign shows; boxes at equal height set neither flag.
        if(distance > boxDistance)
        {
            if(box1Pos.position.y > box2Pos.position.y)
            {
                stopBox1 = true;

                if(stopBox1)
                {
                    stopSign.SetActive(true);
                }
                else
                {
                    stopSign.SetActive(false);
                }
            }
       
            if(box2Pos.position.y > box1Pos.position.y)
            {
                stopBox2 = true;

                if (stopBox2)
                {
                    stopSign.SetActive(true);
                }
                else
                {
                    stopSign.SetActive(false);
                }
            }

        }
       
        else
        {
            // Back within range, both flags clear and the sign hides.
            stopBox1 = false;
            stopBox2 = false;
            stopSign.SetActive(false);
        }
    }

    void MoveBox1()
    {
        // Moves boxSpeed world units per second upward and spins 360 degrees per second, both
        // scaled by deltaTime; box 2 spins the opposite way.
        box1Pos.Translate(Vector3.up * Time.deltaTime * boxSpeed, Space.World);
        stopBox1 = false;
        scrollUV.isScrolling = true;

        box1Pos.Rotate(Vector3.forward * 360 * Time.deltaTime);
    }

    void MoveBox2()
    {
        box2Pos.Translate(Vector3.up * Time.deltaTime * boxSpeed, Space.World);
        stopBox2 = false;
        scrollUV.isScrolling = true;

        box2Pos.Rotate(- Vector3.forward * 360 * Time.deltaTime);
    }

    IEnumerator FinishLine()
    {
        // WaitForSeconds counts scaled time, so at timeScale 0.3 the 0.5-second wait lasts about
        // 1.67 real seconds of slow motion.
        Time.timeScale = 0.3f;
        yield return new WaitForSeconds(0.5f);
        Time.timeScale = 1f;

        inGameManager.StopBoxes();
        inGameManager.levelCompleteScreen.gameObject.SetActive(true);
    }
}
