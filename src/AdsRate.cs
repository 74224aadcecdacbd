using System.Collections.Generic;

/// <summary>
/// Picks an ad network by weight. The rates come from the ads config; only the networks in the
/// list given to CulculatePresenetByRemaining (those with an ad ready) share the 100 percent.
/// </summary>
public class AdsRate
{
    public enum Advertisers { Admob, Applovin, Chartboost, UnityAds, AdColony, Vungle, SuperSonic }

    private Dictionary<Advertisers, int> rates;
    private Dictionary<Advertisers, float> percents = new Dictionary<Advertisers, float>();

    // other_games and direct_ads have no network here, so they are never picked.
    public AdsRate(int admob, int applovin, int chartboost, int unityads, int adcolony, int vungle, int supersonic, int other_games, int direct_ads)
    {
        rates = new Dictionary<Advertisers, int>
        {
            { Advertisers.Admob, admob },
            { Advertisers.Applovin, applovin },
            { Advertisers.Chartboost, chartboost },
            { Advertisers.UnityAds, unityads },
            { Advertisers.AdColony, adcolony },
            { Advertisers.Vungle, vungle },
            { Advertisers.SuperSonic, supersonic },
        };
    }

    /// <summary>
    /// Each listed network's share is its rate over the sum of the listed rates; when they add up to
    /// 0, the listed networks share equally.
    /// </summary>
    public void CulculatePresenetByRemaining(List<Advertisers> remaining)
    {
        percents.Clear();
        int sum = 0;
        foreach (Advertisers advertiser in remaining)
        {
            if (!percents.ContainsKey(advertiser))
            {
                percents.Add(advertiser, 0);
                sum += rates[advertiser];
            }
        }
        foreach (Advertisers advertiser in new List<Advertisers>(percents.Keys))
        {
            percents[advertiser] = sum == 0 ? 100f / percents.Count : rates[advertiser] * 100f / sum;
        }
    }

    public Advertisers GetRandomAdvertiser()
    {
        float roll = UnityEngine.Random.Range(0f, 100f);
        Advertisers picked = Advertisers.UnityAds;
        float upTo = 0;
        foreach (KeyValuePair<Advertisers, float> share in percents)
        {
            if (share.Value <= 0)
                continue;
            picked = share.Key;
            upTo += share.Value;
            if (roll < upTo)
                break;
        }
        return picked;
    }
}
