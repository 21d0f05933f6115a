using UnityEngine;

// Whether a slot earns money or promotes our own games; chooses the analytics category.
public enum eAdsNetworkType
{
	MONETIZATION,
	CROSSPROMO
}
