/*
 * Holds one local top-score entry with a score and a days count.
 */
using UnityEngine;

public class LocalTopScores {
	
	
	public LocalTopScores ()
	{
	}
	 
	public int score;
	public int days;
}
