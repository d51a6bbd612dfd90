/*
 * Tracks life essence, starting at maxLifeEssence and draining one unit per second until it
 * reaches zero. Every write through LifeEssence pushes the value to the UI manager's bar, so
 * changes should go through the property rather than the field.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerStatistics : MonoBehaviour
{
    [SerializeField] float lifeEssence;
    public float maxLifeEssence;

    public float LifeEssence{
        get
        {
            return lifeEssence;
        }
        set
        {
            lifeEssence = value;
            UpdateLifeEssenceUI();
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        SetupStats();
        StartCoroutine(CountDown());
    }

    public void SetupStats(){
        LifeEssence = maxLifeEssence;
    }

    public void UpdateLifeEssenceUI(){
        UIManager.Instance.SetLifeEssenceBarSize(LifeEssence);
    }

    public IEnumerator CountDown(){
        // For example, a maximum of 10 empties in about 10 s, and the last frame can leave it
        // slightly below 0.
        while(LifeEssence > 0){
            LifeEssence -= Time.deltaTime;
            yield return null;
        }
    }
}
