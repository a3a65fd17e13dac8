/*
 * Loads the game's sound clips from Resources once, keeps them on one object that survives scene
 * loads, and hands them out through getter methods. The static instance property creates that
 * object on demand, Awake records it and marks it persistent, and Start caches the SfxManager
 * singleton. AwakeSfx is a coroutine that other code must start. It sets the per-group counts
 * through ManualSizes, allocates arrays of those lengths, and fills them one clip per frame,
 * passing each clip to the manager. It then bulk-loads the remaining groups from folders. Only
 * after all of that does IsSfxReady return true, so callers should check it before reading any
 * array.
 */
using UnityEngine;
using System.Collections;

public class SfxDataForever : MonoBehaviour
{
  /// <summary>
  /// Counts of numbered clips, one per group. Each stays 0 until ManualSizes runs, and AwakeSfx
  /// uses it both as its array's length and as its loading loop's upper bound.
  /// </summary>
  private int sfxAttackHitCoinSize;
  private int sfxAttackHitPufferSize;
  private int sfxAttackHitSeagullSize;
  private int sfxCarolinaHitSize;
  private int sfxCarolinaLeaveSize;
  private int sfxCarolinaKissSize;
  private int sfxCarolinaOfferSize;
  private int sfxCelebrationMusicSize;
  private int sfxChimeSize;
  private int sfxGuyCelebrateSize;
  private int sfxGuyDeathSize;
  private int sfxGuyDisgustSize;
  private int sfxGuyEffortSize;
  private int sfxGuyHurtSize;
  private int sfxGuyIdleBreathSize;
  private int sfxGuyIdleCalmSize;
  private int sfxGuyRockOutSize;
  private int sfxGuySnoreSize;
  private int sfxGuySwipeSize;
  private int sfxGuyWakeupSize;
  private int sfxGuyZapSize;
  private int sfxHeartbeatSize;
  private int sfxPaddleSize;
  private int sfxPufferDeflateSize;
  private int sfxPufferInflateSize;
  private int sfxSeagullPoopMissSize;
  private int sfxSharkChompSize;
  private int sfxSpeedPaddleSize;

  /// <summary>
  /// Arrays for the numbered groups, allocated in AwakeSfx from the counts above and filled in
  /// index order. They are null until then, and they stay null when sound is disabled.
  /// </summary>
  private AudioClip[] sfxAttackHitCoin;
  private AudioClip[] sfxAttackHitPuffer;
  private AudioClip[] sfxAttackHitSeagull;
  private AudioClip[] sfxCarolinaHit;
  private AudioClip[] sfxCarolinaLeave;
  private AudioClip[] sfxCarolinaKiss;
  private AudioClip[] sfxCarolinaOffer;
  private AudioClip[] sfxCelebrationMusic;
  private AudioClip[] sfxChime;
  private AudioClip[] sfxGuyCelebrate;
  private AudioClip[] sfxGuyDeath;
  private AudioClip[] sfxGuyDisgust;
  private AudioClip[] sfxGuyEffort;
  private AudioClip[] sfxGuyHurt;
  private AudioClip[] sfxGuyIdleBreath;
  private AudioClip[] sfxGuyIdleCalm;
  private AudioClip[] sfxGuyRockOut;
  private AudioClip[] sfxGuySnore;
  private AudioClip[] sfxGuySwipe;
  private AudioClip[] sfxGuyWakeup;
  private AudioClip[] sfxGuyZap;
  private AudioClip[] sfxHeartbeat;
  private AudioClip[] sfxPaddle;
  private AudioClip[] sfxPufferDeflate;
  private AudioClip[] sfxPufferInflate;
  private AudioClip[] sfxSeagullPoopMiss;
  private AudioClip[] sfxSharkChomp;
  private AudioClip[] sfxSpeedPaddle;
  /// <summary>
  /// Single clips loaded by exact name rather than as a numbered series, so they are plain fields
  /// instead of arrays.
  /// </summary>
  private AudioClip sfxFlyingHeartLoop;
  private AudioClip sfxGetHeart;

  /// <summary>
  /// Becomes true only at the end of AwakeSfx, after every array and single clip has been assigned.
  /// Awake resets it to false.
  /// </summary>
  private bool sfxAreReady = false;

  //// SfxManager class reference
  private SfxManager sfxManager;

  /// <summary>
  /// Groups loaded whole from folders with Resources.LoadAll, so each length comes from how many
  /// clips the folder holds rather than from a fixed count. A folder with no clips gives an empty
  /// array.
  /// </summary>
  private AudioClip[] attackHit;
  private AudioClip[] attackHitChest;
  private AudioClip[] attackHitJellyfish;
  private AudioClip[] attackHitMine;
  private AudioClip[] attackHitPiranha;
  private AudioClip[] attackSwing;
  private AudioClip[] chestCracking;
  private AudioClip[] chestSinking;
  private AudioClip[] coinCollect;
  private AudioClip[] gameoverEvilLaugh;
  private AudioClip[] gameoverTallyDays;
  private AudioClip[] jellyfishDeath;
  private AudioClip[] jumpHit;
  private AudioClip[] laserCharge;
  private AudioClip[] laserCooldown;
  private AudioClip[] laserFire;
  private AudioClip[] laserLoop;
  private AudioClip[] mineExplode;
  private AudioClip[] piranhaBite;
  private AudioClip[] piranhaChomp;
  private AudioClip[] piranhaEnterWater;
  private AudioClip[] piranhaLaunch;
  private AudioClip[] piranhaLeaveWater;
  private AudioClip[] piranhaLeadup;
  private AudioClip[] seagullPoop;
  private AudioClip[] seagullPoopDiscard;
  private AudioClip[] seagullPoopHit;
  private AudioClip[] seagullPoopWipe;
  private AudioClip[] sharkNomNomNom;
  private AudioClip[] waterAmbient;
  private AudioClip[] waterBoatLand;
  private AudioClip[] waterPush;
  private AudioClip[] waterSlosh;
  private AudioClip[] waterWave;
 
  //// Singleton Back Door
  // Protect from being re-instantiated when Scene changes
  public static SfxDataForever _instance = null;

  // Global point of access
  // CAUTION: This will auto-create the object on first access :)
  public static SfxDataForever instance
  {
    // AddComponent runs Awake before it returns, and at that moment _instance is still null, so
    // Awake already stores the new component. The assignment below then stores the same object
    // again. Reading this property therefore never returns null, but the first read yields a fresh
    // object whose arrays are empty until AwakeSfx runs.
    get
    {
      // Assign _instance on first access (if it's not already assigned)
      if (_instance == null)
      {
        // Create a GameObject
        GameObject obj = new GameObject("SfxDataForever");
        
        // Add the class as a Component
        // Call to Awake()
        _instance = obj.AddComponent<SfxDataForever>();
      }

      // Return the instance
      return _instance;
    }
  } 

  // Called by Unity automatically when object instantiates
  public void Awake()
  {
    // Keep reference stored in the back door
    if (_instance == null)
    {
      // Only the first component to wake is recorded. A later copy leaves _instance pointing at
      // the earlier one, though the later copy is still marked persistent below.
      _instance = this;
    }
    
    // Set this object to persist throughout scenes changes
    DontDestroyOnLoad(this);

    // No clips are loaded here, so readiness waits for AwakeSfx to finish.
    sfxAreReady = false;
  }

  //// Initialization
  public void Start()
  {
    if (sfxManager == null)
    {
      // Caches the manager so later code reads the field instead of the singleton getter.
      sfxManager = SfxManager.instance;
    }
  }

  /// <summary>
  /// Does nothing until passed to StartCoroutine. When SfxManager.DisableSound is true it exits at
  /// once, leaving every array null and IsSfxReady false. Otherwise each numbered clip takes one
  /// frame: with the counts in ManualSizes that is 178 frames, plus 2 for the heart clips. All the
  /// folder groups then load within one further frame.
  /// </summary>
  public IEnumerator AwakeSfx()
  {
    if (sfxManager == null)
    {
      // Repeats Start's check because the coroutine can be started before Start has run, and the
      // DisableSound read below needs the manager.
      sfxManager = SfxManager.instance;
    }

    // Load audio clips
    if (!sfxManager.DisableSound)
    {
      // Awakens AudioClips Sizes
      ManualSizes();
    
      // Allocation must follow ManualSizes. Before it runs, every count is 0, so these arrays
      // would be empty and the loops below would load nothing.
      sfxAttackHitCoin = new AudioClip[sfxAttackHitCoinSize];
      sfxAttackHitPuffer = new AudioClip[sfxAttackHitPufferSize];
      sfxAttackHitSeagull = new AudioClip[sfxAttackHitSeagullSize];
      sfxCarolinaHit = new AudioClip[sfxCarolinaHitSize];
      sfxCarolinaLeave = new AudioClip[sfxCarolinaLeaveSize];
      sfxCarolinaKiss = new AudioClip[sfxCarolinaKissSize];
      sfxCarolinaOffer = new AudioClip[sfxCarolinaOfferSize];
      sfxCelebrationMusic = new AudioClip[sfxCelebrationMusicSize];
      sfxChime = new AudioClip[sfxChimeSize];
      sfxGuyCelebrate = new AudioClip[sfxGuyCelebrateSize];
      sfxGuyDeath = new AudioClip[sfxGuyDeathSize];
      sfxGuyDisgust = new AudioClip[sfxGuyDisgustSize];
      sfxGuyEffort = new AudioClip[sfxGuyEffortSize];
      sfxGuyHurt = new AudioClip[sfxGuyHurtSize];
      sfxGuyIdleBreath = new AudioClip[sfxGuyIdleBreathSize];
      sfxGuyIdleCalm = new AudioClip[sfxGuyIdleCalmSize];
      sfxGuyRockOut = new AudioClip[sfxGuyRockOutSize];
      sfxGuySnore = new AudioClip[sfxGuySnoreSize];
      sfxGuySwipe = new AudioClip[sfxGuySwipeSize];
      sfxGuyWakeup = new AudioClip[sfxGuyWakeupSize];
      sfxGuyZap = new AudioClip[sfxGuyZapSize];
      sfxHeartbeat = new AudioClip[sfxHeartbeatSize];
      sfxPaddle = new AudioClip[sfxPaddleSize];
      sfxPufferDeflate = new AudioClip[sfxPufferDeflateSize];
      sfxPufferInflate = new AudioClip[sfxPufferInflateSize];
      sfxSeagullPoopMiss = new AudioClip[sfxSeagullPoopMissSize];
      sfxSharkChomp = new AudioClip[sfxSharkChompSize];
      sfxSpeedPaddle = new AudioClip[sfxSpeedPaddleSize];

      // Paired with PreloadVolume(false) at the end, so every PlaySfxForever call in between
      // happens while the manager is in this preload state.
      sfxManager.PreloadVolume(true);

      // Preloads First Grouping of Audio Clips
      for (int i = 0; i < sfxAttackHitCoinSize; i++)
      {
        // Builds the resource name from the group prefix plus a two-digit index. For example, i =
        // 0 gives attack_hit_coin00 and i = 2 gives attack_hit_coin02, while from 10 upward the
        // number is used as is, so i = 12 gives 12. Resources.Load returns null when no clip has
        // that name, and that null is what lands in the slot.
        sfxAttackHitCoin[i] = (AudioClip) Resources.Load ("Audio/attack_hit_coin" + 
          (i >= 10 ? i.ToString() : "0" + i.ToString()), typeof(AudioClip));
        // Each clip goes to the manager straight after loading, before the frame is given up.
        sfxManager.PlaySfxForever(sfxAttackHitCoin[i]);
        // Yielding after every clip spreads the work across frames, one clip each, instead of
        // loading everything in a single frame.
        yield return null;
      }
      for (int i = 0; i < sfxAttackHitPufferSize; i++)
      {
        sfxAttackHitPuffer[i] = (AudioClip) Resources.Load ("Audio/attack_hit_puffer" + 
          (i >= 10 ? i.ToString() : "0" + i.ToString()), typeof(AudioClip));
        sfxManager.PlaySfxForever(sfxAttackHitPuffer[i]);
        yield return null;
      }
      for (int i = 0; i < sfxAttackHitSeagullSize; i++)
      {
        sfxAttackHitSeagull[i] = (AudioClip) Resources.Load ("Audio/attack_hit_seagull" + 
          (i >= 10 ? i.ToString() : "0" + i.ToString()), typeof(AudioClip));
        sfxManager.PlaySfxForever(sfxAttackHitSeagull[i]);
        yield return null;
      }
      // The remaining numbered groups repeat this pattern. To add a group, add a count field, set
      // it in ManualSizes, allocate its array above and add a loop here with its file prefix.
      for (int i = 0; i < sfxCarolinaHitSize; i++)
      {
        sfxCarolinaHit[i] = (AudioClip) Resources.Load ("Audio/Carolina_hit" + 
          (i >= 10 ? i.ToString() : "0" + i.ToString()), typeof(AudioClip));
        sfxManager.PlaySfxForever(sfxCarolinaHit[i]);
        yield return null;
      }
      for (int i = 0; i < sfxCarolinaLeaveSize; i++)
      {
        sfxCarolinaLeave[i] = (AudioClip) Resources.Load ("Audio/Carolina_leave" + 
          (i >= 10 ? i.ToString() : "0" + i.ToString()), typeof(AudioClip));
        sfxManager.PlaySfxForever(sfxCarolinaLeave[i]);
        yield return null;
      }
      for (int i = 0; i < sfxCarolinaKissSize; i++)
      {
        sfxCarolinaKiss[i] = (AudioClip) Resources.Load ("Audio/Carolina_kiss" + 
          (i >= 10 ? i.ToString() : "0" + i.ToString()), typeof(AudioClip));
        sfxManager.PlaySfxForever(sfxCarolinaKiss[i]);
        yield return null;
      }
      for (int i = 0; i < sfxCarolinaOfferSize; i++)
      {
        sfxCarolinaOffer[i] = (AudioClip) Resources.Load ("Audio/Carolina_offer" + 
          (i >= 10 ? i.ToString() : "0" + i.ToString()), typeof(AudioClip));
        sfxManager.PlaySfxForever(sfxCarolinaOffer[i]);
        yield return null;
      }
      for (int i = 0; i < sfxCelebrationMusicSize; i++)
      {
        sfxCelebrationMusic[i] = (AudioClip) Resources.Load ("Audio/Celebration_music" + 
          (i >= 10 ? i.ToString() : "0" + i.ToString()), typeof(AudioClip));
        sfxManager.PlaySfxForever(sfxCelebrationMusic[i]);
        yield return null;
      }
      for (int i = 0; i < sfxChimeSize; i++)
      {
        sfxChime[i] = (AudioClip) Resources.Load ("Audio/chime" + 
          (i >= 10 ? i.ToString() : "0" + i.ToString()), typeof(AudioClip));
        sfxManager.PlaySfxForever(sfxChime[i]);
        yield return null;
      }
      for (int i = 0; i < sfxGuyCelebrateSize; i++)
      {
        sfxGuyCelebrate[i] = (AudioClip) Resources.Load ("Audio/guy_celebrate" + 
          (i >= 10 ? i.ToString() : "0" + i.ToString()), typeof(AudioClip));
        sfxManager.PlaySfxForever(sfxGuyCelebrate[i]);
        yield return null;
      }
      for (int i = 0; i < sfxGuyDeathSize; i++)
      {
        sfxGuyDeath[i] = (AudioClip) Resources.Load ("Audio/guy_death" + 
          (i >= 10 ? i.ToString() : "0" + i.ToString()), typeof(AudioClip));
        sfxManager.PlaySfxForever(sfxGuyDeath[i]);
        yield return null;
      }
      for (int i = 0; i < sfxGuyDisgustSize; i++)
      {
        sfxGuyDisgust[i] = (AudioClip) Resources.Load ("Audio/guy_disgust" + 
          (i >= 10 ? i.ToString() : "0" + i.ToString()), typeof(AudioClip));
        sfxManager.PlaySfxForever(sfxGuyDisgust[i]);
        yield return null;
      }
      // The largest group has 40 clips, guy_effort00 through guy_effort39, so this loop alone
      // spans 40 frames.
      for (int i = 0; i < sfxGuyEffortSize; i++)
      {
        sfxGuyEffort[i] = (AudioClip) Resources.Load ("Audio/guy_effort" + 
          (i >= 10 ? i.ToString() : "0" + i.ToString()), typeof(AudioClip));
        sfxManager.PlaySfxForever(sfxGuyEffort[i]);
        yield return null;
      }
      for (int i = 0; i < sfxGuyHurtSize; i++)
      {
        sfxGuyHurt[i] = (AudioClip) Resources.Load ("Audio/guy_hurt" + 
          (i >= 10 ? i.ToString() : "0" + i.ToString()), typeof(AudioClip));
        sfxManager.PlaySfxForever(sfxGuyHurt[i]);
        yield return null;
      }
      for (int i = 0; i < sfxGuyIdleBreathSize; i++)
      {
        sfxGuyIdleBreath[i] = (AudioClip) Resources.Load ("Audio/guy_idle_breath" + 
          (i >= 10 ? i.ToString() : "0" + i.ToString()), typeof(AudioClip));
        sfxManager.PlaySfxForever(sfxGuyIdleBreath[i]);
        yield return null;
      }
      for (int i = 0; i < sfxGuyIdleCalmSize; i++)
      {
        sfxGuyIdleCalm[i] = (AudioClip) Resources.Load ("Audio/guy_idle_calm" + 
          (i >= 10 ? i.ToString() : "0" + i.ToString()), typeof(AudioClip));
        sfxManager.PlaySfxForever(sfxGuyIdleCalm[i]);
        yield return null;
      }
      for (int i = 0; i < sfxGuyRockOutSize; i++)
      {
        sfxGuyRockOut[i] = (AudioClip) Resources.Load ("Audio/guy_rock_out" + 
          (i >= 10 ? i.ToString() : "0" + i.ToString()), typeof(AudioClip));
        sfxManager.PlaySfxForever(sfxGuyRockOut[i]);
        yield return null;
      }
      for (int i = 0; i < sfxGuySnoreSize; i++)
      {
        sfxGuySnore[i] = (AudioClip) Resources.Load ("Audio/guy_snore" + 
          (i >= 10 ? i.ToString() : "0" + i.ToString()), typeof(AudioClip));
        sfxManager.PlaySfxForever(sfxGuySnore[i]);
        yield return null;
      }
      // Loads 28 clips, guy_swipe00 to guy_swipe27; indices from 10 up take the unpadded branch.
      for (int i = 0; i < sfxGuySwipeSize; i++)
      {
        sfxGuySwipe[i] = (AudioClip) Resources.Load ("Audio/guy_swipe" + 
          (i >= 10 ? i.ToString() : "0" + i.ToString()), typeof(AudioClip));
        sfxManager.PlaySfxForever(sfxGuySwipe[i]);
        yield return null;
      }
      for (int i = 0; i < sfxGuyWakeupSize; i++)
      {
        sfxGuyWakeup[i] = (AudioClip) Resources.Load ("Audio/guy_wakeup" + 
          (i >= 10 ? i.ToString() : "0" + i.ToString()), typeof(AudioClip));
        sfxManager.PlaySfxForever(sfxGuyWakeup[i]);
        yield return null;
      }
      for (int i = 0; i < sfxGuyZapSize; i++)
      {
        sfxGuyZap[i] = (AudioClip) Resources.Load ("Audio/guy_zap" + 
          (i >= 10 ? i.ToString() : "0" + i.ToString()), typeof(AudioClip));
        sfxManager.PlaySfxForever(sfxGuyZap[i]);
        yield return null;
      }
      for (int i = 0; i < sfxHeartbeatSize; i++)
      {
        sfxHeartbeat[i] = (AudioClip) Resources.Load ("Audio/heartbeat" + 
          (i >= 10 ? i.ToString() : "0" + i.ToString()), typeof(AudioClip));
        sfxManager.PlaySfxForever(sfxHeartbeat[i]);
        yield return null;
      }
      for (int i = 0; i < sfxPaddleSize; i++)
      {
        sfxPaddle[i] = (AudioClip) Resources.Load ("Audio/paddle" + 
          (i >= 10 ? i.ToString() : "0" + i.ToString()), typeof(AudioClip));
        sfxManager.PlaySfxForever(sfxPaddle[i]);
        yield return null;
      }
      for (int i = 0; i < sfxPufferDeflateSize; i++)
      {
        // Same pattern split over three lines. The prefix and index still join into one name such
        // as puffer_deflate00.
        sfxPufferDeflate[i] = (AudioClip) Resources.Load 
          ("Audio/puffer_deflate" + 
          (i >= 10 ? i.ToString() : "0" + i.ToString()), typeof(AudioClip));
        sfxManager.PlaySfxForever(sfxPufferDeflate[i]);
        yield return null;
      }
      for (int i = 0; i < sfxPufferInflateSize; i++)
      {
        sfxPufferInflate[i] = (AudioClip) Resources.Load 
          ("Audio/puffer_inflate" + 
          (i >= 10 ? i.ToString() : "0" + i.ToString()), typeof(AudioClip));
        sfxManager.PlaySfxForever(sfxPufferInflate[i]);
        yield return null;
      }
      for (int i = 0; i < sfxSeagullPoopMissSize; i++)
      {
        sfxSeagullPoopMiss[i] = (AudioClip) Resources.Load 
          ("Audio/seagull_poop_miss" + 
          (i >= 10 ? i.ToString() : "0" + i.ToString()), typeof(AudioClip));
        sfxManager.PlaySfxForever(sfxSeagullPoopMiss[i]);
        yield return null;
      }
      for (int i = 0; i < sfxSharkChompSize; i++)
      {
        sfxSharkChomp[i] = (AudioClip) Resources.Load ("Audio/shark_chomp" + 
          (i >= 10 ? i.ToString() : "0" + i.ToString()), typeof(AudioClip));
        sfxManager.PlaySfxForever(sfxSharkChomp[i]);
        yield return null;
      }
      for (int i = 0; i < sfxSpeedPaddleSize; i++)
      {
        sfxSpeedPaddle[i] = (AudioClip) Resources.Load ("Audio/speed_paddle" + 
          (i >= 10 ? i.ToString() : "0" + i.ToString()), typeof(AudioClip));
        sfxManager.PlaySfxForever(sfxSpeedPaddle[i]);
        yield return null;
      }
      
      // Preloads Following Audio Clips
      sfxFlyingHeartLoop = (AudioClip) Resources.Load ("Audio/flying_heart_loop", typeof(AudioClip));
      sfxManager.PlaySfxForever(sfxFlyingHeartLoop);
      // Each single clip also gets its own frame before the folder loads begin.
      yield return null;

      sfxGetHeart = (AudioClip) Resources.Load ("Audio/get_heart", typeof(AudioClip));
      sfxManager.PlaySfxForever(sfxGetHeart);
      yield return null;
    
      // LoadAll treats the path as a folder (or a single asset) and returns an Object array, and
      // ConvertAll casts each entry so the field receives a typed AudioClip array. No step in this
      // block yields, so every folder group loads in the same frame. None of these clips is passed
      // to PlaySfxForever.
      attackHit = System.Array.ConvertAll(Resources.LoadAll ("Audio/attack_hit", typeof(AudioClip)), 
        o => (AudioClip) o);
      attackHitChest = System.Array.ConvertAll(Resources.LoadAll ("Audio/attack_hit_chest", 
        typeof(AudioClip)), o => (AudioClip) o);
      attackHitJellyfish = System.Array.ConvertAll(Resources.LoadAll ("Audio/attack_hit_jellyfish", 
        typeof(AudioClip)), o => (AudioClip) o);
      attackHitMine = System.Array.ConvertAll(Resources.LoadAll ("Audio/attack_hit_mine", 
        typeof(AudioClip)), o => (AudioClip) o);
      attackHitPiranha = System.Array.ConvertAll(Resources.LoadAll ("Audio/attack_hit_piranha", 
        typeof(AudioClip)), o => (AudioClip) o);
      attackSwing = System.Array.ConvertAll(Resources.LoadAll ("Audio/attack_swing", 
        typeof(AudioClip)), o => (AudioClip) o);
      chestCracking = System.Array.ConvertAll(Resources.LoadAll ("Audio/chest_cracking", 
        typeof(AudioClip)), o => (AudioClip) o);
      chestSinking = System.Array.ConvertAll(Resources.LoadAll ("Audio/chest_sinking", 
        typeof(AudioClip)), o => (AudioClip) o);
      coinCollect = System.Array.ConvertAll(Resources.LoadAll ("Audio/coin_collect", 
        typeof(AudioClip)), o => (AudioClip) o);
      gameoverEvilLaugh = System.Array.ConvertAll(Resources.LoadAll 
        ("Audio/gameover_evilLaugh", typeof(AudioClip)), o => (AudioClip) o);
      gameoverTallyDays = System.Array.ConvertAll(Resources.LoadAll ("Audio/gameover_tallyDays", 
        typeof(AudioClip)), o => (AudioClip) o);
      jellyfishDeath = System.Array.ConvertAll(Resources.LoadAll ("Audio/jellyfish_death", 
        typeof(AudioClip)), o => (AudioClip) o);
      jumpHit = System.Array.ConvertAll(Resources.LoadAll ("Audio/jump_hit", 
        typeof(AudioClip)), o => (AudioClip) o);
      laserCharge = System.Array.ConvertAll(Resources.LoadAll ("Audio/laser_charge", 
        typeof(AudioClip)), o => (AudioClip) o);
      laserCooldown = System.Array.ConvertAll(Resources.LoadAll ("Audio/laser_cooldown", 
        typeof(AudioClip)), o => (AudioClip) o);
      laserFire = System.Array.ConvertAll(Resources.LoadAll ("Audio/laser_fire", 
        typeof(AudioClip)), o => (AudioClip) o);
      laserLoop = System.Array.ConvertAll(Resources.LoadAll ("Audio/laser_loop", 
        typeof(AudioClip)), o => (AudioClip) o);
      mineExplode = System.Array.ConvertAll(Resources.LoadAll ("Audio/mine_explode", 
        typeof(AudioClip)), o => (AudioClip) o);
      piranhaBite = System.Array.ConvertAll(Resources.LoadAll ("Audio/piranha_bite", 
        typeof(AudioClip)), o => (AudioClip) o);
      piranhaChomp = System.Array.ConvertAll(Resources.LoadAll ("Audio/piranha_chomp", 
        typeof(AudioClip)), o => (AudioClip) o);
      piranhaEnterWater = System.Array.ConvertAll(Resources.LoadAll 
        ("Audio/piranha_enterWater", typeof(AudioClip)), o => (AudioClip) o);
      piranhaLaunch = System.Array.ConvertAll(Resources.LoadAll ("Audio/piranha_launch", 
        typeof(AudioClip)), o => (AudioClip) o);
      piranhaLeaveWater = System.Array.ConvertAll(Resources.LoadAll 
        ("Audio/piranha_leaveWater", typeof(AudioClip)), o => (AudioClip) o);
      piranhaLeadup = System.Array.ConvertAll(Resources.LoadAll ("Audio/piranha_leadup", 
        typeof(AudioClip)), o => (AudioClip) o);
      seagullPoop = System.Array.ConvertAll(Resources.LoadAll ("Audio/seagull_poop", 
        typeof(AudioClip)), o => (AudioClip) o);
      seagullPoopDiscard = System.Array.ConvertAll(Resources.LoadAll ("Audio/seagull_poop_discard", 
        typeof(AudioClip)), o => (AudioClip) o);
      seagullPoopHit = System.Array.ConvertAll(Resources.LoadAll ("Audio/seagull_poop_hit", 
        typeof(AudioClip)), o => (AudioClip) o);
      seagullPoopWipe = System.Array.ConvertAll(Resources.LoadAll ("Audio/seagull_poop_wipe", 
        typeof(AudioClip)), o => (AudioClip) o);
      sharkNomNomNom = System.Array.ConvertAll(Resources.LoadAll ("Audio/shark_nomnomnom", 
        typeof(AudioClip)), o => (AudioClip) o);
      // As with the rest of this block, the array length follows the folder's contents, so adding
      // a clip file to the folder needs no code change here.
      waterAmbient = System.Array.ConvertAll(Resources.LoadAll ("Audio/water_ambient", 
        typeof(AudioClip)), o => (AudioClip) o);
      waterBoatLand = System.Array.ConvertAll(Resources.LoadAll ("Audio/water_boat_land", 
        typeof(AudioClip)), o => (AudioClip) o);
      waterPush = System.Array.ConvertAll(Resources.LoadAll ("Audio/water_push", 
        typeof(AudioClip)), o => (AudioClip) o);
      waterSlosh = System.Array.ConvertAll(Resources.LoadAll ("Audio/water_slosh", 
        typeof(AudioClip)), o => (AudioClip) o);
      waterWave = System.Array.ConvertAll(Resources.LoadAll ("Audio/water_wave", 
        typeof(AudioClip)), o => (AudioClip) o);

      // Set only after every group has been assigned, so a caller who sees true can read any
      // getter. The manager's preload state ends right after.
      sfxAreReady = true;
      sfxManager.PreloadVolume(false);
    }
  }

  // Set Manual Sizes
  public void ManualSizes()
  {
    // Each count must match the numbered files present. A count of 3 loads indices 00 to 02, a
    // file beyond the count is never loaded, and a count above the files available leaves null
    // entries at the end of the array.
    sfxAttackHitCoinSize = 3;
    sfxAttackHitPufferSize = 2;
    sfxAttackHitSeagullSize = 1;
    sfxCarolinaHitSize = 3;
    sfxCarolinaKissSize = 2;
    sfxCarolinaLeaveSize = 8;
    // With 11 clips the indices run 00 to 10, so the last name uses the unpadded form 10.
    sfxCarolinaOfferSize = 11;
    sfxCelebrationMusicSize = 1;
    sfxChimeSize = 6;
    sfxGuyCelebrateSize = 5;
    sfxGuyDeathSize = 4;
    sfxGuyDisgustSize = 5;
    sfxGuyEffortSize = 40;
    sfxGuyHurtSize = 4;
    sfxGuyIdleBreathSize = 12;
    sfxGuyIdleCalmSize = 3;
    sfxGuyRockOutSize = 12;
    sfxGuySnoreSize = 11;
    sfxGuySwipeSize = 28;
    sfxGuyWakeupSize = 4;
    sfxGuyZapSize = 3;
    // A group with a count of 1 loads only its 00 file.
    sfxHeartbeatSize = 1;
    sfxPaddleSize = 1;
    sfxPufferDeflateSize = 1;
    sfxPufferInflateSize = 1;
    sfxSeagullPoopMissSize = 2;
    sfxSharkChompSize = 1;
    sfxSpeedPaddleSize = 3;
  }

  // Force Single Audio Grouping Sizes (only for testing)
  public void ForceOneSize()
  {
    // Sets most counts to 1 so each numbered group would hold only its 00 clip, while the two idle
    // groups keep 12 and 3. AwakeSfx calls ManualSizes right before allocating, so counts set here
    // earlier are overwritten. If this runs afterward, the size getters report these values while
    // the arrays keep their allocated lengths.
    sfxAttackHitCoinSize = 1;
    sfxAttackHitPufferSize = 1;
    sfxAttackHitSeagullSize = 1;
    sfxCarolinaHitSize = 1;
    sfxCarolinaKissSize = 1;
    sfxCarolinaLeaveSize = 1;
    sfxCarolinaOfferSize = 1;
    sfxCelebrationMusicSize = 1;
    sfxChimeSize = 1;
    sfxGuyCelebrateSize = 1;
    sfxGuyDeathSize = 1;
    sfxGuyDisgustSize = 1;
    sfxGuyEffortSize = 1;
    sfxGuyHurtSize = 1;
    sfxGuyIdleBreathSize = 12;
    sfxGuyIdleCalmSize = 3;
    sfxGuyRockOutSize = 1;
    sfxGuySnoreSize = 1;
    sfxGuySwipeSize = 1;
    sfxGuyWakeupSize = 1;
    sfxGuyZapSize = 1;
    sfxHeartbeatSize = 1;
    sfxPaddleSize = 1;
    sfxPufferDeflateSize = 1;
    sfxPufferInflateSize = 1;
    sfxSeagullPoopMissSize = 1;
    sfxSharkChompSize = 1;
    sfxSpeedPaddleSize = 1;
  }
  
  // Accessors for numerous size
  public AudioClip[] GetSfxAttackHitCoin()
  {
    // Returns the stored array reference itself, so callers share it with this object and any
    // change to its elements is seen everywhere. It is null until AwakeSfx allocates it, and
    // partly filled while loading is still under way.
    return sfxAttackHitCoin;
  }
  public int GetSfxAttackHitCoinSize()
  {
    // Returns the count set by ManualSizes, which equals this group's array length once AwakeSfx
    // has allocated it. It reads 0 before ManualSizes runs.
    return sfxAttackHitCoinSize;
  }
  public AudioClip[] GetSfxAttackHitPuffer()
  {
    return sfxAttackHitPuffer;
  }
  public int GetSfxAttackHitPufferSize()
  {
    return sfxAttackHitPufferSize;
  }
  public AudioClip[] GetSfxAttackHitSeagull()
  {
    return sfxAttackHitSeagull;
  }
  public int GetSfxAttackHitSeagullSize()
  {
    return sfxAttackHitSeagullSize;
  }
  public AudioClip[] GetSfxCarolinaHit()
  {
    return sfxCarolinaHit;
  }
  public int GetSfxCarolinaHitSize()
  {
    return sfxCarolinaHitSize;
  }
  public AudioClip[] GetSfxCarolinaLeave()
  {
    return sfxCarolinaLeave;
  }
  public int GetSfxCarolinaLeaveSize()
  {
    return sfxCarolinaLeaveSize;
  }
  public AudioClip[] GetSfxCarolinaKiss()
  {
    return sfxCarolinaKiss;
  }
  public int GetSfxCarolinaKissSize()
  {
    return sfxCarolinaKissSize;
  }
  public AudioClip[] GetSfxCarolinaOffer()
  {
    return sfxCarolinaOffer;
  }
  public int GetSfxCarolinaOfferSize()
  {
    return sfxCarolinaOfferSize;
  }
  public AudioClip[] GetSfxCelebrationMusic()
  {
    return sfxCelebrationMusic;
  }
  public int GetSfxCelebrationMusicSize()
  {
    return sfxCelebrationMusicSize;
  }
  public AudioClip[] GetSfxChime()
  {
    return sfxChime;
  }
  public int GetSfxChimeSize()
  {
    return sfxChimeSize;
  }
  public AudioClip GetSfxFlyingHeartLoop()
  {
    // Null until AwakeSfx reaches the heart clips, or if no clip has that exact name.
    return sfxFlyingHeartLoop;
  }
  public AudioClip GetSfxGetHeart()
  {
    return sfxGetHeart;
  }
  public AudioClip[] GetSfxGuyCelebrate()
  {
    return sfxGuyCelebrate;
  }
  public int GetSfxGuyCelebrateSize()
  {
    return sfxGuyCelebrateSize;
  }
  public AudioClip[] GetSfxGuyDeath()
  {
    return sfxGuyDeath;
  }
  public int GetSfxGuyDeathSize()
  {
    return sfxGuyDeathSize;
  }
  public AudioClip[] GetSfxGuyDisgust()
  {
    return sfxGuyDisgust;
  }
  public int GetSfxGuyDisgustSize()
  {
    return sfxGuyDisgustSize;
  }
  public AudioClip[] GetSfxGuyEffort()
  {
    return sfxGuyEffort;
  }
  public int GetSfxGuyEffortSize()
  {
    return sfxGuyEffortSize;
  }
  public AudioClip[] GetSfxGuyHurt()
  {
    return sfxGuyHurt;
  }
  public int GetSfxGuyHurtSize()
  {
    return sfxGuyHurtSize;
  }
  public AudioClip[] GetSfxGuyIdleBreath()
  {
    return sfxGuyIdleBreath;
  }
  public int GetSfxGuyIdleBreathSize()
  {
    return sfxGuyIdleBreathSize;
  }
  public AudioClip[] GetSfxGuyIdleCalm()
  {
    // The array has 3 entries under ManualSizes, and ForceOneSize also leaves this count at 3.
    return sfxGuyIdleCalm;
  }
  public int GetSfxGuyIdleCalmSize()
  {
    return sfxGuyIdleCalmSize;
  }
  public AudioClip[] GetSfxGuyRockOut()
  {
    return sfxGuyRockOut;
  }
  public int GetSfxGuyRockOutSize()
  {
    return sfxGuyRockOutSize;
  }
  public AudioClip[] GetSfxGuySnore()
  {
    return sfxGuySnore;
  }
  public int GetSfxGuySnoreSize()
  {
    return sfxGuySnoreSize;
  }
  public AudioClip[] GetSfxGuySwipe()
  {
    return sfxGuySwipe;
  }
  public int GetSfxGuySwipeSize()
  {
    return sfxGuySwipeSize;
  }
  public AudioClip[] GetSfxGuyWakeup()
  {
    return sfxGuyWakeup;
  }
  public int GetSfxGuyWakeupSize()
  {
    return sfxGuyWakeupSize;
  }
  public AudioClip[] GetSfxGuyZap()
  {
    return sfxGuyZap;
  }
  public int GetSfxGuyZapSize()
  {
    return sfxGuyZapSize;
  }
  public AudioClip[] GetSfxHeartbeat()
  {
    return sfxHeartbeat;
  }
  public int GetSfxHeartbeatSize()
  {
    return sfxHeartbeatSize;
  }
  public AudioClip[] GetSfxPaddle()
  {
    return sfxPaddle;
  }
  public int GetSfxPaddleSize()
  {
    return sfxPaddleSize;
  }
  public AudioClip[] GetSfxPufferDeflate()
  {
    return sfxPufferDeflate;
  }
  public int GetSfxPufferDeflateSize()
  {
    return sfxPufferDeflateSize;
  }
  public AudioClip[] GetSfxPufferInflate()
  {
    return sfxPufferInflate;
  }
  public int GetSfxPufferInflateSize()
  {
    return sfxPufferInflateSize;
  }
  public AudioClip[] GetSfxSeagullPoopMiss()
  {
    return sfxSeagullPoopMiss;
  }
  public int GetSfxSeagullPoopMissSize()
  {
    return sfxSeagullPoopMissSize;
  }
  public AudioClip[] GetSfxSharkChomp()
  {
    return sfxSharkChomp;
  }
  public int GetSfxSharkChompSize()
  {
    return sfxSharkChompSize;
  }
  public AudioClip[] GetSfxSpeedPaddle()
  {
    return sfxSpeedPaddle;
  }
  public int GetSfxSpeedPaddleSize()
  {
    return sfxSpeedPaddleSize;
  }
  public bool IsSfxReady()
  {
    // True only once AwakeSfx has finished. It stays false when sound is disabled, since the
    // loading branch never runs.
    return sfxAreReady;
  }
  public AudioClip[] GetAttackHit()
  {
    // Folder-loaded groups are null until the last stage of AwakeSfx, which assigns them all in
    // one frame. Their lengths come from the folders, and they have no matching size getters.
    return attackHit;
  }
  public AudioClip[] GetAttackHitChest()
  {
    return attackHitChest;
  }
  public AudioClip[] GetAttackHitJellyfish()
  {
    return attackHitJellyfish;
  }
  public AudioClip[] GetAttackHitMine()
  {
    return attackHitMine;
  }
  public AudioClip[] GetAttackHitPiranha()
  {
    return attackHitPiranha;
  }
  public AudioClip[] GetAttackSwing()
  {
    return attackSwing;
  }
  public AudioClip[] GetChestCracking()
  {
    return chestCracking;
  }
  public AudioClip[] GetChestSinking()
  {
    return chestSinking;
  }
  public AudioClip[] GetCoinCollect()
  {
    return coinCollect;
  }
  public AudioClip[] GetGameoverEvilLaugh()
  {
    return gameoverEvilLaugh;
  }
  public AudioClip[] GetGameoverTallyDays()
  {
    return gameoverTallyDays;
  }
  public AudioClip[] GetJellyfishDeath()
  {
    return jellyfishDeath;
  }
  public AudioClip[] GetJumpHit()
  {
    return jumpHit;
  }
  public AudioClip[] GetLaserCharge()
  {
    return laserCharge;
  }
  public AudioClip[] GetLaserCooldown()
  {
    return laserCooldown;
  }
  public AudioClip[] GetLaserFire()
  {
    return laserFire;
  }
  public AudioClip[] GetLaserLoop()
  {
    return laserLoop;
  }
  public AudioClip[] GetMineExplode()
  {
    return mineExplode;
  }
  public AudioClip[] GetPiranhaBite()
  {
    return piranhaBite;
  }
  public AudioClip[] GetPiranhaChomp()
  {
    return piranhaChomp;
  }
  public AudioClip[] GetPiranhaEnterWater()
  {
    return piranhaEnterWater;
  }
  public AudioClip[] GetPiranhaLaunch()
  {
    return piranhaLaunch;
  }
  public AudioClip[] GetPiranhaLeaveWater()
  {
    return piranhaLeaveWater;
  }
  public AudioClip[] GetPiranhaLeadup()
  {
    return piranhaLeadup;
  }
  public AudioClip[] GetSeagullPoop()
  {
    return seagullPoop;
  }
  public AudioClip[] GetSeagullPoopDiscard()
  {
    return seagullPoopDiscard;
  }
  public AudioClip[] GetSeagullPoopHit()
  {
    return seagullPoopHit;
  }
  public AudioClip[] GetSeagullPoopWipe()
  {
    return seagullPoopWipe;
  }
  public AudioClip[] GetSharkNomNomNom()
  {
    return sharkNomNomNom;
  }
  public AudioClip[] GetWaterAmbient()
  {
    return waterAmbient;
  }
  public AudioClip[] GetWaterBoatLand()
  {
    return waterBoatLand;
  }
  public AudioClip[] GetWaterPush()
  {
    return waterPush;
  }
  public AudioClip[] GetWaterSlosh()
  {
    return waterSlosh;
  }
  public AudioClip[] GetWaterWave()
  {
    // This is the last folder group. Like the others, read it only once IsSfxReady is true, since
    // it is assigned in the final frame of loading.
    return waterWave;
  }
}
