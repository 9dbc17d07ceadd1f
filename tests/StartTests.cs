using Xunit;

[Collection("game")]
public class StartTests
{
	[Fact]
	public void LoadsToTheMainMenu()
	{
		using var game = new Game();
		string loading = game.Run("show");
		Assert.Contains("Panel_Load", loading);
		string menu = game.Run("wait 6", "show");
		Assert.DoesNotContain("Panel_Load", menu);
		Assert.Contains("Panel_GameMain", menu);
		Assert.Empty(UnityEngine.Engine.Errors);
	}
}
