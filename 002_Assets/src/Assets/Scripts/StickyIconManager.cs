/*
 * Holds thirty StickyIcon children, found by name under this object, and passes each call on to
 * them: per-frame updates, restarts, sizing, positioning, showing, hiding and selection. Awake
 * must run before Initialize, because Initialize searches from the transform cached there.
 * Initialize, called directly or through one of the two sizing variants, must run before any other
 * method, since they all index the array it creates. ShowIcon unselects and hides every icon
 * before showing the requested one, so afterwards that icon is the only one it has left visible.
 */
using UnityEngine;

public class StickyIconManager : MonoBehaviour
{
	/// <summary>
	/// Cached in Awake; Initialize searches for the icon children under it.
	/// </summary>
	private Transform myTransform;	
	private StickyIcon[] stickyIcons;
	
	public StickyIconManager()
	{

	}

	public void Awake()
	{
		myTransform = transform;
	}
	
	public void Restart()
	{
		// The fixed bound of 30 matches the array size Initialize creates, so this needs
		// Initialize to have run first.
		for(int i = 0; i < 30; i++)
		{
			stickyIcons[i].Restart();
		}
	}
	
	public void MyUpdate()
	{
		for(int i = 0; i < 30; i++)
		{
			stickyIcons[i].MyUpdate();
		}
	}
	
	public void MyFeUpdate()
	{
		for(int i = 0; i < 30; i++)
		{
			stickyIcons[i].MyFeUpdate();
		}
	}
	
	//---------- Setting and Getting
	
	public void Initialize()
	{
		stickyIcons = new StickyIcon[30];
		// Child names are one-based and two-digit, so array slot 0 holds StickyIcons01 and slot 29
		// holds StickyIcons30; a missing child makes this line throw.
		stickyIcons[0] = myTransform.Find("StickyIcons01").GetComponent<StickyIcon>();
		stickyIcons[1] = myTransform.Find("StickyIcons02").GetComponent<StickyIcon>();
		stickyIcons[2] = myTransform.Find("StickyIcons03").GetComponent<StickyIcon>();
		stickyIcons[3] = myTransform.Find("StickyIcons04").GetComponent<StickyIcon>();
		stickyIcons[4] = myTransform.Find("StickyIcons05").GetComponent<StickyIcon>();
		
		stickyIcons[5] = myTransform.Find("StickyIcons06").GetComponent<StickyIcon>();
		stickyIcons[6] = myTransform.Find("StickyIcons07").GetComponent<StickyIcon>();
		stickyIcons[7] = myTransform.Find("StickyIcons08").GetComponent<StickyIcon>();
		stickyIcons[8] = myTransform.Find("StickyIcons09").GetComponent<StickyIcon>();
		stickyIcons[9] = myTransform.Find("StickyIcons10").GetComponent<StickyIcon>();

		stickyIcons[10] = myTransform.Find("StickyIcons11").GetComponent<StickyIcon>();
		stickyIcons[11] = myTransform.Find("StickyIcons12").GetComponent<StickyIcon>();
		stickyIcons[12] = myTransform.Find("StickyIcons13").GetComponent<StickyIcon>();
		stickyIcons[13] = myTransform.Find("StickyIcons14").GetComponent<StickyIcon>();
		stickyIcons[14] = myTransform.Find("StickyIcons15").GetComponent<StickyIcon>(); 
		
		stickyIcons[15] = myTransform.Find("StickyIcons16").GetComponent<StickyIcon>();
		stickyIcons[16] = myTransform.Find("StickyIcons17").GetComponent<StickyIcon>();
		stickyIcons[17] = myTransform.Find("StickyIcons18").GetComponent<StickyIcon>();
		stickyIcons[18] = myTransform.Find("StickyIcons19").GetComponent<StickyIcon>();
		stickyIcons[19] = myTransform.Find("StickyIcons20").GetComponent<StickyIcon>();

		stickyIcons[20] = myTransform.Find("StickyIcons21").GetComponent<StickyIcon>();
		stickyIcons[21] = myTransform.Find("StickyIcons22").GetComponent<StickyIcon>();
		stickyIcons[22] = myTransform.Find("StickyIcons23").GetComponent<StickyIcon>();
		stickyIcons[23] = myTransform.Find("StickyIcons24").GetComponent<StickyIcon>();
		stickyIcons[24] = myTransform.Find("StickyIcons25").GetComponent<StickyIcon>(); 
		stickyIcons[25] = myTransform.Find("StickyIcons26").GetComponent<StickyIcon>(); 
		stickyIcons[26] = myTransform.Find("StickyIcons27").GetComponent<StickyIcon>();
		stickyIcons[27] = myTransform.Find("StickyIcons28").GetComponent<StickyIcon>();
		stickyIcons[28] = myTransform.Find("StickyIcons29").GetComponent<StickyIcon>();
		stickyIcons[29] = myTransform.Find("StickyIcons30").GetComponent<StickyIcon>();

		// MyAwake runs only after all thirty references are found.
		for(int i = 0; i < stickyIcons.Length; i++)
		{
			stickyIcons[i].MyAwake();
		}
	}

	public void InitializeDeathScreenSize()
	{
		// Rebuilds the array and re-runs MyAwake on every icon before the size is applied, so
		// calling this after another Initialize starts the icons over.
		Initialize();
		for(int i = 0; i < stickyIcons.Length; i++)
		{
			stickyIcons[i].SetDeathScreenSize();
		}
	}

	public void InitializeHalfSize()
	{
		Initialize();
		for(int i = 0; i < stickyIcons.Length; i++)
		{
			stickyIcons[i].SetHalfSize();
		}
	}

	public int GetNumStickies()
	{
		return stickyIcons.Length;
	}
	
	public void Hide()
	{
		for(int i = 0; i < stickyIcons.Length; i++)
		{
			stickyIcons[i].Hide();
		}
	}

	public void ShowIcon(int index, Vector3 pos, bool inGame, bool atDeathScreen)
	{
		for(int i = 0; i < stickyIcons.Length; i++)
		{
			stickyIcons[i].UnSelect();
			stickyIcons[i].Hide();
		}		
		// An index outside 0..29 leaves every icon hidden and unselected, with none shown.
		if(index < stickyIcons.Length && index >= 0)
		{
			stickyIcons[index].Show(inGame, atDeathScreen);
			// The position is applied after Show, so it takes effect on the icon just made
			// visible.
			stickyIcons[index].SetPosition(pos);
		}
	}

	public void HideIcon(int index)
	{
		if(index < stickyIcons.Length && index >= 0)
		{
			stickyIcons[index].Hide();
		}
	}
	
	public void Select (int index)
	{
		for(int i = 0; i < stickyIcons.Length; i++)
		{
			stickyIcons[i].UnSelect();
		}
		// Unlike the other index methods this one has no range check, so the index must be 0..29.
		stickyIcons[index].Select();
	}
	
	public void SetPosition(int index, Vector3 val)
	{
		if(index < stickyIcons.Length && index >= 0)
		{
			stickyIcons[index].SetPosition(val);
		}
	}


	public void Show(int i)
	{
		// Shows the icon with both flags false and, unlike ShowIcon, leaves the other icons as
		// they are.
		stickyIcons[i].Show(false, false);
	}
}
