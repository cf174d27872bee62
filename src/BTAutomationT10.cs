/*
 * Runs a behaviour tree over an automation agent, where each call to Tick returns Success, Failure
 * or Running, and each composite in this tree advances by at most one child per call. The root
 * first ticks the HasVTAction action, then a selector that tries, in order, a
 * CalculateTimeToSpeedup-then-Speedup sequence followed by four referenced subtrees, stopping at
 * the first that succeeds. Leaf actions go back through the sender's TickAgent and ResetAgent.
 * Those pick, per action id, a registered delegate, a typed method on BAAutomation_BLAutomation,
 * or the agent's generic Tick or Reset. Each node keeps its child index, init flag and reset flag
 * in fields, so progress carries over between calls until a Reset rewinds it.
 */
using Behave.Runtime;
using Behave;
public class BTAutomationT10 : Tree {
    private static int[] sa= new int[]{
    	25/*BuildAction*/, 
    	27/*CalculateTimeToSpeedupAction*/, 
    	28/*CanBuildAction*/, 
    	31/*CanStoreItemAction*/, 
    	37/*HarvestAction*/, 
    	38/*HasVTActionAction*/, 
    	41/*NeedsToBuildAction*/, 
    	42/*NeedToOpenAction*/, 
    	43/*OpenAction*/, 
    	44/*PlantAction*/, 
    	51/*SelectBuildingAction*/, 
    	52/*SelectRandomCollectContractAction*/, 
    	54/*SelectToOpenAction*/, 
    	55/*SelectVTCollectContractAction*/, 
    	56/*SelectVTStartContractAction*/, 
    	59/*SpeedupAction*/, 
    	60/*TestStartContractAction*/
    };
    /// <summary>
    /// One optional delegate per action and per phase. AIF fields take over the init call, ATF
    /// fields the tick call and ARF fields the reset call in TickAgent and ResetAgent. A null field
    /// falls back to the typed agent method, or failing that the agent's generic method. The same
    /// naming repeats for each of the seventeen actions below.
    /// </summary>
    private TickForward AIFBuild, ATFBuild;
    private ResetForward ARFBuild;
    private TickForward AIFCalculateTimeToSpeedup, ATFCalculateTimeToSpeedup;
    private ResetForward ARFCalculateTimeToSpeedup;
    private TickForward AIFCanBuild, ATFCanBuild;
    private ResetForward ARFCanBuild;
    private TickForward AIFCanStoreItem, ATFCanStoreItem;
    private ResetForward ARFCanStoreItem;
    private TickForward AIFHarvest, ATFHarvest;
    private ResetForward ARFHarvest;
    private TickForward AIFHasVTAction, ATFHasVTAction;
    private ResetForward ARFHasVTAction;
    private TickForward AIFNeedsToBuild, ATFNeedsToBuild;
    private ResetForward ARFNeedsToBuild;
    private TickForward AIFNeedToOpen, ATFNeedToOpen;
    private ResetForward ARFNeedToOpen;
    private TickForward AIFOpen, ATFOpen;
    private ResetForward ARFOpen;
    private TickForward AIFPlant, ATFPlant;
    private ResetForward ARFPlant;
    private TickForward AIFSelectBuilding, ATFSelectBuilding;
    private ResetForward ARFSelectBuilding;
    private TickForward AIFSelectRandomCollectContract, ATFSelectRandomCollectContract;
    private ResetForward ARFSelectRandomCollectContract;
    private TickForward AIFSelectToOpen, ATFSelectToOpen;
    private ResetForward ARFSelectToOpen;
    private TickForward AIFSelectVTCollectContract, ATFSelectVTCollectContract;
    private ResetForward ARFSelectVTCollectContract;
    private TickForward AIFSelectVTStartContract, ATFSelectVTStartContract;
    private ResetForward ARFSelectVTStartContract;
    private TickForward AIFSpeedup, ATFSpeedup;
    private ResetForward ARFSpeedup;
    private TickForward AIFTestStartContract, ATFTestStartContract;
    private ResetForward ARFTestStartContract;
    /// <summary>
    /// The action ids used in TickAgent, ResetAgent and the Set*Forward switches are the integer
    /// values of this enum.
    /// </summary>
    public override System.Type LibraryActions { get { return typeof(BLAutomation.ActionType); } }
    /// <summary>
    /// ToString returns this same name, so printing the tree shows "VTActions" rather than the
    /// class name.
    /// </summary>
    public override string Name { get { return "VTActions"; }}
    public override string ToString() { return Name; }

    /// <summary>
    /// Unlike the agent constructor, this one sets no collection, context, agent or forwards; only
    /// the base constructor and Core.Init run.
    /// </summary>
    internal BTAutomationT10() : base() { Core.Init(); }
    /// <summary>
    /// Prepares the tree for a first tick. All three leaf nodes start in init mode, each subtree
    /// slot gets a new instance, the tracking fields get their reset values and the agent is passed
    /// to Init. Forwards are reflected from the agent only when reflectAgent is true.
    /// </summary>
    internal BTAutomationT10(IAgent agent, ICollection collection, bool reflectAgent) {
        init1 = true;
        init4 = true;
        init5 = true;
        // Each tree owns its own subtree instances; Tick6 to Tick9 tick them and Reset6 to Reset9
        // rewind them.
        ref6 = new BTAutomationT1();
        ref7 = new BTAutomationT2();
        ref8 = new BTAutomationT6();
        ref9 = new BTAutomationT7();
    
        Core.Init();
        ActiveCollection = collection;
        ActiveContext = 21/*Main*/;
        // These are the same values Reset restores, so a newly built tree and a freshly reset one
        // look alike to code that inspects them.
        LastTickedAction = LastTicked = ActiveID = (int)BLAutomation.ActionType.Unknown;
        LastTickedDecorator = 62/*BT-root*/;
        // -1 means no node has been entered yet; the first tick replaces it through
        // SetActiveComponent.
        ActiveComponent = -1;
        TickInit = TickActive = false;
        Init(agent);
        // With reflectAgent false, no forwards are reflected. Ticks then fall through to the typed
        // BAAutomation_BLAutomation methods or the generic agent methods unless forwards are set
        // by hand.
        if(reflectAgent) ReflectForwards(agent);
    }
    /// <summary>
    /// An argument typed as IAgent selects this overload and gets its forwards reflected.
    /// </summary>
    internal BTAutomationT10(IAgent agent, ICollection collection) : this(agent, collection, true) {}
    /// <summary>
    /// C# picks this overload when the argument's static type is BAAutomation_BLAutomation. It
    /// skips reflection because TickAgent and ResetAgent already reach that type's Init, Tick and
    /// Reset methods through direct casts.
    /// </summary>
    internal BTAutomationT10(BAAutomation_BLAutomation agent, ICollection collection) : this(agent, collection, false) {}
    /// <summary>
    /// Records which node is being ticked. Ids 6 to 9 are the subtree nodes, and for them
    /// ActiveReferenceTree points at the matching instance. The value stays until the next call, so
    /// after Tick6 returns, ActiveReferenceTree still holds ref6 until another node is entered.
    /// </summary>
    private void SetActiveComponent(int id) {
        ActiveComponent = id;
        switch(id) {
            case 6/*BT2-Tick*/: ActiveReferenceTree = ref6; break;
            case 7/*BT2-Tick*/: ActiveReferenceTree = ref7; break;
            case 8/*BT2-Tick*/: ActiveReferenceTree = ref8; break;
            case 9/*BT2-Tick*/: ActiveReferenceTree = ref9; break;
            // Every id other than the four subtree nodes, including the core and leaf nodes,
            // clears the reference.
            default: ActiveReferenceTree = null; break;
        }
    }

    /// <summary>
    /// Entry point for one step of the whole tree. The agent and data are stored only for the
    /// step's duration and are cleared afterwards, so they are not held between steps. When this
    /// tree is passed as its own sender, nodes read them back through sender.ActiveAgent and
    /// sender.ActiveData.
    /// </summary>
    public override BehaveResult Tick(IAgent agent, Tree sender, object data) {
        // While TickActive is true, a call to Reset is only recorded in ResetRequest instead of
        // rewinding nodes in the middle of the step.
        TickActive = true;
        ActiveAgent = agent;
        ActiveData = data;
        // LastTickTime is stamped before any node runs, so it marks the start of the step.
        LastTickTime = Resources.Time;
        BehaveResult result = Tick0(sender);
        // Agent and data are cleared before any deferred reset; Reset below sets them again for
        // its own duration.
        ActiveData = null;
        ActiveAgent = null;
        TickActive = false;
        // A reset requested during the step runs now. TickActive is already false, so Reset does
        // the work instead of deferring again, but the result computed before the reset is still
        // what is returned.
        if(ResetRequest) Reset(agent, sender, data);
        return result;
    }
    /// <summary>
    /// Rewinds every node to its first child and clears leaf state through Reset0, then restores
    /// the tracking fields to their constructor values. Called during a tick, it only sets
    /// ResetRequest, and Tick runs it once the step has finished.
    /// </summary>
    public override void Reset(IAgent agent, Tree sender, object data) {
        if(TickActive) { ResetRequest = true; return; }
        ResetRequest = false;
        ActiveAgent = agent;
        ActiveData = data;
        Reset0(sender);
        ActiveData = null;
        ActiveAgent = null;
        LastTickedAction = LastTicked = ActiveID = (int)BLAutomation.ActionType.Unknown;
        LastTickedDecorator = 62/*BT-root*/;
        ActiveContext = 21/*Main*/;
    }
    /// <summary>
    /// One init flag per leaf node (Tick1, Tick4, Tick5). True means the next TickAgent call for
    /// that leaf passes init=true, so the action's init step runs before its tick. The flag drops
    /// to false while the action is Running and returns to true once it finishes or is reset.
    /// </summary>
    private bool init1 = true;
    private bool init4 = true;
    private bool init5 = true;
    /// <summary>
    /// Subtree instances ticked by Tick6 to Tick9, in the order the selector tries them.
    /// </summary>
    private BTAutomationT1 ref6 = new BTAutomationT1();
    private BTAutomationT2 ref7 = new BTAutomationT2();
    private BTAutomationT6 ref8 = new BTAutomationT6();
    private BTAutomationT7 ref9 = new BTAutomationT7();
    /// <summary>
    /// Dispatches a single action leaf by id. On an init call, the AIF delegate runs first, or, if
    /// it is not set, the typed Init method when the agent is a BAAutomation_BLAutomation; a
    /// Failure there ends the case without ticking. Then the tick step runs, choosing the ATF
    /// delegate, the typed Tick method or the agent's generic Tick, in that order. The id and
    /// parameters are exposed in the Active fields only during the call.
    /// </summary>
    public override BehaveResult TickAgent(int id, bool init, Tree sender, string stringParameter, float floatParameter) {
        // Starting at Success lets the tick step run when init is requested but there is neither
        // an AIF delegate nor a typed agent, since nothing then changes the result before the
        // Failure check.
        BehaveResult result = BehaveResult.Success;
        ActiveID = id;
        TickInit = init;
        ActiveStringParameter = stringParameter;
        ActiveFloatParameter = floatParameter;
        switch(id) {
            // Each case has this same shape. Example: with init=true, if InitBuildAction returns
            // Running, the Failure check passes and TickBuildAction runs in the same call, and its
            // result is what is returned.
            case (int)BLAutomation.ActionType.Build: if(init) {
                if(AIFBuild != null) { result = AIFBuild(sender); }
                else if(sender.ActiveAgent is BAAutomation_BLAutomation) { result = ((BAAutomation_BLAutomation)sender.ActiveAgent).InitBuildAction(sender); }
                // This break leaves the switch, not just the if, so the tick step is skipped and
                // Failure is returned after the shared cleanup below.
                if(result == BehaveResult.Failure) break;
            }
            // Any non-Failure init result, Success or Running, is overwritten here; only the tick
            // step's result reaches the caller.
            if(ATFBuild != null) result = ATFBuild(sender);
            else if(sender.ActiveAgent is BAAutomation_BLAutomation) result = ((BAAutomation_BLAutomation)sender.ActiveAgent).TickBuildAction(sender);
            else result = sender.ActiveAgent.Tick(sender);
            break;
            case (int)BLAutomation.ActionType.CalculateTimeToSpeedup: if(init) {
                if(AIFCalculateTimeToSpeedup != null) { result = AIFCalculateTimeToSpeedup(sender); }
                else if(sender.ActiveAgent is BAAutomation_BLAutomation) { result = ((BAAutomation_BLAutomation)sender.ActiveAgent).InitCalculateTimeToSpeedupAction(sender); }
                if(result == BehaveResult.Failure) break;
            }
            if(ATFCalculateTimeToSpeedup != null) result = ATFCalculateTimeToSpeedup(sender);
            else if(sender.ActiveAgent is BAAutomation_BLAutomation) result = ((BAAutomation_BLAutomation)sender.ActiveAgent).TickCalculateTimeToSpeedupAction(sender);
            else result = sender.ActiveAgent.Tick(sender);
            break;
            case (int)BLAutomation.ActionType.CanBuild: if(init) {
                if(AIFCanBuild != null) { result = AIFCanBuild(sender); }
                else if(sender.ActiveAgent is BAAutomation_BLAutomation) { result = ((BAAutomation_BLAutomation)sender.ActiveAgent).InitCanBuildAction(sender); }
                if(result == BehaveResult.Failure) break;
            }
            if(ATFCanBuild != null) result = ATFCanBuild(sender);
            else if(sender.ActiveAgent is BAAutomation_BLAutomation) result = ((BAAutomation_BLAutomation)sender.ActiveAgent).TickCanBuildAction(sender);
            else result = sender.ActiveAgent.Tick(sender);
            break;
            case (int)BLAutomation.ActionType.CanStoreItem: if(init) {
                if(AIFCanStoreItem != null) { result = AIFCanStoreItem(sender); }
                else if(sender.ActiveAgent is BAAutomation_BLAutomation) { result = ((BAAutomation_BLAutomation)sender.ActiveAgent).InitCanStoreItemAction(sender); }
                if(result == BehaveResult.Failure) break;
            }
            if(ATFCanStoreItem != null) result = ATFCanStoreItem(sender);
            else if(sender.ActiveAgent is BAAutomation_BLAutomation) result = ((BAAutomation_BLAutomation)sender.ActiveAgent).TickCanStoreItemAction(sender);
            else result = sender.ActiveAgent.Tick(sender);
            break;
            case (int)BLAutomation.ActionType.Harvest: if(init) {
                if(AIFHarvest != null) { result = AIFHarvest(sender); }
                else if(sender.ActiveAgent is BAAutomation_BLAutomation) { result = ((BAAutomation_BLAutomation)sender.ActiveAgent).InitHarvestAction(sender); }
                if(result == BehaveResult.Failure) break;
            }
            if(ATFHarvest != null) result = ATFHarvest(sender);
            else if(sender.ActiveAgent is BAAutomation_BLAutomation) result = ((BAAutomation_BLAutomation)sender.ActiveAgent).TickHarvestAction(sender);
            else result = sender.ActiveAgent.Tick(sender);
            break;
            // HasVTAction is the action ticked by the root's first node, Tick1, so its result
            // decides whether the selector below the root is reached at all.
            case (int)BLAutomation.ActionType.HasVTAction: if(init) {
                if(AIFHasVTAction != null) { result = AIFHasVTAction(sender); }
                else if(sender.ActiveAgent is BAAutomation_BLAutomation) { result = ((BAAutomation_BLAutomation)sender.ActiveAgent).InitHasVTActionAction(sender); }
                if(result == BehaveResult.Failure) break;
            }
            if(ATFHasVTAction != null) result = ATFHasVTAction(sender);
            else if(sender.ActiveAgent is BAAutomation_BLAutomation) result = ((BAAutomation_BLAutomation)sender.ActiveAgent).TickHasVTActionAction(sender);
            else result = sender.ActiveAgent.Tick(sender);
            break;
            case (int)BLAutomation.ActionType.NeedsToBuild: if(init) {
                if(AIFNeedsToBuild != null) { result = AIFNeedsToBuild(sender); }
                else if(sender.ActiveAgent is BAAutomation_BLAutomation) { result = ((BAAutomation_BLAutomation)sender.ActiveAgent).InitNeedsToBuildAction(sender); }
                if(result == BehaveResult.Failure) break;
            }
            if(ATFNeedsToBuild != null) result = ATFNeedsToBuild(sender);
            else if(sender.ActiveAgent is BAAutomation_BLAutomation) result = ((BAAutomation_BLAutomation)sender.ActiveAgent).TickNeedsToBuildAction(sender);
            else result = sender.ActiveAgent.Tick(sender);
            break;
            case (int)BLAutomation.ActionType.NeedToOpen: if(init) {
                if(AIFNeedToOpen != null) { result = AIFNeedToOpen(sender); }
                else if(sender.ActiveAgent is BAAutomation_BLAutomation) { result = ((BAAutomation_BLAutomation)sender.ActiveAgent).InitNeedToOpenAction(sender); }
                if(result == BehaveResult.Failure) break;
            }
            if(ATFNeedToOpen != null) result = ATFNeedToOpen(sender);
            else if(sender.ActiveAgent is BAAutomation_BLAutomation) result = ((BAAutomation_BLAutomation)sender.ActiveAgent).TickNeedToOpenAction(sender);
            else result = sender.ActiveAgent.Tick(sender);
            break;
            case (int)BLAutomation.ActionType.Open: if(init) {
                if(AIFOpen != null) { result = AIFOpen(sender); }
                else if(sender.ActiveAgent is BAAutomation_BLAutomation) { result = ((BAAutomation_BLAutomation)sender.ActiveAgent).InitOpenAction(sender); }
                if(result == BehaveResult.Failure) break;
            }
            if(ATFOpen != null) result = ATFOpen(sender);
            else if(sender.ActiveAgent is BAAutomation_BLAutomation) result = ((BAAutomation_BLAutomation)sender.ActiveAgent).TickOpenAction(sender);
            else result = sender.ActiveAgent.Tick(sender);
            break;
            case (int)BLAutomation.ActionType.Plant: if(init) {
                if(AIFPlant != null) { result = AIFPlant(sender); }
                else if(sender.ActiveAgent is BAAutomation_BLAutomation) { result = ((BAAutomation_BLAutomation)sender.ActiveAgent).InitPlantAction(sender); }
                if(result == BehaveResult.Failure) break;
            }
            if(ATFPlant != null) result = ATFPlant(sender);
            else if(sender.ActiveAgent is BAAutomation_BLAutomation) result = ((BAAutomation_BLAutomation)sender.ActiveAgent).TickPlantAction(sender);
            else result = sender.ActiveAgent.Tick(sender);
            break;
            case (int)BLAutomation.ActionType.SelectBuilding: if(init) {
                if(AIFSelectBuilding != null) { result = AIFSelectBuilding(sender); }
                else if(sender.ActiveAgent is BAAutomation_BLAutomation) { result = ((BAAutomation_BLAutomation)sender.ActiveAgent).InitSelectBuildingAction(sender); }
                if(result == BehaveResult.Failure) break;
            }
            if(ATFSelectBuilding != null) result = ATFSelectBuilding(sender);
            else if(sender.ActiveAgent is BAAutomation_BLAutomation) result = ((BAAutomation_BLAutomation)sender.ActiveAgent).TickSelectBuildingAction(sender);
            else result = sender.ActiveAgent.Tick(sender);
            break;
            case (int)BLAutomation.ActionType.SelectRandomCollectContract: if(init) {
                if(AIFSelectRandomCollectContract != null) { result = AIFSelectRandomCollectContract(sender); }
                else if(sender.ActiveAgent is BAAutomation_BLAutomation) { result = ((BAAutomation_BLAutomation)sender.ActiveAgent).InitSelectRandomCollectContractAction(sender); }
                if(result == BehaveResult.Failure) break;
            }
            if(ATFSelectRandomCollectContract != null) result = ATFSelectRandomCollectContract(sender);
            else if(sender.ActiveAgent is BAAutomation_BLAutomation) result = ((BAAutomation_BLAutomation)sender.ActiveAgent).TickSelectRandomCollectContractAction(sender);
            else result = sender.ActiveAgent.Tick(sender);
            break;
            case (int)BLAutomation.ActionType.SelectToOpen: if(init) {
                if(AIFSelectToOpen != null) { result = AIFSelectToOpen(sender); }
                else if(sender.ActiveAgent is BAAutomation_BLAutomation) { result = ((BAAutomation_BLAutomation)sender.ActiveAgent).InitSelectToOpenAction(sender); }
                if(result == BehaveResult.Failure) break;
            }
            if(ATFSelectToOpen != null) result = ATFSelectToOpen(sender);
            else if(sender.ActiveAgent is BAAutomation_BLAutomation) result = ((BAAutomation_BLAutomation)sender.ActiveAgent).TickSelectToOpenAction(sender);
            else result = sender.ActiveAgent.Tick(sender);
            break;
            case (int)BLAutomation.ActionType.SelectVTCollectContract: if(init) {
                if(AIFSelectVTCollectContract != null) { result = AIFSelectVTCollectContract(sender); }
                else if(sender.ActiveAgent is BAAutomation_BLAutomation) { result = ((BAAutomation_BLAutomation)sender.ActiveAgent).InitSelectVTCollectContractAction(sender); }
                if(result == BehaveResult.Failure) break;
            }
            if(ATFSelectVTCollectContract != null) result = ATFSelectVTCollectContract(sender);
            else if(sender.ActiveAgent is BAAutomation_BLAutomation) result = ((BAAutomation_BLAutomation)sender.ActiveAgent).TickSelectVTCollectContractAction(sender);
            else result = sender.ActiveAgent.Tick(sender);
            break;
            case (int)BLAutomation.ActionType.SelectVTStartContract: if(init) {
                if(AIFSelectVTStartContract != null) { result = AIFSelectVTStartContract(sender); }
                else if(sender.ActiveAgent is BAAutomation_BLAutomation) { result = ((BAAutomation_BLAutomation)sender.ActiveAgent).InitSelectVTStartContractAction(sender); }
                if(result == BehaveResult.Failure) break;
            }
            if(ATFSelectVTStartContract != null) result = ATFSelectVTStartContract(sender);
            else if(sender.ActiveAgent is BAAutomation_BLAutomation) result = ((BAAutomation_BLAutomation)sender.ActiveAgent).TickSelectVTStartContractAction(sender);
            else result = sender.ActiveAgent.Tick(sender);
            break;
            // Speedup is ticked by Tick5 only after CalculateTimeToSpeedup has succeeded in Tick4
            // on an earlier step.
            case (int)BLAutomation.ActionType.Speedup: if(init) {
                if(AIFSpeedup != null) { result = AIFSpeedup(sender); }
                else if(sender.ActiveAgent is BAAutomation_BLAutomation) { result = ((BAAutomation_BLAutomation)sender.ActiveAgent).InitSpeedupAction(sender); }
                if(result == BehaveResult.Failure) break;
            }
            if(ATFSpeedup != null) result = ATFSpeedup(sender);
            else if(sender.ActiveAgent is BAAutomation_BLAutomation) result = ((BAAutomation_BLAutomation)sender.ActiveAgent).TickSpeedupAction(sender);
            else result = sender.ActiveAgent.Tick(sender);
            break;
            case (int)BLAutomation.ActionType.TestStartContract: if(init) {
                if(AIFTestStartContract != null) { result = AIFTestStartContract(sender); }
                else if(sender.ActiveAgent is BAAutomation_BLAutomation) { result = ((BAAutomation_BLAutomation)sender.ActiveAgent).InitTestStartContractAction(sender); }
                if(result == BehaveResult.Failure) break;
            }
            if(ATFTestStartContract != null) result = ATFTestStartContract(sender);
            else if(sender.ActiveAgent is BAAutomation_BLAutomation) result = ((BAAutomation_BLAutomation)sender.ActiveAgent).TickTestStartContractAction(sender);
            else result = sender.ActiveAgent.Tick(sender);
            break;
            // An id that none of the seventeen cases matches is logged together with its value and
            // fails instead of throwing.
            default: Resources.LogError("Tree evaluation error: Invalid ID: " + id); result = BehaveResult.Failure; break;
        }
        // This cleanup runs after every case, including the init-Failure break and the invalid-id
        // default, so between calls ActiveID reads Unknown and the parameters read empty and zero.
        ActiveID = (int)BLAutomation.ActionType.Unknown;
        ActiveStringParameter = string.Empty;
        ActiveFloatParameter = 0;
        return result;
    }
    /// <summary>
    /// Resets a single action leaf by id, choosing the ARF delegate, the typed Reset method or the
    /// agent's generic Reset, in that order. Unlike TickAgent there is no default case, so an id
    /// outside this tree does nothing and logs nothing.
    /// </summary>
    public override void ResetAgent(int id, Tree sender, string stringParameter, float floatParameter) {
        ActiveID = id;
        ActiveStringParameter = stringParameter;
        ActiveFloatParameter = floatParameter;
        switch(id) {
            case (int)BLAutomation.ActionType.Build:
            if(ARFBuild != null) ARFBuild(sender);
            else if(sender.ActiveAgent is BAAutomation_BLAutomation) ((BAAutomation_BLAutomation)sender.ActiveAgent).ResetBuildAction(sender);
            else sender.ActiveAgent.Reset(sender);
            break;
            case (int)BLAutomation.ActionType.CalculateTimeToSpeedup:
            if(ARFCalculateTimeToSpeedup != null) ARFCalculateTimeToSpeedup(sender);
            else if(sender.ActiveAgent is BAAutomation_BLAutomation) ((BAAutomation_BLAutomation)sender.ActiveAgent).ResetCalculateTimeToSpeedupAction(sender);
            else sender.ActiveAgent.Reset(sender);
            break;
            case (int)BLAutomation.ActionType.CanBuild:
            if(ARFCanBuild != null) ARFCanBuild(sender);
            else if(sender.ActiveAgent is BAAutomation_BLAutomation) ((BAAutomation_BLAutomation)sender.ActiveAgent).ResetCanBuildAction(sender);
            else sender.ActiveAgent.Reset(sender);
            break;
            case (int)BLAutomation.ActionType.CanStoreItem:
            if(ARFCanStoreItem != null) ARFCanStoreItem(sender);
            else if(sender.ActiveAgent is BAAutomation_BLAutomation) ((BAAutomation_BLAutomation)sender.ActiveAgent).ResetCanStoreItemAction(sender);
            else sender.ActiveAgent.Reset(sender);
            break;
            case (int)BLAutomation.ActionType.Harvest:
            if(ARFHarvest != null) ARFHarvest(sender);
            else if(sender.ActiveAgent is BAAutomation_BLAutomation) ((BAAutomation_BLAutomation)sender.ActiveAgent).ResetHarvestAction(sender);
            else sender.ActiveAgent.Reset(sender);
            break;
            case (int)BLAutomation.ActionType.HasVTAction:
            if(ARFHasVTAction != null) ARFHasVTAction(sender);
            else if(sender.ActiveAgent is BAAutomation_BLAutomation) ((BAAutomation_BLAutomation)sender.ActiveAgent).ResetHasVTActionAction(sender);
            else sender.ActiveAgent.Reset(sender);
            break;
            case (int)BLAutomation.ActionType.NeedsToBuild:
            if(ARFNeedsToBuild != null) ARFNeedsToBuild(sender);
            else if(sender.ActiveAgent is BAAutomation_BLAutomation) ((BAAutomation_BLAutomation)sender.ActiveAgent).ResetNeedsToBuildAction(sender);
            else sender.ActiveAgent.Reset(sender);
            break;
            case (int)BLAutomation.ActionType.NeedToOpen:
            if(ARFNeedToOpen != null) ARFNeedToOpen(sender);
            else if(sender.ActiveAgent is BAAutomation_BLAutomation) ((BAAutomation_BLAutomation)sender.ActiveAgent).ResetNeedToOpenAction(sender);
            else sender.ActiveAgent.Reset(sender);
            break;
            case (int)BLAutomation.ActionType.Open:
            if(ARFOpen != null) ARFOpen(sender);
            else if(sender.ActiveAgent is BAAutomation_BLAutomation) ((BAAutomation_BLAutomation)sender.ActiveAgent).ResetOpenAction(sender);
            else sender.ActiveAgent.Reset(sender);
            break;
            case (int)BLAutomation.ActionType.Plant:
            if(ARFPlant != null) ARFPlant(sender);
            else if(sender.ActiveAgent is BAAutomation_BLAutomation) ((BAAutomation_BLAutomation)sender.ActiveAgent).ResetPlantAction(sender);
            else sender.ActiveAgent.Reset(sender);
            break;
            case (int)BLAutomation.ActionType.SelectBuilding:
            if(ARFSelectBuilding != null) ARFSelectBuilding(sender);
            else if(sender.ActiveAgent is BAAutomation_BLAutomation) ((BAAutomation_BLAutomation)sender.ActiveAgent).ResetSelectBuildingAction(sender);
            else sender.ActiveAgent.Reset(sender);
            break;
            case (int)BLAutomation.ActionType.SelectRandomCollectContract:
            if(ARFSelectRandomCollectContract != null) ARFSelectRandomCollectContract(sender);
            else if(sender.ActiveAgent is BAAutomation_BLAutomation) ((BAAutomation_BLAutomation)sender.ActiveAgent).ResetSelectRandomCollectContractAction(sender);
            else sender.ActiveAgent.Reset(sender);
            break;
            case (int)BLAutomation.ActionType.SelectToOpen:
            if(ARFSelectToOpen != null) ARFSelectToOpen(sender);
            else if(sender.ActiveAgent is BAAutomation_BLAutomation) ((BAAutomation_BLAutomation)sender.ActiveAgent).ResetSelectToOpenAction(sender);
            else sender.ActiveAgent.Reset(sender);
            break;
            case (int)BLAutomation.ActionType.SelectVTCollectContract:
            if(ARFSelectVTCollectContract != null) ARFSelectVTCollectContract(sender);
            else if(sender.ActiveAgent is BAAutomation_BLAutomation) ((BAAutomation_BLAutomation)sender.ActiveAgent).ResetSelectVTCollectContractAction(sender);
            else sender.ActiveAgent.Reset(sender);
            break;
            case (int)BLAutomation.ActionType.SelectVTStartContract:
            if(ARFSelectVTStartContract != null) ARFSelectVTStartContract(sender);
            else if(sender.ActiveAgent is BAAutomation_BLAutomation) ((BAAutomation_BLAutomation)sender.ActiveAgent).ResetSelectVTStartContractAction(sender);
            else sender.ActiveAgent.Reset(sender);
            break;
            case (int)BLAutomation.ActionType.Speedup:
            if(ARFSpeedup != null) ARFSpeedup(sender);
            else if(sender.ActiveAgent is BAAutomation_BLAutomation) ((BAAutomation_BLAutomation)sender.ActiveAgent).ResetSpeedupAction(sender);
            else sender.ActiveAgent.Reset(sender);
            break;
            case (int)BLAutomation.ActionType.TestStartContract:
            if(ARFTestStartContract != null) ARFTestStartContract(sender);
            else if(sender.ActiveAgent is BAAutomation_BLAutomation) ((BAAutomation_BLAutomation)sender.ActiveAgent).ResetTestStartContractAction(sender);
            else sender.ActiveAgent.Reset(sender);
            break;
        }
        // Same cleanup as TickAgent, so ActiveID returns to Unknown after each reset.
        ActiveID = (int)BLAutomation.ActionType.Unknown;
        ActiveStringParameter = string.Empty;
        ActiveFloatParameter = 0;
    }
    /// <summary>
    /// Registers the init delegate for one action; passing null clears it and restores the fallback
    /// to the agent's methods. For any id this tree does not use, it stores nothing and returns
    /// false, so callers can tell whether the id belonged here.
    /// </summary>
    public override bool SetInitForward(int id, TickForward forward) {
        switch(id) {
            case (int)BLAutomation.ActionType.Build: AIFBuild = forward; break;
            case (int)BLAutomation.ActionType.CalculateTimeToSpeedup: AIFCalculateTimeToSpeedup = forward; break;
            case (int)BLAutomation.ActionType.CanBuild: AIFCanBuild = forward; break;
            case (int)BLAutomation.ActionType.CanStoreItem: AIFCanStoreItem = forward; break;
            case (int)BLAutomation.ActionType.Harvest: AIFHarvest = forward; break;
            case (int)BLAutomation.ActionType.HasVTAction: AIFHasVTAction = forward; break;
            case (int)BLAutomation.ActionType.NeedsToBuild: AIFNeedsToBuild = forward; break;
            case (int)BLAutomation.ActionType.NeedToOpen: AIFNeedToOpen = forward; break;
            case (int)BLAutomation.ActionType.Open: AIFOpen = forward; break;
            case (int)BLAutomation.ActionType.Plant: AIFPlant = forward; break;
            case (int)BLAutomation.ActionType.SelectBuilding: AIFSelectBuilding = forward; break;
            case (int)BLAutomation.ActionType.SelectRandomCollectContract: AIFSelectRandomCollectContract = forward; break;
            case (int)BLAutomation.ActionType.SelectToOpen: AIFSelectToOpen = forward; break;
            case (int)BLAutomation.ActionType.SelectVTCollectContract: AIFSelectVTCollectContract = forward; break;
            case (int)BLAutomation.ActionType.SelectVTStartContract: AIFSelectVTStartContract = forward; break;
            case (int)BLAutomation.ActionType.Speedup: AIFSpeedup = forward; break;
            case (int)BLAutomation.ActionType.TestStartContract: AIFTestStartContract = forward; break;
            default: return false;
        }
        return true;
    }
    /// <summary>
    /// Same contract as SetInitForward, for the tick delegate consulted after the init step in
    /// TickAgent.
    /// </summary>
    public override bool SetTickForward(int id, TickForward forward) {
        switch(id) {
            case (int)BLAutomation.ActionType.Build: ATFBuild = forward; break;
            case (int)BLAutomation.ActionType.CalculateTimeToSpeedup: ATFCalculateTimeToSpeedup = forward; break;
            case (int)BLAutomation.ActionType.CanBuild: ATFCanBuild = forward; break;
            case (int)BLAutomation.ActionType.CanStoreItem: ATFCanStoreItem = forward; break;
            case (int)BLAutomation.ActionType.Harvest: ATFHarvest = forward; break;
            case (int)BLAutomation.ActionType.HasVTAction: ATFHasVTAction = forward; break;
            case (int)BLAutomation.ActionType.NeedsToBuild: ATFNeedsToBuild = forward; break;
            case (int)BLAutomation.ActionType.NeedToOpen: ATFNeedToOpen = forward; break;
            case (int)BLAutomation.ActionType.Open: ATFOpen = forward; break;
            case (int)BLAutomation.ActionType.Plant: ATFPlant = forward; break;
            case (int)BLAutomation.ActionType.SelectBuilding: ATFSelectBuilding = forward; break;
            case (int)BLAutomation.ActionType.SelectRandomCollectContract: ATFSelectRandomCollectContract = forward; break;
            case (int)BLAutomation.ActionType.SelectToOpen: ATFSelectToOpen = forward; break;
            case (int)BLAutomation.ActionType.SelectVTCollectContract: ATFSelectVTCollectContract = forward; break;
            case (int)BLAutomation.ActionType.SelectVTStartContract: ATFSelectVTStartContract = forward; break;
            case (int)BLAutomation.ActionType.Speedup: ATFSpeedup = forward; break;
            case (int)BLAutomation.ActionType.TestStartContract: ATFTestStartContract = forward; break;
            default: return false;
        }
        return true;
    }
    /// <summary>
    /// Same contract again, for the delegate that ResetAgent prefers.
    /// </summary>
    public override bool SetResetForward(int id, ResetForward forward) {
        switch(id) {
            case (int)BLAutomation.ActionType.Build: ARFBuild = forward; break;
            case (int)BLAutomation.ActionType.CalculateTimeToSpeedup: ARFCalculateTimeToSpeedup = forward; break;
            case (int)BLAutomation.ActionType.CanBuild: ARFCanBuild = forward; break;
            case (int)BLAutomation.ActionType.CanStoreItem: ARFCanStoreItem = forward; break;
            case (int)BLAutomation.ActionType.Harvest: ARFHarvest = forward; break;
            case (int)BLAutomation.ActionType.HasVTAction: ARFHasVTAction = forward; break;
            case (int)BLAutomation.ActionType.NeedsToBuild: ARFNeedsToBuild = forward; break;
            case (int)BLAutomation.ActionType.NeedToOpen: ARFNeedToOpen = forward; break;
            case (int)BLAutomation.ActionType.Open: ARFOpen = forward; break;
            case (int)BLAutomation.ActionType.Plant: ARFPlant = forward; break;
            case (int)BLAutomation.ActionType.SelectBuilding: ARFSelectBuilding = forward; break;
            case (int)BLAutomation.ActionType.SelectRandomCollectContract: ARFSelectRandomCollectContract = forward; break;
            case (int)BLAutomation.ActionType.SelectToOpen: ARFSelectToOpen = forward; break;
            case (int)BLAutomation.ActionType.SelectVTCollectContract: ARFSelectVTCollectContract = forward; break;
            case (int)BLAutomation.ActionType.SelectVTStartContract: ARFSelectVTStartContract = forward; break;
            case (int)BLAutomation.ActionType.Speedup: ARFSpeedup = forward; break;
            case (int)BLAutomation.ActionType.TestStartContract: ARFTestStartContract = forward; break;
            default: return false;
        }
        return true;
    }
    /// <summary>
    /// Passes each of the seventeen actions' id and name stem to the three-argument
    /// ReflectForwards. Each stem, such as "BuildAction", matches the suffix of the typed agent
    /// methods InitBuildAction, TickBuildAction and ResetBuildAction. A null target skips all of
    /// them, leaving every forward as it was.
    /// </summary>
    public override void ReflectForwards(object target) {
        if(target != null) {
            ReflectForwards(target, (int)BLAutomation.ActionType.Build, "BuildAction");
            ReflectForwards(target, (int)BLAutomation.ActionType.CalculateTimeToSpeedup, "CalculateTimeToSpeedupAction");
            ReflectForwards(target, (int)BLAutomation.ActionType.CanBuild, "CanBuildAction");
            ReflectForwards(target, (int)BLAutomation.ActionType.CanStoreItem, "CanStoreItemAction");
            ReflectForwards(target, (int)BLAutomation.ActionType.Harvest, "HarvestAction");
            ReflectForwards(target, (int)BLAutomation.ActionType.HasVTAction, "HasVTActionAction");
            ReflectForwards(target, (int)BLAutomation.ActionType.NeedsToBuild, "NeedsToBuildAction");
            ReflectForwards(target, (int)BLAutomation.ActionType.NeedToOpen, "NeedToOpenAction");
            ReflectForwards(target, (int)BLAutomation.ActionType.Open, "OpenAction");
            ReflectForwards(target, (int)BLAutomation.ActionType.Plant, "PlantAction");
            ReflectForwards(target, (int)BLAutomation.ActionType.SelectBuilding, "SelectBuildingAction");
            ReflectForwards(target, (int)BLAutomation.ActionType.SelectRandomCollectContract, "SelectRandomCollectContractAction");
            ReflectForwards(target, (int)BLAutomation.ActionType.SelectToOpen, "SelectToOpenAction");
            ReflectForwards(target, (int)BLAutomation.ActionType.SelectVTCollectContract, "SelectVTCollectContractAction");
            ReflectForwards(target, (int)BLAutomation.ActionType.SelectVTStartContract, "SelectVTStartContractAction");
            ReflectForwards(target, (int)BLAutomation.ActionType.Speedup, "SpeedupAction");
            ReflectForwards(target, (int)BLAutomation.ActionType.TestStartContract, "TestStartContractAction");
        }
    }
	/// <summary>
	/// idx0 is the root sequence's current child: 0 is the HasVTAction check and 1 is the selector.
	/// rst0 records that the root has been ticked since its last reset, so Reset0 has work to do.
	/// </summary>
	private int idx0;
	private bool rst0, rst1;
	/// Base: Main - 38: Decorator_Check
	private BehaveResult Tick0(Tree sender) {
		// Marking the node as ticked before running it lets Reset0 rewind it later; until then
		// Reset0 returns immediately.
		rst0 = true;
		SetActiveComponent(0/*Core-idx0*/);
		switch(idx0) {
		// 0: 38: Decorator_Check
		case 0: switch(Tick1(sender)) {
			// Success of the check moves idx0 to 1 and reports Running instead of ticking the
			// selector in the same call, so the selector starts on the next Tick.
			case BehaveResult.Success: if(++idx0 >= 2) { Reset0(sender); return BehaveResult.Success; } return BehaveResult.Running;
			// Failure of the check fails the whole tree and resets it, so the next Tick starts
			// again from the HasVTAction check.
			case BehaveResult.Failure: Reset0(sender); return BehaveResult.Failure;
		}break;
		// 1: Selector
		case 1: switch(Tick2(sender)) {
			// Success of the selector moves idx0 to 2, which ends the sequence, so the root resets
			// and reports Success.
			case BehaveResult.Success: if(++idx0 >= 2) { Reset0(sender); return BehaveResult.Success; } return BehaveResult.Running;
			case BehaveResult.Failure: Reset0(sender); return BehaveResult.Failure;
		}break;
		}
		// Reached when the active child returned Running. idx0 is unchanged, so the next Tick
		// resumes that same child.
		return BehaveResult.Running;
	}
	/// <summary>
	/// Rewinds the root to its first child and resets both children, which in turn reset their own
	/// descendants. The rst0 guard keeps repeated calls cheap and keeps ResetAgent from reaching
	/// actions whose nodes have not run since the last reset.
	/// </summary>
	private void Reset0(Tree sender) {
		if(!rst0) return; 
		idx0=0;
		Reset1(sender);
		Reset2(sender);
		rst0=false;
	}
	/// <summary>
	/// Leaf for the HasVTAction action. The action is dispatched through sender.TickAgent, so the
	/// tree passed as sender picks the delegate or agent method, and LastTicked and
	/// LastTickedAction are written on the sender.
	/// </summary>
	private BehaveResult Tick1(Tree sender) {
        rst1=true;
        SetActiveComponent(1/*BT1-Init*/);
		BehaveResult result = sender.TickAgent((int)BLAutomation.ActionType.HasVTAction, init1, sender, string.Empty, 0);
		sender.LastTicked = sender.LastTickedAction = (int)BLAutomation.ActionType.HasVTAction;
		// Example: the first call passes init1=true. If the action returns Running, init1 becomes
		// false and later calls skip its init step. When it returns Success or Failure, init1 is
		// true again, and Reset1 below also sets it.
		init1 = result != BehaveResult.Running;
		switch(result) {
			// A finished action is reset at once, so its ResetAgent call happens in the same step
			// that produced the result.
			case BehaveResult.Success: Reset1(sender); return result;
			case BehaveResult.Failure: Reset1(sender); return result;
		}
		return result;
	}
	/// <summary>
	/// Puts the leaf back in init mode and sends the action's reset through sender.ResetAgent. It
	/// is skipped if the leaf has not been ticked since its last reset.
	/// </summary>
	private void Reset1(Tree sender) {
		if(!rst1) return;
		init1 = true;
		sender.ResetAgent((int)BLAutomation.ActionType.HasVTAction, sender, string.Empty, 0);
		rst1 = false;
	}
	/// <summary>
	/// idx2 is the selector's current child, from 0 (the speedup sequence) to 4 (the ref9 subtree).
	/// rst2 through rst9 are the ticked-since-reset flags of the nodes numbered 2 to 9.
	/// </summary>
	private int idx2;
	private bool rst2, rst3, rst4, rst5, rst6, rst7, rst8, rst9;
	/// Base: Main - Selector
	private BehaveResult Tick2(Tree sender) {
		rst2 = true;
		SetActiveComponent(2/*Core-idx2*/);
		switch(idx2) {
		// 0: Sequence
		case 0: switch(Tick3(sender)) {
			// A failed child advances idx2 and reports Running, so the next child is tried on the
			// next Tick. Example: if child 4 fails, idx2 becomes 5, past the last child, so the
			// selector resets and fails, and the root then fails and resets too.
			case BehaveResult.Failure: if(++idx2 >= 5) { Reset2(sender); return BehaveResult.Failure; } return BehaveResult.Running;
			// The first child that succeeds ends the selector with Success; later children are not
			// tried.
			case BehaveResult.Success: Reset2(sender); return BehaveResult.Success;
		}break;
		// 6: BT-Tick: BT2-Tick: Sequence
		case 1: switch(Tick6(sender)) {
			case BehaveResult.Failure: if(++idx2 >= 5) { Reset2(sender); return BehaveResult.Failure; } return BehaveResult.Running;
			case BehaveResult.Success: Reset2(sender); return BehaveResult.Success;
		}break;
		// 7: BT-Tick: BT2-Tick: Sequence
		case 2: switch(Tick7(sender)) {
			case BehaveResult.Failure: if(++idx2 >= 5) { Reset2(sender); return BehaveResult.Failure; } return BehaveResult.Running;
			case BehaveResult.Success: Reset2(sender); return BehaveResult.Success;
		}break;
		// 8: BT-Tick: BT2-Tick: Sequence
		case 3: switch(Tick8(sender)) {
			case BehaveResult.Failure: if(++idx2 >= 5) { Reset2(sender); return BehaveResult.Failure; } return BehaveResult.Running;
			case BehaveResult.Success: Reset2(sender); return BehaveResult.Success;
		}break;
		// 9: BT-Tick: BT2-Tick: Sequence
		case 4: switch(Tick9(sender)) {
			case BehaveResult.Failure: if(++idx2 >= 5) { Reset2(sender); return BehaveResult.Failure; } return BehaveResult.Running;
			case BehaveResult.Success: Reset2(sender); return BehaveResult.Success;
		}break;
		}
		// A Running child keeps idx2 unchanged, so the same child is ticked again next time.
		return BehaveResult.Running;
	}
	/// <summary>
	/// Rewinds the selector to its first child and resets all five children. Each child ignores the
	/// call if it has not been ticked since its own last reset.
	/// </summary>
	private void Reset2(Tree sender) {
		if(!rst2) return; 
		idx2=0;
		Reset3(sender);
		Reset6(sender);
		Reset7(sender);
		Reset8(sender);
		Reset9(sender);
		rst2=false;
	}
	/// <summary>
	/// idx3 is 0 while CalculateTimeToSpeedup runs and 1 while Speedup runs.
	/// </summary>
	private int idx3;
	// Sequence: CalculateTimeToSpeedupAction, SpeedupAction
	private BehaveResult Tick3(Tree sender) {
		rst3 = true;
		SetActiveComponent(3/*Core-idx3*/);
		switch(idx3) {
		// 0: CalculateTimeToSpeedupAction
		case 0: switch(Tick4(sender)) {
			// After CalculateTimeToSpeedup succeeds, idx3 becomes 1 and Running is returned, so
			// Speedup is ticked on the following step.
			case BehaveResult.Success: if(++idx3 >= 2) { Reset3(sender); return BehaveResult.Success; } return BehaveResult.Running;
			// If CalculateTimeToSpeedup fails, Speedup is never ticked. The sequence fails and the
			// selector moves on to the ref6 subtree on the next step.
			case BehaveResult.Failure: Reset3(sender); return BehaveResult.Failure;
		}break;
		// 1: SpeedupAction
		case 1: switch(Tick5(sender)) {
			// Success of Speedup moves idx3 to 2, completing the sequence, which makes the
			// selector and then the root succeed.
			case BehaveResult.Success: if(++idx3 >= 2) { Reset3(sender); return BehaveResult.Success; } return BehaveResult.Running;
			// A Speedup failure fails the whole sequence, so the selector goes on to its next
			// child.
			case BehaveResult.Failure: Reset3(sender); return BehaveResult.Failure;
		}break;
		}
		return BehaveResult.Running;
	}
	private void Reset3(Tree sender) {
		if(!rst3) return; 
		idx3=0;
		Reset4(sender);
		Reset5(sender);
		rst3=false;
	}
	/// <summary>
	/// Leaf for CalculateTimeToSpeedup, with the same init-flag handling as Tick1 but using init4
	/// and rst4.
	/// </summary>
	private BehaveResult Tick4(Tree sender) {
        rst4=true;
        SetActiveComponent(4/*BT1-Init*/);
		BehaveResult result = sender.TickAgent((int)BLAutomation.ActionType.CalculateTimeToSpeedup, init4, sender, string.Empty, 0);
		sender.LastTicked = sender.LastTickedAction = (int)BLAutomation.ActionType.CalculateTimeToSpeedup;
		init4 = result != BehaveResult.Running;
		switch(result) {
			case BehaveResult.Success: Reset4(sender); return result;
			case BehaveResult.Failure: Reset4(sender); return result;
		}
		return result;
	}
	private void Reset4(Tree sender) {
		if(!rst4) return;
		init4 = true;
		sender.ResetAgent((int)BLAutomation.ActionType.CalculateTimeToSpeedup, sender, string.Empty, 0);
		rst4 = false;
	}
	/// <summary>
	/// Leaf for Speedup, using init5 and rst5; it is reached only when idx3 is 1.
	/// </summary>
	private BehaveResult Tick5(Tree sender) {
        rst5=true;
        SetActiveComponent(5/*BT1-Init*/);
		BehaveResult result = sender.TickAgent((int)BLAutomation.ActionType.Speedup, init5, sender, string.Empty, 0);
		sender.LastTicked = sender.LastTickedAction = (int)BLAutomation.ActionType.Speedup;
		init5 = result != BehaveResult.Running;
		switch(result) {
			case BehaveResult.Success: Reset5(sender); return result;
			case BehaveResult.Failure: Reset5(sender); return result;
		}
		return result;
	}
	private void Reset5(Tree sender) {
		if(!rst5) return;
		init5 = true;
		sender.ResetAgent((int)BLAutomation.ActionType.Speedup, sender, string.Empty, 0);
		rst5 = false;
	}
	// BT-Tick: BT2-Tick: Sequence
	private BehaveResult Tick6(Tree sender) {
		// Subtree node. The referenced tree is ticked with the sender's agent and data, and this
		// call's sender is passed on, so its leaves also dispatch through that sender.
		rst6 = true;
		SetActiveComponent(6/*BT2-Tick*/);
		switch(ref6.Tick(sender.ActiveAgent, sender, sender.ActiveData)) {
			case BehaveResult.Success: Reset6(sender); return BehaveResult.Success;
			case BehaveResult.Failure: Reset6(sender); return BehaveResult.Failure;
		}
		// A subtree that is still Running leaves rst6 set, so a later Reset6 will rewind it.
		return BehaveResult.Running;
	}
	/// <summary>
	/// Resets the subtree only if it has been ticked since its last reset, passing the same sender
	/// agent and data as for ticking.
	/// </summary>
	private void Reset6(Tree sender) {
		if(!rst6) return; 
		ref6.Reset(sender.ActiveAgent, sender, sender.ActiveData);
		rst6=false;
	}
	// BT-Tick: BT2-Tick: Sequence
	private BehaveResult Tick7(Tree sender) {
		rst7 = true;
		SetActiveComponent(7/*BT2-Tick*/);
		// Same pattern as Tick6, for the second subtree, which is tried after the ref6 subtree
		// fails.
		switch(ref7.Tick(sender.ActiveAgent, sender, sender.ActiveData)) {
			case BehaveResult.Success: Reset7(sender); return BehaveResult.Success;
			case BehaveResult.Failure: Reset7(sender); return BehaveResult.Failure;
		}
		return BehaveResult.Running;
	}
	private void Reset7(Tree sender) {
		if(!rst7) return; 
		ref7.Reset(sender.ActiveAgent, sender, sender.ActiveData);
		rst7=false;
	}
	// BT-Tick: BT2-Tick: Sequence
	private BehaveResult Tick8(Tree sender) {
		rst8 = true;
		SetActiveComponent(8/*BT2-Tick*/);
		// Third subtree, tried after the ref7 subtree fails.
		switch(ref8.Tick(sender.ActiveAgent, sender, sender.ActiveData)) {
			case BehaveResult.Success: Reset8(sender); return BehaveResult.Success;
			case BehaveResult.Failure: Reset8(sender); return BehaveResult.Failure;
		}
		return BehaveResult.Running;
	}
	private void Reset8(Tree sender) {
		if(!rst8) return; 
		ref8.Reset(sender.ActiveAgent, sender, sender.ActiveData);
		rst8=false;
	}
	// BT-Tick: BT2-Tick: Sequence
	private BehaveResult Tick9(Tree sender) {
		rst9 = true;
		SetActiveComponent(9/*BT2-Tick*/);
		// Last selector option; its failure makes idx2 reach 5, and the selector fails.
		switch(ref9.Tick(sender.ActiveAgent, sender, sender.ActiveData)) {
			case BehaveResult.Success: Reset9(sender); return BehaveResult.Success;
			case BehaveResult.Failure: Reset9(sender); return BehaveResult.Failure;
		}
		return BehaveResult.Running;
	}
	private void Reset9(Tree sender) {
		if(!rst9) return; 
		// Same guarded reset as Reset6, for the last subtree.
		ref9.Reset(sender.ActiveAgent, sender, sender.ActiveData);
		rst9=false;
	}
}
