/*
 * At start, moves the first PlayerController found in the scene to startPosition.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public Transform startPosition;
    
    void Start()
    {
        FindObjectOfType<PlayerController>().transform.position = startPosition.position;
    }
}
