using GoogleMobileAds.Api;
using UnityEngine;

/// <summary>
/// Initializes the ads SDK at startup and shows a banner at the top of the screen.
/// </summary>
public class AdManager : MonoBehaviour
{
    public string adMobAppID;
    public string androidBannerAdID;
    public string androidBannerTestID;
    public bool isInTest;

    private BannerView bannerView;

    // Start is called before the first frame update
    void Start()
    {
        MobileAds.Initialize(adMobAppID);
        RequestBanner();
    }

    private void RequestBanner()
    {
        //Ad unit ID
        string adUnitId;
        
        //real ad unit ID
        adUnitId = androidBannerAdID;
        
        //if we are testing use the test ad ID.
        if(isInTest)
        {
           adUnitId = androidBannerTestID; 
        }

        //create the banner
        bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Top);

        //building the ad request
        AdRequest request = new AdRequest.Builder().AddExtra("max_ad_content_rating", "G").Build();

        //Loading Banner Ad into the bannerview we've configured above.
        bannerView.LoadAd(request);
    }

   
}
