// Stand-ins for the game's ad wrappers (AdmobBar, AdmobGet, AdmobInterstitial): there is no ad
// network here, so they show nothing and a rewarded video is never loaded.
using UnityEngine;

public class AdmobBar : MonoBehaviour
{
    public void OpenBanner(bool open) => Debug.Log("(no ads) banner " + (open ? "shown" : "hidden"));
}

public class AdmobGet : MonoBehaviour
{
    public class RewardBasedVideo
    {
        public bool IsLoaded() => false;
    }
    public RewardBasedVideo rewardBasedVideo = new RewardBasedVideo();
    public void checkingAD() { }
}

public class AdmobInterstitial : MonoBehaviour
{
    public void ShowAd() => Debug.Log("(no ads) interstitial skipped");
}
