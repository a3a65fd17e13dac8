/*
 * Holds one player's saved progress: five high-score slots, a thirty-entry collection count table,
 * upgrade levels, ammo, coins, lifetime totals, purchase flags and tutorial flags. The purchase
 * helpers set a flag and raise stats. VerifyPurchases reapplies those stat changes for each flag
 * already set, and KingOfSevenSeasHelper runs every other helper in turn. Setting ammoLevel, and
 * calling MaximumJohnnyHelper, also pass the level to SuperBase.SetMaxAmmo, so that shared limit
 * follows this object. ScoreVO is the plain name, score and days record kept in the high-score
 * slots.
 */
using UnityEngine;

public class GameDataVO
{
    /// <summary>
    /// Fills every slot so callers never read a null score. Every collection entry starts at -1,
    /// which AddToCollection and IsCollected treat as never found, apart from a count of 0.
    /// </summary>
    public GameDataVO()
    {
        _highScores = new ScoreVO[5];
        for (int i = 0; i < 5; ++i)
        {
            _highScores[i] = new ScoreVO(string.Empty);
        }

        _collection = new int[30];
        for (int i = 0; i < 30; ++i)
        {
            _collection[i] = -1;
        }
    }
    public string primaryAccountID
    {
        get { return _primaryAccountID; }
        set { _primaryAccountID = value; }
    }

    /// <summary>
    /// The setter stores the caller's array as it is, so that array's length then decides which
    /// indexes SetScore accepts.
    /// </summary>
    public ScoreVO[] highScores
    {
        get {return _highScores;}
        set {_highScores = value;}

    }

    /// <summary>
    /// There is no setter, so entries change through the index-checked methods below or through
    /// writes to the returned array itself.
    /// </summary>
    public int[] collection
    {
        get { return _collection; }
    }

    public int maxHearts
    {
        get {return _maxHearts;}
        set {_maxHearts = value;}
    }

    public int ammoLevel
    {
        get {return _ammoLevel;}
        // Besides storing the level, it passes the level to SuperBase.SetMaxAmmo so the shared
        // limit changes with it.
        set
        {
            _ammoLevel = value;
            SuperBase.SetMaxAmmo(_ammoLevel);
        }
    }

    public long coins
    {
        get {return _coins;}
        set {_coins = value;}
    }

    public long ammoLaser
    {
        get{return _ammoLaser;}
        set{_ammoLaser = value;}
    }

    public int		laserSize
    {
        get{return _laserSize;}
        set{_laserSize = value;}
    }

    public int		laserDuration
    {
        get{return _laserDuration;}
        set{_laserDuration = value;}
    }
    public bool		superLaser
    {
        get{return _superLaser;}
        set{_superLaser = value;}
    }

    public long	ammoRemote
    {
        get{return _ammoRemote;}
        set{_ammoRemote = value;}
    }

    public long	ammoForce
    {
        get{return _ammoForce;}
        set{_ammoForce = value;}
    }

    public bool	removeAds
    {
        get{return _removeAds;}
        set{_removeAds = value;}
    }
    public bool	autoReload
    {
        get{return _autoReload;}
        set{_autoReload = value;}
    }
    public bool	doubleCoins
    {
        get{return _doubleCoins;}
        set{_doubleCoins = value;}
    }

    public bool	maximumJohnny
    {
        get{return _maximumJohnny;}
        set{_maximumJohnny = value;}
    }

    public bool	maximumSupers
    {
        get{return _maximumSupers;}
        set{_maximumSupers = value;}
    }

    public bool	kingOfSevenSeas
    {
        get{return _kingOfSevenSeas;}
        set{_kingOfSevenSeas = value;}
    }
    public double	lifetimeScore
    {
        get{return _lifetimeScore;}
        set{_lifetimeScore = value;}
    }

    public double lifetimeCoins
    {
        get{return _lifetimeCoins;}
        set{_lifetimeCoins = value;}
    }

    public bool	hasSaidFirstHello
    {
        get{return _hasSaidFirstHello;}
        set{_hasSaidFirstHello = value;}
    }
    public bool	hasEnteredShop
    {
        get{return _hasEnteredShop;}
        set{_hasEnteredShop = value;}
    }

    public bool	hasUpgradedHearts
    {
        get{return _hasUpgradedHearts;}
        set{_hasUpgradedHearts = value;}
    }
    public bool	hasSoldTreasure
    {
        get{return _hasSoldTreasure;}
        set{_hasSoldTreasure = value;}
    }
    public bool	hasSeenSupers
    {
        get{return _hasSeenSupers;}
        set{_hasSeenSupers = value;}
    }
    public bool	hasSeenUpgrades
    {
        get{return _hasSeenUpgrades;}
        set{_hasSeenUpgrades = value;}
    }

    public bool hasEncounteredChest
    {
        get{return _hasEncounteredChest;}
        set{_hasEncounteredChest = value;}
    }

    public bool	tutorialsComplete
    {
        get{return _tutorialsComplete;}
        set{_tutorialsComplete = value;}
    }
    public long	gamesPlayed
    {
        get{return _gamesPlayed;}
        set{_gamesPlayed = value;}
    }

    /// <summary>
    /// Clears only the six purchase flags. Stats the helpers already raised, such as hearts, ammo
    /// counts, laser size and coins, keep their values.
    /// </summary>
    public void ResetManagedPurchases()
    {
        _removeAds = false;
        _doubleCoins = false;
        _autoReload = false;
        _maximumJohnny = false;
        _maximumSupers = false;
        _kingOfSevenSeas = false;
    }

    /// <summary>
    /// An index outside the current array is ignored with no error.
    /// </summary>
    public void SetScore(int index, ScoreVO vo)
    {
        if(index >= 0 && index < _highScores.Length)
        {
            _highScores[index] = vo;
        }
    }

    /// <summary>
    /// An entry at -1 is first raised to 0, so adding 1 to a never-found item gives 1 rather than
    /// 0. An out-of-range index does nothing.
    /// </summary>
    public void AddToCollection(int index, int added)
    {
        if(index >= 0 && index < _collection.Length)
        {
            if(_collection[index] < 0)
            {
                _collection[index] = 0;
            }
            _collection[index] += added;
        }
    }

    /// <summary>
    /// Returns 0 for an out-of-range index but -1 for a valid never-found entry, so the two cases
    /// differ only for valid indexes.
    /// </summary>
    public int GetCollectionCount(int index)
    {
        if(index >= 0 && index < _collection.Length)
        {
            return _collection[index];
        }
        return 0;
    }

    public void SetCollection(int index, int val)
    {
        if(index >= 0 && index < _collection.Length)
        {
            _collection[index] = val;
        }
    }

    /// <summary>
    /// True only for counts above zero, so both -1 and 0 read as not collected.
    /// </summary>
    public bool IsCollected(int index)
    {
        if(index >= 0 && index < _collection.Length)
        {
            return _collection[index] > 0;
        }
        return false;
    }

    /// <summary>
    /// Adds to coins and laser ammo instead of setting them, so each call stacks another 50 coins
    /// and 10 laser ammo.
    /// </summary>
    public void UpgradePackHelper()
    {
        _coins += 50;
        _ammoLaser += 10;
        _removeAds = true;
    }

    public void CoinMultiplierHelper()
    {
        _doubleCoins = true;
    }

    /// <summary>
    /// Sets all three ammo counts to exactly 99 rather than adding to them.
    /// </summary>
    public void AutoReloadHelper()
    {
        _autoReload = true;
        _ammoLaser = 99;
        _ammoRemote = 99;
        _ammoForce = 99;
    }

    /// <summary>
    /// Writes _ammoLevel directly, which bypasses the property setter, so it calls
    /// SuperBase.SetMaxAmmo itself. Hearts and ammo level are fixed at 7.
    /// </summary>
    public void MaximumJohnnyHelper()
    {
        _maximumJohnny = true;
        _maxHearts = 7;
        _ammoLevel = 7;
        SuperBase.SetMaxAmmo(_ammoLevel);
    }

    public void MaximumSupersHelper()
    {
        _maximumSupers = true;
        _superLaser = true;
        _laserSize = 7;
        _laserDuration = 7;
    }

    /// <summary>
    /// Order matters: UpgradePackHelper adds 10 laser ammo, then AutoReloadHelper overwrites it
    /// with 99. For example, starting from 0 coins and 5 laser ammo, the result is 50 coins and 99
    /// laser ammo.
    /// </summary>
    public void KingOfSevenSeasHelper()
    {
        _kingOfSevenSeas = true;
        UpgradePackHelper();
        CoinMultiplierHelper();
        AutoReloadHelper();
        MaximumJohnnyHelper();
        MaximumSupersHelper();
    }

    /// <summary>
    /// Reapplies the stat effects of flags that are already true. When kingOfSevenSeas is set,
    /// UpgradePackHelper runs again inside it, so each call adds another 50 coins and 10 laser ammo
    /// before that ammo is reset to 99.
    /// </summary>
    public void VerifyPurchases()
    {
        if(autoReload)
        {
            AutoReloadHelper();
        }

        if(maximumJohnny)
        {
            MaximumJohnnyHelper();
        }

        if(maximumSupers)
        {
            MaximumSupersHelper();
        }

        if(kingOfSevenSeas)
        {
            KingOfSevenSeasHelper();
        }
    }

    public string GetPurchaseAnalytics()
    {
		return string.Empty;
    }

    /// <summary>
    /// Checks only the six menu flags; hasEncounteredChest and tutorialsComplete play no part.
    /// </summary>
    public bool HasSeenAllMenuTutorials()
    {
        return (hasSaidFirstHello && hasEnteredShop && hasUpgradedHearts && hasSoldTreasure && hasSeenSupers && hasSeenUpgrades);
    }

    private ScoreVO[] _highScores;
    private int[] _collection;
    private int _maxHearts;
    /// <summary>
    /// Ammo level, laser size and laser duration start at 1 rather than 0.
    /// </summary>
    private int _ammoLevel = 1;
    private long _coins;
    private long _ammoRemote;
    private long _ammoForce;
    private long _ammoLaser;
    private int 	_laserSize        = 1;
    private int 	_laserDuration    = 1;
    private bool 	_superLaser 	  = false;
    private bool _removeAds;
    private bool _doubleCoins;
    private bool _autoReload;
    private bool _maximumJohnny;
    private bool _maximumSupers;
    private bool _kingOfSevenSeas;
    private double _lifetimeScore;
    private double _lifetimeCoins;
    private bool _hasSaidFirstHello;
    private bool _hasEnteredShop;
    private bool _hasUpgradedHearts;
    private bool _hasSoldTreasure;
    private bool _hasSeenSupers;
    private bool _hasSeenUpgrades;
    private bool _hasEncounteredChest;
    private bool _tutorialsComplete;
    private long _gamesPlayed;
    private string _primaryAccountID = string.Empty;
}
    
public class ScoreVO
{
    /// <summary>
    /// All parameters are optional, so new ScoreVO() gives an empty name with score and days at 0.
    /// </summary>
    public ScoreVO(string n = "", int s = 0, int d = 0)
    {
        _name = n;
        _score = s;
        _days = d;
    }

    public string name
    {
        get{return _name;}
        set{_name = value;}
    }

    public int score
    {
        get{return _score;}
        set{_score = value;}
    }

    public int days
    {
        get{return _days;}
        set{_days = value;}
    }

    private int _score;
    private int _days;
    private string _name = string.Empty;
}
