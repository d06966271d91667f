/*
 * Checks the endless map by recording which map pieces are shown, in order, while GamePlay runs.
 * Record diffs the active state of all four piece lists of Map_Controller frame by frame. StageOf
 * turns a segment name into its stage. The tests then compare the recorded sequence with the
 * expected shuffle, backgrounds, bridges, stage wrap and the level-up count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The endless map, and the rules of its stages.
public class MapTests : GameTest
{
    // The map pieces in the order they are shown, each with its x then.
    static List<(string name, float x)> Record(int frames)
    {
        var map = Find<Map_Controller>();
        // was starts from the current state, so pieces already visible before recording are not
        // listed.
        GameObject[] watch = map.maps.Concat(map.mediateMap).Concat(map.backGroundsMap).Concat(map.backGroundmapNext).ToArray();
        bool[] was = watch.Select(w => w.activeSelf).ToArray();
        var shown = new List<(string, float)>();
        for (int f = 0; f < frames; f++)
        {
            Run("frames 1");
            for (int i = 0; i < watch.Length; i++)
            {
                // A piece is recorded only when it turns from inactive to active, together with
                // its x on that frame.
                if (!was[i] && watch[i].activeSelf)
                    shown.Add((watch[i].name, watch[i].transform.position.x));
                was[i] = watch[i].activeSelf;
            }
        }
        return shown;
    }

    /// <summary>
    /// Segments are numbered six per stage. For example, Map_7 gives 7 / 6 + 1 = 2, while Map_0 to
    /// Map_5 give stage 1.
    /// </summary>
    static int StageOf(string segment) => int.Parse(segment.Substring("Map_".Length)) / 6 + 1;

    [Fact]
    public void StageSegmentsComeShuffledWithBackgroundsThenTheBridgeAndTheNextStage()
    {
        Play(health: 100000);
        var map = Find<Map_Controller>();
        // The stage is taken from the active entry of stratMap. first is the index of that stage's
        // first segment in maps, which holds the shuffled order.
        int stage = Array.FindIndex(map.stratMap, m => m.activeSelf) + 1, first = 6 * (stage - 1);
        string[] order = map.maps.Skip(first).Take(6).Select(m => m.name).ToArray();
        Assert.All(order, name => Assert.Equal(stage, StageOf(name)));
        Assert.True(map.maps[first].activeSelf);
        string[] spawns = Find<SpamController>().spamTank.Select(s => s.name).ToArray();

        var shown = Record(9 * 500);
        // Segments 2 to 6 are shown, with backgrounds 3s-2 and 3s-1 between them, then the bridge
        // pair around BackgroundNext. For stage 2 this gives Background_4, Background_5, Bridge_2,
        // BackgroundNext_1 and Bridge_3.
        string[] expected = {
            order[1], order[2], "Background_" + (3 * stage - 2), order[3], order[4], "Background_" + (3 * stage - 1), order[5],
            "Bridge_" + (2 * stage - 2), "BackgroundNext_" + (stage - 1), "Bridge_" + (2 * stage - 1) };
        Assert.Equal(expected, shown.Take(expected.Length).Select(s => s.name));
        // Every segment is placed at posZenMap's x, rounded to whole units.
        Assert.All(shown.Where(s => s.name.StartsWith("Map_")), s => Assert.Equal(map.posZenMap.position.x, s.x, 0));
        (string name, float x) next = shown[expected.Length];
        // The next stage follows 1, 2, 3, 1: for example 3 % 3 + 1 = 1. Its background is 3 *
        // (stage % 3), so stage 1 gives Background_3.
        Assert.Equal(stage % 3 + 1, StageOf(next.name));
        Assert.Equal("Background_" + 3 * (stage % 3), shown[expected.Length + 1].name);
        // The spawn points come in a different order after the bridge.
        Assert.NotEqual(spawns, Find<SpamController>().spamTank.Select(s => s.name));
        // Pieces left behind are hidden: no active segment is past x -20, and no active background
        // is past x -40.
        Assert.DoesNotContain(map.maps, m => m.activeSelf && m.transform.position.x < -20);
        Assert.DoesNotContain(map.backGroundsMap, m => m.activeSelf && m.transform.position.x < -40);
        NoErrors();
    }

    [Fact]
    public void StagesFollowOneAnotherWrappingFromThreeToOneAndEnemiesLevelUpEvery14Placements()
    {
        Play(health: 1000000);
        int placements = 0, levelUpAt = 0;
        var shown = new List<string>();
        // The map is recorded in steps of 10 frames until three things hold: the level-up was
        // seen, Bridge_5 was shown, and the last piece recorded is a segment.
        for (int f = 0; f < 40 * 500 && (levelUpAt == 0 || !shown.Contains("Bridge_5") || !shown[^1].StartsWith("Map_")); f += 10)
        {
            foreach ((string name, float x) in Record(10))
            {
                shown.Add(name);
                if (name.StartsWith("Map_"))
                    placements++;
            }
            // The flag is read every 10 frames, so levelUpAt is the placement count when it was
            // first seen.
            if (Map_Controller._LevelUpEnemy && levelUpAt == 0)
                levelUpAt = placements;
        }
        Assert.Equal(14, levelUpAt);
        Assert.True(Find<EnemyContain>().levelUp);
        int wrap = shown.IndexOf("Bridge_5");
        // Stage 3 ends with Bridge_4, BackgroundNext_2 and Bridge_5, and then stage 1 follows.
        Assert.Equal(new[] { "Bridge_4", "BackgroundNext_2", "Bridge_5" }, shown.Skip(wrap - 2).Take(3));
        Assert.Equal(1, StageOf(shown[wrap + 1]));
        // Between bridges, a stage shows each of its six segments once.
        string[] segments = shown.Where(s => s.StartsWith("Map_") || s.StartsWith("Bridge_") && s != "Bridge_5" && s != "Bridge_3" && s != "Bridge_1").ToArray();
        // Splitting on Bridge_ leaves blocks like "2 Map_13 Map_15 ...". Skip(1) drops the
        // bridge's digit, so each block holds the segments shown after that bridge. The last block
        // may be cut short, so it is not checked.
        var blocks = string.Join(" ", segments).Split("Bridge_").Skip(1).Select(b => b.Split(' ', StringSplitOptions.RemoveEmptyEntries).Skip(1).ToArray()).ToArray();
        foreach (string[] block in blocks.Take(blocks.Length - 1))
        {
            Assert.Equal(6, block.Distinct().Count());
            Assert.Single(block.Select(StageOf).Distinct());
        }
        NoErrors();
    }
}
