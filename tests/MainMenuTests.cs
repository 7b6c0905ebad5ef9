using UnityEngine;
using Xunit;

public class MainMenuTests : GameTest
{
	[Fact]
	public void MainMenuOpensWithBannerAndAdPlugin()
	{
		string screen = Run("show");
		Assert.Contains("ad banner shown", screen);
		Assert.Contains("label Map1Action: play", screen);
		Assert.Contains("clickable: Map1, Map2, ShopButton, MoreGamesButton", screen);
		Assert.Equal("YOUR_ADMOB_PUBLISHER_ID", AdMobAndroid.publisherId);
	}
}
