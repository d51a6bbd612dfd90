using UnityEngine;

/// <summary>
/// Tracks the nearest interactable in range and triggers it on Jump.
/// </summary>
public class PlayerInteractions : MonoBehaviour
{   
    DialogueManager dialogueManager;
    PlayerController playerController;
    public float detectionRadius;
    public LayerMask interactablesLayerMask;

    //InteractableObject variable to store the current interaction you have.
    // You have to remember to make the variable public so that outside classes can read it.
    // However, please don't modify it within outside classes.
    public InteractableObject currentInteraction;

    void Start()
    {
        dialogueManager = FindObjectOfType<DialogueManager>();
        playerController = GetComponent<PlayerController>();
    }
    

    //LateUpdate makes the setting/getting of variables more accurate for certain components I figured out lol.
    public void LateUpdate()
    {
        // Runs in LateUpdate, after the Update of DialogueManager and PlayerController. Dialogue
        // state has already changed this frame when this reads it.
        InteractionDetection();

        if(Input.GetButtonDown("Jump") && currentInteraction && !dialogueManager.isActive){
            ActivateInteraction();
        }

    }

    // Turns out, InteractableObject is the parent class to DialogueInteraction, etc class. So we
    //can use interactableObject to call functions in the child class.

    // TLDR: When making a function that uses and returns a class type, it is best to specify the parent class.
    //Class can be child/parent based. 


    public void InteractionDetection(){
        

        Collider[] colliders = Physics.OverlapSphere(transform.position, detectionRadius, interactablesLayerMask);

        if(colliders.Length > 0){
            // Only the first overlapped collider is considered.
            if(colliders[0].GetComponent<InteractableObject>()){

                currentInteraction = colliders[0].GetComponent<InteractableObject>();
                
                currentInteraction.ToggleInteractionUI(true);
            }
        }else{
            // Leaving range hides the prompt before the reference is dropped.
            if(currentInteraction){
                currentInteraction.ToggleInteractionUI(false);
            }
            currentInteraction = null;
        }
        
    }
        
   

        public void ActivateInteraction(){
            currentInteraction.TriggerEvent();
            
            // Zeroed because Inputs stops writing velocity while dialogue is open; without this
            // the player would keep sliding.
            playerController.rb3D.velocity = Vector3.zero;
        }

        public bool HasInteractionAvailable(){

            // Unity's == null also treats destroyed objects as null.
            if(currentInteraction == null){
                return false;
            }
    
            return true;
        }

    private void OnDrawGizmos() {
        
        Gizmos.color = Color.green;
        Gizmos.DrawWireSphere(transform.position, detectionRadius);
    }

}
