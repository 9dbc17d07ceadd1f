/*
 * Wraps a FingerDragBeginTarget so it can be registered as a
 * FingerGestures.FingerDragBeginEventHandler, whose callback carries an extra start position.
 */
namespace CompilerGenerated
{
	[System.Serializable]
	sealed class FingerDragBeginAdapter
	{
		protected FingerDragBeginTarget target;
		public FingerDragBeginAdapter(FingerDragBeginTarget from)
		{
			this.target = from;
		}

		public void Invoke(int fingerIndex, UnityEngine.Vector2 fingerPos, UnityEngine.Vector2 startPos)
		{
			// startPos is dropped, so the target receives only the finger index and current
			// position.
			target.Invoke(fingerIndex, fingerPos);
		}

		public static FingerGestures.FingerDragBeginEventHandler Adapt(FingerDragBeginTarget from)
		{
			return new FingerGestures.FingerDragBeginEventHandler(new CompilerGenerated.FingerDragBeginAdapter(from).Invoke);
		}
	}
}
