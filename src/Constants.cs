/*
 * Holds the category and action strings for analytics events. Callers pass a category as the first
 * argument of UniversalAnalytics.LogEvent and an action as the second, then an event label and a
 * count of 1. The fields are static rather than const, so each is read at runtime through the
 * class name.
 */
using UnityEngine;

/// <summary>
/// Only GA_CATEGORY_TYPE_GAMEPLAY and GA_CATEGORY_TYPE_INAPP among the categories are used by the
/// controllers and popups here.
/// </summary>
public class Constants {
    /*
    GA Category Type's
    */
    public static string GA_CATEGORY_TYPE_GAMEPLAY = "Game_Play";
    public static string GA_CATEGORY_TYPE_ENGAGEMENT = "Engagement";
    public static string GA_CATEGORY_TYPE_MONETIZATION = "Monetization";
    public static string GA_CATEGORY_TYPE_CROSSPROMO = "Cross Promo";
    public static string GA_CATEGORY_TYPE_NETWORKING = "Networking";
    public static string GA_CATEGORY_TYPE_INAPP = "IAP";
    public static string GA_CATEGORY_TYPE_SOCIAL = "Social";
    public static string GA_CATEGORY_TYPE_DAILYBONUS = "DailyBonus";
    public static string GA_CATEGORY_TYPE_CPX = "CrossPromoX";


    /*
    GA Action Type's
    */
    public static string GA_ACTION_TYPE_INAPP_STORE = "IAP_Store";
    /// <summary>
    /// IAP_Clicked is logged with GA_CATEGORY_TYPE_INAPP by every unlock handler and the ads-free
    /// handler of the store popup, each with its own label.
    /// </summary>
    public static string GA_ACTION_TYPE_INAPP_CLICKED = "IAP_Clicked";
    public static string GA_ACTION_TYPE_INAPP_PURCHASE = "IAP_Purchase";
    public static string GA_ACTION_TYPE_SHARE = "Share";
    public static string GA_ACTION_TYPE_AD_REQUESTED = "Ad Requested";
    public static string GA_ACTION_TYPE_AD_SHOWCALL = "Ad Show Call";
    public static string GA_ACTION_TYPE_AD_FAILED = "Ad Failed";
    public static string GA_ACTION_TYPE_AD_SERVED = "Ad Served";
    public static string GA_ACTION_TYPE_AD_CLICKED = "Ad Clicked";
    public static string GA_ACTION_TYPE_BUTTON = "Button";
    public static string GA_ACTION_TYPE_INTERACTION = "Interaction";
    public static string GA_ACTION_TYPE_CHARACTER_SELECTION = "CharacterSelection";
    public static string GA_ACTION_TYPE_UNLOCK = "Unlock";
    public static string GA_ACTION_TYPE_USED = "Used";

    /// <summary>
    /// The sequence actions go with GA_CATEGORY_TYPE_GAMEPLAY, under labels such as
    /// ShampooCompleted, SteamCompleted and LipStickCompleted.
    /// </summary>
    public static string GA_ACTION_TYPE_BATH_SEQUENCE = "BathSequence";
    public static string GA_ACTION_TYPE_SPA_SEQUENCE = "SpaSequence";
    public static string GA_ACTION_TYPE_MAKEUP_SEQUENCE = "MakeUpSequence";
    public static string GA_ACTION_TYPE_DRESSUP_SEQUENCE = "DressUpSequence";
}
