/*
 * Test MonoBehaviour that draws IMGUI buttons for four purchases through ShomManage. BUYCB credits
 * gold when ShomManage reports a finished purchase.
 */
using UnityEngine;

public class ShopEx : MonoBehaviour
{

	// Use this for initialization
	public void Start ()
	{
		ShomManage.init ();
		// Registers BUYCB as the purchase callback, so Start must run before any Buy button is
		// used.
		ShomManage.coBuyBack =BUYCB;
	}
	
	// Update is called once per frame
	public void Update ()
	{
		
	}
	
	public void OnGUI ()
	{
		// Redrawn on every GUI event, so credited gold shows up at once.
		GUILayout.Label ("G:" + GAMEDATA.GetGold (), new GUILayoutOption[]{});
		if (GUILayout.Button ("Buy_1", new GUILayoutOption[]{})) {
			Buy (0);
		}
		if (GUILayout.Button ("Buy_2", new GUILayoutOption[]{}) ) {
			Buy (1);
		}
		if (GUILayout.Button ("Buy_3", new GUILayoutOption[]{})) {
			Buy (2);
		}
		if (GUILayout.Button ("Buy_4", new GUILayoutOption[]{})) {
			Buy (3);
		}
	}
	
	
	public void Buy (int id)
	{
		ShomManage.buyItem (id);
	}
	
	public void BUYCB (int id)
	{
		// Ids 0 to 3 add 100, 1000, 10000 and 100000 gold, and any other id adds nothing.
		switch (id) {
		
		case 0: {
				AddGold (100);
				break;
			}
			case 1:{
				AddGold (1000);
				break;
			}
		case 2: {
				AddGold (10000);
				break;
			}
		case 3: {
				AddGold (100000);
				break;
			}
		
		
		
		}
	
	}
	public void AddGold (int value)
	{
		GAMEDATA.AddGold (value);
	}
	
	
}
