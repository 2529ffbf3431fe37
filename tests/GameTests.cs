/*
 * Each test drives the game through text commands passed to Game.Command and checks what was
 * printed to the console or the state left on scene components. xUnit makes a new GameTests for
 * every test, so the constructor loads a fresh scene each time. Do slices out only the text
 * printed by its own commands. The broadcast test also times the one-shots by polling in small
 * waits.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Devices;
using Sound;
using Transmission;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The stand-in engine's state is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test loads the example's scene, acts through its commands and reads what a player would see or hear.
public class GameTests
{
	/// <summary>
	/// Prefix of the line printed when the number sound source plays a one-shot; the clip name and
	/// pitch follow it.
	/// </summary>
	const string Plays = "NumberSoundController plays: ";
	readonly StringWriter output = new StringWriter();

	public GameTests()
	{
		// Redirected before Game.Load so printing during loading is captured too. Debug.Log and
		// the mixer snapshot messages also go through Console.
		Console.SetOut(output);
		Game.Load();
	}

	// What the commands printed.
	string Do(params string[] commands)
	{
		// Marks how much was already printed, so that if 120 characters came before,
		// Substring(120) returns only these commands' output.
		int start = output.GetStringBuilder().Length;
		foreach (string command in commands) Game.Command(command);
		return output.ToString().Substring(start);
	}

	static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

	[Fact]
	public void Broadcast_MoscowSpeaksItsMessageAsDigitsWithPausesAndABeep()
	{
		Do("scroll Knob 60", "drag Jack1a RadioOut", "drag Jack1b SpeakerSocket");
		List<(float time, string clip)> heard = new List<(float, string)>();
		while (Time.time < 50f)
		{
			// Each step records the game time at which a play line appeared, along with the text
			// after the prefix, such as "1 at pitch 1.2".
			string said = Do("wait 0.01");
			if (said.Contains(Plays)) heard.Add((Time.time, said.Substring(said.IndexOf(Plays) + Plays.Length).Trim()));
		}
		// If no beep was heard, FindIndex gives -1 and the slice starts at 0. Otherwise it starts
		// right after the first beep, then takes 18 digits plus the closing beep.
		int first = heard.FindIndex(h => h.clip.StartsWith("beep")) + 1;
		List<(float time, string clip)> message = heard.Skip(first).Take(19).ToList();

		// Split(' ')[0] drops the " at pitch …" tail, leaving only the clip name.
		Assert.Equal("1 1 2 1 2 0 2 1 2 4 2 1 1 1 1 2 3 1 beep", string.Join(" ", message.Select(h => h.clip.Split(' ')[0])));
		Assert.All(message.SkipLast(1), h => Assert.EndsWith("at pitch 1.2", h.clip));
		// 0.8 s after each digit, 0.4 s more after each number: 11 21 20 21 24 21 11 12 3 1.
		float[] gaps = { 0.8f, 1.2f, 0.8f, 1.2f, 0.8f, 1.2f, 0.8f, 1.2f, 0.8f, 1.2f, 0.8f, 1.2f, 0.8f, 1.2f, 0.8f, 1.2f, 1.2f, 1.2f };
		for (int i = 0; i < gaps.Length; i++)
		{
			// A tolerance of 0.03 s lets a 1.2 s gap measure anywhere from 1.17 to 1.23 s, which
			// covers the 0.02 s frame step.
			Assert.InRange(message[i + 1].time - message[i].time, gaps[i] - 0.03f, gaps[i] + 0.03f);
		}
	}

	[Fact]
	public void Tuning_KnobStaysInRangeAndLinksTheStationWithinTwoOfTheDial()
	{
		// Scrolling 150 stops at the top of the range: the knob reads 100.
		Assert.Contains("Second text: 10", Do("scroll Knob 150"));
		Assert.Equal(100f, Find<Knob>("Knob").KnobPosition.Value);

		// 100 - 41 = 59, so the expected noise pitch is 1 + sin(2.95) * 0.25, about 1.048.
		string tuned = Do("scroll Knob -41");
		Assert.Contains("Second text: 5", tuned);
		Assert.Contains("First text: 9", tuned);
		Assert.Contains("RadioNoiseController pitch: " + (1f + Mathf.Sin(59f / 20f) * 0.25f).ToString(System.Globalization.CultureInfo.InvariantCulture), tuned);
		Assert.Contains("Connected to station: moscow", tuned);
		Assert.Contains(Plays, Do("drag Jack1a RadioOut", "drag Jack1b SpeakerSocket", "wait 4"));

		// Moving to 62 takes the dial off the station, so the mixer switches back.
		Assert.Contains("Mixer snapshot: Disconnected", Do("scroll Knob 3"));
		Assert.DoesNotContain(Plays, Do("wait 4"));
	}

	[Fact]
	public void Cables_LinkOnceBothJacksArePlugged_AndUnpluggingDisconnects()
	{
		Do("scroll Knob 60", "drag Jack1a RadioOut");
		// With only one jack plugged, nothing plays.
		Assert.DoesNotContain(Plays, Do("wait 4"));

		string linked = Do("drag Jack1b SpeakerSocket", "wait 4");
		Assert.Contains("Mixer snapshot: Connected", linked);
		Assert.Contains("BGMusicController volume: 0.1", linked);
		Assert.Contains(Plays, linked);

		// Dragging a jack onto "Nowhere" unplugs it.
		string unplugged = Do("drag Jack1b Nowhere");
		Assert.Contains("Mixer snapshot: Disconnected", unplugged);
		Assert.Contains("BGMusicController volume: 1", unplugged);
		Assert.DoesNotContain(Plays, Do("wait 4"));
	}

	[Fact]
	public void Reply_TheRightWordEndsEachDay_UntilTheGameEnds()
	{
		TaskManager tasks = Find<TaskManager>("TaskManager");
		Do("scroll Knob 40", "drag Jack2a KeyboardSocket", "drag Jack2b RadioIn");

		// A wrong word leaves the day at 1 and Moscow's message in place.
		Assert.Contains("Recieved Wrong Message", Do("type hello"));
		Assert.Equal(1, tasks.Day);
		Assert.Equal("havanahole", HamRadio.Moscow.LocationData.GetMessage().m_sMessage);

		Do("type hole");
		Assert.Equal(2, tasks.Day);
		Assert.Null(HamRadio.Moscow.LocationData.GetMessage());
		Assert.Equal("washingtonnoah", HamRadio.London.LocationData.GetMessage().m_sMessage);
		Assert.Equal("berlinpostman", HamRadio.Havana.LocationData.GetMessage().m_sMessage);

		// Tuesday's and Wednesday's words; the days without tasks then pass to the game's end.
		Do("scroll Knob 40", "type noah", "scroll Knob -50", "type postman", "scroll Knob 50", "type tea", "scroll Knob -50", "type river");
		// Every day's word has now been sent, which carries the day counter to 15.
		Assert.Equal(15, tasks.Day);
	}

	[Fact]
	public void LedAndDisplay_FollowTheSine()
	{
		SpriteRenderer led = Find<SpriteRenderer>("Led");
		Do("drag Jack3a SineSocket", "drag Jack3b LedSocket", "wait 1");
		// While the sine is positive, the LED's alpha equals it exactly.
		Assert.Equal(Mathf.Sin(Time.time), led.color.a);
		Do("wait 3");
		// After about 4 s, sin is roughly -0.76, and the alpha is held at 0 rather than going
		// negative.
		Assert.True(Mathf.Sin(Time.time) < 0f);
		Assert.Equal(0f, led.color.a);

		Text display = Find<Text>("Display");
		Do("drag Jack3b DisplaySocket", "wait 1");
		Assert.Equal(string.Format("{0:0.#}", Mathf.Sin(Time.time)), display.text);
		Do("drag Jack3b Nowhere");
		// Unplugging clears the display to an empty string.
		Assert.Equal(string.Empty, display.text);
	}

	[Fact]
	public void SoundSource_PlaysInTheSpeakerOnItsSocket_AndAttachesToSocketsOnly()
	{
		SoundSignalSource source = new SoundSignalSource();
		// A speaker is refused as an attach target; a socket is accepted.
		Assert.Null(Link.Attach(source, Find<Speaker>("Speaker")));
		Assert.NotNull(Link.Attach(source, Find<Socket>("SpeakerSocket")));

		source.PlaySound(AudioClipRegistry.Instance.codeToAudioClips["beep"]);
		// Played directly, the clip keeps pitch 1, unlike the 1.2 used in the broadcast.
		Assert.Contains(Plays + "beep at pitch 1" + Environment.NewLine, output.ToString());
	}

	[Fact]
	public void Links_RefuseSelf_AndPassASignalThroughEachLinkableOnce()
	{
		Socket a = Find<Socket>("LedSocket");
		Socket b = Find<Socket>("DisplaySocket");
		Assert.Null(Link.Attach(a, a));

		Link.Attach(a, b);
		int passed = 0;
		a.SignalSender.Subscribe(_ => passed++);
		b.SignalSender.Subscribe(_ => passed++);
		// A signal fed into b reaches each sender exactly once: a count of 2 shows it does not
		// echo back and forth.
		b.SignalReciever.OnNext(new AnalogSignal());
		Assert.Equal(2, passed);
	}

	[Fact]
	public void Codex_TurnsAMessageIntoNumbers()
	{
		CMessage message = new CMessage(CLocation.ELocation.eLOC_MOSCOW, CLocation.ELocation.eLOC_HAVANA, CCodex.ECodexType.eCODI_VASILI, "HavanaHole!");
		// The result has one number per character of the text, and an empty text gives the single
		// number 0.
		Assert.Equal(new[] { 11, 21, 20, 21, 24, 21, 11, 12, 3, 1, 27 }, message.GetMessageAsNumbers());
		Assert.Equal(new[] { 0 }, new CMessage(CLocation.ELocation.eLOC_MOSCOW, CLocation.ELocation.eLOC_HAVANA, CCodex.ECodexType.eCODI_VASILI, "").GetMessageAsNumbers());
	}
}
