/*
 * Tests the vote prompt timer. Menu opens a desktop session at the menu with timeSinceStartUp
 * saved as 699, one second short of 700, so half a second later TimerGlobal.timeToVote is set. The
 * next scene change is then diverted to the vote page, with the intended scene kept in
 * TimerGlobal.nextLevelToLoad.
 */
using System.IO;
using Xunit;

public class VoteTests
{
	/// <summary>
	/// Given a prefs file, Menu loads it and adds no prefs of its own, so a second session sees
	/// what the first one saved.
	/// </summary>
	static Play Menu(string prefsFile = null) =>
		new Play("desktop", prefsFile, prefsFile != null ? new string[0] : PlayExtensions.Returning.With("timeSinceStartUp\t699")).Do("click Skip-Button", "wait 1");

	[Fact]
	public void After700SecondsTheNextSceneChangeOpensTheVotePageAndCancelGoesOn()
	{
		var play = Menu().Do("wait 0.5");
		Assert.True(TimerGlobal.timeToVote);
		play.Do("click Play-Button", "wait 1");
		Assert.Contains("scene: 0.6 - Vote Page", play.Output);
		Assert.DoesNotContain("World Select", play.Output);
		Assert.Equal("0.3 - World Select", TimerGlobal.nextLevelToLoad);
		play.Do("click Cancel-Button", "wait 1");
		Assert.Contains("scene: 0.3 - World Select", play.Output);
		Assert.False(TimerGlobal.timeToVote);
		play.Do("wait 178");   // 179 s after the cancel
		Assert.False(TimerGlobal.timeToVote);
		play.Do("wait 2");
		Assert.True(TimerGlobal.timeToVote);   // re-armed for 180 s
	}

	[Fact]
	public void VotingOpensThePollIsSavedAndEndsThePrompts()
	{
		// Voting opens the poll page and writes gameVoted to the prefs file at once.
		var play = Menu().Do("wait 0.5", "click Play-Button", "wait 1", "click Vote-Button");
		Assert.Contains("url: http://polls.example/vote", play.Output);
		Assert.Contains("gameVoted\t1", File.ReadAllLines(play.prefs));
		play.Do("click Cancel-Button", "wait 1");
		Assert.Contains("scene: 0.3 - World Select", play.Output);

		// A session from that file sets TimerGlobal.voted, and even past the threshold the Play
		// click goes straight to World Select.
		var next = Menu(play.prefs).Do("wait 2", "click Play-Button", "wait 1");
		Assert.True(TimerGlobal.voted);
		Assert.DoesNotContain("Vote Page", next.Output);
		Assert.Contains("scene: 0.3 - World Select", next.Output);
	}
}
