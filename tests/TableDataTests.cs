/*
 * Checks that a newly added TableData component becomes TableData.Single and that its lookups
 * chain together, with IDs read from one table row selecting the next row. It follows theme ploys
 * to block ploys, blocks, bosses and QTE teams, then checks the hero and load tables.
 */
using System.Collections.Generic;
using star_def;
using UnityEngine;
using Xunit;

// Boots the engine stand-in, so it runs in the one collection of scene tests.
[Collection("Engine")]
public class TableDataTests
{
    [Fact]
    public void TableData_LoadsTheCommittedTablesAndAnswersLookups()
    {
        EngineLoop.Reset();
        TableData tables = new GameObject("TableData").AddComponent<TableData>();
        Assert.Same(tables, TableData.Single);

        // Theme 1: two normal steps, then the boss group, whose block carries boss 1.
        List<SuitGamePloy> ploys = tables.GetGamePloyList(1);
        Assert.Equal(3, ploys.Count);
        // ploys[2] is the boss group; its first block group ID selects the block ploys, and the
        // first of those must be the boss one.
        SuitBlockPloy bossPloy = tables.GetBlockPloyList(ploys[2].lstBlockGroup[0])[0];
        Assert.True(bossPloy.bossAppear);
        SuitGameBlock block = tables.GetGameBlock(bossPloy.listBlockID[0]);
        Assert.Equal("block_b", block.prefabName);
        Assert.Equal(new uint[] { 12101035 }, block.levelConfigArr);
        Assert.Equal("block2", tables.GetGameBlock(12101033).prefabName);

        // The boss's QTE team chain runs each QTE kind once, then ends.
        ResGameBoss boss = tables.GetGameBoss(block.listBoss[0]);
        Assert.Equal("boss_qte", ComUtil.GetUTF8StringFromTableData(boss.szBossPrefab));
        List<int> kinds = new List<int>();
        SuitGameBossQte team = tables.GetGameBossQte(boss.dwBeginQteTeamID);
        // Each pass records one QTE kind from the team's first resource and that resource's first
        // function, then follows nextTeamHigh; the END team is recorded before the break, so six
        // teams give six kinds.
        while (true)
        {
            SuitGameQteRes res = tables.GetGameQteRes(team.qteResIDs[0]);
            kinds.Add(tables.GetGameQteFunction(res.functionIDs[0]).qteType);
            if (team.sectionType == QTESECTION_TYPE.QTESECTION_END) break;
            team = tables.GetGameBossQte(team.nextTeamHigh);
        }
        Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, kinds);
        // After the break, team still holds the END team.
        Assert.Equal("boss_die", team.killAnim);

        Assert.Equal(10, tables.GetHeroData(1).wInitAttack);
        Assert.NotNull(tables.GetHeroData(5));
        // Hero IDs 1 and 5 return rows, while ID 6 returns null instead of throwing.
        Assert.Null(tables.GetHeroData(6));
        List<ResGameLoad> load = tables.GetGameLoadList(1);
        Assert.Equal(new byte[] { 1, 1, 1, 2 }, load.ConvertAll(l => l.bType));
    }
}
