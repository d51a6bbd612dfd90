// Stand-in for the Welove Audio Player store asset: it keeps the music page that is active and prints it.
using UnityEngine;

public class WeloveAudioPlayer : MonoBehaviour
{
    public static WeloveAudioPlayer Instance;
    public string activePage;

    void Awake(){
        Instance = this;
    }

    public void WlaActivatePage(string _pageName){
        activePage = _pageName;
        print("Music page " + _pageName);
    }
}
