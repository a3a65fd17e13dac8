/*
 * Pools ten chests under this object, each with its own sprite depth. Each send goes to the next
 * idle chest, passing the sink delay and whether the chest tutorial is still needed, and the chest
 * is also handed to the game UI to track.
 */
using UnityEngine;

public class ChestManager : EntityManagerBase 
{
		private Chest activeChest;
		private FE fe;
	
		private float _sinkDelay = 10f;
	
		public void Start () {
				fe = GameObject.Find("UIGame").GetComponent<FE>();
				_entityList = new Chest[10];
				for (int i = 0; i < _entityList.Length; i++) {
						_entityList[i] = Instantiate(_entityPrefab, _initialPos, Quaternion.identity) as Chest;
						_entityList[i].transform.parent = transform;
						_entityList[i].SetSpriteDepth((int)NGUIDepthHelper.Object_Depth.Depth_Chest + i);
				}
		}
		
		public void SetSinkDelay(float sinkDelay) {
				this._sinkDelay = sinkDelay;
		}
	
		public override void SendSingle (BaseVO vo, int xOffset) {
				SendSingle(vo, xOffset, this._sinkDelay);
		}

		public void SendSingle (BaseVO vo, int xOffset, float sinkDelay) {
				// Searches round-robin from _index, wrapping from the last slot to 0; returning to
				// the starting slot means all ten are busy and the request is dropped.
				int guardIndex = _index;
				while (_entityList[_index].IsActive()) {
						_index++;
						_index = _index >= _entityList.Length ? 0 : _index;
						if (_index == guardIndex) return;
				}
				activeChest = _entityList[_index] as Chest;
				activeChest.Send(vo, _difficultyFactor, xOffset, sinkDelay, SaveLoadManager.instance.gameData.hasEncounteredChest == false);
				fe.TrackChest(activeChest);
		}
}
