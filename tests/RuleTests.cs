/*
 * Checks the game rules that the job tests rely on, one path each: fever, score growth and cap,
 * combo breaks, time bonus, Facebook score posting and ad results. Each test starts a round with
 * ToPlay or ToMain, sets fields of PlayManager or the Advertisement switches, then pops balls,
 * clicks and waits. Round plays one round to its end and returns everything logged, so the
 * Facebook test can count callbacks across rounds.
 */
using System.Linq;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>The rules the jobs rest on, each path once.</summary>
public class RuleTests
{
    [Fact]
    public void FullFeverMeterBringsTheWolfClearsTheGroupsAndSendsBirdsForTenSeconds()
    {
        Game.ToPlay();
        // Balls are popped until fever starts, waiting up to 10 s for a ball each time. The
        // 200-pop guard turns an endless loop into a failure.
        for (int pops = 0; !Game.Play.IsFever; pops++)
        {
            Assert.True(pops < 200, "the meter never filled");
            Game.WaitFor(() => Game.Play.SaveBalls_List.Count > 0, 10f);
            Game.PopNext();
        }
        Assert.True(Game.Active("WolfEF"));
        Assert.Equal(0f, Game.Find<UnityEngine.UI.Image>("Fever").fillAmount);
        Assert.All(Game.Play.Owls_List.Where(o => o.gameObject.activeSelf), owl => Assert.Contains("del", owl.Group2_.name));
        float countDown = Game.Play.CountDown_Time;
        Host.Wait(3f);
        Assert.False(Game.Active("WolfEF"));
        // For the 3 s of the wolf effect the countdown is frozen. By about 10.5 s later fever is
        // over, the countdown has moved on and owls with live bars are back.
        Assert.Equal(countDown, Game.Play.CountDown_Time);
        Assert.Contains(Game.Play.Birds_List, bird => bird.gameObject.activeSelf);
        Game.WaitFor(() => Game.Play.Group1_List.Any(g => g.gameObject.activeSelf && g.transform.parent == Game.Play.Birds_Group), 5f);
        Host.Wait(7.5f);
        Assert.False(Game.Play.IsFever);
        Assert.True(Game.Play.CountDown_Time < countDown);
        Assert.Contains(Game.Play.Owls_List, owl => owl.gameObject.activeSelf && !owl.Group2_.name.Contains("del"));
    }

    [Fact]
    public void ScoreGrowsWithTheComboDoublesUnderHappinessAndStopsAt999999()
    {
        Game.ToPlay(new[] { 0, 20, 0, 0, 0, 0 }, 1);
        Game.Play.Combo = 15;
        Game.PopNext();
        // With combo 15 a pop adds 5; with combo 200 it adds 22 (5 to 27). Under Happiness (item
        // 1) combo 15 adds 10 (27 to 37).
        Assert.Equal(5, Game.Play.Score);
        Game.Play.Combo = 200;
        Game.PopNext();
        Assert.Equal(27, Game.Play.Score);
        Host.Click("Prop0");
        Game.Play.Combo = 15;
        Game.PopNext();
        Assert.Equal(37, Game.Play.Score);
        Game.Play.Score = 999990;
        Game.PopNext();
        // 999990 plus a pop would pass the cap; the text shows 999999.
        Assert.Equal("999999", Game.Text("Score"));
    }

    [Fact]
    public void MissBreaksTheComboUnlessFuryIsOn()
    {
        Game.ToPlay(new[] { 20, 0, 0, 0, 0, 0 }, 0);
        Game.PopNext();
        // Adding 1 modulo 5 picks a ball type other than the waiting one, so this click is a miss.
        Host.Click("Ball" + (Game.Play.SaveBalls_List[0].TypeNum + 1) % 5);
        Assert.Equal(0, Game.Play.Combo);
        Assert.False(Game.Active("Combo"));
        Game.PopNext();
        Game.PopNext();
        Host.Click("Prop0");
        // With Fury (item 0) on, the same miss keeps the combo of 2.
        Host.Click("Ball" + (Game.Play.SaveBalls_List[0].TypeNum + 1) % 5);
        Assert.Equal(2, Game.Play.Combo);
        Assert.Equal(2, Game.Play.HightestCombo);
    }

    [Fact]
    public void FinishedBarAddsTwoSecondsButTheCountdownStopsAtSixty()
    {
        Game.ToPlay();
        int balls = Game.Play.Owls_List[0].Group2_.tempTypeNumber;
        for (int i = 0; i < balls; i++) Game.PopNext();
        // The first bar's two-second bonus cannot lift the countdown above 60.
        Assert.InRange(Game.Play.CountDown_Time, 59.9f, 60f);
        Game.WaitFor(() => Game.Play.Owls_List[1].gameObject.activeSelf, 5f);
        Host.Wait(3f);
        float before = Game.Play.CountDown_Time;
        balls = Game.Play.Owls_List[1].Group2_.tempTypeNumber;
        for (int i = 0; i < balls; i++) Game.PopNext();
        // Each pop costs one host step of countdown, so the second bar ends at before + 2 − balls
        // × Step, checked to 3 decimals.
        Assert.Equal(before + 2f - balls * Host.Step, Game.Play.CountDown_Time, 3);
    }

    [Fact]
    public void SetScoreAsksPublishPermissionOncePostsOnlyABestAndTheListIsHighestFirst()
    {
        Game.ToPlay();
        FB.AddScore("20002", "Ann", 130);
        string first = Round(120);
        // The first posted score asks publish permission once and posts. Ann's 130 stays above
        // 120.
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(first, "PublishCallback"));
        Assert.Contains("ScoreCallback", first);
        Assert.Equal("Ann", Game.Text("Rank1Name"));
        Assert.Equal("120", Game.Text("Rank2Score"));

        Host.Click("Retry");
        // 80 is below the best 120, so nothing is posted and the list keeps 120.
        Assert.DoesNotContain("ScoreCallback", Round(80));
        Assert.Equal("120", Game.Text("Rank2Score"));

        Host.Click("Retry");
        string best = Round(150);
        // A new best of 150 posts without asking permission again and puts the player first.
        Assert.DoesNotContain("PublishCallback", best);
        Assert.Contains("ScoreCallback", best);
        Assert.Equal("Player", Game.Text("Rank1Name"));
        Assert.Equal("150", Game.Text("Rank1Score"));
    }

    /// <summary>A round ending with that score, up to the challenge page; what it logged.</summary>
    static string Round(int score) => Game.Log(() =>
    {
        // With no ad the clear panel counts the plain score, and Confirm leads on to the challenge
        // page.
        Advertisement.Ready = false;
        Game.Play.Score = score;
        Game.WaitFor(() => Game.Active("ClearPanel"));
        Host.Wait(1.5f);
        Host.Click("ClearConfirm");
        Host.Wait(1f);
    });

    [Fact]
    public void DoubledScoreStopsAt999999()
    {
        Game.ToPlay();
        Game.Play.Score = 600000;
        Game.WaitFor(() => Game.Active("ClearPanel"));
        Host.Wait(1f);
        Host.Click("AD_Bird");
        Host.Click("PopConfirm");
        Host.Wait(1f);
        // 600000 doubled would be 1200000; the score stops at 999999.
        Assert.Equal("999999", Game.Text("ClearScore"));
    }

    [Fact]
    public void AdBirdShowsOnlyWhileAnAdIsReadyAndASkippedOrFailedAdGivesNothing()
    {
        Game.ToMain();
        Host.Click("Play");
        Host.Wait(1.5f);
        Advertisement.Outcome = ShowResult.Skipped;
        Host.Click("AD_Bird");
        Advertisement.Outcome = ShowResult.Failed;
        Host.Click("AD_Bird");
        // Neither a skipped nor a failed ad gives an item or opens the gift panel.
        Assert.Equal(new int[6], Game.Player.GetItemsNumberArr());
        Assert.False(Game.Active("GetGift"));
        Advertisement.Ready = false;
        Host.Click("ItemBack");
        Host.Wait(1f);
        Assert.False(Game.Active("AD_Bird"));

        // On the clear panel the plain score counts after a skipped, failed or vanished ad.
        Advertisement.Ready = true;
        Game.Pick();
        foreach (var (outcome, ready) in new[] { (ShowResult.Skipped, true), (ShowResult.Failed, true), (ShowResult.Finished, false) })
        {
            Advertisement.Outcome = outcome;
            Game.Play.Score = 30;
            Game.WaitFor(() => Game.Active("ClearPanel"));
            Host.Wait(1f);
            Host.Click("AD_Bird");
            // In the third pass the ad stops being ready between the pop-up and its confirm. In
            // all three passes the plain 30 counts and Confirm stays available.
            Advertisement.Ready = ready;
            Host.Click("PopConfirm");
            Host.Wait(1.5f);
            Assert.Equal("30", Game.Text("ClearScore"));
            Assert.True(Game.Active("ClearConfirm"));
            Host.Click("ClearConfirm");
            Host.Click("Retry");
            Advertisement.Ready = true;
        }
    }
}
