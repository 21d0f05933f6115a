using UnityEngine;

// Where banners are placed on the screen.
public enum eBannerAdPosition
{
	TOP,
	BOTTOM
}
