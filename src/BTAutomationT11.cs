/*
 * Runs a behavior tree named "Windows" on the Behave runtime. The tree tries up to five children
 * in a fixed priority order, one child per tick: four agent actions and one embedded
 * BTAutomationT8 tree. Tick0 acts as a selector. It stays on a child while that child reports
 * Running, and moves to the next child after a Failure, returning Running for that tick. It resets
 * everything on the first Success or once all five children have failed. Each action leaf is
 * routed through TickAgent and ResetAgent, which use a registered forward delegate first, then the
 * typed methods of a BAAutomation_BLAutomation agent, then the agent's generic Tick or Reset. Tick
 * sets a flag for its whole duration, so a Reset requested during a tick is deferred until the
 * tick has finished.
 */
using Behave.Runtime;

// Task tree 'Windows'
public class BTAutomationT11 : Tree {

    // Install "object:Action:ClickOnLevelupWindow" [#32]
    private TickForward AIFClickOnLevelupWindow;
    /// <summary>
    /// The AIF delegate runs only on the init pass of this action, the ATF delegate on every tick,
    /// and the ARF delegate on reset; a null field makes TickAgent or ResetAgent fall back to the
    /// agent's own methods.
    /// </summary>
    private TickForward ATFClickOnLevelupWindow;
    private ResetForward ARFClickOnLevelupWindow;
    // Install "object:Action:LevelupPlaying" [#40]
    private TickForward AIFLevelupPlaying;
    private TickForward ATFLevelupPlaying;
    private ResetForward ARFLevelupPlaying;
    // Install "object:Action:ProfLevelupResolve" [#45]
    private TickForward AIFProfLevelupResolve;
    private TickForward ATFProfLevelupResolve;
    private ResetForward ARFProfLevelupResolve;
    // Install "object:Action:Quicksave" [#46]
    private TickForward AIFQuicksave;
    private TickForward ATFQuicksave;
    private ResetForward ARFQuicksave;
    // Install "object:Action:ResolveDialogWindow" [#48]
    private TickForward AIFResolveDialogWindow;
    private TickForward ATFResolveDialogWindow;
    private ResetForward ARFResolveDialogWindow;
    // Install "object:Action:ResolveOfferWindow" [#49]
    private TickForward AIFResolveOfferWindow;
    private TickForward ATFResolveOfferWindow;
    private ResetForward ARFResolveOfferWindow;
    // Install "object:Action:ResolveOpenChestUI" [#50]
    private TickForward AIFResolveOpenChestUI;
    private TickForward ATFResolveOpenChestUI;
    private ResetForward ARFResolveOpenChestUI;
    /// <summary>
    /// Index of the selector child being ticked, from 0 to 4 in the order Tick0 tries them; a value
    /// of 5 or more means every child has failed.
    /// </summary>
    private int idx0;
    /// <summary>
    /// Set whenever Tick0 runs, so Reset0 only clears state after something has been ticked since
    /// the last reset.
    /// </summary>
    private bool rst0;

    /// <summary>
    /// Puts the tree in its idle state (context 21, unknown action, decorator 62, no active
    /// component) before Init binds the agent. Reflection then wires forward delegates from the
    /// agent's methods when requested.
    /// </summary>
    internal BTAutomationT11(Behave.Runtime.IAgent agent, Behave.Runtime.ICollection collection, bool reflectAgent) {
        Behave.Runtime.Core.Init();
        ActiveCollection = collection;
        ActiveContext = 21;
        LastTickedAction = LastTicked = ActiveID = (int)BLAutomation.ActionType.Unknown;
        LastTickedDecorator = 62;
        ActiveComponent = -1;
        TickInit = TickActive = false;
        Init(agent);
        if(reflectAgent) {
            ReflectForwards(agent);
        }
    }

    /// <summary>
    /// A generic agent has no typed methods for TickAgent to call, so this overload always reflects
    /// forwards from it.
    /// </summary>
    internal BTAutomationT11(Behave.Runtime.IAgent agent, Behave.Runtime.ICollection collection)
        : this(agent, collection, true) {
    }

    /// <summary>
    /// Skips reflection for the typed agent, because TickAgent and ResetAgent already call its
    /// typed Init, Tick and Reset methods whenever no forward delegate is set.
    /// </summary>
    internal BTAutomationT11(BAAutomation_BLAutomation agent, Behave.Runtime.ICollection collection)
        : this(agent, collection, false) {
    }

    /// <summary>
    /// Only initializes the runtime and leaves the collection, context and agent binding that the
    /// other constructors set untouched.
    /// </summary>
    internal BTAutomationT11() {
        Behave.Runtime.Core.Init();
    }

    private static int[] sa = new int[] { 32, 40, 45, 46, 48, 49, 50 };

    public override System.Type LibraryActions {
        get {
            return typeof(BLAutomation.ActionType);
        }
    }

    public override string Name {
        get {
            return "Windows";
        }
    }

    // "Windows"
    public override string ToString() {
        return Name;
    }

    /// <summary>
    /// Only component 3, the embedded tree, exposes a reference tree, so ActiveReferenceTree is
    /// ref3 while that child runs and null for every other component.
    /// </summary>
    private void SetActiveComponent(int id) {
        ActiveComponent = id;
        switch(id) {
            case 3: ActiveReferenceTree = ref3; break;
            default: ActiveReferenceTree = null; break;
        }
    }

    public override BehaveResult Tick(
        Behave.Runtime.IAgent agent,
        Tree sender, object data
        ) {
        // TickActive makes any Reset call made during Tick0 only set ResetRequest instead of
        // clearing state in the middle of the traversal.
        TickActive = true;
        ActiveAgent = agent;
        ActiveData = data;
        LastTickTime = Resources.Time;
        BehaveResult result = Tick0(sender);
        ActiveData = null;
        ActiveAgent = null;
        TickActive = false;
        // The deferred reset runs after TickActive is cleared, because Reset would otherwise just
        // set the request flag again and return.
        if(ResetRequest) {
            Reset(agent, sender, data);
        }
        return result;
    }

    public override void Reset(
        Behave.Runtime.IAgent agent,
        Tree sender, object data
        ) {
        // A reset during a tick is recorded and carried out by Tick once Tick0 returns.
        if(TickActive) {
            ResetRequest = true;
            return;
        }
        ResetRequest = false;
        ActiveAgent = agent;
        ActiveData = data;
        Reset0(sender);
        ActiveData = null;
        ActiveAgent = null;
        // Restores the same idle values the main constructor sets, so a reset tree looks freshly
        // built to the runtime.
        LastTickedAction = (int)BLAutomation.ActionType.Unknown;
        LastTicked = (int)BLAutomation.ActionType.Unknown;
        LastTickedDecorator = 62;
        ActiveContext = 21;
    }

    public override BehaveResult TickAgent(
        int id, bool init,
        Tree sender,
        string stringParameter,
        float floatParameter
        ) {
        BehaveResult result = BehaveResult.Success;
        // Id, init flag and parameters are exposed on the tree only for the length of this call
        // and are cleared again before it returns.
        ActiveID = id;
        TickInit = init;
        ActiveStringParameter = stringParameter;
        ActiveFloatParameter = floatParameter;
        switch(id) {
            // Each action case follows the same pattern. On init it runs the init forward or the
            // typed Init method, and a Failure there skips the tick and is returned as is. For an
            // agent that has neither, init leaves result at Success and the generic Tick still
            // runs.
            case (int)BLAutomation.ActionType.ClickOnLevelupWindow: {
                if(init) {
                    if(AIFClickOnLevelupWindow != null) {
                        result = AIFClickOnLevelupWindow(sender);
                    } else if(sender.ActiveAgent is BAAutomation_BLAutomation) {
                        result = ((BAAutomation_BLAutomation)sender.ActiveAgent).InitClickOnLevelupWindowAction(sender);
                    } else {
                    }
                    // Task node return code.
                    if(result == BehaveResult.Failure) {
                        break;
                    }
                }
                if(ATFClickOnLevelupWindow != null) {
                    result = ATFClickOnLevelupWindow(sender);
                } else if(sender.ActiveAgent is BAAutomation_BLAutomation) {
                    result = ((BAAutomation_BLAutomation)sender.ActiveAgent).TickClickOnLevelupWindowAction(sender);
                } else {
                    // Fallback for agents without a forward or typed method; the generic Tick
                    // receives no action id, so such an agent has to read ActiveID from the
                    // sender.
                    result = sender.ActiveAgent.Tick(sender);
                }
                break;
            }
            case (int)BLAutomation.ActionType.LevelupPlaying: {
                if(init) {
                    if(AIFLevelupPlaying != null) {
                        result = AIFLevelupPlaying(sender);
                    } else if(sender.ActiveAgent is BAAutomation_BLAutomation) {
                        result = ((BAAutomation_BLAutomation)sender.ActiveAgent).InitLevelupPlayingAction(sender);
                    } else {
                    }
                    // Task node return code.
                    if(result == BehaveResult.Failure) {
                        break;
                    }
                }
                if(ATFLevelupPlaying != null) {
                    result = ATFLevelupPlaying(sender);
                } else if(sender.ActiveAgent is BAAutomation_BLAutomation) {
                    result = ((BAAutomation_BLAutomation)sender.ActiveAgent).TickLevelupPlayingAction(sender);
                } else {
                    result = sender.ActiveAgent.Tick(sender);
                }
                break;
            }
            case (int)BLAutomation.ActionType.ProfLevelupResolve: {
                if(init) {
                    if(AIFProfLevelupResolve != null) {
                        result = AIFProfLevelupResolve(sender);
                    } else if(sender.ActiveAgent is BAAutomation_BLAutomation) {
                        result = ((BAAutomation_BLAutomation)sender.ActiveAgent).InitProfLevelupResolveAction(sender);
                    } else {
                    }
                    // Task node return code.
                    if(result == BehaveResult.Failure) {
                        break;
                    }
                }
                if(ATFProfLevelupResolve != null) {
                    result = ATFProfLevelupResolve(sender);
                } else if(sender.ActiveAgent is BAAutomation_BLAutomation) {
                    result = ((BAAutomation_BLAutomation)sender.ActiveAgent).TickProfLevelupResolveAction(sender);
                } else {
                    result = sender.ActiveAgent.Tick(sender);
                }
                break;
            }
            case (int)BLAutomation.ActionType.Quicksave: {
                if(init) {
                    if(AIFQuicksave != null) {
                        result = AIFQuicksave(sender);
                    } else if(sender.ActiveAgent is BAAutomation_BLAutomation) {
                        result = ((BAAutomation_BLAutomation)sender.ActiveAgent).InitQuicksaveAction(sender);
                    } else {
                    }
                    // Task node return code.
                    if(result == BehaveResult.Failure) {
                        break;
                    }
                }
                if(ATFQuicksave != null) {
                    result = ATFQuicksave(sender);
                } else if(sender.ActiveAgent is BAAutomation_BLAutomation) {
                    result = ((BAAutomation_BLAutomation)sender.ActiveAgent).TickQuicksaveAction(sender);
                } else {
                    result = sender.ActiveAgent.Tick(sender);
                }
                break;
            }
            case (int)BLAutomation.ActionType.ResolveDialogWindow: {
                if(init) {
                    if(AIFResolveDialogWindow != null) {
                        result = AIFResolveDialogWindow(sender);
                    } else if(sender.ActiveAgent is BAAutomation_BLAutomation) {
                        result = ((BAAutomation_BLAutomation)sender.ActiveAgent).InitResolveDialogWindowAction(sender);
                    } else {
                    }
                    // Task node return code.
                    if(result == BehaveResult.Failure) {
                        break;
                    }
                }
                if(ATFResolveDialogWindow != null) {
                    result = ATFResolveDialogWindow(sender);
                } else if(sender.ActiveAgent is BAAutomation_BLAutomation) {
                    result = ((BAAutomation_BLAutomation)sender.ActiveAgent).TickResolveDialogWindowAction(sender);
                } else {
                    result = sender.ActiveAgent.Tick(sender);
                }
                break;
            }
            case (int)BLAutomation.ActionType.ResolveOfferWindow: {
                if(init) {
                    if(AIFResolveOfferWindow != null) {
                        result = AIFResolveOfferWindow(sender);
                    } else if(sender.ActiveAgent is BAAutomation_BLAutomation) {
                        result = ((BAAutomation_BLAutomation)sender.ActiveAgent).InitResolveOfferWindowAction(sender);
                    } else {
                    }
                    // Task node return code.
                    if(result == BehaveResult.Failure) {
                        break;
                    }
                }
                if(ATFResolveOfferWindow != null) {
                    result = ATFResolveOfferWindow(sender);
                } else if(sender.ActiveAgent is BAAutomation_BLAutomation) {
                    result = ((BAAutomation_BLAutomation)sender.ActiveAgent).TickResolveOfferWindowAction(sender);
                } else {
                    result = sender.ActiveAgent.Tick(sender);
                }
                break;
            }
            case (int)BLAutomation.ActionType.ResolveOpenChestUI: {
                if(init) {
                    if(AIFResolveOpenChestUI != null) {
                        result = AIFResolveOpenChestUI(sender);
                    } else if(sender.ActiveAgent is BAAutomation_BLAutomation) {
                        result = ((BAAutomation_BLAutomation)sender.ActiveAgent).InitResolveOpenChestUIAction(sender);
                    } else {
                    }
                    // Task node return code.
                    if(result == BehaveResult.Failure) {
                        break;
                    }
                }
                if(ATFResolveOpenChestUI != null) {
                    result = ATFResolveOpenChestUI(sender);
                } else if(sender.ActiveAgent is BAAutomation_BLAutomation) {
                    result = ((BAAutomation_BLAutomation)sender.ActiveAgent).TickResolveOpenChestUIAction(sender);
                } else {
                    result = sender.ActiveAgent.Tick(sender);
                }
                break;
            }
            default: {
                // An id that no case handles is logged and reported as Failure, which a selector
                // parent treats as this child failing.
                Resources.LogError("Tree evaluation error: Invalid ID: " + id);
                result = BehaveResult.Failure;
                break;
            }
        }
        // Clears the per-call context so later code does not see a stale action id or parameters.
        ActiveID = (int)BLAutomation.ActionType.Unknown;
        ActiveStringParameter = "";
        ActiveFloatParameter = 0f;
        return result;
    }

    /// <summary>
    /// Uses the same precedence as TickAgent (reset forward, then typed Reset method, then generic
    /// agent Reset), but silently ignores ids it does not handle.
    /// </summary>
    public override void ResetAgent(int id,
        Tree sender,
        string stringParameter,
        float floatParameter
        ) {
        ActiveID = id;
        ActiveStringParameter = stringParameter;
        ActiveFloatParameter = floatParameter;
        switch(id) {
            case (int)BLAutomation.ActionType.ClickOnLevelupWindow: {
                if(ARFClickOnLevelupWindow != null) {
                    ARFClickOnLevelupWindow(sender);
                } else if(sender.ActiveAgent is BAAutomation_BLAutomation) {
                    ((BAAutomation_BLAutomation)sender.ActiveAgent).ResetClickOnLevelupWindowAction(sender);
                } else {
                    // Generic fallback; as with Tick, the agent has to use the sender's ActiveID
                    // to tell which action is being reset.
                    sender.ActiveAgent.Reset(sender);
                }
                break;
            }
            case (int)BLAutomation.ActionType.LevelupPlaying: {
                if(ARFLevelupPlaying != null) {
                    ARFLevelupPlaying(sender);
                } else if(sender.ActiveAgent is BAAutomation_BLAutomation) {
                    ((BAAutomation_BLAutomation)sender.ActiveAgent).ResetLevelupPlayingAction(sender);
                } else {
                    sender.ActiveAgent.Reset(sender);
                }
                break;
            }
            case (int)BLAutomation.ActionType.ProfLevelupResolve: {
                if(ARFProfLevelupResolve != null) {
                    ARFProfLevelupResolve(sender);
                } else if(sender.ActiveAgent is BAAutomation_BLAutomation) {
                    ((BAAutomation_BLAutomation)sender.ActiveAgent).ResetProfLevelupResolveAction(sender);
                } else {
                    sender.ActiveAgent.Reset(sender);
                }
                break;
            }
            case (int)BLAutomation.ActionType.Quicksave: {
                if(ARFQuicksave != null) {
                    ARFQuicksave(sender);
                } else if(sender.ActiveAgent is BAAutomation_BLAutomation) {
                    ((BAAutomation_BLAutomation)sender.ActiveAgent).ResetQuicksaveAction(sender);
                } else {
                    sender.ActiveAgent.Reset(sender);
                }
                break;
            }
            case (int)BLAutomation.ActionType.ResolveDialogWindow: {
                if(ARFResolveDialogWindow != null) {
                    ARFResolveDialogWindow(sender);
                } else if(sender.ActiveAgent is BAAutomation_BLAutomation) {
                    ((BAAutomation_BLAutomation)sender.ActiveAgent).ResetResolveDialogWindowAction(sender);
                } else {
                    sender.ActiveAgent.Reset(sender);
                }
                break;
            }
            case (int)BLAutomation.ActionType.ResolveOfferWindow: {
                if(ARFResolveOfferWindow != null) {
                    ARFResolveOfferWindow(sender);
                } else if(sender.ActiveAgent is BAAutomation_BLAutomation) {
                    ((BAAutomation_BLAutomation)sender.ActiveAgent).ResetResolveOfferWindowAction(sender);
                } else {
                    sender.ActiveAgent.Reset(sender);
                }
                break;
            }
            case (int)BLAutomation.ActionType.ResolveOpenChestUI: {
                if(ARFResolveOpenChestUI != null) {
                    ARFResolveOpenChestUI(sender);
                } else if(sender.ActiveAgent is BAAutomation_BLAutomation) {
                    ((BAAutomation_BLAutomation)sender.ActiveAgent).ResetResolveOpenChestUIAction(sender);
                } else {
                    sender.ActiveAgent.Reset(sender);
                }
                break;
            }
            default: {
                break;
            }
        }
        ActiveID = (int)BLAutomation.ActionType.Unknown;
        ActiveStringParameter = "";
        ActiveFloatParameter = 0f;
    }

    // Set the init forward-function.
    public override bool SetInitForward(int id, TickForward forward) {
        // Returns false for any id without a case, so the caller knows nothing was stored; passing
        // null removes an override and restores the fallback to the agent.
        switch(id) {
            case (int)BLAutomation.ActionType.ClickOnLevelupWindow: AIFClickOnLevelupWindow = forward; break;
            case (int)BLAutomation.ActionType.LevelupPlaying: AIFLevelupPlaying = forward; break;
            case (int)BLAutomation.ActionType.ProfLevelupResolve: AIFProfLevelupResolve = forward; break;
            case (int)BLAutomation.ActionType.Quicksave: AIFQuicksave = forward; break;
            case (int)BLAutomation.ActionType.ResolveDialogWindow: AIFResolveDialogWindow = forward; break;
            case (int)BLAutomation.ActionType.ResolveOfferWindow: AIFResolveOfferWindow = forward; break;
            case (int)BLAutomation.ActionType.ResolveOpenChestUI: AIFResolveOpenChestUI = forward; break;
            default: return false;
        }
        return true;
    }

    // Set the tick forward-function.
    public override bool SetTickForward(int id, TickForward forward) {
        // Same id mapping as SetInitForward, but fills the delegate called on every tick of the
        // action.
        switch(id) {
            case (int)BLAutomation.ActionType.ClickOnLevelupWindow: ATFClickOnLevelupWindow = forward; break;
            case (int)BLAutomation.ActionType.LevelupPlaying: ATFLevelupPlaying = forward; break;
            case (int)BLAutomation.ActionType.ProfLevelupResolve: ATFProfLevelupResolve = forward; break;
            case (int)BLAutomation.ActionType.Quicksave: ATFQuicksave = forward; break;
            case (int)BLAutomation.ActionType.ResolveDialogWindow: ATFResolveDialogWindow = forward; break;
            case (int)BLAutomation.ActionType.ResolveOfferWindow: ATFResolveOfferWindow = forward; break;
            case (int)BLAutomation.ActionType.ResolveOpenChestUI: ATFResolveOpenChestUI = forward; break;
            default: return false;
        }
        return true;
    }

    // Set the reset forward-function.
    public override bool SetResetForward(int id, ResetForward forward) {
        // Same id mapping, filling the delegate that ResetAgent calls first.
        switch(id) {
            case (int)BLAutomation.ActionType.ClickOnLevelupWindow: ARFClickOnLevelupWindow = forward; break;
            case (int)BLAutomation.ActionType.LevelupPlaying: ARFLevelupPlaying = forward; break;
            case (int)BLAutomation.ActionType.ProfLevelupResolve: ARFProfLevelupResolve = forward; break;
            case (int)BLAutomation.ActionType.Quicksave: ARFQuicksave = forward; break;
            case (int)BLAutomation.ActionType.ResolveDialogWindow: ARFResolveDialogWindow = forward; break;
            case (int)BLAutomation.ActionType.ResolveOfferWindow: ARFResolveOfferWindow = forward; break;
            case (int)BLAutomation.ActionType.ResolveOpenChestUI: ARFResolveOpenChestUI = forward; break;
            default: return false;
        }
        return true;
    }

    /// <summary>
    /// For each action, the base overload looks for methods on target named with the given suffix;
    /// a null target leaves every forward unchanged.
    /// </summary>
    public override void ReflectForwards(object target) {
        if(target == null) {
            return;
        }
        ReflectForwards(target, (int)BLAutomation.ActionType.ClickOnLevelupWindow, "ClickOnLevelupWindowAction");
        ReflectForwards(target, (int)BLAutomation.ActionType.LevelupPlaying, "LevelupPlayingAction");
        ReflectForwards(target, (int)BLAutomation.ActionType.ProfLevelupResolve, "ProfLevelupResolveAction");
        ReflectForwards(target, (int)BLAutomation.ActionType.Quicksave, "QuicksaveAction");
        ReflectForwards(target, (int)BLAutomation.ActionType.ResolveDialogWindow, "ResolveDialogWindowAction");
        ReflectForwards(target, (int)BLAutomation.ActionType.ResolveOfferWindow, "ResolveOfferWindowAction");
        ReflectForwards(target, (int)BLAutomation.ActionType.ResolveOpenChestUI, "ResolveOpenChestUIAction");
    }

    /// <summary>
    /// Marks the selector dirty and runs only the child at idx0. Example: idx0 is 0, so
    /// ResolveOpenChestUI runs and fails, idx0 becomes 1 and Running is returned; on the next tick
    /// ResolveOfferWindow runs and succeeds, so Reset0 sets idx0 back to 0 and Success is returned.
    /// </summary>
    private BehaveResult Tick0(Tree sender) {
        rst0 = true;
        SetActiveComponent(0);
        BehaveResult result;
        switch(idx0) {
            case 0: result = Tick4(sender); break;
            case 1: result = Tick1(sender); break;
            case 2: result = Tick2(sender); break;
            case 3: result = Tick3(sender); break;
            case 4: result = Tick5(sender); break;
            // An out-of-range index cannot pick a child, so the selector resets and fails.
            default: {
                Reset0(sender);
                return BehaveResult.Failure;
            }
        }
        switch(result) {
            case BehaveResult.Failure: {
                // The failed child is not followed by its sibling in the same tick; the next child
                // runs on the following tick. After the fifth failure idx0 reaches 5 and the whole
                // selector fails.
                if(++idx0 >= 5) {
                    Reset0(sender);
                    return BehaveResult.Failure;
                }
                return BehaveResult.Running;
            }
            case BehaveResult.Success: {
                Reset0(sender);
                return BehaveResult.Success;
            }
            // Running leaves idx0 unchanged, so the same child resumes on the next tick.
            default: return BehaveResult.Running;
        }
    }

    /// <summary>
    /// Resets the children in the same order Tick0 tries them; each child's own flag makes the
    /// reset a no-op for children never ticked.
    /// </summary>
    private void Reset0(Tree sender) {
        if(!rst0) {
            return;
        }
        idx0 = 0;
        Reset4(sender);
        Reset1(sender);
        Reset2(sender);
        Reset3(sender);
        Reset5(sender);
        rst0 = false;
    }

    // "Action:ResolveOfferWindow"
    private bool init1 = true;
    /// <summary>
    /// Set while the ResolveOfferWindow leaf has been ticked and not yet reset.
    /// </summary>
    private bool rst1;
    // "Action:ResolveDialogWindow"
    private bool init2 = true;
    private bool rst2;
    /// <summary>
    /// Embedded tree for child 3. It is ticked with the agent and data of whichever tree is sending
    /// the tick, not with an agent of its own.
    /// </summary>
    private BTAutomationT8 ref3 = new BTAutomationT8();
    private bool rst3;
    // "Action:ResolveOpenChestUI"
    private bool init4 = true;
    private bool rst4;
    // "Action:ProfLevelupResolve"
    private bool init5 = true;
    private bool rst5;

    /// <summary>
    /// Runs the ResolveOfferWindow action as a leaf of the selector; Tick2, Tick4 and Tick5 repeat
    /// this shape for their own actions.
    /// </summary>
    private BehaveResult Tick1(Tree sender) {
        rst1 = true;
        SetActiveComponent(1);
        BehaveResult result = sender.TickAgent((int)BLAutomation.ActionType.ResolveOfferWindow, init1, sender, "", 0f);
        // Records on the sender which action ran last, so the last ticked action can be read back
        // from the sender after the tick.
        sender.LastTickedAction = sender.LastTicked = (int)BLAutomation.ActionType.ResolveOfferWindow;
        // A Running result clears init1, so the next tick continues the action without
        // initializing it again; any finished result sets it back to true.
        init1 = result != BehaveResult.Running;
        switch(result) {
            // Both finished results reset the leaf, so the agent's reset for this action runs
            // before the result goes up to the selector.
            case BehaveResult.Success: Reset1(sender);
                return BehaveResult.Success;
            case BehaveResult.Failure:
                Reset1(sender);
                return BehaveResult.Failure;
            default: break;
        }
        return BehaveResult.Running;
    }
    /// <summary>
    /// Guarded by rst1, so the agent's reset for ResolveOfferWindow only runs for a leaf that was
    /// ticked since its previous reset.
    /// </summary>
    private void Reset1(Tree sender) {
        if(!rst1) {
            return;
        }
        init1 = true;
        sender.ResetAgent((int)BLAutomation.ActionType.ResolveOfferWindow, sender, "", 0f);
        rst1 = false;
    }
    /// <summary>
    /// Leaf for ResolveDialogWindow, the third child the selector tries.
    /// </summary>
    private BehaveResult Tick2(Tree sender) {
        rst2 = true;
        SetActiveComponent(2);
        BehaveResult result = sender.TickAgent((int)BLAutomation.ActionType.ResolveDialogWindow, init2, sender, "", 0f);
        sender.LastTickedAction = sender.LastTicked = (int)BLAutomation.ActionType.ResolveDialogWindow;
        // Keeps a running dialog action from being initialized again on its next tick.
        init2 = result != BehaveResult.Running;
        switch(result) {
            case BehaveResult.Success: Reset2(sender);
                return BehaveResult.Success;
            case BehaveResult.Failure:
                Reset2(sender);
                return BehaveResult.Failure;
            default: break;
        }
        return BehaveResult.Running;
    }
    /// <summary>
    /// Sets init2 back to true, so the next attempt at this child starts with an init pass.
    /// </summary>
    private void Reset2(Tree sender) {
        if(!rst2) {
            return;
        }
        init2 = true;
        sender.ResetAgent((int)BLAutomation.ActionType.ResolveDialogWindow, sender, "", 0f);
        rst2 = false;
    }
    /// <summary>
    /// Child 3 delegates to the embedded tree; SetActiveComponent(3) points ActiveReferenceTree at
    /// ref3 while it runs.
    /// </summary>
    private BehaveResult Tick3(Tree sender) {
        rst3 = true;
        SetActiveComponent(3);
        // The embedded tree's result is passed straight through, and a finished result resets that
        // tree before returning.
        switch(ref3.Tick(sender.ActiveAgent, sender, sender.ActiveData)) {
            case BehaveResult.Success: Reset3(sender);
                return BehaveResult.Success;
            case BehaveResult.Failure:
                Reset3(sender);
                return BehaveResult.Failure;
            default: break;
        }
        return BehaveResult.Running;
    }
    /// <summary>
    /// Resets ref3 with the sender's current agent and data; during Tick these are set by the outer
    /// tree, outside a tick they may be null.
    /// </summary>
    private void Reset3(Tree sender) {
        if(!rst3) {
            return;
        }
        ref3.Reset(sender.ActiveAgent, sender, sender.ActiveData);
        rst3 = false;
    }
    /// <summary>
    /// Leaf for ResolveOpenChestUI, the child at idx0 0 and therefore the first one tried on every
    /// fresh pass.
    /// </summary>
    private BehaveResult Tick4(Tree sender) {
        rst4 = true;
        SetActiveComponent(4);
        BehaveResult result = sender.TickAgent((int)BLAutomation.ActionType.ResolveOpenChestUI, init4, sender, "", 0f);
        sender.LastTickedAction = sender.LastTicked = (int)BLAutomation.ActionType.ResolveOpenChestUI;
        // Same rule as the other leaves: only a finished result re-arms the init pass.
        init4 = result != BehaveResult.Running;
        switch(result) {
            case BehaveResult.Success: Reset4(sender);
                return BehaveResult.Success;
            case BehaveResult.Failure:
                Reset4(sender);
                return BehaveResult.Failure;
            default: break;
        }
        return BehaveResult.Running;
    }
    /// <summary>
    /// Clears this leaf's state and notifies the agent through ResetAgent when the leaf was ticked.
    /// </summary>
    private void Reset4(Tree sender) {
        if(!rst4) {
            return;
        }
        init4 = true;
        sender.ResetAgent((int)BLAutomation.ActionType.ResolveOpenChestUI, sender, "", 0f);
        rst4 = false;
    }
    /// <summary>
    /// Leaf for ProfLevelupResolve, the last child; its Failure is the one that makes the whole
    /// selector fail.
    /// </summary>
    private BehaveResult Tick5(Tree sender) {
        rst5 = true;
        SetActiveComponent(5);
        BehaveResult result = sender.TickAgent((int)BLAutomation.ActionType.ProfLevelupResolve, init5, sender, "", 0f);
        sender.LastTickedAction = sender.LastTicked = (int)BLAutomation.ActionType.ProfLevelupResolve;
        // A Running result keeps init5 false, so a resumed attempt does not re-run the init step.
        init5 = result != BehaveResult.Running;
        switch(result) {
            case BehaveResult.Success: Reset5(sender);
                return BehaveResult.Success;
            case BehaveResult.Failure:
                Reset5(sender);
                return BehaveResult.Failure;
            default: break;
        }
        return BehaveResult.Running;
    }
    /// <summary>
    /// Called from Reset0 and from Tick5 when the action finishes; the rst5 guard keeps a second
    /// call from resetting the agent action twice.
    /// </summary>
    private void Reset5(Tree sender) {
        if(!rst5) {
            return;
        }
        init5 = true;
        sender.ResetAgent((int)BLAutomation.ActionType.ProfLevelupResolve, sender, "", 0f);
        rst5 = false;
    }
}
