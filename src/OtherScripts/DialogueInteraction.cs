/*
 * Keeps a speaker name and its lines in a serializable Dialogue, and when the player's interaction
 * fires, hands that Dialogue to the first DialogueManager found in the scene.
 */
using UnityEngine;

[System.Serializable]
public class Dialogue{
    public string characterName;
    public string[] dialogueLines;
}

public class DialogueInteraction : InteractableObject
{   
    public Dialogue interactionDialogue;

    void Start()
    {
        gameObject.layer = 10;
        interactableUIIcon.SetActive(false);
    }

    public override void TriggerEvent()
    {
        StartDialogue();
    }

    public void StartDialogue(){
        FindObjectOfType<DialogueManager>().StartDialogue(interactionDialogue);
    }
}
