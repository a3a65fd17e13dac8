/*
 * Debug component that plays whichever child CharSpriteAnimation is set in selectedAnim and prints
 * its name and current frame. Awake gathers the children. Start hooks each child's completion and
 * frame callbacks and stops each one. Update, and the completion callback, switch to or restart
 * the selection through the PlayAnimation overloads, which all end in the four-argument version.
 */
using UnityEngine;
using System;

[AddComponentMenu("NGUI/Custom/Animation Test")]
public class AnimTest : MonoBehaviour
{
	public CharSpriteAnimation selectedAnim;

	private CharSpriteAnimation[] _animationList;
	private CharSpriteAnimation _currentAnim;
	private int 				_currentFrame;
	private CharSpriteAnimation _currentFrameAnim;

	public static CharSpriteAnimation CompToAnim(Component comp)
	{
		return comp as CharSpriteAnimation;
	}

	public void Awake()
	{
		// The list is gathered in Awake so Start can configure every child before any Update runs.
		this._animationList = Array.ConvertAll<Component, CharSpriteAnimation>(base.GetComponentsInChildren<CharSpriteAnimation>(), CompToAnim);
	}

	// Use this for initialization
	public void Start ()
	{
 		foreach(CharSpriteAnimation anim in this._animationList)
		{
			anim.materialShader = anim.hasAlpha ? "Waves/Sprites Geometry Player" : "Waves/GLES2/Sprites Geometry Player - GLES2" ;
			anim.animCompleteDelegate 	= new CharSpriteAnimation.AnimCompleteDelegate(this.OnAnimComplete);
			anim.frameDelegate 			= new CharSpriteAnimation.FrameReachedDelegate(FrameUpdate);
			anim.depth = (int)NGUIDepthHelper.Object_Depth.Depth_Johnny;
			//Stop and Hide the animation
			this.StopAnimation(anim, false);
		}
	}
	
	// Update is called once per frame
	public void Update ()
	{
		if(this.selectedAnim != this._currentAnim)
		{
			this.PlayAnimation(this.selectedAnim, false, true);
		}
	}

	public void LateUpdate()
	{
		if(this._currentFrameAnim != null)
		{
			DebugPrint.AddText("CurrentAnim: " + this._currentFrameAnim.name + " Frame: " + this._currentFrame, true);
		}
	}

	/// <summary>
	/// Each frame callback stores the animation and frame here, and LateUpdate prints them.
	/// </summary>
	private void FrameUpdate(CharSpriteAnimation anim, int frame)
	{
		this._currentFrameAnim = anim;
		this._currentFrame = frame;
	}

	/// <summary>
	/// Whenever an animation finishes, the selected one is played again with overridePlay set,
	/// which keeps it looping.
	/// </summary>
	private void OnAnimComplete(CharSpriteAnimation anim)
	{
		this.PlayAnimation(this.selectedAnim, false, true);
	}

	private void PlayAnimation(CharSpriteAnimation newAnim, bool reverse)
	{
		this.PlayAnimation(newAnim, reverse, false);
	}

	private void PlayAnimation(CharSpriteAnimation newAnim, bool reverse, bool overridePlay)
	{
		this.PlayAnimation(newAnim, reverse, overridePlay, 0);
	}

	private void PlayAnimation(CharSpriteAnimation newAnim, bool reverse, int startFrameOffset)
	{
		this.PlayAnimation(newAnim, reverse, false, startFrameOffset);
	}

	/// <summary>
	/// If the requested animation is already current and playing, it restarts only when
	/// overridePlay is set. Otherwise the previous one is stopped, and a null selection leaves
	/// nothing playing. The start frame counts back from the last frame when reversed: with 10
	/// frames and offset 0, reverse starts at 9 and forward starts at 0.
	/// </summary>
	private void PlayAnimation(CharSpriteAnimation newAnim, bool reverse, bool overridePlay, int startFrameOffset)
	{
		int frameToStart = 0;

		if(newAnim == this._currentAnim && newAnim.isPlaying)
		{
			if(overridePlay && _currentAnim != null)
			{
				frameToStart = reverse ? this._currentAnim.frames - 1 + startFrameOffset : 0 + startFrameOffset;
				_currentAnim.Play(frameToStart);
			}

			return;
		}

		if(this._currentAnim != null)
		{
			this.StopAnimation(this._currentAnim, false);
		} 

		this._currentAnim = newAnim;

		if(this._currentAnim == null)
		{
			return;
		}
		this._currentAnim.playReverse = reverse;

		frameToStart = reverse ? this._currentAnim.frames - 1 + startFrameOffset : 0 + startFrameOffset;
		this._currentAnim.Play(frameToStart);
	}

	/// <summary>
	/// The show flag chooses between Stop(true, -1) and StopAll. Start and PlayAnimation both pass
	/// false, the path the Start comment describes as stop and hide.
	/// </summary>
	private void StopAnimation(CharSpriteAnimation anim, bool show)
	{
		if (anim != null)
		{
			if (show)
			{
				anim.Stop(true, -1);
			}
			else
			{
				anim.StopAll(anim);
			}
		}
	}
}
