/*
 * Creates a pool of 15 piranhas from the prefab as children, each given its own depth starting at
 * the piranha base depth.
 */
using UnityEngine;

public class PiranhaManager : EntityManagerBase
{
	public void Start()
	{
		_entityList = new Piranha[15];

		for(int i = 0; i < _entityList.Length; ++i) 
		{
			_entityList[i] = Instantiate(_entityPrefab, _initialPos, Quaternion.identity) as Piranha;
			_entityList[i].transform.parent = transform;
			_entityList[i].SetSpriteDepth((int)NGUIDepthHelper.Object_Depth.Depth_Piranha + i);
		}
	}
}
