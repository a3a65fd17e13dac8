/*
 * Keeps a fixed pool of 80 pop cans under this object and hands out free ones to spawn. Cans come
 * either as a spaced row along the track (the tuning and x-offset overloads) or as a burst thrown
 * from a world point with a randomized velocity (the origin overloads, which Pufferfish uses when
 * it dies). Both paths share the base class cursor _index. Each spawn advances the cursor past
 * active cans, wrapping at the end, and drops the spawn if every can is busy. Start fills the
 * pool, so it must run before any send.
 */
using UnityEngine;

public class PopCanManager : EntityManagerBase {
    /// <summary>
    /// Base launch velocity for bursts from an origin. Each component gets a random offset within
    /// plus or minus enemySpawnRange, so x = -300 with range 150 gives a value between -450 and
    /// -150.
    /// </summary>
    [SerializeField] private Vector2 enemySpawnVelocity = new Vector3(-300f, 800f);
    [SerializeField] private Vector2 enemySpawnRange = new Vector2(150f, 100f);
    public CoinYRange popCanFloatYRange;
    public float popCanCollectYOffset = 400f;

	// Use this for initialization
	public void Start() 
	{
		// Each can gets its own sprite depth, the pop can base depth plus its index, so
		// overlapping cans always draw in the same order.
		_entityList = new PopCan[80];
		
		for (int i = 0; i < _entityList.Length; i++) 
		{
			_entityList[i] = Instantiate(_entityPrefab, _initialPos, Quaternion.identity) as PopCan;
			_entityList[i].transform.parent = transform;
			_entityList[i].SetSpriteDepth((int)NGUIDepthHelper.Object_Depth.Depth_PopCan + i);
		}
	}

    public override void SendGroup(BaseVO[] voList, SpawnTuning tuning) 
    {
        // Cans in a row are spaced by groupSpawnSpacing. With a start offset of 0 and spacing 50,
        // three cans get offsets 0, 50 and 100.
        int xOffset = tuning.groupSpawnStartXOffset; 
        for (int i = 0; i < voList.Length; i++) 
        {
            SendSingle(voList[i], popCanCollectYOffset, xOffset);
            xOffset += tuning.groupSpawnSpacing;
        }

        // Records the time when the group delay ends, _groupSpawnDelay seconds from now.
        _groupSpawnTime = Time.time + _groupSpawnDelay;
    }

    public void SendGroup(Vector3 origin, int numCoins) 
    {
        // Nothing spawns when no normal coin value object is set.
        if (_normalCoin != null) 
        {
            SendGroup(_normalCoin, origin, numCoins);
        }
    }

    public void SendGroup(BaseVO vo, Vector3 origin, int numCoins) 
    {
        SendGroup(vo, origin, enemySpawnVelocity, enemySpawnRange, numCoins);
    }

    public void SendGroup(BaseVO vo, Vector3 origin, Vector2 spawnVelocity, Vector2 spawnVelocityRange, int numCoins) 
    {
        for (int i = 0; i < numCoins; i++) 
        {
            SendSingle(vo, origin, spawnVelocity, spawnVelocityRange);
        }
    }

    public void Send() 
    {
        // Returning on an empty list keeps the Random.Range call below from indexing into nothing.
        // The int Range excludes its upper bound, so the pick is always a valid index.
        if (_spawnTuning.voList.Count == 0) 
        {
            return;
        }

        SendSingle(_spawnTuning.voList[Random.Range(0, _spawnTuning.voList.Count)]);
    }

    public override void SendSingle(BaseVO vo) 
    {
        SendSingle(vo, popCanCollectYOffset, 0);
    }

    public void SendSingle(BaseVO vo, float collectYOffset, int xOffset) 
    {
        // Scans from the cursor for an inactive can, wrapping from the last slot to 0. If the scan
        // comes back to the starting slot, all 80 are active and the spawn is silently skipped. A
        // free slot at the cursor is used without moving it.
        int i = _index;

        while (_entityList[_index].IsActive()) 
        {            
            _index ++;
            _index = (_index >= _entityList.Length) ? 0 : _index;

            if (_index == i) 
            {
                return;
            }
        }



        (_entityList[_index] as PopCan).Send(vo, collectYOffset, xOffset);
    }

    public void SendSingle(BaseVO vo, Vector3 origin) 
    {
        SendSingle(vo, origin, enemySpawnVelocity, enemySpawnRange);
    }

    public void SendSingle(BaseVO vo, Vector3 origin, Vector2 spawnVelocity, Vector2 spawnVelocityRange) 
    {
        int i = _index;

        while (_entityList[_index].IsActive()) 
        {            
            _index ++;
            _index = (_index >= _entityList.Length) ? 0 : _index;

            if (_index == i) 
            {
                return;
            }
        }

        // Randomizes the launch velocity around the base value, one independent roll per axis.
        Vector3 velocity = spawnVelocity;
        velocity.x = velocity.x + Random.Range(-spawnVelocityRange.x, spawnVelocityRange.x);
        velocity.y = velocity.y + Random.Range(-spawnVelocityRange.y, spawnVelocityRange.y);
        // The float height is chosen at random between the range's min and max and handed to the
        // can.
        float tempYFloat = Random.Range(popCanFloatYRange.min, popCanFloatYRange.max);

        (_entityList[_index] as PopCan).Send(vo, origin, velocity, tempYFloat, popCanCollectYOffset);
    }
}
