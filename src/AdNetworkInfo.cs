using UnityEngine;

/// <summary>
/// What AdsPlacementConfiguration tells a network when it attaches it to a slot: the game state it
/// serves, its category, its place in the slot (0 is tried first) and the kind of ad.
/// </summary>
[System.Serializable]
public class AdNetworkInfo
{
	public eGameStates showThisAdAt;
	public eAdsNetworkType adNetworkType;
	public int adPriority;
	public eAdsType adType;
}
