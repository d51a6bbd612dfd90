/*
 * Counts flowers grown from totalFlowers and opens an area once all of them have grown. Start
 * gives each ReactToGrow a back-reference to this holder and sets the target from the array
 * length. Each flower's Trigger then calls AddCounter, which refreshes the "n / max" label. At the
 * target, it plays a sound, hides the blocking piece and the label, and shows the orb.
 */
using UnityEngine;
using TMPro;

public class KeyHolder : MonoBehaviour
{
    public AudioSource glisteningSound;
    public TextMeshProUGUI displayText;

    public ReactToGrow[] totalFlowers;

    public int currentNumberOfFlowers;
    public int maxNumberOfFlowers;

    public GameObject unlockAreaPiece;
    public GameObject orbDisplay;
    
    // Start is called before the first frame update
    public void Start()
    {
        SetupFlowers();
        maxNumberOfFlowers = totalFlowers.Length;

        UpdateText();
    }

    public void SetupFlowers(){
        foreach (var flower in totalFlowers)
        {
            flower.keyHolder = this;
        }
    }

    public void AddCounter(){
        currentNumberOfFlowers++;
        // With the clamp, the label stops at the target, for example 5 / 5, and UnlockArea runs on
        // every call once the count reaches it.
        if(currentNumberOfFlowers >= maxNumberOfFlowers){
            currentNumberOfFlowers = maxNumberOfFlowers;
            UnlockArea();
        }
        UpdateText();
        
    }

    public void UpdateText(){
        displayText.text = currentNumberOfFlowers + " / " + maxNumberOfFlowers;
    }

    public void LockArea(){
        unlockAreaPiece.SetActive(true);
        unlockAreaPiece.SetActive(true);
        orbDisplay.SetActive(false);
        displayText.gameObject.SetActive(true);
    }

    public void UnlockArea(){
        glisteningSound.Play();
        unlockAreaPiece.SetActive(false);
        orbDisplay.SetActive(true);
        displayText.gameObject.SetActive(false);
    }
    
}
