/*
 * Supplies fixed item catalogues for characters and for each outfit or makeup category, and reads
 * a saved per-item string from Unity's PlayerPrefs. Each get...Data method fills a new ArrayList
 * with LockUnlockItems built from literal values and returns it, so each call yields fresh objects
 * that a caller can change without affecting later calls. ValidateItem stands apart from the
 * catalogues: it builds a key from two names, reads the string stored under it, and reports
 * whether that string differs from "True". The methods share no state and can be called in any
 * order.
 */
using UnityEngine;
using System;
using System.Collections;
/// <summary>
/// The class declares no fields and every method is static, so callers reach everything through the
/// class name.
/// </summary>
public class DataProvider
{
	
	/// <summary>
	/// The body is empty and sets nothing, because there is no instance state to set up.
	/// </summary>
	public DataProvider()
	{
		
	}

	





	/// Gets list of characters.
	public static ArrayList getCharacterData()
	{
		// Builds three entries with string ids "1" to "3". In each entry the second and third
		// arguments are the same text, and only the third entry passes true as the last argument.
		ArrayList lockUnlockitemList = new ArrayList();
		lockUnlockitemList.Add(new LockUnlockItems("1", "Fairy1", "Fairy1", false));
		lockUnlockitemList.Add(new LockUnlockItems("2", "Fairy2", "Fairy2", false));
		lockUnlockitemList.Add(new LockUnlockItems("3", "Fairy3", "Fairy3", true));
		return lockUnlockitemList;
	}
	
	/// <summary>
	/// Builds nine entries with ids "1" to "9" in order. The first two pass false as the last
	/// argument and the other seven pass true. Every nine-entry method below follows the same
	/// layout and differs only in the name prefix.
	/// </summary>
	public static ArrayList getDressData()
	{
		// A new list is allocated on each call, so two calls return different list objects with
		// separately constructed entries.
		ArrayList LockUnlockitemList = new ArrayList();
		LockUnlockitemList.Add(new LockUnlockItems("1", "Dress1", "Dress1", false));
		LockUnlockitemList.Add(new LockUnlockItems("2", "Dress2", "Dress2", false));
		LockUnlockitemList.Add(new LockUnlockItems("3", "Dress3", "Dress3", true));
		LockUnlockitemList.Add(new LockUnlockItems("4", "Dress4", "Dress4", true));
		LockUnlockitemList.Add(new LockUnlockItems("5", "Dress5", "Dress5", true));
		LockUnlockitemList.Add(new LockUnlockItems("6", "Dress6", "Dress6", true));
		LockUnlockitemList.Add(new LockUnlockItems("7", "Dress7", "Dress7", true));
		LockUnlockitemList.Add(new LockUnlockItems("8", "Dress8", "Dress8", true));
		LockUnlockitemList.Add(new LockUnlockItems("9", "Dress9", "Dress9", true));
		return LockUnlockitemList;
	}
	
	/// <summary>
	/// Uses the same nine-entry layout as getDressData, with the prefix Bracelet.
	/// </summary>
	public static ArrayList getBraceletData()
	{
		ArrayList LockUnlockitemList = new ArrayList();
		LockUnlockitemList.Add(new LockUnlockItems("1", "Bracelet1", "Bracelet1", false));
		LockUnlockitemList.Add(new LockUnlockItems("2", "Bracelet2", "Bracelet2", false));
		LockUnlockitemList.Add(new LockUnlockItems("3", "Bracelet3", "Bracelet3", true));
		LockUnlockitemList.Add(new LockUnlockItems("4", "Bracelet4", "Bracelet4", true));
		LockUnlockitemList.Add(new LockUnlockItems("5", "Bracelet5", "Bracelet5", true));
		LockUnlockitemList.Add(new LockUnlockItems("6", "Bracelet6", "Bracelet6", true));
		LockUnlockitemList.Add(new LockUnlockItems("7", "Bracelet7", "Bracelet7", true));
		LockUnlockitemList.Add(new LockUnlockItems("8", "Bracelet8", "Bracelet8", true));
		LockUnlockitemList.Add(new LockUnlockItems("9", "Bracelet9", "Bracelet9", true));
		return LockUnlockitemList;
	}
	
	/// <summary>
	/// Uses the same nine-entry layout, with the prefix Handbag.
	/// </summary>
	public static ArrayList getHandbagData()
	{
		ArrayList LockUnlockitemList = new ArrayList();
		LockUnlockitemList.Add(new LockUnlockItems("1", "Handbag1", "Handbag1", false));
		LockUnlockitemList.Add(new LockUnlockItems("2", "Handbag2", "Handbag2", false));
		LockUnlockitemList.Add(new LockUnlockItems("3", "Handbag3", "Handbag3", true));
		LockUnlockitemList.Add(new LockUnlockItems("4", "Handbag4", "Handbag4", true));
		LockUnlockitemList.Add(new LockUnlockItems("5", "Handbag5", "Handbag5", true));
		LockUnlockitemList.Add(new LockUnlockItems("6", "Handbag6", "Handbag6", true));
		LockUnlockitemList.Add(new LockUnlockItems("7", "Handbag7", "Handbag7", true));
		LockUnlockitemList.Add(new LockUnlockItems("8", "Handbag8", "Handbag8", true));
		LockUnlockitemList.Add(new LockUnlockItems("9", "Handbag9", "Handbag9", true));
		return LockUnlockitemList;
	}
	
	/// <summary>
	/// Uses the same nine-entry layout, with the prefix Necklace.
	/// </summary>
	public static ArrayList getNecklaceData()
	{
		ArrayList LockUnlockitemList = new ArrayList();
		LockUnlockitemList.Add(new LockUnlockItems("1", "Necklace1", "Necklace1", false));
		LockUnlockitemList.Add(new LockUnlockItems("2", "Necklace2", "Necklace2", false));
		LockUnlockitemList.Add(new LockUnlockItems("3", "Necklace3", "Necklace3", true));
		LockUnlockitemList.Add(new LockUnlockItems("4", "Necklace4", "Necklace4", true));
		LockUnlockitemList.Add(new LockUnlockItems("5", "Necklace5", "Necklace5", true));
		LockUnlockitemList.Add(new LockUnlockItems("6", "Necklace6", "Necklace6", true));
		LockUnlockitemList.Add(new LockUnlockItems("7", "Necklace7", "Necklace7", true));
		LockUnlockitemList.Add(new LockUnlockItems("8", "Necklace8", "Necklace8", true));
		LockUnlockitemList.Add(new LockUnlockItems("9", "Necklace9", "Necklace9", true));
		return LockUnlockitemList;
	}
	
	/// <summary>
	/// Uses the same nine-entry layout, with the prefix Shoes, plural in every entry name.
	/// </summary>
	public static ArrayList getShoesData()
	{
		ArrayList LockUnlockitemList = new ArrayList();
		LockUnlockitemList.Add(new LockUnlockItems("1", "Shoes1", "Shoes1", false));
		LockUnlockitemList.Add(new LockUnlockItems("2", "Shoes2", "Shoes2", false));
		LockUnlockitemList.Add(new LockUnlockItems("3", "Shoes3", "Shoes3", true));
		LockUnlockitemList.Add(new LockUnlockItems("4", "Shoes4", "Shoes4", true));
		LockUnlockitemList.Add(new LockUnlockItems("5", "Shoes5", "Shoes5", true));
		LockUnlockitemList.Add(new LockUnlockItems("6", "Shoes6", "Shoes6", true));
		LockUnlockitemList.Add(new LockUnlockItems("7", "Shoes7", "Shoes7", true));
		LockUnlockitemList.Add(new LockUnlockItems("8", "Shoes8", "Shoes8", true));
		LockUnlockitemList.Add(new LockUnlockItems("9", "Shoes9", "Shoes9", true));
		return LockUnlockitemList;
	}
	
	/// <summary>
	/// Uses the same nine-entry layout, with the prefix Tiara.
	/// </summary>
	public static ArrayList getTiaraData()
	{
		ArrayList LockUnlockitemList = new ArrayList();
		LockUnlockitemList.Add(new LockUnlockItems("1", "Tiara1", "Tiara1", false));
		LockUnlockitemList.Add(new LockUnlockItems("2", "Tiara2", "Tiara2", false));
		LockUnlockitemList.Add(new LockUnlockItems("3", "Tiara3", "Tiara3", true));
		LockUnlockitemList.Add(new LockUnlockItems("4", "Tiara4", "Tiara4", true));
		LockUnlockitemList.Add(new LockUnlockItems("5", "Tiara5", "Tiara5", true));
		LockUnlockitemList.Add(new LockUnlockItems("6", "Tiara6", "Tiara6", true));
		LockUnlockitemList.Add(new LockUnlockItems("7", "Tiara7", "Tiara7", true));
		LockUnlockitemList.Add(new LockUnlockItems("8", "Tiara8", "Tiara8", true));
		LockUnlockitemList.Add(new LockUnlockItems("9", "Tiara9", "Tiara9", true));
		return LockUnlockitemList;
	}
	
	/// <summary>
	/// Uses the same nine-entry layout, with the prefix Wand.
	/// </summary>
	public static ArrayList getWandData()
	{
		ArrayList LockUnlockitemList = new ArrayList();
		LockUnlockitemList.Add(new LockUnlockItems("1", "Wand1", "Wand1", false));
		LockUnlockitemList.Add(new LockUnlockItems("2", "Wand2", "Wand2", false));
		LockUnlockitemList.Add(new LockUnlockItems("3", "Wand3", "Wand3", true));
		LockUnlockitemList.Add(new LockUnlockItems("4", "Wand4", "Wand4", true));
		LockUnlockitemList.Add(new LockUnlockItems("5", "Wand5", "Wand5", true));
		LockUnlockitemList.Add(new LockUnlockItems("6", "Wand6", "Wand6", true));
		LockUnlockitemList.Add(new LockUnlockItems("7", "Wand7", "Wand7", true));
		LockUnlockitemList.Add(new LockUnlockItems("8", "Wand8", "Wand8", true));
		LockUnlockitemList.Add(new LockUnlockItems("9", "Wand9", "Wand9", true));
		return LockUnlockitemList;
	}
	
	/// <summary>
	/// Uses the same nine-entry layout, with the prefix LipStick and a capital S, matching the
	/// method name.
	/// </summary>
	public static ArrayList getLipStickData()
	{
		ArrayList LockUnlockitemList = new ArrayList();
		LockUnlockitemList.Add(new LockUnlockItems("1", "LipStick1", "LipStick1", false));
		LockUnlockitemList.Add(new LockUnlockItems("2", "LipStick2", "LipStick2", false));
		LockUnlockitemList.Add(new LockUnlockItems("3", "LipStick3", "LipStick3", true));
		LockUnlockitemList.Add(new LockUnlockItems("4", "LipStick4", "LipStick4", true));
		LockUnlockitemList.Add(new LockUnlockItems("5", "LipStick5", "LipStick5", true));
		LockUnlockitemList.Add(new LockUnlockItems("6", "LipStick6", "LipStick6", true));
		LockUnlockitemList.Add(new LockUnlockItems("7", "LipStick7", "LipStick7", true));
		LockUnlockitemList.Add(new LockUnlockItems("8", "LipStick8", "LipStick8", true));
		LockUnlockitemList.Add(new LockUnlockItems("9", "LipStick9", "LipStick9", true));
		return LockUnlockitemList;
	}
	
	
	/// <summary>
	/// Entry names use the prefix Blush rather than Blushon, so any string built from these entries
	/// starts with Blush followed by the digit.
	/// </summary>
	public static ArrayList getBlushonData()
	{
		ArrayList LockUnlockitemList = new ArrayList();
		LockUnlockitemList.Add(new LockUnlockItems("1", "Blush1", "Blush1", false));
		LockUnlockitemList.Add(new LockUnlockItems("2", "Blush2", "Blush2", false));
		LockUnlockitemList.Add(new LockUnlockItems("3", "Blush3", "Blush3", true));
		LockUnlockitemList.Add(new LockUnlockItems("4", "Blush4", "Blush4", true));
		LockUnlockitemList.Add(new LockUnlockItems("5", "Blush5", "Blush5", true));
		LockUnlockitemList.Add(new LockUnlockItems("6", "Blush6", "Blush6", true));
		LockUnlockitemList.Add(new LockUnlockItems("7", "Blush7", "Blush7", true));
		LockUnlockitemList.Add(new LockUnlockItems("8", "Blush8", "Blush8", true));
		LockUnlockitemList.Add(new LockUnlockItems("9", "Blush9", "Blush9", true));
		return LockUnlockitemList;
	}
	
	/// <summary>
	/// Entry names are spelled EyeMakeup with a lowercase u, unlike the method name, and any lookup
	/// that uses these strings needs that exact spelling.
	/// </summary>
	public static ArrayList getEyeMakeUpData()
	{
		ArrayList LockUnlockitemList = new ArrayList();
		LockUnlockitemList.Add(new LockUnlockItems("1", "EyeMakeup1", "EyeMakeup1", false));
		LockUnlockitemList.Add(new LockUnlockItems("2", "EyeMakeup2", "EyeMakeup2", false));
		LockUnlockitemList.Add(new LockUnlockItems("3", "EyeMakeup3", "EyeMakeup3", true));
		LockUnlockitemList.Add(new LockUnlockItems("4", "EyeMakeup4", "EyeMakeup4", true));
		LockUnlockitemList.Add(new LockUnlockItems("5", "EyeMakeup5", "EyeMakeup5", true));
		LockUnlockitemList.Add(new LockUnlockItems("6", "EyeMakeup6", "EyeMakeup6", true));
		LockUnlockitemList.Add(new LockUnlockItems("7", "EyeMakeup7", "EyeMakeup7", true));
		LockUnlockitemList.Add(new LockUnlockItems("8", "EyeMakeup8", "EyeMakeup8", true));
		LockUnlockitemList.Add(new LockUnlockItems("9", "EyeMakeup9", "EyeMakeup9", true));
		return LockUnlockitemList;
	}
	
	/// <summary>
	/// Uses the same nine-entry layout, with the prefix Hairs.
	/// </summary>
	public static ArrayList getHairsData()
	{
		ArrayList LockUnlockitemList = new ArrayList();
		LockUnlockitemList.Add(new LockUnlockItems("1", "Hairs1", "Hairs1", false));
		LockUnlockitemList.Add(new LockUnlockItems("2", "Hairs2", "Hairs2", false));
		LockUnlockitemList.Add(new LockUnlockItems("3", "Hairs3", "Hairs3", true));
		LockUnlockitemList.Add(new LockUnlockItems("4", "Hairs4", "Hairs4", true));
		LockUnlockitemList.Add(new LockUnlockItems("5", "Hairs5", "Hairs5", true));
		LockUnlockitemList.Add(new LockUnlockItems("6", "Hairs6", "Hairs6", true));
		LockUnlockitemList.Add(new LockUnlockItems("7", "Hairs7", "Hairs7", true));
		LockUnlockitemList.Add(new LockUnlockItems("8", "Hairs8", "Hairs8", true));
		LockUnlockitemList.Add(new LockUnlockItems("9", "Hairs9", "Hairs9", true));
		return LockUnlockitemList;
	}

	/// <summary>
	/// Returns true when the item counts as locked, meaning the stored value is anything but
	/// "True". The key is name, an underscore, then imageName. For example, name "Dress" with
	/// imageName "Dress3" reads the key "Dress_Dress3".
	/// </summary>
	public static bool ValidateItem(string name, string imageName)
	{
		// Starts as not locked and changes only when the stored text fails to match.
		bool isLocked = false;
		// A missing key returns the default "false", which does not equal "True", so an item never
		// written is reported locked. Only the exact text "True" gives 0 here, and that is the
		// text bool.ToString produces for true. A lowercase "true" still compares unequal, so it
		// also leaves the item locked.
		if(PlayerPrefs.GetString(name+"_"+imageName,"false").CompareTo("True")!=0)
		{
			isLocked = true;
		}
		// The caller receives the locked state, so a result of false means the stored value was
		// exactly "True".
		return isLocked;
	}
}
