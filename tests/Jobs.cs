using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Jobs
{
	[Fact]
	public void LoadingScreenHoldsForOneSecondThenLoadsTheMenu()
	{
		Engine.build = level => { if (level == 0) new GameObject("loader").AddComponent<LevelLoader>().LoadingBar = new GameObject("bar").AddComponent<Image>(); };
		Engine.Load(0);
		for (int i = 0; i < 30; i++)
			Engine.Frame(1 / 30f);
		Assert.Equal(0, Application.loadedLevel);
		Assert.True(Engine.Frame(1 / 30f));
		Assert.Equal(1, Application.loadedLevel);
	}
}
