/*
 * Checks the rules the jobs rely on by calling the game's helpers directly after a launch and
 * reading the captured log.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the jobs rest on: smiley thresholds, the ad cycle, achievements and leaderboards,
/// and what a wrong colour does.
/// </summary>
public class RuleTests : Play
{
    [Fact]
    public void smileysFollowTheEpisodesThresholds()
    {
        // Episode 0 switches smileys at 2000, 3500 and 5000, and episode 2 at 20000, 30000 and
        // 50000; testSmiley replaces them with 20, 30 and 50.
        Assert.Equal(new int[] { 0, 1, 2, 3 }, new int[] { 1999, 2000, 3500, 5000 }.Select(game.getSmileyForScore));
        scene.episodeUI.currentEpisode = 2;
        Assert.Equal(new int[] { 0, 1, 2, 3 }, new int[] { 19999, 20000, 30000, 50000 }.Select(game.getSmileyForScore));
        game.testSmiley = true;
        Assert.Equal(new int[] { 0, 1, 2, 3 }, new int[] { 19, 20, 30, 50 }.Select(game.getSmileyForScore));
    }

    [Fact]
    public void interstitialOnFirstAndEveryThirdGameOver()
    {
        // Four game overs give interstitials on the first and fourth and banners on the second and
        // third, so the last interstitial is logged after the last banner.
        for(int i = 0; i < 4; i++)
            Ad.Instance.eventGameOver();
        Assert.Equal(2, count("Ad: interstitial shown"));
        Assert.Equal(2, count("Ad: banner shown"));
        Assert.True(log.ToString().LastIndexOf("interstitial") > log.ToString().LastIndexOf("banner shown"));
    }

    [Fact]
    public void achievementsByThresholdAndLeaderboardByEpisode()
    {
        // 3200 reaches the 3000 achievement but not the 4000 one. Episode 0 reports to leaderboard
        // 1 and episode 1 to leaderboard 2, and the two calls make four achievement reports in
        // all.
        Leaderboard.Instance.recordScore(3200, 0);
        Assert.Equal(1, count("YOUR_ACHIEVEMENT_ID_3000 at 100"));
        Assert.Equal(0, count("YOUR_ACHIEVEMENT_ID_4000"));
        Assert.Equal(1, count("Social: score 3200 to YOUR_LEADERBOARD_ID_1"));
        Leaderboard.Instance.recordScore(499, 1);
        Assert.Equal(1, count("Social: score 499 to YOUR_LEADERBOARD_ID_2"));
        Assert.Equal(4, count("Social: achievement"));
    }

    [Fact]
    public void wrongColourKillsOnlyWithoutDebugCollision()
    {
        // With debugCollision set, a wrong colour scores like a match; once it is cleared, the
        // same move ends the round.
        game.debugCollision = true;
        scene.click("episode0");
        Enemy e = enemy();
        drag(e, otherHero(e.type));
        Assert.False(game.isGameOver);
        Assert.Equal(10, game.score);
        game.debugCollision = false;
        e = enemy();
        drag(e, otherHero(e.type));
        Assert.True(game.isGameOver);
    }
}
