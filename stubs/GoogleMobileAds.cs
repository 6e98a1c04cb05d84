// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api), an ad service that is not
// reached here: no network; loading a banner says on standard output what it would show.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        /// <summary>
        /// Empty in this stub; the real SDK initializes itself with the app ID.
        /// </summary>
        public static void Initialize(string appId)
        {
        }
    }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize("SmartBanner");

        private readonly string name;

        private AdSize(string name)
        {
            this.name = name;
        }

        public override string ToString()
        {
            return name;
        }
    }

    public enum AdPosition
    {
        Top
    }

    public class AdRequest
    {
        internal readonly Dictionary<string, string> extras;

        private AdRequest(Dictionary<string, string> extras)
        {
            this.extras = extras;
        }

        public class Builder
        {
            private readonly Dictionary<string, string> extras = new Dictionary<string, string>();

            public Builder AddExtra(string key, string value)
            {
                extras[key] = value;
                return this;
            }

            public AdRequest Build()
            {
                return new AdRequest(extras);
            }
        }
    }

    public class BannerView
    {
        private readonly string adUnitId;
        private readonly AdSize adSize;
        private readonly AdPosition position;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
            this.adSize = adSize;
            this.position = position;
        }

        /// <summary>
        /// Only prints in this stub; the real BannerView requests an ad over the network and shows
        /// it.
        /// </summary>
        public void LoadAd(AdRequest request)
        {
            Console.WriteLine("Ad banner: loaded unit " + adUnitId + " (" + adSize + ") at " + position + ", extras "
                + string.Join(", ", request.extras.Select(extra => extra.Key + "=" + extra.Value)));
        }
    }
}
