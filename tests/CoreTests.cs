/*
 * Drives core classes directly, with a Game fixture started only where a class needs a running
 * scene: a callback list that changes itself while it is dispatching, settings added one after
 * another, the sound pool after its sources are destroyed, and a bullet under a moved parent.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Core classes called directly where no run of the game reaches the case: callback lists,
/// settings, the sound pool and the bullet.</summary>
[Collection("game")]
public class CoreTests
{
	[Fact]
	public void ACallbackThatTakesItselfOffDoesNotSkipTheNextOne()
	{
		var list = new CallBack();
		var ran = new List<string>();
		Boo.Lang.ICallable a = null;
		// Callback a takes itself off through Acc during dispatch, and b is added with true. The
		// second dispatch runs only c, so b is not kept after it has run once.
		a = new CompilerGenerated.ActionCallable(() => { ran.Add("a"); list.Acc(a); });
		list.Add(a);
		list.Add(new CompilerGenerated.ActionCallable(() => ran.Add("b")), true);
		list.Add(new CompilerGenerated.ActionCallable(() => ran.Add("c")));
		// Removing a while the list is being walked must not shift b out of turn: a skipped entry
		// would give a, c.
		list.SendCallBack();
		Assert.Equal(new[] { "a", "b", "c" }, ran);
		list.SendCallBack();
		Assert.Equal(new[] { "a", "b", "c", "c" }, ran);
	}

	[Fact]
	public void SettingsAddedOneAfterAnotherKeepTheirOwnNamesAndValues()
	{
		var set = new SetData();
		set.newValue = 1;
		set.AddValue("a");
		set.newValue = 2;
		set.AddValue("b");
		Assert.Equal(1, set.GetValue_Str("a"));
		Assert.Equal(2, set.GetValue_Str("b"));
	}

	[Fact]
	public void PlayInPCGivesTheSameAnswerOnEveryCall()
	{
		using var game = new Game();
		var value = GAMESET.GetGAMESET().Data.GetData("游戏设置").GetData("PlayInPC");
		try
		{
			// The value reached through GAMESET is reset to 0 in the finally block, so later tests
			// in the collection read the default.
			value.Int = 1;
			Assert.False(GameValue.GetPlayInPC());
			Assert.False(GameValue.GetPlayInPC());
		}
		finally { value.Int = 0; }
	}

	[Fact]
	public void SoundsPlayOnNewSourcesOnceTheOldOnesAreDestroyed()
	{
		using var game = Game.AtMenu();
		Music.PlayMusic(Music.Btn_Click);
		// Destroys every pooled source, busy and idle, then waits so the destruction takes effect.
		// Unity's bool conversion is false for destroyed objects, so each pooled entry must be a
		// live source afterwards.
		foreach (var s in Music.MusicPlayIng.Concat(Music.MusicPlayIdle)) Object.Destroy(s.gameObject);
		game.Run("wait 0.1");
		var source = Music.PlayMusic(Music.Btn_Click);
		Assert.True(source);
		Assert.All(Music.MusicPlayIng, s => Assert.True(s));
		Assert.Contains("other_menu", game.Run("show"));
	}

	[Fact]
	public void ABulletStartsAtItsLocalStartUnderAMovedParent()
	{
		using var game = new Game();
		var parent = new GameObject("parent");
		parent.transform.position = new Vector3(100, 50, 0);
		var fire = (BattleFire)new GameObject("Fire").AddComponent(typeof(BattleFire));
		fire.transform.parent = parent.transform;
		// The parent sits at (100, 50, 0). Set as a world position, the start would give a local
		// position of (-353, -76, 0) instead of (-253, -26, 0).
		fire.SetStartPos(new Vector3(-253, -26, 0));
		fire.Play();
		Assert.Equal(new Vector3(-253, -26, 0), fire.transform.localPosition);
	}
}
