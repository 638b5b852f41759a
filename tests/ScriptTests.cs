/*
 * Checks small components on bare objects outside any scene: the spectrum buffers, named animation
 * actions, the Instanced update event, the skinned-mesh example, and an ad failure message.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

public class ScriptTests : GameTest
{
	[Fact]
	public void AudioSpectrumRefillsBothChannelsAtItsResolution()
	{
		var g = new GameObject("Spectrum");
		var spectrum = g.AddComponent<AudioSpectrum>();
		spectrum.audioSource = g.AddComponent<AudioSource>();
		// The value written before the first frame is reset by the end of that frame, and a new
		// resolution resizes both channels on the next frame.
		spectrum.leftChannel[0] = 1;
		Run(Host.Frame);
		Assert.Same(spectrum, AudioSpectrum.Instance);
		Assert.Equal(0f, spectrum.leftChannel[0]);
		spectrum.resolution = 128;
		Run(Host.Frame);
		Assert.Equal((128, 128), (spectrum.leftChannel.Length, spectrum.rightChannel.Length));
	}

	[Fact]
	public void AnimationActionsFireEveryEntryOfThatNameInOrder()
	{
		var fired = "";
		var actions = new GameObject("Actions").AddComponent<AnimationActions>();
		actions.events = new AnimationAction[3];
		for (int i = 0; i < 3; i++)
		{
			// Copying the index gives each listener its own number instead of the loop's last
			// value.
			int n = i;
			actions.events[i] = new AnimationAction { name = i == 1 ? "other" : "hit" };
			actions.events[i].actionEvent.AddListener(() => fired += n);
		}
		// The null middle entry is skipped and only the entries named hit fire, in array order,
		// giving 02.
		actions.events[1] = null;
		actions.InvokeAnimationAction("hit");
		Assert.Equal("02", fired);
	}

	[Fact]
	public void InstancedKeepsItsUpdateEvent()
	{
		var instanced = new GameObject("Instanced").AddComponent<Instanced>();
		float got = 0;
		instanced.onUpdate.AddListener(v => got = v);
		instanced.onUpdate.Invoke(2.5f);
		Assert.Equal(2.5f, got);
	}

	[Fact]
	public void BindPoseExampleBuildsATwoBoneQuadAndPlaysItsClip()
	{
		var g = new GameObject("Skinned");
		g.transform.localPosition = new Vector3(3, 1, 0);
		g.AddComponent<BindPoseExample>();
		Run(Host.Frame);
		var smr = g.GetComponent<SkinnedMeshRenderer>();
		Assert.Equal(new[] { "Lower", "Upper" }, System.Array.ConvertAll(smr.bones, b => b.name));
		// Bind pose offsets of 0 and -5 on y put the upper bone 5 units above the object at (3,
		// 1), so it sits at (3, 6).
		Assert.Equal((0f, -5f), (smr.sharedMesh.bindposes[0][1, 3], smr.sharedMesh.bindposes[1][1, 3]));
		Assert.Equal((3f, 6f), (smr.bones[1].position.x, smr.bones[1].position.y));
		var animation = g.GetComponent<Animation>();
		Assert.True(animation.IsPlaying("test"));
		Assert.True(animation.GetClip("test").legacy);
		Assert.Equal(WrapMode.PingPong, animation.GetClip("test").wrapMode);
	}

	[Fact]
	public void AdFailureCarriesItsMessage()
	{
		Assert.Equal("no fill", new AdFailedToLoadEventArgs { Message = "no fill" }.Message);
	}
}
