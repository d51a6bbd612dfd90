/*
 * On start, activates a page on a shared audio player singleton; PlayFlowerSound plays the puff
 * clip at 0.3 volume scale.
 */
using UnityEngine;

public class AudioController : MonoBehaviour
{
    public AudioSource flowerAudioSource;
    public AudioClip flowerPuffSound;
     void Start() {
        WeloveAudioPlayer.Instance.WlaActivatePage("MY_FIRST_PAGE");
    }

    public void PlayFlowerSound(){
        flowerAudioSource.PlayOneShot(flowerPuffSound,.3f);
    }
    
}
