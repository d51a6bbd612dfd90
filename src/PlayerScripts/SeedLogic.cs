/*
 * When the seed touches a collider tagged Ground, it spawns its assigned plant below itself at a
 * fixed height of 0.06, randomizes the plant's size and tint, and disables the seed.
 */
using UnityEngine;


public class SeedLogic : MonoBehaviour
{
    public GameObject objectToSpawn;
    
    public void SetObjectToSpawn(GameObject _plantToSpawn){
        objectToSpawn = _plantToSpawn;
    } 

    public void OnCollisionEnter(Collision collision) {

    if(collision.collider.CompareTag("Ground"))
    {
        Transform plant = Instantiate(objectToSpawn, new Vector3(transform.position.x, 0.06f, transform.position.z), Quaternion.identity).transform;
        
        // Needs a child named PlantScaler. A scale of 1.2 makes the plant 20% larger.
        plant.Find("PlantScaler").transform.localScale = Vector3.one *  Random.Range(.9f,1.4f);

        Color color = plant.GetComponentInChildren<MeshRenderer>().materials[0].GetColor("_BaseColor");

        // The same offset goes to r, g and b, so brightness shifts by up to 0.4 either way.
        // Reading materials gives this plant its own material copy.
        float colorMultiplier = Random.Range(-.4f,.4f);

        color.r += colorMultiplier;
        color.g +=colorMultiplier;
        color.b +=colorMultiplier;

        plant.GetComponentInChildren<MeshRenderer>().materials[0].SetColor("_BaseColor", color);

        gameObject.SetActive(false);
    }
    }

}
