using System;

/// <summary>
/// Shop's store under the numbered products: item 0 is Gold_1, item 1 Gold_2, and so on.
/// </summary>
public class ShomManage : Shop
{
	public static Action<int> coBuyBack { get { return BuyCB; } set { BuyCB = value; } }

	public static void buyItem(int id) {
		buyItem(new string[] { Gold_1, Gold_2, Gold_3, Gold_4, Gold_5, Gold_6, Gold_7 }[id]);
	}
}
