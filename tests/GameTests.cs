/*
 * Runs the game host as a separate dotnet process and checks what it prints. Play gives each run a
 * fresh temporary folder holding a progress.txt built from the test's progress string, sends the
 * command string to the host's standard input, and returns everything the host wrote. Job looks
 * only at the text after the last "\n> " and checks each expected part for presence or, with a
 * leading "!", absence. RewardedVideosFallBackInTurnAndAddPoints searches the whole output instead
 * and requires its parts in the listed order.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

public class GameTests
{
	/// <summary>
	/// Semicolons in both progress and commands stand for line breaks, so "Kills1=3;Kills9=1"
	/// becomes a two-line progress.txt and each command reaches the host as its own line. The
	/// platform follows host.dll in the argument string; an empty platform leaves only a trailing
	/// space there.
	/// </summary>
	static string Play(string platform, string progress, string commands)
	{
		string folder = Directory.CreateTempSubdirectory().FullName;
		File.WriteAllText(Path.Combine(folder, "progress.txt"), progress.Replace(';', '\n'));
		// host.dll is taken from the test's own output folder, but the working directory is the
		// new temp folder, so relative paths the host opens resolve there.
		var start = new ProcessStartInfo("dotnet", $"\"{Path.Combine(AppContext.BaseDirectory, "host.dll")}\" {platform}") { WorkingDirectory = folder, RedirectStandardInput = true, RedirectStandardOutput = true };
		using var host = Process.Start(start);
		host.StandardInput.Write(commands.Replace(';', '\n') + "\n");
		// Closing standard input gives the host end of input after the last command.
		host.StandardInput.Close();
		// Output is read to the end before WaitForExit, so the host cannot block on a full output
		// pipe while the test waits for it to exit.
		string output = host.StandardOutput.ReadToEnd();
		host.WaitForExit();
		return output;
	}

	/// <summary>
	/// Each row is platform, progress, commands and expected. Expected is split on '|', a part
	/// starting with '!' must be absent, and a "\n" inside a part ties it to a line end, so
	/// "buttons: Play\n" fails if another button follows Play on that line.
	/// </summary>
	[Theory]
	[InlineData("", "", "LevelButtonClicked LevelButton_1;HomeClicked;WildPlayClicked", "scene: Game; open: \n|camera (0.0, 30.0, 40.0) intro")]
	[InlineData("", "", "LevelButtonClicked LevelButton_7", "open: AdventuresPanel|Heading: Adventure 7|Description: Kill 4 Rabbit|buttons: Play\n")]
	[InlineData("", "", "LevelButtonClicked LevelButton_10", "Heading: Adventure 10|Description: Kill 5 Duck")]
	[InlineData("", "FamilyMember2=1", "FamilyClicked", "open: FamilyPanel, Member2, AdventuresMenu")]
	[InlineData("", "Kills1=3;Kills9=1", "KillsClicked", "FoxKills: 3|DuckKills: 1|RabbitKills: 0")]
	[InlineData("", "Points=100", "UpgradesClicked;StaminaUpgradeClicked", "Stamina: 1 (200)|Points: 0|!UpgradesPopup")]
	[InlineData("", "Points=100", "UpgradesClicked;SpeedUpgradeClicked;StrengthUpgradeClicked", "open: UpgradesMenu, UpgradesPopup|Strength: 0 (100)|Points: 0")]
	[InlineData("", "Points=100", "UpgradesClicked;StrengthUpgradeClicked;UpgradesPopupClicked", "open: UpgradesMenu, AdventuresMenu")]
	[InlineData("", "", "HowToPlayClicked", "open: HowToPlay, AdventuresMenu|HowToPlayText")]
	[InlineData("", "CrocBoss=1;HorseBoss=1", "BossPressed", "Croc plays CrocDeath|Bat plays BatIdle|Bear plays BearIdle|Horse plays HorseDeath")]
	[InlineData("Android", "", "MoreGamesClocked;wait 0.04;MoreGamesClocked", "AppLovin shows an interstitial")]
	[InlineData("Android", "", "MoreGamesClocked;MoreGamesClocked", "Chartboost shows an interstitial")]
	[InlineData("", "", "FamilyClicked;KillsClicked;UpgradesClicked;HowToPlayClicked;BossPressed;FamilyBackClicked;KillsBackClicked;UpgradesBackClicked;HowToPlayBackClicked;BossBackPressed;AdventuresBackClicked;BattlesBackClicked", "scene: Menu; open: \n")]
	[InlineData("", "", "WildPlayClicked;wait 2;AttackClicked;AttackClicked;AttackClicked;HomeClicked;KillsClicked", "scene: Menu|DobermanKills: 1")]
	[InlineData("", "", "WildPlayClicked;wait 2;AttackClicked;AttackClicked;AttackClicked;HomeClicked;UpgradesClicked", "Points: 30")]
	[InlineData("", "", "WildPlayClicked;wait 2;PauseClicked;wait 10", "open: PausePanel|Fox (0.0, 0.0, -8.1) kEnemyRunning|!Rabbit (0.0")]
	[InlineData("", "", "WildPlayClicked;wait 2;PauseClicked;AttackClicked;AttackClicked;AttackClicked;ResumeClicked;wait 1", "open: \n|!kEnemyDead|Fox (0.0, 0.0, -3.0) kEnemyAttacking")]
	[InlineData("", "", "WildPlayClicked;PauseClicked;ResumeClicked;wait 2", "open: \n|Fox (0.0, 0.0, -7.9) kEnemyRunning")]
	[InlineData("", "", "WildPlayClicked;wait 2;PauseClicked;HomeClicked;WildPlayClicked;wait 2", "camera (0.0, 6.0, 15.0) follows the player|Rabbit (0.0, 0.0, -14.8) kEnemyRunning")]
	[InlineData("Android", "", "WildPlayClicked;RestartClicked", "scene: Game|camera (0.0, 30.0, 40.0) intro|!interstitial")]
	[InlineData("Android", "RestartCount=1", "WildPlayClicked;RestartClicked", "AppLovin shows an interstitial")]
	[InlineData("Android", "RestartCount=2", "WildPlayClicked;RestartClicked", "!interstitial")]
	[InlineData("IPhonePlayer", "RestartCount=1", "WildPlayClicked;RestartClicked", "!Ad Show Interstial")]
	[InlineData("", "", "LevelButtonClicked LevelButton_1;AttackClicked;AdventuresPlayClicked;wait 3;AttackClicked;AttackClicked;AttackClicked;AttackClicked;AttackClicked;AttackClicked", "Title: Completed|Star2: Star\n|Star3: Star_Background|buttons: Restart, Home, Play")]
	[InlineData("", "", "LevelButtonClicked LevelButton_1;AdventuresPlayClicked;wait 3;AttackClicked;AttackClicked;AttackClicked;AttackClicked;AttackClicked;AttackClicked;HomeClicked;UpgradesClicked", "Points: 160")]
	[InlineData("", "", "LevelButtonClicked LevelButton_1;AdventuresPlayClicked;wait 3;AttackClicked;AttackClicked;AttackClicked;AttackClicked;AttackClicked;AttackClicked;AdventuresPlayClicked", "Heading: Adventure 2\n")]
	[InlineData("", "", "LevelButtonClicked LevelButton_1;AdventuresPlayClicked;wait 15;AdventuresPlayClicked", "Title: Failed|Star1: Star_Background|buttons: Restart, Home\n|player (0.0, 0.0, 0.0) health 0")]
	[InlineData("", "", "WildPlayClicked;UpgradesClicked", "scene: Menu; open: UpgradesMenu")]
	[InlineData("", "", "WildPlayClicked;UpgradesClicked;UpgradesBackClicked", "scene: Game")]
	[InlineData("", "", "WildPlayClicked;CameraClicked;wait 2;CameraClicked", "camera (0.0, 30.0, 2.0) follows the player")]
	[InlineData("", "", "WildPlayClicked;wait 2;CallClicked", "Message: No family to help")]
	[InlineData("", "FamilyMember1=1", "WildPlayClicked;CallClicked", "Message: No enemy near")]
	[InlineData("", "FamilyMember1=1", "WildPlayClicked;wait 2;CallClicked;wait 1.5", "Message: Family is coming|Family1 (3.1, 0.0, 2.7) helping|Doberman (2.9, 0.0, 0.0) kEnemyDead")]
	[InlineData("", "FamilyMember1=1", "WildPlayClicked;wait 2;CallClicked;wait 12", "Family1 (-5.7, 0.0, 6.6) free")]
	[InlineData("Android", "", "WildPlayClicked;ShowMoreGames", "Chartboost shows more apps")]
	[InlineData("", "", "WildPlayClicked;wait 1.2", "camera (0.0, 6.0, 15.0) follows the player")]
	[InlineData("", "", "WildPlayClicked;wait 2;move 0 1 0.5", "player (0.0, 0.0, -5.0)")]
	[InlineData("", "", "WildPlayClicked;wait 2;move 0 1 1;wait 2;HomeClicked;FamilyClicked", "open: FamilyPanel, Member1, AdventuresMenu")]
	[InlineData("", "", "WildPlayClicked;wait 2;move 0 1 1;wait 2", "Family1 (-4.4, 0.0, 6.6) free")]
	[InlineData("", "", "WildPlayClicked;wait 2;move 0 1 7", "place croc|Croc (-20.7, 0.0, -56.3) kEnemyRunning|!kEnemyFree")]
	[InlineData("", "", "WildPlayClicked;wait 11", "Rabbit (0.0, 0.0, -36.0) kEnemyRunning|!Rabbit (-")]
	[InlineData("", "", "WildPlayClicked;wait 14", "player (0.0, 0.0, 0.0) health 0|Message: Game Over")]
	public void Job(string platform, string progress, string commands, string expected)
	{
		string output = Play(platform, progress, commands);
		// The screen runs from the last "\n> " to the end, so earlier prints do not count; if the
		// output has no such sequence, LastIndexOf gives -1 and Substring throws, which fails the
		// case.
		string screen = output.Substring(output.LastIndexOf("\n> "));
		foreach (string part in expected.Split('|'))
		{
			// For "!Rabbit (-", the case fails if the final screen shows any Rabbit whose position
			// begins with a negative x.
			if (part.StartsWith("!")) Assert.DoesNotContain(part.Substring(1), screen);
			else Assert.Contains(part, screen);
		}
	}

	[Theory]
	[InlineData("Android", "Vungle shows a video|On Viewed Vungle|AppLovin shows a rewarded video|Applovin completed rewarded|Chartboost shows a rewarded video|Points: 300")]
	[InlineData("IPhonePlayer", "Heyzap shows HZInterstitialAd|Heyzap shows HZIncentivizedAd|Heyzap shows HZIncentivizedAd|Points: 300")]
	public void RewardedVideosFallBackInTurnAndAddPoints(string platform, string expected)
	{
		// Three rewarded-video requests from empty progress, then the upgrades screen, whose
		// Points line the last part checks.
		string output = Play(platform, "", "ShowRewardedVideo;ShowRewardedVideo;ShowRewardedVideo;UpgradesClicked");
		int at = 0;
		foreach (string part in expected.Split('|'))
		{
			// Each search starts at the previous match, so the parts must appear in the listed
			// order; -1 means the part was not found from there on.
			at = output.IndexOf(part, at);
			// The failure message is the part that was not found.
			Assert.True(at >= 0, part);
		}
	}
}
