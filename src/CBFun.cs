/*
 * Wraps a Boo callable that CallBack invokes with no arguments, returning the flag that tells the
 * caller whether to drop it.
 */
using Boo.Lang;

[System.Serializable]
public class CBFun
{
    public ICallable callback;//回调函数
	public bool dele;//回调完成之后是否销毁的标志	

	public virtual void Ini(ICallable cb,bool deleteAfterCall)
	{
		callback = cb;
		dele = deleteAfterCall;
	}
	public virtual bool CallBack()
	{
		if (callback != null)
			callback.Call(new object[0]);
		return dele;
	}
	public virtual bool GetDele()
	{
		return dele;
	}
}
