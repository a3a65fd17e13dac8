/*
 * Builds a pool of 15 pufferfish under this object at start, each drawn at the pufferfish base
 * depth plus its index, so overlapping fish always sort the same way.
 */
using UnityEngine;

public class PufferfishManager : EntityManagerBase {

	// Use this for initialization
	public void Start () {
		
		// create array
		_entityList = new Pufferfish[15];
		
		for (int i = 0; i < _entityList.Length; i++) {
			_entityList[i] = Instantiate(_entityPrefab, _initialPos, Quaternion.identity) as Pufferfish;
			_entityList[i].transform.parent = transform;
			_entityList[i].SetSpriteDepth((int)NGUIDepthHelper.Object_Depth.Depth_Pufferfish + i);
		}	
	}
}
