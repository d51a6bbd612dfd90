using UnityEngine;

/// <summary>
/// Start and Update are empty, so this does nothing yet.
/// </summary>
public class GoToLevel : MonoBehaviour
{

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
