/*
 * Groups names, days and scores as strings, each starting empty.
 */
using UnityEngine;

public class ScoresStringVO {
	
		public string names = string.Empty; 
		
		public string days =string.Empty;
		
		public string scores = string.Empty;
		
		public ScoresStringVO ()
		{
		}
}
