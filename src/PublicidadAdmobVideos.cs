using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Videos con recompensa para ManagerGame. Index 0 es el de pokebolas y 1 el de incubadoras;
/// al llegar la recompensa, los flags pokebola e incubator de ManagerGame dicen para que era.
/// </summary>
public class PublicidadAdmobVideos : MonoBehaviour
{
    public ManagerGame mg;

    private RewardBasedVideoAd rewardBasedVideo;

    //PRODUCCION
    string[] ids = new string[] { "YOUR_ADMOB_VIDEO_BALLS_ID", "YOUR_ADMOB_VIDEO_INCUBATOR_ID" };

    void Start ()
    {
        rewardBasedVideo = RewardBasedVideoAd.Instance;
        rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;

        RequestRewardBasedVideo(0);
    }

    void OnDestroy()
    {
        rewardBasedVideo.OnAdRewarded -= HandleRewardBasedVideoRewarded;
    }

    private void RequestRewardBasedVideo(int n)
    {
        AdRequest request = new AdRequest.Builder().Build();
        rewardBasedVideo.LoadAd(request, ids[n]);
    }

    public void MuestroVideo(int n)
    {
        if (rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.Show();
        }
        //Pide el proximo video
        RequestRewardBasedVideo(n);
    }

    // Un video de pokebolas suma las de la recompensa; cada 3 videos de incubadoras se gana una.
    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        if (mg.pokebola)
        {
            mg.pokeballCount += (int)args.Amount;
            PlayerPrefs.SetInt("PocketBall", mg.pokeballCount);
        }

        if (mg.incubator)
        {
            mg.videoCount += 1;
            if (mg.videoCount >= 3)
            {
                mg.totalIncubator += 1;
                PlayerPrefs.SetInt("TotalIncubator", mg.totalIncubator);
                mg.videoCount = 0;
            }
        }
    }
}
