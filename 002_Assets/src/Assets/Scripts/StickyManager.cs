/*
 * Tracks the collectible stickies of one run, persists their counts in the saved GameDataVO and
 * passes a pending sticky to the Mermaid. Awake finds the managers and icon managers, and Start
 * then Restart clears the per-run state. SelectNewSticky picks the current index. ShowIcon and
 * CollectSticky then act on that same index, so a selection must come before them. MyUpdate is
 * driven from outside each frame: during GAME it delivers a queued mermaid request, and on the
 * first DEATH frame it takes a sorted snapshot of received stickies that GetCurrentReceivedSticky
 * and GetNextReceivedSticky browse.
 */
using UnityEngine;
using System.Collections.Generic;

public class StickyManager : MonoBehaviour
{
	//	VARIABLES

	public StickyIconManager stickyIcons;

	/// <summary>
	/// Restart sets this to -1 so that any collected index is higher; CollectSticky raises it to
	/// the largest index collected this run.
	/// </summary>
	private int highestStickyIndex;

	private int numStickies;
	private int numStickiesCollected;

	private StickyIconManager stickyIconManager;
	private StickyIconDeathscreenManager stickyIconDeathscreenManager;

	private int stickyIconIndex;
	private int stickyIndex;

	/// <summary>
	/// Set by SendMermaid and cleared in MyUpdate only once the mermaid is idle, so a single
	/// request waits until it can be delivered.
	/// </summary>
	private bool sendMermaidRequest;

	/// <summary>
	/// Added once per wave beyond the first to the random roll in SelectNewSticky, pushing picks
	/// toward the later probability bands.
	/// </summary>
	public float wavePercentageMultiple = 0.05f;



	//	Sticky Received Data
	private List<int> receivedStickies;
	/// <summary>
	/// Stays null until the first DEATH frame that has at least one received sticky; Restart sets
	/// it back to null for the next run.
	/// </summary>
	private int[] receivedStickiesFixed;

	private int receivedStickyIndex;



	//	GAME DATA
	private GameDataVO gameData;



	//	MANAGERS

	private Mermaid mermaid;
	private GameManager gameManager;
	private GameStateManager gameStateManager;



	//	TEMP AREA

	private GameStateManager.GAME_STATE gameState;



	public void Awake ()
	{
		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		gameStateManager = GameObject.Find("GameStateManager").GetComponent<GameStateManager>();

		mermaid = GameObject.Find("Mermaid").GetComponent<Mermaid>();

		stickyIconManager = Instantiate(stickyIcons, new Vector3(0,0,2), Quaternion.identity) as StickyIconManager;
		stickyIconManager.transform.parent = transform;

		// MyAwake has to run on the death-screen manager before Initialize is called on it below.
		stickyIconDeathscreenManager = GameObject.Find("UIGame/UICamera/Panel_GameOver/Anchor_Right/StickyIcons").GetComponentInChildren<StickyIconDeathscreenManager>();
		stickyIconDeathscreenManager.MyAwake();

		stickyIconManager.InitializeHalfSize();
		stickyIconDeathscreenManager.Initialize();
		
		// numStickies is the upper bound that every read or write of collection data in this class
		// checks.
		numStickies = stickyIconManager.GetNumStickies();

		gameData = SaveLoadManager.instance.gameData;
	}

	public void Start()
	{
		Restart();
	}

	public void Restart()
	{
		highestStickyIndex = -1;

		numStickiesCollected = 0;

		stickyIconIndex = 0;
		stickyIndex = 0;

		sendMermaidRequest = false;

		stickyIconManager.Restart();
		stickyIconDeathscreenManager.Restart();

		receivedStickies = new List<int>();
		receivedStickiesFixed = null;

		receivedStickyIndex = 0;
	}
	
	public void MyUpdate()
	{
		stickyIconManager.MyUpdate();

		stickyIconDeathscreenManager.MyUpdate();

		gameState = gameStateManager.currentGameState;

		if(gameState == GameStateManager.GAME_STATE.GAME)
		{
			if(sendMermaidRequest)
			{
				// The request is held across frames while the mermaid is busy, then sent with the
				// index most recently chosen by SelectNewSticky.
				if(!mermaid.GetIsActive())
				{
					sendMermaidRequest = false;

					mermaid.SendSticky(stickyIndex);
				}
			}
		}

		//	should be in the game end screen
		else if(gameState == GameStateManager.GAME_STATE.DEATH)
		{
			// The null check makes the snapshot happen once per run. Sorting gives ascending
			// browse order, so collecting 14, 3 and 27 produces [3, 14, 27].
			if(receivedStickiesFixed == null && receivedStickies.Count > 0)
			{
				receivedStickies.Sort();

				receivedStickiesFixed = receivedStickies.ToArray();

				receivedStickiesFixed = new int[receivedStickies.Count];

				for(int i = 0; i < receivedStickies.Count; i++)
				{
					receivedStickiesFixed[i] = receivedStickies[i];
				}
			}
		}
	}

	/// <summary>
	/// Returns 0 when nothing was received, which is also the index of the first sticky.
	/// </summary>
	public int GetCurrentReceivedSticky()
	{
		int index = 0;

		if(receivedStickiesFixed != null)
		{
			if(receivedStickiesFixed.Length > 0)
			{
				index = receivedStickiesFixed[receivedStickyIndex];
			}
		}

		return index;
	}

	public int GetNextReceivedSticky()
	{
		int index = -1;

		if(receivedStickiesFixed != null)
		{
			if(receivedStickiesFixed.Length > 0)
			{
				// Steps backward and wraps to the end: with [3, 14, 27] and position 0, successive
				// calls return 27, then 14, then 3.
				if(--receivedStickyIndex < 0)
				{
					receivedStickyIndex = receivedStickiesFixed.Length - 1;
				}

				index = receivedStickiesFixed[receivedStickyIndex];
			}
		}

		return index;
	}

	public int GetHighestSticky()
	{
		return highestStickyIndex;
	}

	public int GetNumStickiesCollected()
	{
		return numStickiesCollected;
	}

	public int GetStickyData(int index)
	{
		int val = 0;

		// Indices at or beyond numStickies read as 0 and never touch the saved data.
		if(index < numStickies)
		{
			val = gameData.GetCollectionCount(index);
		}

		return val;
	}

	public int SelectNewSticky()
	{
		int r = 0;

		// On wave 5 the offset is 4 × 0.05 = 0.2, so the roll spans 0.2 to 1.2: only rolls below
		// 0.4 give the first range, and every roll of 0.95 or more gives the last.
		int wave = gameManager.GetWave() - 1; // because it starts at 1

		float rand = Random.value + (wave * wavePercentageMultiple);

		if(rand < 0.4f)
		{
			// Random.Range with ints excludes its upper bound, so each band picks one of six
			// consecutive indices, here 0 to 5.
			r = Random.Range(0,6);		// 40% chance of a Fruit sticker
		}
		else if(rand < 0.7f)
		{
			r = Random.Range(12,18);	// 30% chance of a Snack sticker
		}
		else if(rand < 0.85f)
		{
			r = Random.Range(24,30);	// 15% chance of a Fast Food sticker
		}
		else if(rand < 0.95f)
		{
			r = Random.Range(6,12);		// 10% chance of a Jewel sticker
		}
		else
		{
			r = Random.Range(18,24);	// 5% chance of a Money sticker
		}

		if(stickyIndex >= numStickies)
		{
			stickyIndex = 0;
		}

		stickyIconIndex = r;
		stickyIndex = r;

		return stickyIndex;
	}

	public void HideIcons()
	{
		stickyIconManager.Hide();
	}

	public void ResetStickyData()
	{
		for(int i = 0; i < numStickies; i++)
		{
			gameData.SetCollection(i, 0);
		}
	}
	
	public void SendMermaid()
	{
		sendMermaidRequest = true;
	}

	public bool SetMermaidPosition(Vector3 pos)
	{
		bool b = false;

		return b;
	}

	/// <summary>
	/// Persists +1 for the current index and raises the highest index, but records each index in
	/// the received list only once. numStickiesCollected still counts every pickup, duplicates
	/// included.
	/// </summary>
	public void CollectSticky()
	{
		StoreStickyData();

		if (highestStickyIndex < stickyIconIndex) {
			highestStickyIndex = stickyIconIndex;
		}

		if(!receivedStickies.Contains(stickyIconIndex))
		{
			receivedStickies.Add(stickyIconIndex);
		}
		
		numStickiesCollected++;
	}

	public void ShowIcon(Vector3 pos, bool inGame, bool atDeathScreen)
	{
		stickyIconManager.ShowIcon(stickyIconIndex, pos, inGame, atDeathScreen);
	}

	private void StoreStickyData()
	{
		// Indices outside the collection are skipped rather than written.
		if(stickyIconIndex < numStickies)
		{
			gameData.AddToCollection(stickyIconIndex, 1);
		}
	}
	
	private int GetNumStickiesUnlocked()
	{
		int count = 0;

		for(int i = 0; i < numStickies; i++)
		{
			if(gameData.IsCollected(i))
			{
				count++;
			}
		}

		return count;
	}

	private bool IsStickyUnlocked(int num)
	{
		if(num < numStickies)
		{
			if(gameData.IsCollected(num))
			{
				return true;
			}
		}

		return false;
	}
}
