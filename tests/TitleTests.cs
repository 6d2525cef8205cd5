/*
 * Starts the title scene and checks the fade. A tap sets fade-out and loads the menu, where the
 * fade alpha drops under 0.1, and a fade-out ends by itself at full alpha. The logo plays as
 * textures named "logo ..." up to index 314 before the title texture fades in.
 */
using UnityEngine;
using Xunit;

public class TitleTests : Game
{
	/// <summary>
	/// Looked up by name on each use, so it finds the fade object in whichever scene is loaded.
	/// </summary>
	static Screenfadeinout_CSharp Fade { get { return Player.Find("Fade").GetComponent<Screenfadeinout_CSharp>(); } }

	[Fact]
	public void ATouchFadesOutAndLoadsTheMenuWhereTheScreenFadesBackIn()
	{
		Scenes.Start(1);
		player.Run(1f);
		player.Tap(Centre);
		player.Run(1f);
		Assert.True(Fade.GetFadeOut());
		Assert.True(player.RunUntil(() => Application.loadedLevel == 2, 3f));
		player.Run(4f);
		Assert.True(Player.Find("Fade").guiTexture.color.a < 0.1f);
	}

	[Fact]
	public void AFadeOutEndsByItself()
	{
		Scenes.Start(1);
		player.Run(0.5f);
		LevelManager_CSharp.Instance.IsLoadingLevel();
		player.Run(0.1f);
		Assert.True(Fade.GetFadeOut());
		Assert.True(player.RunUntil(() => !Fade.GetFadeOut(), 5f));
		Assert.Equal(1f, Player.Find("Fade").guiTexture.color.a);
	}
}

public class TitleLogoTests : Game
{
	[Fact]
	public void TheLogoPlaysFrameByFrameThenTheTitleFadesIn()
	{
		Scenes.Start(1);
		player.Run(1f);
		GUITexture title = Player.Find("Title").guiTexture;
		Assert.StartsWith("logo ", title.texture.name);
		Assert.True(player.RunUntil(() => title.texture.name == "title", 30f));
		Assert.Equal(314, Player.Find("Title").GetComponent<ShowTitle_CSharp>().index);
		float alpha = title.color.a;
		player.Run(2f);
		Assert.True(title.color.a > alpha);
	}
}
