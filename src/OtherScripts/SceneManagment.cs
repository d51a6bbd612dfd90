/*
 * Loads a scene by name two seconds after LoadLevel. Once set, the stored handle is never cleared
 * here, so later calls do nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;

public class SceneManagment : MonoBehaviour
{
    private Coroutine loadScene_Coroutine;

    public void LoadLevel(Scene _scene)
    {
        if(loadScene_Coroutine == null){
            loadScene_Coroutine = StartCoroutine(LoadSceneCoroutine(_scene));
        }
    }

    public IEnumerator LoadSceneCoroutine(Scene _scene)
    {
        yield return new WaitForSeconds(2);
        

        SceneManager.LoadScene(_scene.name);
    }

}
