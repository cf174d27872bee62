/*
 * Checks, tree by tree, the ordered list of strings that a RecordingAgent returns from Run for a
 * given TreeType. Each expected string names the actions reached in one tick and the result of
 * that tick. The entries for ShouldStartContract, OpenBuildings and LevelUp follow the selector
 * and sequence rules of the tree classes above.
 */
using System.Collections.Generic;
using Behave.Runtime;
using Xunit;
using TreeType = BLAutomation.TreeType;

public class TreeTests
{
    /// <summary>
    /// Compares the whole list, so both the order and the number of ticks must match.
    /// </summary>
    static void Ticks(List<string> actual, params string[] expected) { Assert.Equal(expected, actual); }

    [Fact]
    public void SimpleBuildsOnlyWhenItCan()
    {
        Ticks(new RecordingAgent().Run(TreeType.Simple),
            "AutoclickerLogic => Running", "CanBuildRandomBuilding => Running", "BuildRandomBuilding => Success");
        // The expected list stops at the failure, one tick earlier than in the successful run.
        Ticks(new RecordingAgent("CanBuildRandomBuilding").Run(TreeType.Simple),
            "AutoclickerLogic => Running", "CanBuildRandomBuilding => Failure");
    }

    [Fact]
    public void ShouldCollectContractsFallsBackToARandomContract()
    {
        Ticks(new RecordingAgent("SelectVTCollectContract").Run(TreeType.ShouldCollectContracts),
            "SelectVTCollectContract => Running", "SelectRandomCollectContract => Running", "CanStoreItem => Success");
    }

    [Fact]
    public void CollectContractChecksTwiceThenHarvests()
    {
        // A harvest that succeeds keeps the tree running, and the next tick starts at the guard.
        Ticks(new RecordingAgent().Run(TreeType.CollectContract, 5),
            "SelectVTCollectContract => Running",
            "CanStoreItem SelectVTCollectContract => Running",
            "SelectVTCollectContract => Running",
            "CanStoreItem CanStoreItem Harvest => Running",
            "SelectVTCollectContract => Running");
        // A failed harvest ends the tree with the harvest's Failure, though both checks succeeded.
        Assert.Equal("CanStoreItem CanStoreItem Harvest => Failure",
            new RecordingAgent("Harvest").Run(TreeType.CollectContract)[3]);
    }

    /// <summary>
    /// Only the init step of Harvest is replaced. As in the TickAgent methods above, an init
    /// Failure returns before the tick step runs.
    /// </summary>
    class HarvestInitFails : RecordingAgent
    {
        public override BehaveResult InitHarvestAction(Tree sender) { return BehaveResult.Failure; }
    }

    [Fact]
    public void FailedHarvestInitSkipsTheHarvest()
    {
        // Index 3 is the fourth recorded tick, and Harvest is absent from it because its tick step
        // never ran.
        Assert.Equal("CanStoreItem CanStoreItem => Failure", new HarvestInitFails().Run(TreeType.CollectContract)[3]);
    }

    [Fact]
    public void StartContractPlantsTheContractItFinds()
    {
        // The first failure appears as Running because the selector in BTAutomationT4 turns a
        // child's failure into Running and moves on to TestStartContract.
        Ticks(new RecordingAgent("SelectVTStartContract").Run(TreeType.StartContract),
            "SelectVTStartContract => Running", "TestStartContract => Running", "Plant => Success");
        // With both children failing, the selector runs out of children on the second tick and
        // returns Failure.
        Ticks(new RecordingAgent("SelectVTStartContract", "TestStartContract").Run(TreeType.StartContract),
            "SelectVTStartContract => Running", "TestStartContract => Failure");
    }

    [Fact]
    public void VillageTradesForcesARecalculationWithoutAVillageTradeAction()
    {
        Ticks(new RecordingAgent("AnyFulfilledTrades", "HasVTAction").Run(TreeType.VillageTrades),
            "AnyFulfilledTrades ShouldRecalculateTrades CreateActions HasVTAction => Running",
            "SelectRandomTrade ForceTradeRecalculation => Success");
    }

    [Fact]
    public void BuildLoopsUntilNoBuildingIsSelected()
    {
        // The build succeeded, but the failed SelectBuilding is the result.
        Ticks(new RecordingAgent("SelectBuilding").Run(TreeType.Build),
            "NeedsToBuild CanBuild => Running", "NeedsToBuild Build SelectBuilding => Failure");
    }

    [Fact]
    public void OpenBuildingsOpensOnlyWhenNeeded()
    {
        // Each success before the last appears as Running because the BTAutomationT7 sequence
        // advances one child per tick. The order NeedToOpen, SelectToOpen, Open matches its Tick1,
        // Tick2 and Tick3.
        Ticks(new RecordingAgent().Run(TreeType.OpenBuildings),
            "NeedToOpen => Running", "SelectToOpen => Running", "Open => Success");
        // A failure of the first child ends the sequence on the first tick.
        Ticks(new RecordingAgent("NeedToOpen").Run(TreeType.OpenBuildings), "NeedToOpen => Failure");
    }

    [Fact]
    public void LevelUpClicksOnlyWhileALevelUpPlays()
    {
        // The order LevelupPlaying, ClickOnLevelupWindow, Quicksave matches Tick1, Tick2 and Tick3
        // of BTAutomationT8.
        Ticks(new RecordingAgent().Run(TreeType.LevelUp),
            "LevelupPlaying => Running", "ClickOnLevelupWindow => Running", "Quicksave => Success");
        // The BTAutomationT8 sequence stops at the first failure, so the window is never clicked.
        Ticks(new RecordingAgent("LevelupPlaying").Run(TreeType.LevelUp), "LevelupPlaying => Failure");
    }

    [Fact]
    public void TradeSelectorReportsItsAction()
    {
        Ticks(new RecordingAgent().Run(TreeType.TradeSelector), "SelectRandomTrade => Success");
        Ticks(new RecordingAgent("SelectRandomTrade").Run(TreeType.TradeSelector), "SelectRandomTrade => Failure");
    }

    [Fact]
    public void VTActionsReachesOpenBuildingsWhenEveryOtherBranchFails()
    {
        // The last three entries are the full BTAutomationT7 sequence, reached after the earlier
        // entries.
        Ticks(new RecordingAgent("CalculateTimeToSpeedup", "CanStoreItem", "SelectVTStartContract",
                "TestStartContract", "NeedsToBuild").Run(TreeType.VTActions),
            "HasVTAction => Running", "CalculateTimeToSpeedup => Running",
            "SelectVTCollectContract => Running", "CanStoreItem => Running",
            "SelectVTStartContract => Running", "TestStartContract => Running", "NeedsToBuild => Running",
            "NeedToOpen => Running", "SelectToOpen => Running", "Open => Success");
        Ticks(new RecordingAgent("HasVTAction").Run(TreeType.VTActions), "HasVTAction => Failure");
    }

    [Fact]
    public void WindowsReachesLevelUpAfterTheOtherWindows()
    {
        // The last three entries are the full BTAutomationT8 sequence, which comes after the three
        // entries before it.
        Ticks(new RecordingAgent("ResolveOpenChestUI", "ResolveOfferWindow", "ResolveDialogWindow").Run(TreeType.Windows),
            "ResolveOpenChestUI => Running", "ResolveOfferWindow => Running", "ResolveDialogWindow => Running",
            "LevelupPlaying => Running", "ClickOnLevelupWindow => Running", "Quicksave => Success");
    }

    [Fact]
    public void WorldDecorCollectionStopsWithoutDecor()
    {
        Ticks(new RecordingAgent("HasWorldDecor").Run(TreeType.WorldDecorCollection),
            "ShouldCollectWorldDecor => Running", "HasWorldDecor => Failure");
    }

    [Fact]
    public void StorageResizesOnlyWhenItCan()
    {
        Ticks(new RecordingAgent().Run(TreeType.Storage), "CanResizeStorage => Running", "ResizeStorage => Success");
        // A failing check produces a single-entry list.
        Ticks(new RecordingAgent("CanResizeStorage").Run(TreeType.Storage), "CanResizeStorage => Failure");
    }
}
