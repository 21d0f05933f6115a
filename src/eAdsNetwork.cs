using UnityEngine;

// One value per ad network component.
public enum eAdsNetwork
{
	ADMOB,
	CHARTBOOST,
	REVMOB,
	APPLOVIN
}
