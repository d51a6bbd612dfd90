/*
 * A growable spot: Trigger spawns objectToGrow at its position, disables itself, then adds one to
 * its KeyHolder's count.
 */
using UnityEngine;

public class ReactToGrow : MonoBehaviour
{
    public KeyHolder keyHolder;
    public GameObject objectToGrow;
    public void Start() {
        gameObject.layer = 13;
    }
    public void Trigger(){
        Instantiate(objectToGrow,transform.position,Quaternion.identity);
        this.gameObject.SetActive(false);
        AddToAlter();
    }

    public void AddToAlter(){
        keyHolder.AddCounter();
    }
}
