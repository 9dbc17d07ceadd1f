/*
 * Boots a fresh Game and checks the loading panel, the main menu it leads to and the contact with
 * the stats server. It also checks the guide's paging and the PlayerPrefs flag that keeps the
 * guide from showing again after a restart on the same data directory.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("game")]
public class StartTests
{
	[Fact]
	public void LoadsToTheMainMenuAndTalksToTheStatsServer()
	{
		using var game = new Game();
		string loading = game.Run("show");
		Assert.Contains("panels: Panel_Load", loading);
		Assert.Contains("label 日记: 加载UI", loading);
		string menu = game.Run("wait 6", "show");
		Assert.DoesNotContain("Panel_Load", menu);
		Assert.Contains("Panel_GameMain", menu);
		Assert.Contains("label 金币: 0", menu);
		Assert.Contains("GameStart", menu);
		// The die_ice object must already be loaded when the menu shows.
		Assert.Contains(Resources.FindObjectsOfTypeAll(typeof(GameObject)), o => o.name == "die_ice");
		var server = GameHost.Server;
		Assert.NotEmpty(server.PlayerIds);
		Assert.Contains(server.Messages, m => m.Active == PhpManage.GetDATAID("登陆游戏").ToString());
		Assert.Equal("http://127.0.0.1/download", GameValue.GetDownURL());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheGuideStepsThroughItsPagesAndIsNotShownAgain()
	{
		string dir;
		using (var game = new Game())
		{
			dir = game.DataDir;
			string first = game.Run("wait 6", "show");
			Assert.Contains("sprite 1: guide_1", first);
			Assert.Contains("sprite 2: guide_2", game.Run("click 下一个", "show"));
			Assert.Contains("sprite 1: guide_1", game.Run("click 上一个", "show"));
			game.Run("click 下一个", "click 下一个");
			string closed = game.Run("click 结束", "wait 1", "show");
			Assert.DoesNotContain("Panel_Guide", closed);
			Assert.Contains("Panel_LoginIn", closed);
			// Closing the guide sets 引导完毕 to 1.
			Assert.Equal(1, PlayerPrefs.GetInt("引导完毕"));
		}
		using (var again = new Game(dir))
			Assert.DoesNotContain("Panel_Guide", again.Run("wait 6", "show"));
	}
}
