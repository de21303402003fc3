// One test a job, through the scene that the example builds, its clicks and its frames. The
// stand-in's state is static, so the tests stay in this one class, which xunit runs in order.
using System.Linq;
using UnityEngine;
using Xunit;

public class SndMachineTests
{
	readonly SndMachineScript script = Program.Build();

	// The beat's source, then the male, female and sound buttons' ones, as Awake adds them.
	AudioSource[] Sources => script.gameObject.components.OfType<AudioSource>().ToArray();

	static void Run(string line) => Assert.True(Program.Step(line));

	[Fact]
	public void StartHidesTheCursorKeepsTheScreenAwakeAndFadesInAfterADelay()
	{
		Run("wait 0.15");
		Assert.False(Cursor.visible);
		Assert.Equal(-1, Screen.sleepTimeout);
		Assert.Equal(1f, script.alpha01);
		Run("wait 0.3");
		Assert.InRange(script.alpha01, 0.01f, 0.99f);
		Run("wait 1.5");
		Assert.Equal(0f, script.alpha01);
	}

	[Fact]
	public void BeatButtonTogglesALoopingBeatAndIgnoresAPressWithinTheDebounce()
	{
		Run("wait 2");
		Run("click 960 978");
		var beat = Sources[0];
		Assert.True(beat.isPlaying && beat.loop);
		Assert.Contains(beat.clip, new[] { script.backSndTyp_01, script.backSndTyp_02, script.backSndTyp_03 });
		Run("click 960 978");
		Assert.Equal(1f, script.alpha02);
		Run("wait 3");
		Assert.True(beat.isPlaying);
		Run("click 960 978");
		Run("wait 0.05");
		Assert.False(beat.isPlaying);
		Assert.Equal(0.5f, script.alpha02);
	}

	[Fact]
	public void ClipButtonsPlayTheirOwnClipsTogetherAndAPressDoesNotCutOffItsOwnClip()
	{
		Run("wait 2");
		Run("click 493 630");
		Run("click 958 630");
		Run("click 1423 630");
		var clips = Sources.Skip(1).Select(a => a.isPlaying ? a.clip.name : "").ToArray();
		Assert.Matches("^Male/Snd_0[1-7]$", clips[0]);
		Assert.Matches("^Fem/Snd_0[1-7]$", clips[1]);
		Assert.Matches("^Snd/Snd_0[1-7]$", clips[2]);
		Run("wait 0.5");
		Run("click 493 630");
		Assert.Equal(clips[0], Sources[1].clip.name);
		Run("wait 0.5");
		Assert.False(Sources[1].isPlaying);
	}

	[Fact]
	public void BeatIsDuckedToHalfWhileAnyClipPlays()
	{
		Run("wait 2");
		Run("click 960 978");
		Run("click 1423 630");
		Run("wait 0.05");
		Assert.Equal(0.5f, Sources[0].volume);
		Run("wait 1");
		Assert.Equal(1f, Sources[0].volume);
	}

	[Fact]
	public void ExitButtonFadesToBlackRemovesTheListenerStopsTheBeatAndQuits()
	{
		Run("wait 2");
		Run("click 960 978");
		Run("click 1830 90");
		Assert.Null(script.GetComponent<AudioListener>());
		Assert.False(Application.hasQuit);
		Run("wait 1");
		Assert.Equal(1f, script.alpha01);
		Assert.False(Sources[0].isPlaying);
		Assert.True(Application.hasQuit);
	}
}
