/*
 * Pools 15 jellyfish under this object, each with a sprite depth one above the previous one, so
 * overlapping jellyfish draw in a fixed order.
 */
using UnityEngine;

public class JellyfishManager : EntityManagerBase {

	//--------------------------------------
	// INITIALIZATION
	//--------------------------------------
	
	public void Start(){
		_entityList = new Jellyfish[15];
		for(int i=0; i<_entityList.Length; i++){
			_entityList[i] = Instantiate(_entityPrefab, _initialPos, Quaternion.identity) as Jellyfish;
			_entityList[i].transform.parent = transform;
			_entityList[i].SetSpriteDepth((int)NGUIDepthHelper.Object_Depth.Depth_Jellyfish + i);
		}
	}
}
