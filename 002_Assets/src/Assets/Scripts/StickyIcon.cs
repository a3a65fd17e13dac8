/*
 * Controls one icon sprite through two update paths that an owner calls. MyUpdate serves in-game
 * use: a grow-and-fade burst after Show(true, …), plus alpha fade-in or fade-out, with the
 * GameObject deactivated once alpha reaches zero. MyFeUpdate pulses the scale while the icon is
 * selected. MyAwake must run first to cache the sprite, original scale and colour, and size
 * limits. SetPosition records the resting y that the Select and UnSelect coroutines slide toward;
 * selection raises it by 30. The burst, the pulse and each Show all share myTime.
 */
using UnityEngine;
using System.Collections;

public class StickyIcon : MonoBehaviour {
	//transforms
	UISprite mySprite;
	Transform myTransform;
	GameObject myGameObject;

	//references
	GameEngine gameEngine;

	//bools
	bool isSelected;

	//floats
	float inGameGrowRate = 20f;
	float pulseRate = 1.5f; //Rate of pulsation
	float maxHeight; //for growing and pulsing
	float maxIngameHeight; //for in game grow
	float maxIngameWidth; //for ingame grow
	float maxWidth; //for growing and pulsing
	float myTime;

	float originalPositionY;
	Color originalColor;
	float originalHeight;
	float originalWidth;
	bool playIngameAnimation;

	bool fadeInSticky;
	bool fadeOutSticky;

	public void MyAwake(){
		//transforms
		myTransform = transform;
		myGameObject = gameObject;

		//components
		mySprite = GetComponent<UISprite>();
		originalColor = mySprite.color;
		originalHeight = myTransform.localScale.y;
		originalWidth = myTransform.localScale.x;
		// The selection pulse peaks at 125% of the original scale; the in-game burst peaks at 8x.
		maxHeight = originalHeight * 1.25f;
		maxWidth = originalWidth * 1.25f;
		maxIngameHeight = originalHeight * 8f;
		maxIngameWidth = originalWidth * 8f;

		//references
		GameObject gameEngineObject = GameObject.Find("GameEngine");
		// GameEngine is optional; without it, the burst never touches the time scale.
		if(gameEngineObject != null){
			gameEngine = gameEngineObject.GetComponent<GameEngine>();
		}

		//functions
		Restart();
	}

	public void Restart(){
		myTime = 0;
		isSelected = false;
		playIngameAnimation = false;
		// Restart leaves full alpha and the proper depth, but keeps the sprite off until a Show
		// call.
		mySprite.depth = (int)NGUIDepthHelper.Object_Depth.Depth_StickyIcon;
		Color tempColor = mySprite.color;
		tempColor.a = 1;
		mySprite.color = tempColor;
		mySprite.enabled = false;
	}
	
	public void MyUpdate(){
		if (playIngameAnimation)
		{
			// A rate of 20 ends the burst at myTime 0.05. After that, LerpUnclamped keeps
			// extrapolating, e.g. at myTime 0.1 the scale is 15x and alpha is -1.
			float tempWidth = MathS.LerpUnclamped (originalWidth, maxIngameWidth, myTime * inGameGrowRate);
			float tempHeight = MathS.LerpUnclamped (originalHeight, maxIngameHeight, myTime * inGameGrowRate);
			myTransform.localScale = new Vector3 (tempWidth, tempHeight, myTransform.localScale.z);
			Color tempColor = mySprite.color;
			tempColor.a = MathS.LerpUnclamped (1f, 0f, myTime * inGameGrowRate);
			mySprite.color = tempColor;

			// Once the burst passes its end, the time scale is set to 1 on every later frame.
			if(myTime * inGameGrowRate > 1f && gameEngine != null)
			{
				TimeScaling.SetTimeScale(1f);
			}
		}
		myTime += Time.deltaTime;

		Color color = mySprite.color;
		// Fades move alpha by about one unit per second. A fade-out that reaches exactly 0
		// deactivates the object, after which the manager stops calling it.
		if(fadeInSticky && color.a < 1f){
			color.a = Mathf.Min(1f, color.a + Time.smoothDeltaTime);
		}else if(fadeOutSticky && color.a > 0f){
			color.a = Mathf.Max(0f, color.a - Time.smoothDeltaTime);
			if(color.a == 0f){
				myGameObject.active = false;
			}
		}
		mySprite.color = color;
	}

	public void MyFeUpdate(){
		if(isSelected)
		{
			float tempWidth, tempHeight;
			//growing	
			float tempTime = Mathf.PingPong(myTime * pulseRate, 1f);
			tempWidth = MathS.LerpUnclamped(originalWidth, maxWidth, tempTime);
			tempHeight = MathS.LerpUnclamped(originalHeight, maxHeight, tempTime);
			
			myTransform.localScale = new Vector3(tempWidth, tempHeight, myTransform.localScale.z);
		}

		myTime += Time.deltaTime;
	}

	public void SetDeathScreenSize (){
		float currYscale = myTransform.localScale.y;
		float currXscale = myTransform.localScale.x;
		// This multiplies the current scale, so repeated calls compound (0.75, then 0.5625).
		myTransform.localScale = new Vector3(currXscale*0.75f, currYscale*0.75f, myTransform.localScale.z);
	}


	public void Hide(){
		mySprite.enabled = false;
		playIngameAnimation = false;
		// Restoring originalColor undoes any fade or darkening, alpha included.
		mySprite.color = originalColor;
	}
	
	public void SetHalfSize(){
		float currYscale = myTransform.localScale.y;
		float currXscale = myTransform.localScale.x;
		myTransform.localScale = new Vector3(currXscale*0.5f, currYscale*0.5f, myTransform.localScale.z);
	}
	
	public void Select(){
		StartCoroutine(SelectHelper());
	}
	
	public IEnumerator SelectHelper()
	{
		isSelected = true;

		// The loop ends because LerpPositionY snaps within 0.1 of the target. It also stops early
		// if UnSelect clears isSelected.
		while(isSelected && myTransform.localPosition.y != (originalPositionY+30f))
		{
			LerpPositionY(originalPositionY+30f);
			yield return 0;
		}
	}
	
	public void UnSelect(){
		StartCoroutine(UnSelectHelper());
	}
	
	public IEnumerator UnSelectHelper()
	{
		isSelected = false;
		// Scale snaps back at once, cancelling any pulse in progress.
		myTransform.localScale = new Vector3(originalWidth,originalHeight,myTransform.localScale.z);
		while (!isSelected && myTransform.localPosition.y != originalPositionY) 
		{
			LerpPositionY(originalPositionY);
			yield return 0;
		}
	}
	
	public void LerpPositionY(float newPosY)
	{
		if(myTransform.localPosition.y == newPosY){
			return;
		}

		Vector3 newPos = myTransform.localPosition;
		// Each frame covers 5×dt of the remaining gap, e.g. 3 units of 30 at 0.02 s. The colour
		// eases toward the original when selected and toward black otherwise.
		newPos.y = MathS.LerpUnclamped(newPos.y,newPosY,Time.smoothDeltaTime*5f);
		mySprite.color = MathS.ColorLerp(mySprite.color, isSelected ? originalColor : Color.black, Time.smoothDeltaTime*5f);
		if(Mathf.Abs(newPos.y - newPosY) < 0.1f)
		{
			newPos.y = newPosY;
		}
		myTransform.localPosition = newPos;
	}

	public void SetPosition(Vector3 pos)
	{
		myTransform.localPosition = pos;
		originalPositionY = pos.y;
	}

	public void Show(bool inGame, bool atDeathScreen)
	{
		mySprite.enabled = true;
		if(!inGame){
			// In game, the scale is left alone because the burst computes its scale from
			// originalWidth anyway; atDeathScreen is not read.
			myTransform.localScale = new Vector3(originalWidth, originalHeight, myTransform.localScale.z);
		}

		playIngameAnimation = inGame;
		myTime = 0;
	}

	public void Show(){
		mySprite.enabled = true;
		playIngameAnimation = false;
		myTime = 0;
	}

	public void FadeIn(){
		Color color = mySprite.color;
		color.a = 0f;
		mySprite.color = color;

		// Fading in starts from alpha 0 and cancels any fade-out; Show then enables the sprite.
		fadeOutSticky = false;
		fadeInSticky = true;

		Show();
	}

	public void FadeOut(){
		Color color = mySprite.color;
		color.a = 1f;
		mySprite.color = color;

		fadeInSticky = false;
		fadeOutSticky = true;
	}
}
