using UnityEngine;

// The local high-score table (the top five runs in the save data). A posted score takes its place in the table;
// the next update writes the table to the save file.
public class HighScores : MonoBehaviour
{
	private static HighScores _instance = null;
	public static HighScores instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new GameObject("HighScores").AddComponent<HighScores>();
			}
			return _instance;
		}
	}

	private bool unsaved = false;

	public void Awake()
	{
		if (_instance == null)
		{
			_instance = this;
		}
		DontDestroyOnLoad(this);
	}

	// Inserts the score in the table; answers its place (0 is the best), or -1 when it is not high enough.
	public int AddScore(ScoreVO score)
	{
		ScoreVO[] table = SaveLoadManager.instance.gameData.highScores;
		unsaved = true;
		for (int i = 0; i < table.Length; i++)
		{
			// Strictly greater, so a score equal to an entry ranks below it.
			if (score.score > table[i].score)
			{
				// Shifts lower scores down one place, and the last entry drops out of the table.
				for (int j = table.Length - 1; j > i; j--)
				{
					table[j] = table[j - 1];
				}
				table[i] = score;
				return i;
			}
		}
		return -1;
	}

	public void MyUpdate()
	{
		// Saves at most once per update, however many scores were added.
		if (unsaved)
		{
			unsaved = false;
			SaveLoadManager.instance.SaveData();
		}
	}
}
