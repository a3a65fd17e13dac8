/*
 * Owns a pool of ten sea mines and can blow up every active one with short random pauses between
 * blasts.
 */
using UnityEngine;
using System.Collections;

public class SeaMineEnemyManager : EntityManagerBase 
{
	public void Start() 
	{
		_entityList = new SeaMineEnemy[ 10 ] ;
		
		for(int i = 0; i < _entityList.Length; i++)
		{
			_entityList[i] = Instantiate(_entityPrefab, _initialPos, Quaternion.identity) as SeaMineEnemy;
			_entityList[i].transform.parent = transform;
			
			// Each mine draws at its own depth, Depth_SeaMine + i, so overlapping mines keep a
			// fixed order.
			_entityList[i].SetSpriteDepth((int)NGUIDepthHelper.Object_Depth.Depth_SeaMine + i);//used by mine sprite only
		}
	}
	
	public void ExplodeAll()
	{
		StartCoroutine(ExplodeAllHelper());
	}
	
	public IEnumerator ExplodeAllHelper()
	{
		for( int i = 0 ; i < _entityList.Length ; i++ )
		{
			if ( ( _entityList[i] as SeaMineEnemy ).ManualExplode() )
			{
				// Waits 0 to 0.5 s only after a mine actually exploded; inactive mines are skipped
				// without a pause.
				yield return new WaitForSeconds (Random.value * 0.5f);
			}
		}
	}
}
