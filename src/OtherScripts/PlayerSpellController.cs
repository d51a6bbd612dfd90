using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Casts the selected spell and cycles spellCastIndex through 0 to currentNumberOfSpells-1.
/// </summary>
public class PlayerSpellController : MonoBehaviour
{
    public PlayerController playerController;
    public PlayerStatistics playerStatistics;
    public int spellCastIndex;
    public int currentNumberOfSpells;
    public float spellCastRadius;

    public LayerMask growthLayer;

    Coroutine GrowItems_Coroutine;
    bool isShooting;
    
    void Start()
    {
        playerStatistics = FindObjectOfType<PlayerStatistics>();
    }

    // Update is called once per frame
    public void Update()
    {
        // The trigger axis counts as pressed at 0.8 or more. Comparing with last frame's value
        // casts once per press, not every frame it is held.
        bool shootPressed = Input.GetAxisRaw("Shoot") >= .8f;
        if(shootPressed && !isShooting){
        
            SpellCast();
        }
        isShooting = shootPressed;
        
    //Implemented actual controls for xbox and playsation. Check your input settings inside the unity edotor as well.

   // "B" or "Circle" for spell cast.
   //A or X for interactions.

        if(Input.GetButtonDown("SwapLeft")){
            //showing alternative input.
            // "Z" or "Back Button(blank square)"

            spellCastIndex--;
            // Stepping left from 0 wraps to the last spell.
            if(spellCastIndex < 0){
                spellCastIndex = currentNumberOfSpells-1;
            }
        }
        
        if(Input.GetButtonDown("SwapRight")){

            //showing alternative input.
            // "X" or "Left Bumper (L)"
            spellCastIndex++;
            // Stepping right from the last spell wraps to 0.
            if(spellCastIndex > currentNumberOfSpells-1){
                spellCastIndex = 0;
            }
        }
    }

    public void SpellCast(){
        print("Spell");
        //Just to make code more flexible to pull off many different use cases (casts)
        //We can use a switch.

        switch (spellCastIndex)
        {
            case 0:
            GrowInArea();
            break;
        }
    }

    public void GrowInArea()
    {
        print("Grow!");
        // Targets are fixed at cast time; objects that come into range later are not grown.
        List<Collider> colliders = Physics.OverlapSphere(transform.position, spellCastRadius, growthLayer).ToList();

        // The base cost is paid even when nothing is in range or a grow is already running.
        playerStatistics.LifeEssence -= .15f;

        // Only one grow coroutine runs at a time; casts during it grow nothing.
        if(colliders.Count > 0 && GrowItems_Coroutine == null){
            GrowItems_Coroutine = StartCoroutine(GrowItems(colliders));
        }
       
        
    }

    public IEnumerator GrowItems(List<Collider> _cols){
        
        //a way to grow something, since there can be multiple colliders, would be to use a ienumerator on a for loop
        //Basically growing on time delay.
        for(int i = 0; i < _cols.Count; i++){
            
            // Grows one target per frame, costing 0.1 each; three targets plus the cast cost 0.45
            // in total.
            FindObjectOfType<AudioController>().PlayFlowerSound();

            //Due to the stop coroutine issue and how it condenses the duration of grow time.
            // YOU HAVE TO PUT THIS CODE OUTSIDE OF THE STARTCOROUTINE. bruh i spent so long on this.
            _cols[i].GetComponent<ReactToGrow>().Trigger();

            playerStatistics.LifeEssence -= .1f;
            yield return null;
        }

        // Clearing the handle allows the next cast to grow again.
        GrowItems_Coroutine = null;
    }

    private void OnDrawGizmos() {
        
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, spellCastRadius);
    }
}
