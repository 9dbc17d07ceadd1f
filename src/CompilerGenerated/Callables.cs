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

	public class JSONNodeCallable : Callable
	{
		public JSONNodeCallable(Action<JSONNode> method) : base(method) { }
		public static implicit operator Action<JSONNode>(JSONNodeCallable c) { return (Action<JSONNode>)c.method; }
	}

	public class StringCallable : Callable
	{
		public StringCallable(Action<string> method) : base(method) { }
	}

	public class StringStringCallable : Callable
	{
		public StringStringCallable(Action<string, string> method) : base(method) { }
	}

	public class IntCallable : Callable
	{
		public IntCallable(Action<int> method) : base(method) { }
		public static implicit operator Action<int>(IntCallable c) { return (Action<int>)c.method; }
	}

	public class BtnItemDataCallable : Callable
	{
		public BtnItemDataCallable(Action<BtnItemData> method) : base(method) { }
	}

	public class ActionCallable : Callable
	{
		public ActionCallable(Action method) : base(method) { }
		public static implicit operator Action<ResponseState, PlatformType, Hashtable, Hashtable, bool>(ActionCallable c) { return (state, type, info, error, end) => c.method.DynamicInvoke(); }
	}

	public class BoolCallable : Callable
	{
		public BoolCallable(Func<bool> method) : base(method) { }
	}
}

/// <summary>Boo callable type of a drag-begin handler that takes the finger and its position.</summary>
public delegate void FingerDragBeginTarget(int fingerIndex, UnityEngine.Vector2 fingerPos);
