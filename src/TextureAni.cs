using System;
using UnityEngine;

[Serializable()]
[ExecuteInEditMode()]
public class TextureAni : MonoBehaviour
{

	public bool PlayStart = true;
	public LoopType mLoopType;
	public RenderType mRenderType;
	public MeshRenderer meshrender;
	public UISprite mUISprite;
	public TextureData [] mTextureData;
	public bool isPlayIng;
	public int LoopCount;
	public int loopCount;
	public bool LockFPS;
	public float FPST = 0.2f;
	public int nowID;
	public float savetime;
	public float cd;
	public bool canPlay;
	public void Start ()
	{
		if (PlayStart)
		{
			Play ();
		}
	}

	public void Play ()
	{
		isPlayIng = true;
		nowID = 0;
		// Playback starts stepping forward; coEnd flips this to -1 in ping-pong mode when the last
		// frame is reached.
		dir = 1;
		// Read after nowID is reset, so the first delay is frame 0's own delay unless LockFPS is
		// set.
		cd = GetCD ();
		loopCount = 0;
	}
	
	public int dir = 1;
	// Update is called once per frame
	public void Update ()
	{	
		if (isPlayIng && mTextureData != null && mTextureData.Length > 0)
		{
			// A frame is shown once more than cd seconds have passed since savetime, which SetNext
			// sets to the time of the last frame change.
			if (Time.time - savetime > cd)
			{
				coPlay ();

				SetNext ();
	
			}
		
		
		}
	}

	public void SetName (string firstname)
	{
		// The last entry is never renamed; with 4 entries, only indices 0 to 2 get firstname plus
		// 0, 1 and 2.
		for (int i = 0; i < mTextureData.Length - 1; i++)
		{
			mTextureData [i].spritename = firstname + i;
		}
	}
	
	public void SetNext ()
	{
		// The delay is taken from the frame just shown, before nowID moves on.
		cd = GetCD ();
		savetime = Time.time;

		nowID += dir;
			
		if (dir == 1)
		{
			// The end is detected on stepping past the last index, after that frame was drawn. In
			// loop mode nowID goes back to 0; in once mode End stops playback on the last frame.
			if (nowID == mTextureData.Length)
			{
					
				coEnd ();
			}
		}
		else if (nowID == -1)
		{
			
			coEnd ();
		}


	}

	public void LoopCountSet ()
	{
		// A LoopCount of zero or less means repeat without limit. Play resets loopCount, so the
		// limit counts from each call to Play.
		if (LoopCount > 0)
		{
			loopCount++;
			if (LoopCount == loopCount)
			{
				End ();

			}

		}


	}
	
	public bool coEnd ()
	{
		switch (mLoopType)
		{
			case	LoopType.once:
				End ();
				return false;

			case	LoopType.loop:
				nowID = 0;
				LoopCountSet ();
				
				return true;
			case	LoopType.pingpong:
				LoopCountSet ();

				// Steps back one frame from the end that was just passed, so playback turns around
				// instead of showing an index out of range.
				if (nowID == mTextureData.Length)
					nowID--;
				else
					nowID++;
				dir *= -1;
				return true;

			
		}

		return false;
		
		
	}

	public void End ()
	{
		isPlayIng = false;
		dir = 1;
		nowID = 0;
	}
	
	public void coPlay ()
	{	
		switch (mRenderType)
		{
			case	RenderType.meshrender:
				meshrender.material.mainTexture = GetTexture ();
				break;
			case	RenderType.Ngui:
				if (mUISprite)
				{
					mUISprite.spriteName = GetSpriteName ();

				}
				else
				{
					Debug.Log ("找不到");
		
				}
			
				break;
			
			
		}

		
		
		
	}

	public string GetSpriteName ()
	{
		return mTextureData [nowID].GetSpriteName ();
	}
	
	public Texture2D GetTexture ()
	{
		return mTextureData [nowID].GetTexture ();
		
		
	}
	
	public float GetCD ()
	{
		// With LockFPS set, every frame lasts FPST seconds no matter what each frame's data says.
		if (LockFPS == false)
		{
			if (mTextureData == null || mTextureData.Length == 0)
			{
				return 0;
			}
			else
				return mTextureData [nowID].GetCD ();
				
			
			
			
		} 
		else
		{
			return FPST;
		}


	}
	




}
