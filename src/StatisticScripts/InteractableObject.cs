using UnityEngine;

/// <summary>
/// Base for anything the player can trigger with the interact button.
/// </summary>
public abstract class InteractableObject : MonoBehaviour
{   
    //To trigger a pop up text.
    public GameObject interactableUIIcon;
    
    /// <summary>
    /// Called by PlayerInteractions when Jump is pressed with this in range.
    /// </summary>
    public abstract void TriggerEvent();

    public void ToggleInteractionUI(bool _toggle){

       interactableUIIcon.SetActive(_toggle);
    }

}
