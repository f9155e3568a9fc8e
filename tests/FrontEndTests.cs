using UnityEngine;
using Xunit;

public class FrontEndTests : Play
{
	[Fact]
	public void Splash()
	{
		Run("wait 1");
		Assert.True(Get<UITexture>("Splash").alpha > 0.5f);
		Assert.Equal(0, PlayerPrefs.GetInt("GameEntered", 1));
		Assert.Contains("play intro", Run("wait 1.5"));
		Assert.Contains("scene SceneTitle", output.ToString());
	}
}
