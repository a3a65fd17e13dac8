using UnityEngine;

// The pool and spawner of one kind of entity. The subclasses fill the pool in Start; each wave gives the spawn
// tuning (SetSpawnData): singles are sent spawnPerSecond times a second (scaled by the difficulty factor) and,
// with group spawning on, up to groupSpawnMaximum groups of groupSpawnNumber, one every groupSpawnDuration seconds.
public class EntityManagerBase : MonoBehaviour
{
	public BaseVO[] voTuningList;

	[SerializeField] protected EntityBase _entityPrefab;
	[SerializeField] protected Vector3 _initialPos = new Vector3(-12000.0f, 0.0f, 0.0f);
	[SerializeField] protected CoinVO _normalCoin;

	protected EntityBase[] _entityList;
	protected int _index;
	protected float _difficultyFactor = 1.0f;
	protected SpawnTuning _spawnTuning;
	protected float _groupSpawnTime;
	protected float _groupSpawnDelay;

	private BaseVO[] _spawnList = new BaseVO[0];
	private bool _spawnEnabled = true;
	private bool _poolReset = false;
	private float _spawnTime;

	public void SetSpawnData(BaseVO[] voList, SpawnTuning tuning, float difficultyFactor, float waveDuration, bool spawnEnabled)
	{
		_spawnList = voList;
		_spawnTuning = tuning;
		_difficultyFactor = difficultyFactor;
		_spawnEnabled = spawnEnabled;
		_spawnTime = 0.0f;
		_groupSpawnDelay = tuning.groupSpawnDuration > 0.0f ? tuning.groupSpawnDuration : waveDuration / Mathf.Max(1, tuning.groupSpawnMaximum);
		_groupSpawnTime = Time.time;
		tuning.groupSpawnCount = 0;
	}

	public void SetSpawnEnabled(bool val)
	{
		_spawnEnabled = val;
	}

	public void Restart()
	{
		ResetPool();
		_index = 0;
		_spawnTuning = null;
		_spawnList = new BaseVO[0];
		_spawnTime = 0.0f;
	}

	public void MyUpdate(ref UpdateData updateData)
	{
		if (_entityList == null)
		{
			return;
		}
		if (!_poolReset)
		{
			ResetPool();
		}
		for (int i = 0; i < _entityList.Length; i++)
		{
			_entityList[i].MyUpdate(ref updateData);
		}
		if (!_spawnEnabled || _spawnTuning == null || _spawnList.Length == 0 || GameStateManager.instance.currentGameState != GameStateManager.GAME_STATE.GAME)
		{
			return;
		}
		if (_spawnTuning.spawnPerSecond > 0.0f)
		{
			_spawnTime += Time.deltaTime;
			float interval = 1.0f / (_spawnTuning.spawnPerSecond * _difficultyFactor);
			if (_spawnTime >= interval)
			{
				_spawnTime -= interval;
				SendSingle(_spawnList[Random.Range(0, _spawnList.Length)]);
			}
		}
		if (_spawnTuning.enableGroupSpawning && _spawnTuning.groupSpawnCount < _spawnTuning.groupSpawnMaximum && Time.time >= _groupSpawnTime)
		{
			BaseVO[] group = new BaseVO[Mathf.Max(1, _spawnTuning.groupSpawnNumber)];
			for (int i = 0; i < group.Length; i++)
			{
				group[i] = _spawnList[Random.Range(0, _spawnList.Length)];
			}
			_spawnTuning.groupSpawnCount++;
			SendGroup(group, _spawnTuning);
		}
	}

	public void SetColor(Color color)
	{
		if (_entityList == null)
		{
			return;
		}
		for (int i = 0; i < _entityList.Length; i++)
		{
			_entityList[i].SetColor(color);
		}
	}

	public virtual void SendSingle(BaseVO vo)
	{
		SendSingle(vo, 0);
	}

	// Sends the next entity of the pool that is not out already; gives up when all are.
	public virtual void SendSingle(BaseVO vo, int xOffset)
	{
		int guardIndex = _index;
		while (_entityList[_index].IsActive())
		{
			_index++;
			_index = _index >= _entityList.Length ? 0 : _index;
			if (_index == guardIndex)
			{
				return;
			}
		}
		_entityList[_index].Send(vo, _difficultyFactor, xOffset);
	}

	// Sends the group side by side, from groupSpawnStartXOffset, groupSpawnSpacing apart.
	public virtual void SendGroup(BaseVO[] voList, SpawnTuning tuning)
	{
		int xOffset = tuning.groupSpawnStartXOffset;
		for (int i = 0; i < voList.Length; i++)
		{
			SendSingle(voList[i], xOffset);
			xOffset += tuning.groupSpawnSpacing;
		}
		_groupSpawnTime = Time.time + _groupSpawnDelay;
	}

	private void ResetPool()
	{
		if (_entityList == null)
		{
			return;
		}
		for (int i = 0; i < _entityList.Length; i++)
		{
			_entityList[i].Reset();
		}
		_poolReset = true;
	}
}
