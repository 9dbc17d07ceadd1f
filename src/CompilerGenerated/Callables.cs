using System;
using System.Collections;
using cn.sharesdk.unity3d;
using JSON;

namespace CompilerGenerated
{
	/// <summary>
	/// Boo's callable wrappers: each holds one method, answers ICallable.Call with it, and converts to
	/// the delegate type that a callee takes instead of ICallable.
	/// </summary>
	public class Callable : Boo.Lang.ICallable
	{
		protected Delegate method;
		public Callable(Delegate method) { this.method = method; }
		public object Call(object[] args) { return method.DynamicInvoke(args); }
	}

	public class cr : Callable
	{
		public cr(Action<JSONNode> method) : base(method) { }
		public static implicit operator Action<JSONNode>(cr c) { return (Action<JSONNode>)c.method; }
	}

	public class cp : Callable
	{
		public cp(Action<string> method) : base(method) { }
	}

	public class cg : Callable
	{
		public cg(Action<string, string> method) : base(method) { }
	}

	public class co : Callable
	{
		public co(Action<int> method) : base(method) { }
		public static implicit operator Action<int>(co c) { return (Action<int>)c.method; }
	}

	public class cq : Callable
	{
		public cq(Action<BtnItemData> method) : base(method) { }
	}

	public class ch : Callable
	{
		public ch(Action method) : base(method) { }
		public static implicit operator Action<ResponseState, PlatformType, Hashtable, Hashtable, bool>(ch c) { return (state, type, info, error, end) => c.method.DynamicInvoke(); }
	}

	public class cb : Callable
	{
		public cb(Func<bool> method) : base(method) { }
	}
}

/// <summary>Boo callable type of a drag-begin handler that takes the finger and its position.</summary>
public delegate void FingerDragBeginTarget(int fingerIndex, UnityEngine.Vector2 fingerPos);
