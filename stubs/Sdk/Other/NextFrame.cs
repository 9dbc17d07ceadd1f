// Stand-in helper shared by the SDK stand-ins: runs a native SDK's callback at the start of the next frame, the way the device SDKs answer asynchronously.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SdkStandIns
{
	internal static class NextFrame
	{
		static List<Action> queue = new List<Action>();
		static bool hooked;

		public static void Run(Action answer)
		{
			if (!hooked) { hooked = true; Engine.BeforeUpdate += Flush; }
			queue.Add(answer);
		}

		static void Flush()
		{
			if (queue.Count == 0) return;
			var now = queue.ToArray();
			queue.Clear();
			foreach (var a in now)
				try { a(); } catch (Exception e) { Engine.Report(e); }
		}
	}
}
