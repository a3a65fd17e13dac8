// Stand-in of the StoreKit / Android billing plug-in. Billing is not reachable here: a purchase request is
// printed and answered unpaid, and nothing is granted. The store's answer for a paid item is
// PurchaseHandler.RegisterPurchase(productId), which only a test calls.
using System;
using Headless;

public class StoreKit
{
	// One value per product; the menu and the purchase handler spell the same products two ways.
	public enum STORE_ITEM
	{
		UNKNOWN = -1,
		N00B_PACK = 0, COLUMBIAN_EMERALD = N00B_PACK,
		MEGA_POINTS = 1, DOUBLE_COIN_MULTIPLIER = MEGA_POINTS,
		AUTO_RELOAD = 2,
		MAX_JOHNNY = 3, MAXIMUM_JOHNNY = MAX_JOHNNY,
		MAX_SUPER = 4, MAXIMUM_SUPERS = MAX_SUPER,
		KING_OF_THE_SEVEN_SEAS = 5, KING_OF_SEVEN_SEAS = KING_OF_THE_SEVEN_SEAS,
		COIN_PACK_BASIC = 6, COIN_PACK_1 = COIN_PACK_BASIC,
		COIN_PACK_STANDARD = 7, COIN_PACK_2 = COIN_PACK_STANDARD,
		COIN_PACK_DELUXE = 8, COIN_PACK_3 = COIN_PACK_DELUXE,
		COIN_PACK_SUPER = 9, COIN_PACK_4 = COIN_PACK_SUPER
	}

	// The store's product ids, by value.
	static readonly string[] productIds =
	{
		"n00b_pack", "mega_points", "auto_reload", "max_johnny", "max_super", "king_of_the_seven_seas",
		"coin_pack_basic", "coin_pack_standard", "coin_pack_deluxe", "coin_pack_super"
	};

	public static void PurchaseContent(STORE_ITEM item)
	{
		Player.Print("StoreKit.PurchaseContent(" + productIds[(int)item] + "): unpaid, nothing granted");
	}

	public static STORE_ITEM GetStoreEnumFromStringId(string productId)
	{
		int index = Array.IndexOf(productIds, productId);
		return index < 0 ? STORE_ITEM.UNKNOWN : (STORE_ITEM)index;
	}
}
