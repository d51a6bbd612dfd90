/*
 * Generic base for components that keep one shared instance. Instance lazily finds the first T in
 * the scene, and Awake destroys the object of any other copy and marks its object to persist
 * across scene loads.
 */
using UnityEngine;

public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
// Where is for extra conditioning easy way to condition methods.
{
   private static T instance;

   public static T Instance
   {
    get
    {
        if(instance == null)
        {
            instance = FindObjectOfType<T>();
            
        }
        return instance;
    }
    set
    {
        instance = value;
    }
   }

   /// <summary>
   /// Subclasses that override Awake should call base.Awake() to keep this duplicate check.
   /// </summary>
   protected virtual void Awake() {

    if(Instance == null)
    {
        Instance = FindObjectOfType<T>();
       
    }else if(Instance != this)
    {
        Destroy(this.gameObject);
    }
    
    DontDestroyOnLoad(this.gameObject);
   }
}
