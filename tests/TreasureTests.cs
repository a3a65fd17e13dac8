// The treasure collection and selling (jobs.md §2 M11–M12), for a player past the tutorials.
using Xunit;

/// <summary>
/// Collection builds a veteran's treasure state, a seen banana at index 0 and three apples at index
/// 1, and opens the Treasures panel; tests then click grid buttons and read the labels and sprites
/// printed under the Left and Center anchors. Selling moves to the Sell panel, where arrow buttons
/// set the quantity and the sale changes the save's collection and coins.
/// </summary>
public class TreasureTests
{
	const string Treasures = "UIMenu/UICamera/Panel/Treasures/Anchor_";
	const string Sell = "UIMenu/UICamera/Panel/Sell/Anchor_";

	// The collection of a player who owns three apples (index 1) and has seen a banana (index 0).
	static Play Collection()
	{
		var play = Play.Veteran();
		play.Do(Play.Menu);
		// Count 0 marks the banana as seen but not owned, unlike the -1 a new save gives a
		// treasure never found.
		Play.Saved.SetCollection(0, 0);
		Play.Saved.SetCollection(1, 3);
		play.Do("click UIMenu/UICamera/Panel/Main/Anchor_BottomRight/Button_Treasures\nwait 30");
		return play;
	}

	[Fact]
	public void TheCollectionShowsWhatIsOwnedAndLocksWhatWasNeverFound()
	{
		var play = Collection();
		string printed = play.Do("click " + Treasures + "Center/StickyGrid/Button_apple\nwait 20\nshow " + Treasures + "Left");
		Assert.Contains("Label_Quantity: label \"3\"", printed);
		Assert.Contains("Button_Large/StickyIcons/StickyIcons02: sprite sticky_FE_apple alpha 1.00", printed);
		// With apples owned, the sell button is fully opaque; for the banana, with none owned, it
		// must show at alpha 0.50.
		Assert.Contains("Button_Sell: sprite Button_Sell alpha 1.00", play.Do("show " + Treasures + "Left/Button_Sell"));
		printed = play.Do("click " + Treasures + "Center/StickyGrid/Button_banana\nwait 20\nshow " + Treasures + "Left/Button_Sell");
		Assert.Contains(Treasures + "Left/Label_Quantity: 0", printed);
		Assert.Contains("alpha 0.50", printed);
		// Sushi was never set, so its button carries the lock icon and the flavour label is still
		// printed.
		printed = play.Do("click " + Treasures + "Center/StickyGrid/Button_sushi\nwait 20\nshow " + Treasures + "Center/StickyGrid/Button_sushi");
		Assert.Contains("Icon_Lock: sprite sticky_FE_lock", printed);
		Assert.Contains(Treasures + "Center/Label_Flavour: ", printed);
	}

	[Fact]
	public void SellingTradesTreasuresForCoins()
	{
		var play = Collection();
		string printed = play.Do("click " + Treasures + "Center/StickyGrid/Button_apple\nwait 20\nclick " + Treasures + "Left/Button_Sell\nwait 30\nshow " + Sell + "Left/Button_Large");
		Assert.Contains("sprite sticky_FE_apple alpha 1.00", printed);
		// Two clicks right and one left must leave the quantity at 3, valued at 200 coins.
		printed = play.Do("click " + Sell + "Center/Button_Right\nwait 5\nclick " + Sell + "Center/Button_Right\nwait 5\nclick " + Sell + "Center/Button_Left\nwait 5");
		Assert.Contains(Sell + "Center/Label_SellQuantity: 3", printed);
		Assert.Contains(Sell + "Center/Label_SellValue: 200", printed);
		play.Do("click " + Sell + "Center/Button_Sell\nwait 30");
		// After the sale the save's count for index 1 reads 1 and the coins 200, which Reload
		// keeps.
		Assert.Equal(1, Play.Saved.GetCollectionCount(1));
		Assert.Equal(200, Play.Saved.coins);
		Assert.Equal(200, play.Reload().coins);
	}
}
