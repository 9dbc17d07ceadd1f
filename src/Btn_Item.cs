/*
 * Holds a button's type, id, target object and callback; when the button is clicked, the data
 * holder itself is passed to that callback.
 */
using UnityEngine;

[System.Serializable]
public class BtnItemData {
    # region 属性
    public int id;
    public int type;
    public Boo.Lang.ICallable BtnCB;
    public GameObject obj;
    #endregion 属性
    #region 方法
    /// <summary>
    /// Calls the callback with a single argument, this BtnItemData, so the handler can read id,
    /// type and obj; nothing happens when no callback is set.
    /// </summary>
    public virtual void Click() {
        if (BtnCB != null)
            BtnCB.Call(new object[] { this });
    }
    #endregion
}

[System.Serializable]
public class Btn_Item : MonoBehaviour
{
	public BtnItemData Btn = new BtnItemData();
	//-----------------------
	public virtual void SetBtn( int type , int id , Boo.Lang.ICallable cb , GameObject obj) {
		SetType(type);
		SetID(id);
		SetCB(cb);
		    SetObj(obj);
	}
	//-----------------------
	public virtual void SetObj( GameObject o){
		Btn.obj = o;
	}
	//-----------------------
	public virtual void SetType( int type ) {
		Btn.type = type;
	}
	//-----------------------
	public virtual void SetID( int id ) {
		Btn.id = id;
	}
	//-----------------------
	public virtual void SetCB( Boo.Lang.ICallable cb ) {
		Btn.BtnCB = cb;
	}
	//---------如果有
	public virtual void OnClick()
    {   
		if(Btn != null)
		    Btn.Click();
    }
	//-----------------------
	// Use this for initialization
	public virtual void Start()
	{
		
	}
	
	// Update is called once per frame
	public virtual void Update()
	{
		
	}
	
	public virtual void Main() {}
}
