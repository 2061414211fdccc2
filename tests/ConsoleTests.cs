/*
 * Each test starts from Play.Fresh and drives the game through Play.Lines with script steps:
 * waiting seconds, clicking a named object, or a GUI click at a screen point. The printed screen
 * lines are then checked for the console's welcome text, the paging of the help pages, and the
 * quit sequence.
 */
using UnityEngine;
using Xunit;

public class ConsoleTests
{
	[Fact]
	public void ConsoleOpensWithTheWelcomeAndInfoTexts()
	{
		Play.Fresh();
		Assert.DoesNotContain("Welcome", Play.Lines("wait 0.5"));
		string screen = Play.Lines("wait 1");
		Assert.Contains("label 120,20 Welcome to バージョン 1.0", screen);
		Assert.Contains("【開始】で降下を始めます。", screen);
		Assert.DoesNotContain("高得点記録", screen);
	}

	[Fact]
	public void HelpPagesTurnAndCloseBackToTheConsole()
	{
		Play.Fresh();
		string screen = Play.Lines("wait 2", "click HelpButton", "wait 1");
		Assert.DoesNotContain("Welcome", screen);
		Assert.Contains("label 150,555 page :", screen);
		Assert.Contains("1 / 3", screen);
		// On the first page only Next and Last are buttons.
		Assert.DoesNotContain("button 288,548", screen);
		Assert.Contains("button 416,548 32x32", screen);
		// The point 430,560 falls inside the 32x32 button drawn at 416,548, which spans x 416 to
		// 448 and y 548 to 580, so the click turns to page 2.
		Assert.Contains("2 / 3", Play.Lines("gui 430 560", "wait 0.1"));
		screen = Play.Lines("gui 490 560", "wait 0.1");
		Assert.Contains("3 / 3", screen);
		// The point 490,560 hits the button at 480,548 while page 2 shows it; on the last page
		// that button is no longer drawn.
		Assert.DoesNotContain("button 480,548", screen);
		Assert.Contains("2 / 3", Play.Lines("gui 360 560", "wait 0.1"));
		Assert.Contains("1 / 3", Play.Lines("gui 300 560", "wait 0.1"));
		screen = Play.Lines("click HelpButton", "wait 1");
		Assert.DoesNotContain("page :", screen);
		Assert.Contains("Welcome to", screen);
	}

	[Fact]
	public void QuitTakesTheDisplayOffLowersTheGrayScreenAndEnds()
	{
		Play.Fresh();
		string screen = Play.Lines("wait 2", "click QuitButton", "wait 2");
		Assert.DoesNotContain("Welcome", screen);
		Assert.True(GameObject.Find("GrayScreen"));
		Assert.True(EngineHost.HasQuit);
	}
}
