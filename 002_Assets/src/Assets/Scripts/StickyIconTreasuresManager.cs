/*
 * Runs a collection screen of thirty item slots plus one fallback slot, each paired with a
 * matching icon under a separate sell panel, and lets the player sell owned items for coins. Awake
 * calls Initialize, which finds the 31 icons in each group by child name, caches the save
 * manager's game data and the menu object found by name, and fills in default sell prices. The
 * per-item button handlers and SelectIndex all go through SelectSticky, which picks the active
 * icon and its sell clone, shows the owned count and enables or disables the sell button. Selling
 * runs EnterSell, then any number of quantity steps, then Sell, which changes the collection and
 * coins, saves, and notifies the menu.
 */
using UnityEngine;

public class StickyIconTreasuresManager : MonoBehaviour
{
	/// <summary>
	/// Set in Initialize only when still null, so repeated Initialize calls keep the first
	/// transform.
	/// </summary>
	private Transform myTransform;	

	private SaveLoadManager saveLoad;
	private GameDataVO gameData;
	private FEMenu feMenu;

	public WavesUIButtonBase sellButton;
	/// <summary>
	/// Slots 0..29 are the item icons and slot 30 is the fallback icon StickyIcons00, used whenever
	/// no item slot applies.
	/// </summary>
	private WavesUIBase[] stickyIcons;
	/// <summary>
	/// Null until the first selection; SetFirstSticky treats null as "nothing chosen yet".
	/// </summary>
	private WavesUIBase activeSticky;
	public WavesUILabel labelQuantity;
	public WavesUILabel labelSellQuantity;
	public WavesUILabel labelSellHowMany;
	public WavesUILabel labelSellValue;
	public WavesUILabel labelFlavour;

	/// <summary>
	/// Per-unit price for item slots 0..29. Initialize replaces it with default values when it is
	/// missing or too short.
	/// </summary>
	[SerializeField]
	private int[] sellValues;
	/// <summary>
	/// Index of the selected slot, 30 when the fallback is shown; the sell methods read and change
	/// the collection count at this index.
	/// </summary>
	private int activeIndex;
	/// <summary>
	/// Per-unit price of the selected item; SelectIndex keeps the previous value when it selects
	/// the fallback slot 30.
	/// </summary>
	private int currentSellValue;
	/// <summary>
	/// Number of units chosen in the sell panel, stepped between 1 and the owned count.
	/// </summary>
	private int currentSellCount;

	public Transform sellCloneTransform;
	public WavesUIBase sellCloneQuantity;
	/// <summary>
	/// Built in parallel with stickyIcons, so the same index gives an item's sell-panel icon.
	/// </summary>
	private WavesUIBase[] sellCloneIcons;
	private WavesUIBase activeClone;


	public StickyIconTreasuresManager()
	{
		
	}
	
	public void Awake()
	{
		Initialize();
	}

	/// <summary>
	/// Overload for callers with no argument; it leaves an existing selection untouched.
	/// </summary>
	public void SetFirstSticky()
	{
		SetFirstSticky(false);
	}

	//Set initial index on Diary
	public void SetFirstSticky(bool force)
	{
		// Without force, an existing selection is kept, so reopening the screen does not move the
		// cursor.
		if(activeSticky != null && !force)
		{
			return;
		}
		// The old icon and clone are hidden before their references are cleared, because
		// HideActive and HideClone do nothing once the fields are null.
		HideActive();
		HideClone();
		sellButton.DisableButton();
		int i = 0;
		activeSticky = null;
		activeClone = null;
		labelQuantity.SetLabelText(string.Empty);
		// SelectIndex always assigns activeSticky, so the loop ends right after the first slot it
		// selects.
		while(activeSticky == null)
		{
			// Reaching slot 30 means slots 0..29 all had a count of 0 or less, so the fallback is
			// selected without checking its count.
			if(i == stickyIcons.Length - 1)
			{
				SelectIndex(i);
				break;
			}
			// Example: counts 0, 0, 3 in slots 0..2 select slot 2 and the loop ends there.
			if(gameData.GetCollectionCount(i) > 0)
			{
				SelectIndex(i);
			}
			i++;
		}
	}
	
	public void Restart()
	{
		// Calls Reset on all 31 icons, including the fallback.
		for(int i = 0; i < stickyIcons.Length; i++)
		{
			stickyIcons[i].Reset();
		}
	}

	public void Initialize()
	{
		if(myTransform == null)
		{
			myTransform = transform;	
		}
		
		// SaveLoadManager.instance must already exist when this object's Awake runs, or the next
		// line throws.
		saveLoad = SaveLoadManager.instance;
		gameData = saveLoad.gameData;
		// Needs an active scene object named UIMenu that has an FEMenu component.
		feMenu = GameObject.Find("UIMenu").GetComponent<FEMenu>();
		
		stickyIcons = new WavesUIBase[31];

		stickyIcons[0] = myTransform.Find("StickyIcons01").GetComponent<WavesUIBase>();
		stickyIcons[1] = myTransform.Find("StickyIcons02").GetComponent<WavesUIBase>();
		stickyIcons[2] = myTransform.Find("StickyIcons03").GetComponent<WavesUIBase>();
		stickyIcons[3] = myTransform.Find("StickyIcons04").GetComponent<WavesUIBase>();
		stickyIcons[4] = myTransform.Find("StickyIcons05").GetComponent<WavesUIBase>();
		
		stickyIcons[5] = myTransform.Find("StickyIcons06").GetComponent<WavesUIBase>();
		stickyIcons[6] = myTransform.Find("StickyIcons07").GetComponent<WavesUIBase>();
		stickyIcons[7] = myTransform.Find("StickyIcons08").GetComponent<WavesUIBase>();
		stickyIcons[8] = myTransform.Find("StickyIcons09").GetComponent<WavesUIBase>();
		stickyIcons[9] = myTransform.Find("StickyIcons10").GetComponent<WavesUIBase>();
		
		stickyIcons[10] = myTransform.Find("StickyIcons11").GetComponent<WavesUIBase>();
		stickyIcons[11] = myTransform.Find("StickyIcons12").GetComponent<WavesUIBase>();
		stickyIcons[12] = myTransform.Find("StickyIcons13").GetComponent<WavesUIBase>();
		stickyIcons[13] = myTransform.Find("StickyIcons14").GetComponent<WavesUIBase>();
		stickyIcons[14] = myTransform.Find("StickyIcons15").GetComponent<WavesUIBase>(); 
		
		stickyIcons[15] = myTransform.Find("StickyIcons16").GetComponent<WavesUIBase>();
		stickyIcons[16] = myTransform.Find("StickyIcons17").GetComponent<WavesUIBase>();
		stickyIcons[17] = myTransform.Find("StickyIcons18").GetComponent<WavesUIBase>();
		stickyIcons[18] = myTransform.Find("StickyIcons19").GetComponent<WavesUIBase>();
		stickyIcons[19] = myTransform.Find("StickyIcons20").GetComponent<WavesUIBase>();
		
		stickyIcons[20] = myTransform.Find("StickyIcons21").GetComponent<WavesUIBase>();
		stickyIcons[21] = myTransform.Find("StickyIcons22").GetComponent<WavesUIBase>();
		stickyIcons[22] = myTransform.Find("StickyIcons23").GetComponent<WavesUIBase>();
		stickyIcons[23] = myTransform.Find("StickyIcons24").GetComponent<WavesUIBase>();
		stickyIcons[24] = myTransform.Find("StickyIcons25").GetComponent<WavesUIBase>(); 
		stickyIcons[25] = myTransform.Find("StickyIcons26").GetComponent<WavesUIBase>(); 
		stickyIcons[26] = myTransform.Find("StickyIcons27").GetComponent<WavesUIBase>();
		stickyIcons[27] = myTransform.Find("StickyIcons28").GetComponent<WavesUIBase>();
		stickyIcons[28] = myTransform.Find("StickyIcons29").GetComponent<WavesUIBase>();
		stickyIcons[29] = myTransform.Find("StickyIcons30").GetComponent<WavesUIBase>();
		
		// The fallback child is named StickyIcons00 but stored last, at index 30, after the thirty
		// item icons.
		stickyIcons[30] = myTransform.Find("StickyIcons00").GetComponent<WavesUIBase>();

		////----SELL CLONE

		sellCloneIcons = new WavesUIBase[31];
		// sellCloneTransform is a public field and must be assigned before Awake runs, because
		// Initialize searches under it.
		sellCloneIcons[0] = sellCloneTransform.Find("StickyIcons01").GetComponent<WavesUIBase>();
		sellCloneIcons[1] = sellCloneTransform.Find("StickyIcons02").GetComponent<WavesUIBase>();
		sellCloneIcons[2] = sellCloneTransform.Find("StickyIcons03").GetComponent<WavesUIBase>();
		sellCloneIcons[3] = sellCloneTransform.Find("StickyIcons04").GetComponent<WavesUIBase>();
		sellCloneIcons[4] = sellCloneTransform.Find("StickyIcons05").GetComponent<WavesUIBase>();
		
		sellCloneIcons[5] = sellCloneTransform.Find("StickyIcons06").GetComponent<WavesUIBase>();
		sellCloneIcons[6] = sellCloneTransform.Find("StickyIcons07").GetComponent<WavesUIBase>();
		sellCloneIcons[7] = sellCloneTransform.Find("StickyIcons08").GetComponent<WavesUIBase>();
		sellCloneIcons[8] = sellCloneTransform.Find("StickyIcons09").GetComponent<WavesUIBase>();
		sellCloneIcons[9] = sellCloneTransform.Find("StickyIcons10").GetComponent<WavesUIBase>();
		
		sellCloneIcons[10] = sellCloneTransform.Find("StickyIcons11").GetComponent<WavesUIBase>();
		sellCloneIcons[11] = sellCloneTransform.Find("StickyIcons12").GetComponent<WavesUIBase>();
		sellCloneIcons[12] = sellCloneTransform.Find("StickyIcons13").GetComponent<WavesUIBase>();
		sellCloneIcons[13] = sellCloneTransform.Find("StickyIcons14").GetComponent<WavesUIBase>();
		sellCloneIcons[14] = sellCloneTransform.Find("StickyIcons15").GetComponent<WavesUIBase>(); 
		
		sellCloneIcons[15] = sellCloneTransform.Find("StickyIcons16").GetComponent<WavesUIBase>();
		sellCloneIcons[16] = sellCloneTransform.Find("StickyIcons17").GetComponent<WavesUIBase>();
		sellCloneIcons[17] = sellCloneTransform.Find("StickyIcons18").GetComponent<WavesUIBase>();
		sellCloneIcons[18] = sellCloneTransform.Find("StickyIcons19").GetComponent<WavesUIBase>();
		sellCloneIcons[19] = sellCloneTransform.Find("StickyIcons20").GetComponent<WavesUIBase>();
		
		sellCloneIcons[20] = sellCloneTransform.Find("StickyIcons21").GetComponent<WavesUIBase>();
		sellCloneIcons[21] = sellCloneTransform.Find("StickyIcons22").GetComponent<WavesUIBase>();
		sellCloneIcons[22] = sellCloneTransform.Find("StickyIcons23").GetComponent<WavesUIBase>();
		sellCloneIcons[23] = sellCloneTransform.Find("StickyIcons24").GetComponent<WavesUIBase>();
		sellCloneIcons[24] = sellCloneTransform.Find("StickyIcons25").GetComponent<WavesUIBase>(); 
		sellCloneIcons[25] = sellCloneTransform.Find("StickyIcons26").GetComponent<WavesUIBase>(); 
		sellCloneIcons[26] = sellCloneTransform.Find("StickyIcons27").GetComponent<WavesUIBase>();
		sellCloneIcons[27] = sellCloneTransform.Find("StickyIcons28").GetComponent<WavesUIBase>();
		sellCloneIcons[28] = sellCloneTransform.Find("StickyIcons29").GetComponent<WavesUIBase>();
		sellCloneIcons[29] = sellCloneTransform.Find("StickyIcons30").GetComponent<WavesUIBase>();
		
		sellCloneIcons[30] = sellCloneTransform.Find("StickyIcons00").GetComponent<WavesUIBase>();


		// Example: a serialized array of 25 prices is replaced entirely by 30 entries of 100, so
		// values that were set are lost rather than padded.
		if(sellValues == null || sellValues.Length < sellCloneIcons.Length - 1)
		{
			sellValues = new int[sellCloneIcons.Length - 1];
			for(int i = 0; i < sellValues.Length; i++)
			{
				sellValues[i] = 100;
			}
		}
		
	}

	public int GetNumStickies()
	{
		// Counts the fallback slot too, so this returns 31.
		return stickyIcons.Length;
	}
	
	public void HideAll()
	{
		for(int i = 0; i < stickyIcons.Length; i++)
		{
			stickyIcons[i].Hide();
		}
	}

	public void ShowActive()
	{
		if(activeSticky != null)
		{
			activeSticky.Show();
		}
	}

	public void HideActive()
	{
		if(activeSticky != null)
		{
			activeSticky.Hide();
		}
	}

	public void ShowClone()
	{
		if(activeClone != null)
		{
			activeClone.Show();
		}
	}

	public void HideClone()
	{
		if(activeClone != null)
		{
			activeClone.Hide();
		}
	}

	//utility function
	public void ShowIcon(int index)
	{
		// Indices outside 0..30 are ignored.
		if(index < stickyIcons.Length && index >= 0)
		{
			stickyIcons[index].Show();
		}
	}
	
	public void HideIcon(int index)
	{
		if(index < stickyIcons.Length && index >= 0)
		{
			stickyIcons[index].Hide();
		}
	}
	
	/// <summary>
	/// Example: a count of 3 at index 5 selects slot 5, shows "3" and enables selling. A count of 0
	/// selects slot 5 with the button disabled. A count of -1 selects fallback slot 30, hides the
	/// quantity label and returns true.
	/// </summary>
	public bool SelectSticky (int index)
	{
		// Only the icon is hidden here; the previous clone stays as it is, and the new one is not
		// shown.
		HideActive();
		int count = gameData.GetCollectionCount(index);
		// Index 30 always goes to the fallback branch, whatever its count.
		if(count > -1 && index != 30)
		{
			activeSticky = stickyIcons[index];
			activeClone = sellCloneIcons[index];
			activeIndex = index;
			labelQuantity.Show();
			labelQuantity.SetLabelText(count);
		}
		else
		{
			activeSticky = stickyIcons[stickyIcons.Length - 1];
			activeClone = sellCloneIcons[sellCloneIcons.Length - 1];
			activeIndex = stickyIcons.Length - 1;
			labelQuantity.Hide();
		}

		// The button follows the raw count, so in the fallback branch it is enabled only if the
		// count is positive.
		if(count > 0)
		{
			sellButton.EnableButton();
		}
		else
		{
			sellButton.DisableButton();
		}

		ShowActive();

		// Callers treat true as "locked", showing the lock text instead of the item text.
		return count <= -1;
	}

	public void RefreshActive()
	{
		// Re-runs the selection for the same slot, so the quantity label, sell button and flavour
		// text match the current collection count.
		SelectIndex(activeIndex);
	}

	//----Select Buttons
	
	public void SelectBanana()
	{
		// Each item handler follows this pattern with its own fixed slot index and text getter. It
		// reads the price straight from sellValues, unlike SelectIndex, which range-checks it
		// first.
		bool lockit = SelectSticky(0);
		currentSellValue = sellValues[0];
		string aux = labelFlavour.GetLabelText();
		// SetLabelText is called repeatedly until the label's text differs from the text it had
		// before this handler ran.
		while(labelFlavour.GetLabelText() == aux)
		{
			labelFlavour.SetLabelText(lockit ? Collection.GetText_Lock() : Collection.GetText_Banana());
		}
	}
	
	public void SelectApple()
	{
		bool lockit = SelectSticky(1);
		currentSellValue = sellValues[1];
		string aux = labelFlavour.GetLabelText();
		while(labelFlavour.GetLabelText() == aux)
		{
			labelFlavour.SetLabelText(lockit ? Collection.GetText_Lock() : Collection.GetText_Apple());
		}
	}
	
	public void SelectGrapes()
	{
		bool lockit = SelectSticky(2);
		currentSellValue = sellValues[2];
		string aux = labelFlavour.GetLabelText();
		while(labelFlavour.GetLabelText() == aux)
		{
			labelFlavour.SetLabelText(lockit ? Collection.GetText_Lock() : Collection.GetText_Grapes());
		}
	}
	
	public void SelectPineapple()
	{
		bool lockit = SelectSticky(3);
		currentSellValue = sellValues[3];
		string aux = labelFlavour.GetLabelText();
		while(labelFlavour.GetLabelText() == aux)
		{
			labelFlavour.SetLabelText(lockit ? Collection.GetText_Lock() : Collection.GetText_Pineapple());
		}
	}
	
	public void SelectOrange()
	{
		bool lockit = SelectSticky(4);
		currentSellValue = sellValues[4];
		string aux = labelFlavour.GetLabelText();
		while(labelFlavour.GetLabelText() == aux)
		{
			labelFlavour.SetLabelText(lockit ? Collection.GetText_Lock() : Collection.GetText_Orange());
		}
	}
	
	public void SelectCherries()
	{
		bool lockit = SelectSticky(5);
		currentSellValue = sellValues[5];
		string aux = labelFlavour.GetLabelText();
		while(labelFlavour.GetLabelText() == aux)
		{
			labelFlavour.SetLabelText(lockit ? Collection.GetText_Lock() : Collection.GetText_Cherries());
		}
	}
	
	public void SelectFancyRing()
	{
		bool lockit = SelectSticky(6);
		currentSellValue = sellValues[6];
		string aux = labelFlavour.GetLabelText();
		while(labelFlavour.GetLabelText() == aux)
		{
			labelFlavour.SetLabelText(lockit ? Collection.GetText_Lock() : Collection.GetText_FancyRing());
		}
	}
	
	public void SelectPearls()
	{
		bool lockit = SelectSticky(7);
		currentSellValue = sellValues[7];
		string aux = labelFlavour.GetLabelText();
		while(labelFlavour.GetLabelText() == aux)
		{
			labelFlavour.SetLabelText(lockit ? Collection.GetText_Lock() : Collection.GetText_Pearls());
		}
	}
	
	public void SelectWatch()
	{
		bool lockit = SelectSticky(8);
		currentSellValue = sellValues[8];
		string aux = labelFlavour.GetLabelText();
		while(labelFlavour.GetLabelText() == aux)
		{
			labelFlavour.SetLabelText(lockit ? Collection.GetText_Lock() : Collection.GetText_Watch());
		}
	}
	
	public void SelectEarrings()
	{
		bool lockit = SelectSticky(9);
		currentSellValue = sellValues[9];
		string aux = labelFlavour.GetLabelText();
		while(labelFlavour.GetLabelText() == aux)
		{
			labelFlavour.SetLabelText(lockit ? Collection.GetText_Lock() : Collection.GetText_Earrings());
		}
	}
	
	public void SelectRing()
	{
		bool lockit = SelectSticky(10);
		currentSellValue = sellValues[10];
		string aux = labelFlavour.GetLabelText();
		while(labelFlavour.GetLabelText() == aux)
		{
			labelFlavour.SetLabelText(lockit ? Collection.GetText_Lock() : Collection.GetText_Ring());
		}
	}
	
	public void SelectNecklace()
	{
		bool lockit = SelectSticky(11);
		currentSellValue = sellValues[11];
		string aux = labelFlavour.GetLabelText();
		while(labelFlavour.GetLabelText() == aux)
		{
			labelFlavour.SetLabelText(lockit ? Collection.GetText_Lock() : Collection.GetText_Necklace());
		}
	}
	
	public void SelectBonBon()
	{
		bool lockit = SelectSticky(12);
		currentSellValue = sellValues[12];
		string aux = labelFlavour.GetLabelText();
		while(labelFlavour.GetLabelText() == aux)
		{
			labelFlavour.SetLabelText(lockit ? Collection.GetText_Lock() : Collection.GetText_BonBon());
		}
	}
	
	public void SelectIceCream()
	{
		bool lockit = SelectSticky(13);
		currentSellValue = sellValues[13];
		string aux = labelFlavour.GetLabelText();
		while(labelFlavour.GetLabelText() == aux)
		{
			labelFlavour.SetLabelText(lockit ? Collection.GetText_Lock() : Collection.GetText_IceCream());
		}
	}
	
	public void SelectChocolate()
	{
		bool lockit = SelectSticky(14);
		currentSellValue = sellValues[14];
		string aux = labelFlavour.GetLabelText();
		while(labelFlavour.GetLabelText() == aux)
		{
			labelFlavour.SetLabelText(lockit ? Collection.GetText_Lock() : Collection.GetText_Chocolate());
		}
	}
	
	public void SelectCake()
	{
		bool lockit = SelectSticky(15);
		currentSellValue = sellValues[15];
		string aux = labelFlavour.GetLabelText();
		while(labelFlavour.GetLabelText() == aux)
		{
			labelFlavour.SetLabelText(lockit ? Collection.GetText_Lock() : Collection.GetText_Cake());
		}
	}
	
	public void SelectCupcake()
	{
		bool lockit = SelectSticky(16);
		currentSellValue = sellValues[16];
		string aux = labelFlavour.GetLabelText();
		while(labelFlavour.GetLabelText() == aux)
		{
			labelFlavour.SetLabelText(lockit ? Collection.GetText_Lock() : Collection.GetText_Cupcake());
		}
	}
	
	public void SelectLollipop()
	{
		bool lockit = SelectSticky(17);
		currentSellValue = sellValues[17];
		string aux = labelFlavour.GetLabelText();
		while(labelFlavour.GetLabelText() == aux)
		{
			labelFlavour.SetLabelText(lockit ? Collection.GetText_Lock() : Collection.GetText_Lollipop());
		}
	}
	
	public void SelectGoldBars()
	{
		bool lockit = SelectSticky(18);
		currentSellValue = sellValues[18];
		string aux = labelFlavour.GetLabelText();
		while(labelFlavour.GetLabelText() == aux)
		{
			labelFlavour.SetLabelText(lockit ? Collection.GetText_Lock() : Collection.GetText_GoldBars());
		}
	}
	
	public void SelectBills()
	{
		bool lockit = SelectSticky(19);
		currentSellValue = sellValues[19];
		string aux = labelFlavour.GetLabelText();
		while(labelFlavour.GetLabelText() == aux)
		{
			labelFlavour.SetLabelText(lockit ? Collection.GetText_Lock() : Collection.GetText_Bills());
		}
	}
	
	public void SelectCoin()
	{
		bool lockit = SelectSticky(20);
		currentSellValue = sellValues[20];
		string aux = labelFlavour.GetLabelText();
		while(labelFlavour.GetLabelText() == aux)
		{
			labelFlavour.SetLabelText(lockit ? Collection.GetText_Lock() : Collection.GetText_Coin());
		}
	}
	
	public void SelectCrown()
	{
		bool lockit = SelectSticky(21);
		currentSellValue = sellValues[21];
		string aux = labelFlavour.GetLabelText();
		while(labelFlavour.GetLabelText() == aux)
		{
			labelFlavour.SetLabelText(lockit ? Collection.GetText_Lock() : Collection.GetText_Crown());
		}
	}
	
	public void SelectChalice()
	{
		bool lockit = SelectSticky(22);
		currentSellValue = sellValues[22];
		string aux = labelFlavour.GetLabelText();
		while(labelFlavour.GetLabelText() == aux)
		{
			labelFlavour.SetLabelText(lockit ? Collection.GetText_Lock() : Collection.GetText_Chalice());
		}
	}
	
	public void SelectJewel()
	{
		bool lockit = SelectSticky(23);
		currentSellValue = sellValues[23];
		string aux = labelFlavour.GetLabelText();
		while(labelFlavour.GetLabelText() == aux)
		{
			labelFlavour.SetLabelText(lockit ? Collection.GetText_Lock() : Collection.GetText_Jewel());
		}
	}
	
	public void SelectBurger()
	{
		bool lockit = SelectSticky(24);
		currentSellValue = sellValues[24];
		string aux = labelFlavour.GetLabelText();
		while(labelFlavour.GetLabelText() == aux)
		{
			labelFlavour.SetLabelText(lockit ? Collection.GetText_Lock() : Collection.GetText_Burger());
		}
	}
	
	public void SelectHotdog()
	{
		bool lockit = SelectSticky(25);
		currentSellValue = sellValues[25];
		string aux = labelFlavour.GetLabelText();
		while(labelFlavour.GetLabelText() == aux)
		{
			labelFlavour.SetLabelText(lockit ? Collection.GetText_Lock() : Collection.GetText_Hotdog());
		}
	}
	
	public void SelectPizza()
	{
		bool lockit = SelectSticky(26);
		currentSellValue = sellValues[26];
		string aux = labelFlavour.GetLabelText();
		while(labelFlavour.GetLabelText() == aux)
		{
			labelFlavour.SetLabelText(lockit ? Collection.GetText_Lock() : Collection.GetText_Pizza());
		}
	}
	
	public void SelectFries()
	{
		bool lockit = SelectSticky(27);
		currentSellValue = sellValues[27];
		string aux = labelFlavour.GetLabelText();
		while(labelFlavour.GetLabelText() == aux)
		{
			labelFlavour.SetLabelText(lockit ? Collection.GetText_Lock() : Collection.GetText_Fries());
		}
	}
	
	public void SelectChicken()
	{
		bool lockit = SelectSticky(28);
		currentSellValue = sellValues[28];
		string aux = labelFlavour.GetLabelText();
		while(labelFlavour.GetLabelText() == aux)
		{
			labelFlavour.SetLabelText(lockit ? Collection.GetText_Lock() : Collection.GetText_Chicken());
		}
	}
	
	public void SelectSushi()
	{
		// Slot 29 is the last item handler; slot 30 has no handler and is only reached through the
		// fallback branch of SelectSticky.
		bool lockit = SelectSticky(29);
		currentSellValue = sellValues[29];
		string aux = labelFlavour.GetLabelText();
		while(labelFlavour.GetLabelText() == aux)
		{
			labelFlavour.SetLabelText(lockit ? Collection.GetText_Lock() : Collection.GetText_Sushi());
		}
	}
	
	//Force selection
	public void SelectIndex(int index)
	{
		// Used by SetFirstSticky and RefreshActive; the flavour text comes from
		// Collection.GetText_Index rather than from a per-item getter.
		SelectSticky(index);
		// Index 30 is outside sellValues, so the fallback keeps the previously selected item's
		// price.
		if(index >= 0 && index < sellValues.Length)
		{
			currentSellValue = sellValues[index];
		}
		labelFlavour.SetLabelText(Collection.GetText_Index(index));
	}


	//SELL
	public void EnterSell()
	{
		// Every sell session starts at one unit, and the total shown is the price of one unit.
		currentSellCount = 1;
		labelSellHowMany.SetLabelText("1");
		labelSellQuantity.SetLabelText(gameData.GetCollectionCount(activeIndex));
		labelSellValue.SetLabelText(currentSellValue);
	}

	public void IncreaseSellQuantity()
	{
		// Increasing wraps around: with 3 owned, the count goes 1, 2, 3, 1.
		if(currentSellCount < gameData.GetCollectionCount(activeIndex))
		{
			currentSellCount++;
		}
		else
		{
			currentSellCount = 1;
		}
		UpdateSellQuantity();
	}

	public void DecreaseSellQuantity()
	{
		if(currentSellCount > 1)
		{
			currentSellCount--;
		}
		else
		{
			// Decreasing from 1 wraps to the owned count; with 0 owned this sets the count to 0.
			currentSellCount = gameData.GetCollectionCount(activeIndex);
		}
		UpdateSellQuantity();
	}

	public void UpdateSellQuantity()
	{
		labelSellHowMany.SetLabelText(currentSellCount);
		// Example: a price of 100 with 3 units chosen shows 300.
		labelSellValue.SetLabelText(currentSellValue * currentSellCount);
	}

	public void Sell()
	{
		// Removes the chosen units by adding a negative amount to the selected slot's collection
		// count.
		gameData.AddToCollection(activeIndex, -currentSellCount);
		gameData.coins += currentSellValue * currentSellCount;
		int finalCount = gameData.GetCollectionCount(activeIndex);
		labelQuantity.SetLabelText(finalCount);
		// When nothing is left, a forced reselection moves to the first slot that still has stock,
		// or to the fallback.
		if(finalCount <= 0)
		{
			SetFirstSticky(true);
		}
		// Saves only after the collection, coins and selection have all been updated, then tells
		// the menu the sale happened.
		saveLoad.SaveData(string.Empty);
		feMenu.Sold();
	}
}
