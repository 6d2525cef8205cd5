/*
 * Starts scene 6 and rides three seconds, then checks three things: the main camera trails the
 * bike in x at a fixed z, its AudioSource plays a music clip at volume 0.06 until the pause menu
 * mutes it, and holding the Mouse Y axis brings MouseLook_CSharp's RotationY to 10.
 */
using UnityEngine;
using Xunit;

public class CameraTests : Game
{
	[Fact]
	public void TheCameraFollowsTheBikeToTheMusicOfTheMusicSetting()
	{
		Ride(6);
		player.Run(3f);
		Transform cam = Camera.main.transform;
		float bikeX = Bike.transform.position.x;
		Assert.InRange(cam.position.x, bikeX - 30f, bikeX);
		Assert.Equal(-22.1f, cam.position.z, 2);
		AudioSource music = cam.GetComponent<AudioSource>();
		Assert.StartsWith("music", music.clip.name);
		Assert.Equal(0.06f, music.volume);
		Assert.True(music.isPlaying);
		// The pause menu's music button turns it off.
		Tap("HUD_PauseButton");
		Tap("HUD_MusicButton");
		Tap("HUD_ResumeButton");
		Assert.Equal(0f, music.volume);

		Host.SetAxis("Mouse Y", 1f);
		player.Run(2f);
		Assert.Equal(10f, cam.GetComponent<MouseLook_CSharp>().RotationY);
	}
}
