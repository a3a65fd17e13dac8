/*
 * Builds a pool of five seagulls from the prefab, parks them at x -1000 under the manager, and
 * gives each pool index its own bird, poop and feather sprite depth.
 */
using UnityEngine;

public class SeagullManager : EntityManagerBase
{
    public void Start()
    {
        _entityList = new Seagull[5];

        for (int i = 0; i < _entityList.Length; i++)
        {
            _entityList[i] = Instantiate(_entityPrefab, new Vector3(-1000f, 0f, 0f), Quaternion.identity) as Seagull;
            _entityList[i].transform.parent = transform;
            _entityList[i].SetSpriteDepth((int)NGUIDepthHelper.Object_Depth.Depth_Seagull + i, (int)NGUIDepthHelper.Object_Depth.Depth_BirdPoop + i, (int)NGUIDepthHelper.Object_Depth.Depth_Feather + i);
        }
    }
}
