/*
 * Fades this mesh by where the player is along z. After tinting it red at start, every 0.2 s it
 * sets the first material's _BaseColor alpha to 1 if this object's z is greater than the player's,
 * and to 0.2 otherwise.
 */
using UnityEngine;

public class MaterialOpacityChange : MonoBehaviour
{   
    Transform playerController;
    MeshRenderer rend;
    void Start()
    {
        rend = GetComponent<MeshRenderer>();
        rend.material.color = Color.red;

        playerController = FindObjectOfType<PlayerController>().transform;

        InvokeRepeating("CheckForPlayer",0,.2f);
    }

    public void CheckForPlayer(){
        if(transform.position.z > playerController.position.z)
        {
            Color c = rend.materials[0].GetColor("_BaseColor");
            c.a = 1;
            rend.materials[0].SetColor("_BaseColor", c);
        }else
        {
            Color c = rend.materials[0].GetColor("_BaseColor");
            c.a = .2f;
            rend.materials[0].SetColor("_BaseColor", c);
        }
    }

}
