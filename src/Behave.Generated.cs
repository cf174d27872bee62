/*
 * Defines the action hooks for a set of behavior trees and the factories that build those trees
 * and their record collections, on the Behave runtime. An agent class derives from the abstract
 * base and overrides the Init, Tick and Reset hooks for the actions it implements. Any hook it
 * leaves alone either succeeds at once or falls through to the shared Tick and Reset. The
 * BLAutomation class numbers every tree, action, collection and record in non-overlapping integer
 * ranges, and maps a tree type to a tree built around an agent and an optional collection. The
 * collection class keeps two float records, can route either one through getter and setter
 * delegates, and passes every other id down a chain of fallback collections.
 */
using Behave.Runtime;

/// <summary>BAAutomation_BLAutomation - base class for all actions in namespace 'BLAutomation'</summary>
public abstract class BAAutomation_BLAutomation : IAgent
{
    /// <summary>
    /// st holds fourteen tree types, every TreeType member except Unknown, in an order that differs
    /// from the enum's numeric order.
    /// </summary>
    static BLAutomation.TreeType[] st = new BLAutomation.TreeType[] {
        BLAutomation.TreeType.VillageTrades,
        BLAutomation.TreeType.VTActions,
        BLAutomation.TreeType.Windows,
        BLAutomation.TreeType.WorldDecorCollection,
        BLAutomation.TreeType.Storage,
        BLAutomation.TreeType.TradeSelector,
        BLAutomation.TreeType.CollectContract,
        BLAutomation.TreeType.StartContract,
        BLAutomation.TreeType.Build,
        BLAutomation.TreeType.OpenBuildings,
        BLAutomation.TreeType.ShouldCollectContracts,
        BLAutomation.TreeType.ShouldStartContract,
        BLAutomation.TreeType.LevelUp,
        BLAutomation.TreeType.Simple,
    };

    /// <summary>
    /// Default body for every action Tick hook below. A subclass that overrides only this method
    /// changes the result of each action whose own Tick hook it leaves alone. Returning Success
    /// means an action with no override finishes on its first tick.
    /// </summary>
    public virtual BehaveResult Tick(Tree sender) { return BehaveResult.Success; }

    /// <summary>
    /// Shared reset that every action Reset hook below calls by default. Overriding it clears
    /// per-agent state once for all actions instead of in each Reset hook.
    /// </summary>
    public virtual void Reset(Tree sender) { }

    /// <summary>
    /// Each action has an Init, Tick and Reset hook that receives the calling tree. Init returns
    /// Success without going through the shared Tick, so overriding Tick alone does not change how
    /// any action initialises.
    /// </summary>
    public virtual BehaveResult InitAnyFulfilledTradesAction(Tree sender) { return BehaveResult.Success; }
    public virtual BehaveResult TickAnyFulfilledTradesAction(Tree sender) { return Tick(sender); }
    /// <summary>
    /// Reset hooks return nothing, so a failure here cannot be reported to the tree as a result.
    /// </summary>
    public virtual void ResetAnyFulfilledTradesAction(Tree sender) { Reset(sender); }

    public virtual BehaveResult InitAutoclickerLogicAction(Tree sender) { return BehaveResult.Success; }
    public virtual BehaveResult TickAutoclickerLogicAction(Tree sender) { return Tick(sender); }
    public virtual void ResetAutoclickerLogicAction(Tree sender) { Reset(sender); }

    public virtual BehaveResult InitBuildAction(Tree sender) { return BehaveResult.Success; }
    public virtual BehaveResult TickBuildAction(Tree sender) { return Tick(sender); }
    public virtual void ResetBuildAction(Tree sender) { Reset(sender); }

    public virtual BehaveResult InitBuildRandomBuildingAction(Tree sender) { return BehaveResult.Success; }
    public virtual BehaveResult TickBuildRandomBuildingAction(Tree sender) { return Tick(sender); }
    public virtual void ResetBuildRandomBuildingAction(Tree sender) { Reset(sender); }

    public virtual BehaveResult InitCalculateTimeToSpeedupAction(Tree sender) { return BehaveResult.Success; }
    public virtual BehaveResult TickCalculateTimeToSpeedupAction(Tree sender) { return Tick(sender); }
    public virtual void ResetCalculateTimeToSpeedupAction(Tree sender) { Reset(sender); }

    public virtual BehaveResult InitCanBuildAction(Tree sender) { return BehaveResult.Success; }
    public virtual BehaveResult TickCanBuildAction(Tree sender) { return Tick(sender); }
    public virtual void ResetCanBuildAction(Tree sender) { Reset(sender); }

    public virtual BehaveResult InitCanBuildRandomBuildingAction(Tree sender) { return BehaveResult.Success; }
    public virtual BehaveResult TickCanBuildRandomBuildingAction(Tree sender) { return Tick(sender); }
    public virtual void ResetCanBuildRandomBuildingAction(Tree sender) { Reset(sender); }

    public virtual BehaveResult InitCanResizeStorageAction(Tree sender) { return BehaveResult.Success; }
    public virtual BehaveResult TickCanResizeStorageAction(Tree sender) { return Tick(sender); }
    public virtual void ResetCanResizeStorageAction(Tree sender) { Reset(sender); }

    public virtual BehaveResult InitCanStoreItemAction(Tree sender) { return BehaveResult.Success; }
    public virtual BehaveResult TickCanStoreItemAction(Tree sender) { return Tick(sender); }
    public virtual void ResetCanStoreItemAction(Tree sender) { Reset(sender); }

    public virtual BehaveResult InitClickOnLevelupWindowAction(Tree sender) { return BehaveResult.Success; }
    public virtual BehaveResult TickClickOnLevelupWindowAction(Tree sender) { return Tick(sender); }
    public virtual void ResetClickOnLevelupWindowAction(Tree sender) { Reset(sender); }

    public virtual BehaveResult InitCollectWorldDecorAction(Tree sender) { return BehaveResult.Success; }
    public virtual BehaveResult TickCollectWorldDecorAction(Tree sender) { return Tick(sender); }
    public virtual void ResetCollectWorldDecorAction(Tree sender) { Reset(sender); }

    public virtual BehaveResult InitCreateActionsAction(Tree sender) { return BehaveResult.Success; }
    public virtual BehaveResult TickCreateActionsAction(Tree sender) { return Tick(sender); }
    public virtual void ResetCreateActionsAction(Tree sender) { Reset(sender); }

    /// <summary>
    /// Hook names follow the ActionType member names exactly as spelled, FihishFulfilledTrade
    /// included.
    /// </summary>
    public virtual BehaveResult InitFihishFulfilledTradeAction(Tree sender) { return BehaveResult.Success; }
    public virtual BehaveResult TickFihishFulfilledTradeAction(Tree sender) { return Tick(sender); }
    public virtual void ResetFihishFulfilledTradeAction(Tree sender) { Reset(sender); }

    public virtual BehaveResult InitForceTradeRecalculationAction(Tree sender) { return BehaveResult.Success; }
    public virtual BehaveResult TickForceTradeRecalculationAction(Tree sender) { return Tick(sender); }
    public virtual void ResetForceTradeRecalculationAction(Tree sender) { Reset(sender); }

    public virtual BehaveResult InitHarvestAction(Tree sender) { return BehaveResult.Success; }
    public virtual BehaveResult TickHarvestAction(Tree sender) { return Tick(sender); }
    public virtual void ResetHarvestAction(Tree sender) { Reset(sender); }

    public virtual BehaveResult InitHasVTActionAction(Tree sender) { return BehaveResult.Success; }
    public virtual BehaveResult TickHasVTActionAction(Tree sender) { return Tick(sender); }
    public virtual void ResetHasVTActionAction(Tree sender) { Reset(sender); }

    public virtual BehaveResult InitHasWorldDecorAction(Tree sender) { return BehaveResult.Success; }
    public virtual BehaveResult TickHasWorldDecorAction(Tree sender) { return Tick(sender); }
    public virtual void ResetHasWorldDecorAction(Tree sender) { Reset(sender); }

    public virtual BehaveResult InitLevelupPlayingAction(Tree sender) { return BehaveResult.Success; }
    public virtual BehaveResult TickLevelupPlayingAction(Tree sender) { return Tick(sender); }
    public virtual void ResetLevelupPlayingAction(Tree sender) { Reset(sender); }

    public virtual BehaveResult InitNeedsToBuildAction(Tree sender) { return BehaveResult.Success; }
    public virtual BehaveResult TickNeedsToBuildAction(Tree sender) { return Tick(sender); }
    public virtual void ResetNeedsToBuildAction(Tree sender) { Reset(sender); }

    public virtual BehaveResult InitNeedToOpenAction(Tree sender) { return BehaveResult.Success; }
    public virtual BehaveResult TickNeedToOpenAction(Tree sender) { return Tick(sender); }
    public virtual void ResetNeedToOpenAction(Tree sender) { Reset(sender); }

    public virtual BehaveResult InitOpenAction(Tree sender) { return BehaveResult.Success; }
    public virtual BehaveResult TickOpenAction(Tree sender) { return Tick(sender); }
    public virtual void ResetOpenAction(Tree sender) { Reset(sender); }

    public virtual BehaveResult InitPlantAction(Tree sender) { return BehaveResult.Success; }
    public virtual BehaveResult TickPlantAction(Tree sender) { return Tick(sender); }
    public virtual void ResetPlantAction(Tree sender) { Reset(sender); }

    public virtual BehaveResult InitProfLevelupResolveAction(Tree sender) { return BehaveResult.Success; }
    public virtual BehaveResult TickProfLevelupResolveAction(Tree sender) { return Tick(sender); }
    public virtual void ResetProfLevelupResolveAction(Tree sender) { Reset(sender); }

    public virtual BehaveResult InitQuicksaveAction(Tree sender) { return BehaveResult.Success; }
    public virtual BehaveResult TickQuicksaveAction(Tree sender) { return Tick(sender); }
    public virtual void ResetQuicksaveAction(Tree sender) { Reset(sender); }

    public virtual BehaveResult InitResizeStorageAction(Tree sender) { return BehaveResult.Success; }
    public virtual BehaveResult TickResizeStorageAction(Tree sender) { return Tick(sender); }
    public virtual void ResetResizeStorageAction(Tree sender) { Reset(sender); }

    public virtual BehaveResult InitResolveDialogWindowAction(Tree sender) { return BehaveResult.Success; }
    public virtual BehaveResult TickResolveDialogWindowAction(Tree sender) { return Tick(sender); }
    public virtual void ResetResolveDialogWindowAction(Tree sender) { Reset(sender); }

    public virtual BehaveResult InitResolveOfferWindowAction(Tree sender) { return BehaveResult.Success; }
    public virtual BehaveResult TickResolveOfferWindowAction(Tree sender) { return Tick(sender); }
    public virtual void ResetResolveOfferWindowAction(Tree sender) { Reset(sender); }

    public virtual BehaveResult InitResolveOpenChestUIAction(Tree sender) { return BehaveResult.Success; }
    public virtual BehaveResult TickResolveOpenChestUIAction(Tree sender) { return Tick(sender); }
    public virtual void ResetResolveOpenChestUIAction(Tree sender) { Reset(sender); }

    public virtual BehaveResult InitSelectBuildingAction(Tree sender) { return BehaveResult.Success; }
    public virtual BehaveResult TickSelectBuildingAction(Tree sender) { return Tick(sender); }
    public virtual void ResetSelectBuildingAction(Tree sender) { Reset(sender); }

    public virtual BehaveResult InitSelectRandomCollectContractAction(Tree sender) { return BehaveResult.Success; }
    public virtual BehaveResult TickSelectRandomCollectContractAction(Tree sender) { return Tick(sender); }
    public virtual void ResetSelectRandomCollectContractAction(Tree sender) { Reset(sender); }

    public virtual BehaveResult InitSelectRandomTradeAction(Tree sender) { return BehaveResult.Success; }
    public virtual BehaveResult TickSelectRandomTradeAction(Tree sender) { return Tick(sender); }
    public virtual void ResetSelectRandomTradeAction(Tree sender) { Reset(sender); }

    public virtual BehaveResult InitSelectToOpenAction(Tree sender) { return BehaveResult.Success; }
    public virtual BehaveResult TickSelectToOpenAction(Tree sender) { return Tick(sender); }
    public virtual void ResetSelectToOpenAction(Tree sender) { Reset(sender); }

    public virtual BehaveResult InitSelectVTCollectContractAction(Tree sender) { return BehaveResult.Success; }
    public virtual BehaveResult TickSelectVTCollectContractAction(Tree sender) { return Tick(sender); }
    public virtual void ResetSelectVTCollectContractAction(Tree sender) { Reset(sender); }

    public virtual BehaveResult InitSelectVTStartContractAction(Tree sender) { return BehaveResult.Success; }
    public virtual BehaveResult TickSelectVTStartContractAction(Tree sender) { return Tick(sender); }
    public virtual void ResetSelectVTStartContractAction(Tree sender) { Reset(sender); }

    public virtual BehaveResult InitShouldCollectWorldDecorAction(Tree sender) { return BehaveResult.Success; }
    public virtual BehaveResult TickShouldCollectWorldDecorAction(Tree sender) { return Tick(sender); }
    public virtual void ResetShouldCollectWorldDecorAction(Tree sender) { Reset(sender); }

    public virtual BehaveResult InitShouldRecalculateTradesAction(Tree sender) { return BehaveResult.Success; }
    public virtual BehaveResult TickShouldRecalculateTradesAction(Tree sender) { return Tick(sender); }
    public virtual void ResetShouldRecalculateTradesAction(Tree sender) { Reset(sender); }

    public virtual BehaveResult InitSpeedupAction(Tree sender) { return BehaveResult.Success; }
    public virtual BehaveResult TickSpeedupAction(Tree sender) { return Tick(sender); }
    public virtual void ResetSpeedupAction(Tree sender) { Reset(sender); }

    /// <summary>
    /// This is the last of 38 hook triples. They pair one to one, in the same alphabetical order,
    /// with the ActionType members from AnyFulfilledTrades to TestStartContract. An action added to
    /// one list has no counterpart in the other until it is added there too.
    /// </summary>
    public virtual BehaveResult InitTestStartContractAction(Tree sender) { return BehaveResult.Success; }
    public virtual BehaveResult TickTestStartContractAction(Tree sender) { return Tick(sender); }
    public virtual void ResetTestStartContractAction(Tree sender) { Reset(sender); }

}

/// Trees defined for BT 'BLAutomation'
public class BLAutomation {  

    /// <summary>
    /// er is a RecordType array of length zero.
    /// </summary>
    static RecordType[] er = new RecordType[0];

    /// <summary>
    /// Tree type values run from 1 to 15, with Unknown last. No factory case handles Unknown, so
    /// asking for it returns null.
    /// </summary>
    public enum TreeType : int
    {
        Simple = 1,
        CollectContract = 2,
        StartContract = 3,
        ShouldCollectContracts = 4,
        ShouldStartContract = 5,
        VillageTrades = 6,
        Build = 7,
        OpenBuildings = 8,
        LevelUp = 9,
        TradeSelector = 10,
        VTActions = 11,
        Windows = 12,
        WorldDecorCollection = 13,
        Storage = 14,
        /// <summary>
        /// Unknown is 15, one below the first RecordType value of 16, so the numbering continues
        /// across the enums without overlap.
        /// </summary>
        Unknown = 15,
    }

    /// <summary>
    /// Action values run from 23 to 61. No enum in this file uses 21 or 22.
    /// </summary>
    public enum ActionType : int
    {
        AnyFulfilledTrades = 23,
        AutoclickerLogic = 24,
        Build = 25,
        BuildRandomBuilding = 26,
        CalculateTimeToSpeedup = 27,
        CanBuild = 28,
        CanBuildRandomBuilding = 29,
        CanResizeStorage = 30,
        CanStoreItem = 31,
        ClickOnLevelupWindow = 32,
        CollectWorldDecor = 33,
        CreateActions = 34,
        FihishFulfilledTrade = 35,
        ForceTradeRecalculation = 36,
        Harvest = 37,
        HasVTAction = 38,
        HasWorldDecor = 39,
        LevelupPlaying = 40,
        NeedsToBuild = 41,
        NeedToOpen = 42,
        Open = 43,
        Plant = 44,
        ProfLevelupResolve = 45,
        Quicksave = 46,
        ResizeStorage = 47,
        ResolveDialogWindow = 48,
        ResolveOfferWindow = 49,
        ResolveOpenChestUI = 50,
        SelectBuilding = 51,
        SelectRandomCollectContract = 52,
        SelectRandomTrade = 53,
        SelectToOpen = 54,
        SelectVTCollectContract = 55,
        SelectVTStartContract = 56,
        ShouldCollectWorldDecor = 57,
        ShouldRecalculateTrades = 58,
        Speedup = 59,
        TestStartContract = 60,
        Unknown = 61,
    }

    /// <summary>
    /// Collection types take 19 and 20. Only NewCollection1 has a factory case.
    /// </summary>
    public enum CollectionType: int
    {
        NewCollection1 = 19,
        Unknown = 20,
    }

    /// <summary>
    /// Record ids run from 16 to 18. BLAutomationC0 stores HarvestCheckDone and PlantCheckDone, and
    /// it passes Unknown to its fallback like any other id it does not handle.
    /// </summary>
    public enum RecordType : int
    {
        HarvestCheckDone = 16,
        PlantCheckDone = 17,
        Unknown = 18,
    }

    /// <summary>
    /// Overload with no collection: it calls the three-argument typed overload with a null
    /// collection.
    /// </summary>
    public static Tree InstantiateTree(TreeType treeType, BAAutomation_BLAutomation agent) {
        return InstantiateTree(treeType, agent, null);
    }

    /// <summary>
    /// Typed-agent overload. It gives the same mapping as the IAgent overload below, but lists its
    /// cases in a different order, so a new tree type needs a case in both.
    /// </summary>
    public static Tree InstantiateTree(TreeType treeType, BAAutomation_BLAutomation agent, ICollection collection) {
        switch(treeType) {
            case TreeType.Simple: return new BTAutomationT0(agent, collection);
            case TreeType.CollectContract: return new BTAutomationT1(agent, collection);
            case TreeType.StartContract: return new BTAutomationT2(agent, collection);
            case TreeType.VillageTrades: return new BTAutomationT5(agent, collection);
            case TreeType.ShouldCollectContracts: return new BTAutomationT3(agent, collection);
            case TreeType.ShouldStartContract: return new BTAutomationT4(agent, collection);
            case TreeType.Build: return new BTAutomationT6(agent, collection);
            case TreeType.OpenBuildings: return new BTAutomationT7(agent, collection);
            case TreeType.LevelUp: return new BTAutomationT8(agent, collection);
            case TreeType.VTActions: return new BTAutomationT10(agent, collection);
            case TreeType.WorldDecorCollection: return new BTAutomationT12(agent, collection);
            case TreeType.Windows: return new BTAutomationT11(agent, collection);
            case TreeType.TradeSelector: return new BTAutomationT9(agent, collection);
            case TreeType.Storage: return new BTAutomationT13(agent, collection);
            // The cast to IAgent drives overload resolution. With agent typed as
            // BAAutomation_BLAutomation, the call would bind to the typed two-argument overload,
            // which calls back into this method and recurses without end. Through the IAgent
            // overloads, an unmatched value such as Unknown returns null.
            default: return InstantiateTree(treeType, (IAgent) agent);
        }
    }

    /// <summary>
    /// Accepts any IAgent, not only subclasses of the base class, and passes a null collection.
    /// </summary>
    public static Tree InstantiateTree (TreeType treeType, IAgent agent) {
        return InstantiateTree(treeType, agent, null);
    }

    /// <summary>
    /// Each tree class suffix is the enum value minus one. For example, Simple (1) builds
    /// BTAutomationT0 and Storage (14) builds BTAutomationT13.
    /// </summary>
    public static Tree InstantiateTree (TreeType treeType, IAgent agent, ICollection collection) {
        switch(treeType) {
            case TreeType.Simple: return new BTAutomationT0(agent, collection);
            case TreeType.CollectContract: return new BTAutomationT1(agent, collection);
            case TreeType.StartContract: return new BTAutomationT2(agent, collection);
            case TreeType.ShouldCollectContracts: return new BTAutomationT3(agent, collection);
            case TreeType.ShouldStartContract: return new BTAutomationT4(agent, collection);
            case TreeType.VillageTrades: return new BTAutomationT5(agent, collection);
            case TreeType.Build: return new BTAutomationT6(agent, collection);
            case TreeType.OpenBuildings: return new BTAutomationT7(agent, collection);
            case TreeType.LevelUp: return new BTAutomationT8(agent, collection);
            case TreeType.TradeSelector: return new BTAutomationT9(agent, collection);
            case TreeType.VTActions: return new BTAutomationT10(agent, collection);
            case TreeType.Windows: return new BTAutomationT11(agent, collection);
            case TreeType.WorldDecorCollection: return new BTAutomationT12(agent, collection);
            case TreeType.Storage: return new BTAutomationT13(agent, collection);
            // Unknown and any value outside 1 to 14 give the caller null rather than an exception.
            default: return null;
        }
    }

    /// <summary>
    /// Builds a collection with no fallback. Ids it does not handle read as -1, and writes to them
    /// are dropped.
    /// </summary>
    public static ICollection InstantiateCollection(CollectionType collectionType) {
        return InstantiateCollection(collectionType, null);
    }

    /// <summary>
    /// fallbackCollection becomes the next link in a chain: the new collection answers its own
    /// record ids and hands every other id on. For example, in
    /// InstantiateCollection(NewCollection1, InstantiateCollection(NewCollection1)), the outer
    /// collection answers ids 16 and 17 itself, so the inner one never sees them.
    /// </summary>
    public static ICollection InstantiateCollection(CollectionType collectionType, ICollection fallbackCollection) {
        switch (collectionType) {
            case CollectionType.NewCollection1: return new BLAutomationC0(fallbackCollection);
            // Unmatched types leave the switch here and reach the null return below.
            default: break;
        }
        // Unknown or any unmatched collection type returns null, and the fallback argument is not
        // returned in its place.
        return null;
    }
}

/// <summary>
/// Record store for the NewCollection1 collection type. It holds PlantCheckDone and
/// HarvestCheckDone as floats that the getter and setter delegates can override.
/// </summary>
class BLAutomationC0 : ICollection {
    /// <summary>
    /// fc is the next collection in the chain, assigned only in the constructor. Null ends the
    /// chain.
    /// </summary>
    ICollection fc;
    public BLAutomationC0(ICollection c) { fc = c; }

    /// <summary>
    /// Per-record getter and setter delegates. SetForward replaces each pair together, but Get and
    /// Set test them separately. So with a getter and no setter, reads go through the delegate
    /// while writes still land in the float.
    /// </summary>
    GetForward plantCheckDoneGet;    SetForward plantCheckDoneSet;
    GetForward harvestCheckDoneGet;    SetForward harvestCheckDoneSet;
    /// <summary>
    /// Backing floats start at 0. They are read or written only while the matching delegate is
    /// null.
    /// </summary>
    float plantCheckDone;
    float harvestCheckDone;

    /// <summary>
    /// sr lists the two record types this class handles, PlantCheckDone first.
    /// </summary>
    static BLAutomation.RecordType[] sr = new BLAutomation.RecordType[] {
        BLAutomation.RecordType.PlantCheckDone,
        BLAutomation.RecordType.HarvestCheckDone
    };

    /// <summary>
    /// Returns the value for a record id. A getter delegate, when set, takes precedence over the
    /// stored float. Ids not handled here go to the fallback collection, and with no fallback the
    /// result is -1. For example, Get(17) with no getter returns plantCheckDone, 0 until assigned,
    /// while Get(99) with fc null returns -1.
    /// </summary>
    public float Get(int id) { switch(id) {
        // PlantCheckDone is 17. For example, with plantCheckDoneGet set, Get(17) returns whatever
        // the delegate gives for (this, 17) and ignores the stored float.
        case (int)BLAutomation.RecordType.PlantCheckDone: return plantCheckDoneGet != null ? plantCheckDoneGet(this, id) : plantCheckDone;
        // HarvestCheckDone is 16, and its getter takes precedence over harvestCheckDone the same
        // way.
        case (int)BLAutomation.RecordType.HarvestCheckDone: return harvestCheckDoneGet != null ? harvestCheckDoneGet(this, id) : harvestCheckDone;
    } return fc != null ? fc.Get(id) : -1f; }

    /// <summary>
    /// Stores the value for a record id. A setter delegate, when set, receives it instead of the
    /// stored float. Ids not handled here go to the fallback collection, and with no fallback
    /// nothing is stored.
    /// </summary>
    public void Set(int id, float value) { switch(id) {
        // A setter delegate replaces the write, so plantCheckDone keeps its old value. Set(17, 1)
        // with no setter stores 1. After SetForward(17, g, s), Set(17, 5) goes only to s. After
        // SetForward(17, null, null), Get(17) returns the old 1.
        case (int)BLAutomation.RecordType.PlantCheckDone: if(plantCheckDoneSet != null) plantCheckDoneSet(this, id, value); else plantCheckDone = value; return;
        // The return after each handled id stops the value from reaching fc, so a fallback never
        // sees writes to ids this collection owns.
        case (int)BLAutomation.RecordType.HarvestCheckDone: if(harvestCheckDoneSet != null) harvestCheckDoneSet(this, id, value); else harvestCheckDone = value; return;
    } if(fc != null) fc.Set(id, value); }

    /// <summary>
    /// Gives a record its getter and setter delegates; null clears one. Ids not handled here go to
    /// the fallback collection, and with no fallback the result is false.
    /// </summary>
    public bool SetForward(int id, GetForward get, SetForward set) { switch(id) {
        // Both delegates are overwritten together, so passing null for one clears it even when
        // only the other was meant to change.
        case (int)BLAutomation.RecordType.PlantCheckDone: plantCheckDoneGet = get; plantCheckDoneSet = set; return true;
        // Returns true for a handled id whether the delegates given are null or not. The && stops
        // at a null fc before any call.
        case (int)BLAutomation.RecordType.HarvestCheckDone: harvestCheckDoneGet = get; harvestCheckDoneSet = set; return true;
    } return fc != null && fc.SetForward(id, get, set); }
}
