// Plays the built game as a user does: typed input in, what it prints out.
using System;
using System.Diagnostics;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// The lookahead split cuts the output before each dump header, which begins with the scene name.
/// So story[1] is the first dump's output, and the step numbers below count dumps in the story
/// input.
/// </summary>
public class GameTests {
	// Escape from MainScene, then past the first trigger, through the cutscene to the ending and back.
	static string[] story = Regex.Split(Play("Space\nEscape dump\nSpace\n115 Vertical=1\n50 Horizontal=1 dump\n80 Vertical=1\n100 Vertical=1 Mouse_X=2 dump\n520 dump\n30 Horizontal=-1\n30 Horizontal=1\n150 Vertical=1 dump\n100 dump\nEscape dump"), "(?m)^(?=\\w+Scene)");

	/// <summary>
	/// Closing stdin makes the game's ReadLine return null after the last line. That lets it exit,
	/// and ReadToEnd waits for that.
	/// </summary>
	static string Play (string input) {
		var game = Process.Start(new ProcessStartInfo("dotnet", AppContext.BaseDirectory + "Program.dll") { RedirectStandardInput = true, RedirectStandardOutput = true });
		game.StandardInput.Write(input);
		game.StandardInput.Close();
		return game.StandardOutput.ReadToEnd();
	}

	[Fact]
	public void TitleStartsOrQuits () {
		// Space must bring up MainScene within one frame; the stub builds a requested scene at the
		// end of the frame that asked for it.
		Assert.StartsWith("MainScene: cursor False", Play("Space dump"));
		Assert.StartsWith("MainScene", Play("Mouse0 dump"));
		Assert.Equal("quit\n", Play("Escape"));
	}

	[Fact]
	public void TitleTextThrobs () {
		var scales = Regex.Matches(Play(string.Concat(Enumerable.Repeat("dump\n", 20))), @"TitleText .*scale \((\S+), \1, \1\)").Select(m => float.Parse(m.Groups[1].Value));
		Assert.All(scales, s => Assert.InRange(Math.Abs(s), 0.8f, 1.2f));
		Assert.Equal(2, scales.Select(Math.Sign).Distinct().Count());
	}

	/// <summary>
	/// 50 frames at 0.1 reach z = 5. Then 9 frames turn 2 × 5 = 10° each, making 90°, and 50 more
	/// frames move along x, giving (5, 1, 5).
	/// </summary>
	[Fact]
	public void PlayerWalksAndTurns () => Assert.Contains("\nPlayer True at (5, 1, 5) (0, 90, 0)", Play("Space\n50 Vertical=1\n9 Mouse_X=2\n50 Vertical=1 dump"));

	[Fact]
	public void FigureAsksOnlyIfReachedBeforeFirstTrigger () {
		// Moving right first puts the player at x = 5, outside trigger 1's 4.5 half-width. It then
		// reaches z = 11.5 without firing it.
		Assert.Matches("Figure True at \\(5.5, 1, 12\\) \\(0, 225, 0\\).* time=1 state=NoState.*\nAreYouOk True", Play("Space\n50 Horizontal=1\n115 Vertical=1 dump"));
		Assert.Contains("\nAreYouOk False", story[2]);
	}

	[Theory]
	[InlineData(1, "^TitleScene")]
	[InlineData(2, "OldText False.*\nNewText True.*\nOldCamera False.*\nFeet True")]
	[InlineData(2, "NewCamera True at \\(5, 4, 5.5\\)")]
	[InlineData(3, "Player True at \\(5, 1, 18\\) \\(0, 270, 0\\)")]
	[InlineData(4, "^MainScene.*=0.5, fog \\(1, 0, 0\\)(.*\n)+Player.*cutscene=False\nNewCamera.*\\(11, 5, 18\\) \\(24.58(.*\n)+Monster.*Sad\nLight.*=0.49.*\n.*\nParticles2 .*=True\nTrigger3 True")]
	[InlineData(5, "^EndScene(.*\n)+Keeper True")]
	[InlineData(6, "Camera True at \\(0, 0, 0\\).*\nParticles .*=True")]
	[InlineData(7, "^TitleScene")]
	public void StoryPlaysThrough (int step, string seen) => Assert.Matches(seen, story[step]);
}
