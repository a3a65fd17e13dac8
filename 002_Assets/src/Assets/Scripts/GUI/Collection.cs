/*
 * Stores fixed pools of short remarks, one string array per collectible kind, and returns a
 * randomly chosen line from a pool on request. Nothing in this class writes to the arrays after
 * their initializers run. Callers use either the getter for one kind or GetText_Index, which maps
 * a number from 0 to 30 onto the same pools with the same uniform pick, so both routes draw from
 * identical text. Entries containing \n carry an embedded newline, so they span two or three lines
 * wherever the string is shown.
 */
using UnityEngine;

/// <summary>
/// Has no instance members, so every use goes through the static getters, and the static array
/// initializers have run before the first getter executes.
/// </summary>
public class Collection {
	
	/// <summary>
	/// Seven lines, reached by GetText_Cherries or GetText_Index(5). Any pool can grow or shrink
	/// without touching the getters, since every pick reads Length at call time.
	/// </summary>
	private static string[] textCherries = new string[]{
		"Mac Pan would love these if he was here.",
		"Cherries.",
		"Where's the sundae?",
		"Ch-ch-ch-cherry!",
		"I'm the cherry picker.",
		"Mini apples?  Neat!",
		"The snaz berries taste like snaz berries!",
	};
	
	/// <summary>
	/// Eight lines; index 0 in GetText_Index.
	/// </summary>
	private static string[] textBanana = new string[]{
		"This situation is banana.",
		"I am a banana!",
		"Banana?",
		"Potassium is good for you.",
		"Yummmm.... don't slip on the peel.",
		"Slip and slide!",
		"I wonder if this is a banana sprinkler.",
		"How do I spell banana?",
	};
	
	/// <summary>
	/// Fourteen lines, index 1; several entries hold \n to break across two lines.
	/// </summary>
	private static string[] textApple = new string[]{
		"It looks unnaturally shiny\nand possibly delicious.",
		"Just what the doctor ordered.",
		"Do I hear drums?  They're getting good!",
		"Forget paradise!  This looks scrumptious!",
		"Uhh ... an apple?",
		"Looks like something I would eat\nto replenish my health.",
		"Makes me think of apple pie.  With ice cream.\nMmm, ice cream.",
		"An apple a day, keeps the doctor away.",
		"Maybe I shouldn't take a bite out of it.",
		"I hope I make it back to the Big Apple.",
		"I am an Apple.",
        "I am a Mac.",
        "Thanks! I definitely prefer this over PC.",
        "Cool, a fake apple.",
	};

    /// <summary>
    /// Seven lines, index 4.
    /// </summary>
    private static string[] textOrange = new string[]{
		"Orange.",
		"It sure is!",
		"Mandarin, or some other variety.",
		"Goodbye, scurvy!!",
		"That's the last full day's supply of vitamin C!",
		"Orange you glad to see me?",
		"It's a round orange banana... weird....",
	};
	
	/// <summary>
	/// Five lines, index 2.
	/// </summary>
	private static string[] textGrapes = new string[]{
		"Little. Purple. Different.",
		"Why are there so many?!",
		"I CRUSH YOU!",
		"It's almost wine!",
		"Concord grapes rule!!",
	};
	
	/// <summary>
	/// Five lines, index 3.
	/// </summary>
	private static string[] textPineapple = new string[]{
		"You can tell if a pineapple is ripe\nby pulling on the leaf ...",
		"It's not a pine, or an apple. What is it?",
		"Pineapple Express.",
		"Don't worry, be happy.",
		"Fresh is always better than canned!",
	};
	
	/// <summary>
	/// Seven lines, index 12.
	/// </summary>
	private static string[] textBonBon = new string[]{
		"I'm not sure if the wrapper preserved\nthe Bon Bon inside.",
		"Candy won't fit!",
		"Oooh, piece of candy!",
		"It's a trick!",
		"It's a trap!",
		"It's tightly wrapped.",
		"Candy!",
	};
	
	/// <summary>
	/// Five lines, index 17.
	/// </summary>
	private static string[] textLollipop = new string[]{
		"It tastes like a double... no... triple rainbow!",
		"It's so beautiful!",
		"Sweeter than candy on a stick!",
		"Gee, my lollipop is great!",
		"Sucker.",
	};
	
	/// <summary>
	/// Seven lines, index 14; one entry embeds double quotes escaped inside the literal.
	/// </summary>
	private static string[] textChocolate = new string[]{
		"Someone took a bite out of it!",
		"I'm still missing marshmallows,\ngraham crackers, and a campfire!",
		"I've got a golden ticket!",
		"\"May contain traces of peanuts.\"\nShouldn't they know?",
		"My friends say I eat too many shoco-lat bars.",
		"Is it 90% cocoa?",
		"Isn't this an aphrodisiac?",
	};
	
	/// <summary>
	/// Six lines, index 16.
	/// </summary>
	private static string[] textCupcake = new string[]{
		"FD&C Blue No. 1 and FD&C Green No. 3\nfor the sprinkles?",
		"Bippy stole my last one.",
		"Looks like a sweet 16.",
		"Cupcake.  Hmm ... is it?\nWell something like that.",
		"You remembered my birthday!",
		"I just want to take baths & eat cupcakes!",
	};
	
	/// <summary>
	/// Ten lines, index 13.
	/// </summary>
	private static string[] textIceCream = new string[] {
		"Jord? Must be a Swedish ice cream cone brand.",
		"Mmm ... ice cream.",
		"Ice cream.",
		"I scream!  You scream!\nWe all scream for ice cream!!",
		"Yummy!  Ice cream!",
		"A frozen dessert?",
		"A cone of soft serve?",
		"I scream... GET ME OUT OF HERE!",
		"Isa notsa gelatto.",
		"Domo arigato, Mister Gelatto.",
	};
	
	/// <summary>
	/// Nine lines, index 15.
	/// </summary>
	private static string[] textCake = new string[] {
		"How are the candles still lit? Amazing!",
		"Is someone in there?",
		"The cake is a lie.",
		"Nine candles?\nSome kid is having a lousy birthday.",
		"I love Angel food!",
		"I just want to eat it!",
		"I just want to have it!",
		"I want to have it AND eat it!!",
		"Party! Party!! Party!!!",
	};
	
	/// <summary>
	/// Seven lines, index 27.
	/// </summary>
	private static string[] textFries = new string[] {
		"I heard that Calvin got a job here.",
		"They're perfectly preserved.",
		"That's whack, Ron.",
		"It'd be better with cheese curds & gravy.",
		"Could I substitute a salad?",
		"Pommes frites.",
		"Patatas fritas.",
	};
	
	/// <summary>
	/// Eight lines, index 28.
	/// </summary>
	private static string[] textChicken = new string[] {
		"The sheen from the oil coating is beautiful.",
		"Tastes like chicken.",
		"Chicken.",
		"Leg.",
		"Chicken leg.",
		"It looks pretty chicken.",
		"A spicy looking leg of chicken.",
		"Dude! Where's my carbs?",
	};
	
	/// <summary>
	/// Eight lines, index 29.
	/// </summary>
	private static string[] textSushi = new string[] {
		"Looks like salmon, avocado, rice, and seaweed.",
		"I just can't turn down fresh seaweed.",
		"Kimbob!",
		"I think it's a B.C. roll!",
		"Nemo?",
		"They're in need of some wasabi.",
		"WAASSSABI!",
		"Wabi-Sabi.",
	};
	
	/// <summary>
	/// Sixteen lines, index 25.
	/// </summary>
	private static string[] textHotdog = new string[] {
		"Why is it called a hot dog?",
		"What's in it?",
		"I think it's beef.",
		"I think it's chicken.",
		"I think it's lamb.",
		"I think it's pork.",
		"I have no idea what's in it.",
		"This is what I truly want to be.",
		"It's not soggy at all.",
		"I sure could use a Terimayo.",
		"Hot diggity!",
		"Cool cat. It's opposite day!",
		"It's not Noah's Ark.",
		"Veggie for me please.",
		"Tofu dog!",
		"My favourite is the Oroshi!",
	};
	
	/// <summary>
	/// Seven lines, index 26.
	/// </summary>
	private static string[] textPizza = new string[] {
		"Maybe it's from Pizza Planet.",
		"Ninja Pizza.\nPizza that vanish quickly without trace!",
		"Nom, nom, nom.",
		"You're not a delivery man, DAAD!",
		"30 minutes or it's late!",
		"30 minutes or it's free!",
		"Yum, yum!  Pizza!",
	};
	
	/// <summary>
	/// Seven lines, index 24.
	/// </summary>
	private static string[] textBurger = new string[] {
		"Where did the patty come from?",
		"It's fat, but it lacks bacon.",
		"Where's the bacon?!",
		"All this time and I haven't\nfound a single drive-thru.",
		"I love burgers ... really!",
		"Bacon aside,\nthis is the best burger I've ever had in my life.",
		"Veggie please!",
	};
	
	/// <summary>
	/// Nine lines, index 10.
	/// </summary>
	private static string[] textRing = new string[] {
		"Too bad it's not a power ring.",
		"There can only be one!",
		"With our powers combined ... !",
		"Wait, maybe is it actually a hairband?",
		"Hmm, no clue.",
		"I lost the carrot!",
		"A ring made of gold.",
		"Ring-a-ding-ding.",
		"A ringy for my dingy!",
	};
	
	/// <summary>
	/// Four lines, index 9; along with the necklace and pearls pools this is the smallest, so each
	/// line comes up one time in four and repeats are most frequent.
	/// </summary>
	private static string[] textEarrings = new string[] {
		"Probably shouldn't have\nthese on if I get rescued.",
		"I think they bring out my eyes.",
		"I'll have to pierce my ears\nbefore these are of any use.",
		"Lovely.",
	};
	
	/// <summary>
	/// Four lines, index 11.
	/// </summary>
	private static string[] textNecklace = new string[] {
		"Looks like a square opal and white gold chain.",
		"Looks like a princess needs to wear it.",
		"Could it really be the Amulet of Yendor?",
		"The greatest amulet ever!!",
	};
	
	/// <summary>
	/// Four lines, index 7.
	/// </summary>
	private static string[] textPearls = new string[] {
		"A lot of oysters must have given\ntheir lives to make this.",
		"WILMAAAAA!!!",
		"A giant bracelet ... weird.",
		"Where's Lisa?",
	};
	
	/// <summary>
	/// Six lines, index 6.
	/// </summary>
	private static string[] textFancyRing = new string[] {
		"It's so big you can skate on it!",
		"What a rock!",
		"I am going to get this on a mermaid's finger.",
		"I've never seen so many carats!",
		"For someone special.",
		"I hope this is conflict free.",
	};
	
	/// <summary>
	/// Ten lines, index 8.
	/// </summary>
	private static string[] textWatch = new string[] {
		"Time is what life is made of.",
		"It's all relative.",
		"Watch.",
		"It seems to be stuck.",
		"Watch it, buddy.",
		"Watch me",
		"Watch'er doing?",
		"Watch'er give me this for??",
		"It needs a GPS.",
		"Calling Kitt! Get me out of here!",
	};
	
	/// <summary>
	/// Seven lines, index 20.
	/// </summary>
	private static string[] textCoin = new string[] {
		"That is one good looking coin!",
		"You should see the other side!",
		"It's like looking in a mirror!",
		"Now that's just creepy.",
		"I hope it's chocolate!",
		"Ow.  It's not chocolate.",
		"In Johnny We Trust!",
	};
	
	/// <summary>
	/// Twelve lines, index 19.
	/// </summary>
	private static string[] textBills = new string[] {
		"Canadian dollars sure are more colourful!",
		"Mo' money, mo' problems.",
		"Cash.",
		"It's all about the Benjamins.",
		"Sure hope it's not counterfeit.",
		"Looks like I passed Go!",
		"Now I won't have to mortgage Baltic Avenue!",
		"Give me a hotel on Marvin Gardens.",
		"I'll buy four houses on Pennsylvania.",
		"Soon I'll have enough to buy a big new boat,\nlike Gideon Brown!",
		"It appears to be very clean and laundered.",
		"A stack of cash.",
	};
	
	/// <summary>
	/// Six lines, index 23.
	/// </summary>
	private static string[] textJewel = new string[] {
		"This must be what Jacques Clouseau\nis looking for.",
		"It makes my dookie twinkle!",
		"It looks like a paragon!",
		"THE TICKETS ARE NOW DIAMONDS!",
		"This has got to be worth more than\nthat dusty old lamp.",
		"Is it candy?",
	};
	
	/// <summary>
	/// Seven lines, index 18.
	/// </summary>
	private static string[] textGoldBars = new string[] {
		"I'm rich, dude!",
		"I got 5000PTAS.",
		"Needless to say, it's gold.",
		"Gold.  Fine Gold.",
		"Can't touch this, Midas!",
		"I'd better not eat them.",
		"These are weighing down the boat."
	};

	
	/// <summary>
	/// Seven lines, index 22.
	/// </summary>
	private static string[] textChalice = new string[] {
		"A movie told me it's not safe to drink from.",
		"An expensive cup with jewels.",
		"Made of gold.",
		"Fit for a king or queen!",
		"Treasure!",
		"This would go nice with a crown.",
		"A medieval wine chalice.",
	};
	
	/// <summary>
	/// Eight lines, index 21.
	/// </summary>
	private static string[] textCrown = new string[] {
		"Here we are... born to be kings...",
		"Ahh, I'll buy it at a high price!",
		"Look at me!  I'm the king of the castle!",
		"I wish Wilson was here to share it.",
		"King of the ocean!",
		"Master of the Seven Seas!!",
		"I always knew I was royalty.",
		"WIIILLLSONNNNN!",
	};
	
	/// <summary>
	/// Nineteen lines, the largest pool; index 30, the last case in GetText_Index.
	/// </summary>
	private static string[] textLock = new string[] {
		"Lock.",
		"Lock?",
		"It's a lock.",
		"Must be locked.",
		"Lockety, lock, lock.",
		"Padlock.",
		"A combination will do me no good.",
		"Where's the pick?",
		"That's what she said!",
		"Lock out with your lock out!",
		"Rock out with your lock out!",
		"Back off!  Get your own sandwich!",
		"This thing's on lock down!",
		"Somebody stole my bike!",
		"Oh, bother.",
		"Dude! Where's my key?",
		"I need Jill, the master of unlocking.",
		"I'm about to unleash a can of pick on this lock.",
		"I'm a bad mutha- Shut yo' lock.",
	};
	
	
	// Get methods
	public static string GetText_Banana() {
		// Unity's integer Random.Range excludes its upper bound, so with the eight banana lines
		// this yields an index from 0 to 7 and never runs past the end. Calls are independent, so
		// the same line can come back twice in a row.
		return textBanana[Random.Range(0, textBanana.Length)];
	}
	
	public static string GetText_Apple() {
		// Same pick as above: fourteen entries give an index from 0 to 13, each equally likely.
		return textApple[Random.Range(0, textApple.Length)];
	}
	
	public static string GetText_Grapes() {
		return textGrapes[Random.Range(0, textGrapes.Length)];
	}
	
	public static string GetText_Pineapple() {
		return textPineapple[Random.Range(0, textPineapple.Length)];
	}
	
	public static string GetText_Orange() {
		return textOrange[Random.Range(0, textOrange.Length)];
	}
	
	public static string GetText_Cherries() {
		return textCherries[Random.Range(0, textCherries.Length)];
	}
	
	public static string GetText_FancyRing() {
		return textFancyRing[Random.Range(0, textFancyRing.Length)];
	}
	
	public static string GetText_Pearls() {
		return textPearls[Random.Range(0, textPearls.Length)];
	}
	
	public static string GetText_Watch() {
		return textWatch[Random.Range(0, textWatch.Length)];
	}
	
	public static string GetText_Earrings() {
		return textEarrings[Random.Range(0, textEarrings.Length)];
	}
	
	public static string GetText_Ring() {
		return textRing[Random.Range(0, textRing.Length)];
	}
	
	public static string GetText_Necklace() {
		return textNecklace[Random.Range(0, textNecklace.Length)];
	}
	
	public static string GetText_BonBon() {
		return textBonBon[Random.Range(0, textBonBon.Length)];
	}

	public static string GetText_IceCream() {
		return textIceCream[Random.Range(0, textIceCream.Length)];
	}
	
	public static string GetText_Chocolate() {
		return textChocolate[Random.Range(0, textChocolate.Length)];
	}
	
	public static string GetText_Cake() {
		return textCake[Random.Range(0, textCake.Length)];
	}
	
	public static string GetText_Cupcake() {
		return textCupcake[Random.Range(0, textCupcake.Length)];
	}
	
	public static string GetText_Lollipop() {
		return textLollipop[Random.Range(0, textLollipop.Length)];
	}
	
	public static string GetText_GoldBars() {
		return textGoldBars[Random.Range(0, textGoldBars.Length)];
	}
	
	public static string GetText_Bills() {
		return textBills[Random.Range(0, textBills.Length)];
	}
	
	public static string GetText_Coin() {
		return textCoin[Random.Range(0, textCoin.Length)];
	}
	
	public static string GetText_Crown() {
		return textCrown[Random.Range(0, textCrown.Length)];
	}
	
	public static string GetText_Chalice() {
		return textChalice[Random.Range(0, textChalice.Length)];
	}
	
	public static string GetText_Jewel() {
		return textJewel[Random.Range(0, textJewel.Length)];
	}
	
	public static string GetText_Burger() {
		return textBurger[Random.Range(0, textBurger.Length)];
	}
	
	public static string GetText_Hotdog() {
		return textHotdog[Random.Range(0, textHotdog.Length)];
	}
	
	public static string GetText_Pizza() {
		return textPizza[Random.Range(0, textPizza.Length)];
	}
	
	public static string GetText_Fries() {
		return textFries[Random.Range(0, textFries.Length)];
	}
	
	public static string GetText_Chicken() {
		return textChicken[Random.Range(0, textChicken.Length)];
	}
	
	public static string GetText_Sushi() {
		return textSushi[Random.Range(0, textSushi.Length)];
	}
	
	public static string GetText_Lock() {
		// With nineteen entries the index runs from 0 to 18.
		return textLock[Random.Range(0, textLock.Length)];
	}
	
	public static string GetText_Index( int index ) {
		// Starts empty so that an index with no matching case, such as -1 or 31, leaves the switch
		// without assigning and the method returns an empty string instead of throwing.
		string returnString = string.Empty;
		
		// Numbering follows the order of the getters above, not the order the arrays are declared,
		// and comes in runs of six: 0–5 banana through cherries, 6–11 fancy ring through necklace,
		// 12–17 bon bon through lollipop, 18–23 gold bars through jewel, 24–29 burger through
		// sushi, and 30 is lock alone.
		switch( index ) {
		case 0:
			// Each case repeats the pick made by the matching getter rather than calling it, so
			// both routes give the same distribution; a new pool needs its own getter and its own
			// case here to be reachable both ways.
			returnString = textBanana[Random.Range(0, textBanana.Length)];
			break;
		case 1:
			returnString = textApple[Random.Range(0, textApple.Length)];
			break;
		case 2:
			returnString = textGrapes[Random.Range(0, textGrapes.Length)];
			break;
		case 3:
			returnString = textPineapple[Random.Range(0, textPineapple.Length)];
			break;
		case 4:
			returnString = textOrange[Random.Range(0, textOrange.Length)];
			break;
		case 5:
			// Index 5 is cherries although that array is declared first, because the case order
			// tracks the getters.
			returnString = textCherries[Random.Range(0, textCherries.Length)];
			break;
		case 6:
			returnString = textFancyRing[Random.Range(0, textFancyRing.Length)];
			break;
		case 7:
			returnString = textPearls[Random.Range(0, textPearls.Length)];
			break;
		case 8:
			returnString = textWatch[Random.Range(0, textWatch.Length)];
			break;
		case 9:
			returnString = textEarrings[Random.Range(0, textEarrings.Length)];
			break;
		case 10:
			returnString = textRing[Random.Range(0, textRing.Length)];
			break;
		case 11:
			returnString = textNecklace[Random.Range(0, textNecklace.Length)];
			break;
		case 12:
			returnString = textBonBon[Random.Range(0, textBonBon.Length)];
			break;
		case 13:
			returnString = textIceCream[Random.Range(0, textIceCream.Length)];
			break;
		case 14:
			returnString = textChocolate[Random.Range(0, textChocolate.Length)];
			break;
		case 15:
			returnString = textCake[Random.Range(0, textCake.Length)];
			break;
		case 16:
			returnString = textCupcake[Random.Range(0, textCupcake.Length)];
			break;
		case 17:
			returnString = textLollipop[Random.Range(0, textLollipop.Length)];
			break;
		case 18:
			returnString = textGoldBars[Random.Range(0, textGoldBars.Length)];
			break;
		case 19:
			returnString = textBills[Random.Range(0, textBills.Length)];
			break;
		case 20:
			returnString = textCoin[Random.Range(0, textCoin.Length)];
			break;
		case 21:
			returnString = textCrown[Random.Range(0, textCrown.Length)];
			break;
		case 22:
			returnString = textChalice[Random.Range(0, textChalice.Length)];
			break;
		case 23:
			returnString = textJewel[Random.Range(0, textJewel.Length)];
			break;
		case 24:
			returnString = textBurger[Random.Range(0, textBurger.Length)];
			break;
		case 25:
			returnString = textHotdog[Random.Range(0, textHotdog.Length)];
			break;
		case 26:
			returnString = textPizza[Random.Range(0, textPizza.Length)];
			break;
		case 27:
			returnString = textFries[Random.Range(0, textFries.Length)];
			break;
		case 28:
			returnString = textChicken[Random.Range(0, textChicken.Length)];
			break;
		case 29:
			returnString = textSushi[Random.Range(0, textSushi.Length)];
			break;
		case 30:
			// 30 is the highest index handled; the lock pool is reachable by number just like the
			// collectibles.
			returnString = textLock[Random.Range(0, textLock.Length)];
			break;
		}
		
		return returnString;
	}
}
