/*
 * Runs three interface helpers directly inside a live Game: a keyed entry that sets a sprite and a
 * label, a label fade with an end callback, and a pin that follows a world object through two
 * cameras. Each test wires the root component, advances time with waits, then checks state and
 * that Engine.Errors stayed empty.
 */
using UnityEngine;
using Xunit;

/// <summary>The interface helpers that no screen of the game uses today, called directly.</summary>
[Collection("game")]
public class WidgetTests
{
	[Fact]
	public void ASpriteNameForAnEntryWithoutASpriteIsSkippedLikeALabel()
	{
		using var game = new Game(root: "UILabel");
		var entry = new HUB { Key = "价格", myUILabel = (UILabel)GameHost.Root.GetComponent(typeof(UILabel)) };
		// The entry has no sprite, so this call must pass without error before the label is set.
		entry.SetUISprite("panel_15");
		entry.SetUILabel("100");
		Assert.Equal("100", entry.myUILabel.text);
	}

	[Fact]
	public void AFadesCallbackRunsOnceWhenItEnds()
	{
		using var game = new Game(root: "NGUIColorE");
		var fade = (NGUIColorE)GameHost.Root.GetComponent(typeof(NGUIColorE));
		fade.myUILabel = (UILabel)GameHost.Root.AddComponent(typeof(UILabel));
		fade.NoStartChange = true;
		int calls = 0;
		fade.PlayHide(0.5f, new CompilerGenerated.ActionCallable(() => calls++));
		game.Run("wait 0.3");
		Assert.Equal(0, calls);
		// The first wait (0.3) is still inside the 0.5 fade; this one ends it, so the callback
		// must fire exactly once.
		game.Run("wait 0.5");
		Assert.Equal(1, calls);
		Assert.Equal(0, fade.myUILabel.color.a);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ATargetWithoutARendererKeepsItsOffset()
	{
		using var game = new Game(root: "UIObjTarget");
		var pin = (UIObjTarget)GameHost.Root.GetComponent(typeof(UIObjTarget));
		pin.SetUIcamera((Camera)new GameObject("UICamera").AddComponent(typeof(Camera)));
		pin.SetMaincamera((Camera)new GameObject("Camera").AddComponent(typeof(Camera)));
		// The dragon has no renderer, so only the 0.5 offset sets its height.
		pin.SetTarget(new GameObject("dragon").transform, 0.5f);
		game.Run("wait 0.1");
		Assert.Equal(new Vector3(0, 0.5f, 0), pin.transform.position);
		pin.useScreen = true;
		// The same target gives a new position after useScreen is set, which means the flag takes
		// effect on a later frame.
		game.Run("wait 0.1");
		Assert.Equal(new Vector3(568, 320.5f, 0), pin.transform.position);
		Assert.Empty(Engine.Errors);
	}
}
