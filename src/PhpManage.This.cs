using UnityEngine;

public partial class PhpManage
{
	/// <summary>
	/// The single client, created on first use on an object of its own that is kept across scenes.
	/// </summary>
	public static PhpManage GetThis()
	{
		if (phpmanage == null)
		{
			phpmanage = (PhpManage)GTool.addChildNull((Transform)null, "PhpManage", "PhpManage");
			DontDestroyOnLoad(phpmanage.gameObject);
		}
		return phpmanage;
	}
}
