/*
 * Shows a floating score popup. Enable places it at a world position and turns its renderer on.
 * MyUpdate drifts it left with the wave scroll and up at floatRate, then hides it after about half
 * a second. The renderer's enabled flag is its whole visible state.
 */
using UnityEngine;

public class Score : MonoBehaviour 
{
	public enum SCORE_ANIM { REGULAR_250 = 0, REGULAR_500 = 1, REGULAR_1000 = 2, COMBO_250 = 3, COMBO_500 = 4, COMBO_1000 = 5, HEART = 6}
	
	private Renderer myRenderer;
	private Transform myTransform;
	private Vector3 initialPosition;
	private float myTime;
	
	public float floatRate;

	public void Awake() 
	{
		myRenderer = renderer;
		myTransform = transform;
		// The starting local position is kept so Enable can restore it before setting the world
		// position.
		initialPosition = myTransform.localPosition;
		myTime = 0.0f;
	}

	public void Start() 
	{
	}

	public void MyUpdate(UpdateData updateData) 
	{	
		// Update render position
		if (myRenderer.enabled && Time.timeScale > 0.0f) 
		{			
			Vector3 tempPos = myTransform.position;
			tempPos.x += updateData.boatSpeedFactor * -updateData.waveSpeed * Time.smoothDeltaTime * 2f;
			tempPos.y += floatRate * Time.smoothDeltaTime;
			myTransform.position = tempPos;
			
			// The check runs before the increment, so the popup hides on the first update after
			// myTime passes 0.5 seconds.
			if (myTime > 0.5f) 
			{
				Disable();
			}
			else
			{				
				myTime += Time.deltaTime;
			}
		}
	}

	public void Enable(Vector3 pos, int points, bool isCombo)
	{	
		myTransform.localPosition = initialPosition;
		myTransform.position = pos;
		
		myRenderer.enabled = true;
		
		myTime = 0.0f;
	}
	
	public bool IsEnabled() {
		return myRenderer.enabled;
	}
	
	public void Disable() {
		myRenderer.enabled = false;
	}
}
