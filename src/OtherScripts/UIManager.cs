/*
 * Stretches the life essence bar along x only, keeping its y and z scale.
 */
using UnityEngine;

public class UIManager : Singleton<UIManager>
{
    public Transform lifeEssenceBar;

    public void SetLifeEssenceBarSize(float _size){
        Vector3 barScale = lifeEssenceBar.localScale;
        barScale.x = _size;
        lifeEssenceBar.localScale = barScale;
    }
}
