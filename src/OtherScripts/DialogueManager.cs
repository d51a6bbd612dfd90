/*
 * Shows a Dialogue one line at a time in a UI box, typing one character per frame. StartDialogue
 * fills the sentence queue and shows the first line. While isActive, each Jump press moves to the
 * next line, and an empty queue ends the dialogue. EndDialogue hides the box and starts a
 * half-second cooldown, and a StartDialogue call during that window ends again instead of
 * reopening.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class DialogueManager : MonoBehaviour
{
    [Header("Statistics")]
    public bool isActive;

    [Header("Dialogue")]
    public Queue<string> dialogueSentences;

    [Header("UI")]
    public GameObject dialogueBox;
    public TextMeshProUGUI dialogueTextBox;

    Coroutine delayToStart_Coroutine;
    Coroutine addText_Coroutine;

    void Start()
    {
        dialogueSentences = new Queue<string>();
        isActive = false;

        dialogueBox.SetActive(false);
        dialogueTextBox.text = "";
    }

    public void Update() {

        //Controlls how fast you want to advance the text of the dialogue.
        if(isActive && Input.GetButtonDown("Jump")){
            DisplaySentence();
        }
    }

    public void StartDialogue(Dialogue _dialogue){
        
        // The handle stays set for 0.5 s after an end, so a request in that window becomes another
        // end rather than a fresh dialogue.
        if(delayToStart_Coroutine != null){
            EndDialogue();
            return;
        }

        dialogueBox.SetActive(true);
        dialogueTextBox.text = "";

        dialogueSentences.Clear();
        foreach (string sentence in _dialogue.dialogueLines)
        {
            dialogueSentences.Enqueue(sentence);
        }
        DisplaySentence();
        isActive = true;
    }
    
    public void DisplaySentence(){

        if(dialogueSentences.Count == 0){
            EndDialogue();
            return;
        }
        
        string sentence = dialogueSentences.Dequeue();
        // Stopping the previous typing coroutine lets a Jump press in the middle of a line skip to
        // the next sentence without two coroutines writing the text at once.
        if(addText_Coroutine != null){
            StopCoroutine(addText_Coroutine);
        }
        addText_Coroutine = StartCoroutine(AddText(sentence));
    }

    public IEnumerator AddText(string text){
        //The effect of typing a char.
        dialogueTextBox.text = "";
        foreach (char letter in text.ToCharArray())
        {
            // One character per frame, so a 30-character line takes 30 frames to appear.
            dialogueTextBox.text += letter;
            yield return null;
        }
    }

    public void EndDialogue(){
        delayToStart_Coroutine = StartCoroutine(DelayToStart());
        print("Dialogue end");
        dialogueBox.SetActive(false);
        isActive = false;
    }

    IEnumerator DelayToStart(){
        // Clearing the handle only after the wait is what lets StartDialogue open a new dialogue
        // again.
        yield return new WaitForSeconds(.5f);
        delayToStart_Coroutine = null;
    }
}
