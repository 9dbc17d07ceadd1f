using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class CallBack{

	public List<CBFun> callBack = null;
	
	//订阅监听的函数
	public virtual void SendCallBack()
	{
		if(callBack != null)
		{
		for (int i=0; i<callBack.Count; i++)
		{
			bool isDele = false;
			CBFun cb = callBack[i];
			// The removal flag is read before the call, so the entry is dropped after this one run
			// even if the callback changes it.
			isDele = callBack[i].GetDele();
			if(callBack[i].callback!=null)
			    callBack[i].callback.Call(new object[0]);
			if(isDele)
				callBack.Remove(cb);
			// Step back one place when this entry is no longer at index i (dropped here, or taken
			// off by its callback through Acc); the next entry has shifted down and would be skipped.
			if(callBack.IndexOf(cb) != i)
				i--;
		}
		}
	}
	
	public virtual void Add(Boo.Lang.ICallable fun)
	{
		Add(fun,false);
	}
	
	/// <summary>
	/// When Bool is true the entry is marked for removal after its next run.
	/// </summary>
	public virtual void Add(Boo.Lang.ICallable Fun,bool Bool)
	{
		Check(Fun, Bool);
	}
	
	public virtual void Acc(Boo.Lang.ICallable fun)
	{
		RemoveAt(fun);
	}
	
	public virtual void Check(Boo.Lang.ICallable fun,bool Bool)
	{
		bool haveFun = false;
		if (callBack == null)
			callBack = new List<CBFun>();
		for (int i=0; i<callBack.Count; i++)
		{
			if (callBack[i].callback == fun)
			{
				haveFun = true;
				break;
			}
		}
		if(!haveFun)
		    Create(fun, Bool);
		
	}
	
	public virtual void Create(Boo.Lang.ICallable Fun, bool Bool)
	{
		CBFun newCB = new CBFun();
		newCB.Ini(Fun,Bool);
		callBack.Add(newCB);
	}
	
	public virtual void RemoveAtID(int id)
	{
		// Removes by value, which drops the first entry equal to this one rather than strictly
		// this index.
		callBack.Remove(callBack[id]);
	}
	
	public virtual void RemoveAt(Boo.Lang.ICallable Fun)
	{
		if (callBack != null)
		{
		    for (int i=0; i<callBack.Count; i++)
		    {
			    if (Fun == callBack[i].callback)
			    {
			    	RemoveAtID(i);
		    		break;
			    }
			
		    }
		}
	}
	
}
