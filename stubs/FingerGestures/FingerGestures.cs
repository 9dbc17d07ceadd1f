// Stand-in for FingerGestures (v2): static finger events that the scripts subscribe to, raised here by the host's touches.
using System;
using UnityEngine;

public class FingerGestures : MonoBehaviour
{
	public delegate void FingerDownEventHandler(int fingerIndex, Vector2 fingerPos);
	public delegate void FingerUpEventHandler(int fingerIndex, Vector2 fingerPos, float timeHeldDown);
	public delegate void FingerDragBeginEventHandler(int fingerIndex, Vector2 fingerPos, Vector2 startPos);
	public delegate void FingerDragMoveEventHandler(int fingerIndex, Vector2 fingerPos, Vector2 delta);
	public delegate void FingerDragEndEventHandler(int fingerIndex, Vector2 fingerPos);

	public static event FingerDownEventHandler OnFingerDown;
#pragma warning disable CS0067 // the host taps, it does not drag: nothing raises the drag events

	public static event FingerUpEventHandler OnFingerUp;
	public static event FingerDragBeginEventHandler OnFingerDragBegin;
	public static event FingerDragMoveEventHandler OnFingerDragMove;
	public static event FingerDragEndEventHandler OnFingerDragEnd;
#pragma warning restore CS0067

	/// <summary>A tap with finger 0: down, then up at once. An exception in a handler is logged, as
	/// the engine does with one thrown in a frame, and ends that event.</summary>
	public static void Tap(Vector2 pos)
	{
		Raise(() => OnFingerDown?.Invoke(0, pos));
		Raise(() => OnFingerUp?.Invoke(0, pos, 0));
	}

	static void Raise(Action a)
	{
		try { a(); }
		catch (Exception e) { Engine.Report(e); }
	}
}
