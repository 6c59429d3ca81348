/*
 * Runs the tutorial's prompts from the players' positions and the stop sign's state rather than
 * from taps. Each step is detected in Update and moves through a queue of sentences loaded from
 * dialogue. The flags isRightKeyPressed, isLeftKeyPressed and isStopSignShowed make the steps fire
 * in order, once each. When the queue runs dry, EndDialogue marks the tutorial done, saves, and
 * loads the first trial scene. MoveBoxAgain re-enables movement after the stop-sign pause and
 * shows the next sentence.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DialogueManager : MonoBehaviour
{
    private Queue<string> sentences;
    public GameObject dialogueBox;
    public Text dialogueText;

    public Animator dialogueBoxAnimator;
    public Animator fingersAnimator;
    public Animator arrowAnimator;
    public GameObject stopSign;
    public GameObject tapContinueText;

    public Dialogue dialogue;

    public bool isRightKeyPressed;
    public bool isLeftKeyPressed;
    public bool isStopSignShowed;
    private float distance;

    //References
    private G1_Movement movement;
    private InGameManager ingameManager;
    private GameControl gameControl;


    void Start()
    {
        ingameManager = InGameManager.gm.GetComponent<InGameManager>();
        gameControl = GameControl.instance.GetComponent<GameControl>();
        movement = GameObject.FindGameObjectWithTag("GM").GetComponent<G1_Movement>();
        sentences = new Queue<string>();
    }

    void Update()
    {
        InputLessTutorial();
        // Gap between the two players, used by the first step; it is computed after
        // InputLessTutorial, so that step sees the previous frame's value.
        distance = (ingameManager.player1.transform.position - ingameManager.player2.transform.position).magnitude;
    }

    void InputLessTutorial()
    {
        // Until step one completes, the dialogue is restarted every frame after the game starts,
        // which keeps the first sentence on screen and the right-finger hint playing.
        if (ingameManager.startGame && !isRightKeyPressed)
        {
             StartDialogue(dialogue);
             fingersAnimator.SetBool("IsPressingRight", true);
        }

        // Step one: player 1 has risen above player 2 and the gap is at least 12 units.
        if(ingameManager.player1.transform.position.y > ingameManager.player2.transform.position.y && !isRightKeyPressed && distance >= 12)
        {
            DisplayNextSentence();
            isRightKeyPressed = true;
            fingersAnimator.SetBool("IsPressingRight", false);
            fingersAnimator.SetBool("IsPressingLeft", true);
        }

        if(ingameManager.player1.transform.position.y < ingameManager.player2.transform.position.y && !isLeftKeyPressed && isRightKeyPressed)
        {
            DisplayNextSentence();
            isLeftKeyPressed = true;
        }

        // Step three disables G1_Movement and shows the arrow and the tap-to-continue text until
        // MoveBoxAgain is called.
        if(stopSign.activeInHierarchy && !isStopSignShowed && isLeftKeyPressed)
        {
            DisplayNextSentence();
            isStopSignShowed = true;
            movement.enabled = false;
            fingersAnimator.SetBool("IsPressingLeft", false);
            arrowAnimator.SetBool("IsArrowShowing", true);
            ShowContinue();
        }  
    }

    public void StartDialogue(Dialogue dialogue)
    {
        dialogueBoxAnimator.SetBool("isOpen", true);

        sentences.Clear();

        foreach (string sentence in dialogue.sentences)
        {
            sentences.Enqueue(sentence);
        }

        DisplayNextSentence();
    }

    public void DisplayNextSentence()
    {
        // With an empty queue this ends the tutorial instead of showing text; with five sentences,
        // the fifth appears on MoveBoxAgain and the next advance ends it.
        if(sentences.Count == 0)
        {
            EndDialogue();
            return;
        }

        string sentence = sentences.Dequeue();
        dialogueText.text = sentence;
    }

    public void EndDialogue()
    {
        dialogueBoxAnimator.SetBool("isOpen", false);
        gameControl.isTutorialDone = true;

        // SaveScore writes isTutorialDone to score.sav, so LevelSelectorManager stops redirecting
        // to the Tutorial scene.
        SaveLoadManager.SaveScore();
        StartCoroutine(LoadLevel1());
    }

    public void MoveBoxAgain()
    {
        movement.enabled = true;
        DisplayNextSentence();
        arrowAnimator.SetBool("IsArrowShowing", false);
    }

    IEnumerator TypeSentence (string sentence)
    {
        // Types the sentence one character per frame.
        dialogueText.text = string.Empty;

        foreach(char letter in sentence.ToCharArray())
        {
            dialogueText.text += letter;
            yield return null;
        }
    }

    IEnumerator DelayNextSentence(int delay)
    {
        // Waits delay seconds of scaled time, then advances one sentence.
        yield return new WaitForSeconds(delay);

        DisplayNextSentence();
    }

    void ShowContinue()
    {
        tapContinueText.SetActive(true);
    }

    IEnumerator LoadLevel1()
    {
        // The wait is in scaled time, so it stretches if Time.timeScale is below 1.
        yield return new WaitForSeconds(1.5f);
        SceneManager.LoadScene("Trial 1");
    }
}
