using UnityEngine;

// Kinds of ad a network can show in a slot.
public enum eAdsType
{
	BANNER,
	INTERSTITIAL,
	VIDEO
}
