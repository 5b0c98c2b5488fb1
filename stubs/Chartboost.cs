// Stand-in for the Chartboost SDK (ChartboostSDK), written for this project from its callers: no
// ad network is reached. A rewarded video readied for a location plays at once when shown and
// pays the reward this stand-in is set to.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation("Default");
        readonly string name;

        CBLocation(string name)
        {
            this.name = name;
        }

        public override string ToString() => name;
    }

    public static class Chartboost
    {
        public static int rewardedVideoReward = 10;
        static readonly HashSet<CBLocation> ready = new HashSet<CBLocation>();

        public static event Action<CBLocation, int> didCompleteRewardedVideo;

        public static void cacheRewardedVideo(CBLocation location) => ready.Add(location);

        public static void showRewardedVideo(CBLocation location)
        {
            if (!ready.Remove(location))
            {
                Debug.Log("Chartboost: no rewarded video is ready at " + location);
                return;
            }
            Debug.Log("Chartboost: rewarded video played at " + location + ", reward " + rewardedVideoReward);
            didCompleteRewardedVideo?.Invoke(location, rewardedVideoReward);
        }

        internal static void Reset()
        {
            didCompleteRewardedVideo = null;
            ready.Clear();
        }
    }
}
