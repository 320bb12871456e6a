// Stand-in for the ad network service: it has no ads, so a rewarded video shows the game's own no-more-ads panel.
using UnityEngine;

public class AdsManager : SingeltonBase<AdsManager>
{
    public void RequestForAd()
    {
        Debug.Log("AdsManager: no ad service, no ad loaded");
    }

    public void ShowRewardedVideo()
    {
        SingeltonBase<MenuManager>.Instance.DisplayAdFailPanel();
    }

    public void ShowLevelEndOrCategoryAd()
    {
        Debug.Log("AdsManager: no level end ad shown");
    }

    public void ShowLevelEndOrCategoryAdOnFail()
    {
        Debug.Log("AdsManager: no level fail ad shown");
    }
}
