/*
 * Runs a three-step sequence for the level-up window, ticking one child per call, on the Behave
 * runtime's Tree base. Tick wraps Tick0, which uses idx0 to choose the child. Each child sends its
 * action id back through sender.TickAgent, which resolves it to a forward delegate, the typed
 * agent method or the generic agent. Per-child init and rst flags keep the state between ticks.
 * Reset0 clears that state, and a Reset that arrives during a tick is held until the tick ends.
 */
using System;
using Behave.Runtime;

/// <summary>
/// Behaviour tree "LevelUp". It is a sequence that runs action 40 (level-up playing), then 32
/// (click the level-up window away), then 46 (quicksave), and stops at the first failure.
/// </summary>
public class BTAutomationT8 : Tree
{
#region Cache

// Action Components
private TickForward AIFClickOnLevelupWindow;
/// <summary>
/// With the AIF field above, these hold the init, tick and reset delegates for one action, set by
/// SetInitForward, SetTickForward and SetResetForward. When a field is null, the agent handles that
/// step.
/// </summary>
private TickForward ATFClickOnLevelupWindow;
private ResetForward ARFClickOnLevelupWindow;
/// <summary>
/// The declaration order differs from the tick order: Tick1 runs LevelupPlaying first and Tick2
/// runs ClickOnLevelupWindow second.
/// </summary>
private TickForward AIFLevelupPlaying;
private TickForward ATFLevelupPlaying;
private ResetForward ARFLevelupPlaying;
private TickForward AIFQuicksave;
private TickForward ATFQuicksave;
private ResetForward ARFQuicksave;

#endregion

/// <summary>
/// reflectAgent decides whether the agent's methods are bound as forwards once Init has run. The
/// LastTicked fields, LastTickedDecorator and ActiveContext get the same values that Reset
/// restores.
/// </summary>
internal BTAutomationT8(IAgent agent, ICollection collection, bool reflectAgent)
{
    Core.Init();
    ActiveCollection = collection;
    ActiveContext = 21;
    LastTickedAction = LastTicked = ActiveID = (int)BLAutomation.ActionType.Unknown;
    LastTickedDecorator = 62;
    ActiveComponent = -1;
    
    TickInit = TickActive = false;

    Init(agent);
    

    if(reflectAgent) ReflectForwards(agent);
            
}
internal BTAutomationT8(IAgent agent, ICollection collection) : this(agent, collection, true) { }
/// <summary>
/// An agent statically typed as BAAutomation_BLAutomation selects this overload, which skips
/// reflection. TickAgent and ResetAgent then call that type's methods directly when no forward is
/// set.
/// </summary>
internal BTAutomationT8(BAAutomation_BLAutomation agent, ICollection collection) : this(agent, collection, false) { }
/// <summary>
/// While a flag is true, the next TickAgent call for its child runs the init step first. It is
/// false only while that child's action keeps returning Running.
/// </summary>
private bool init1 = true;
private bool init2 = true;
private bool init3 = true;
/// <summary>
/// Only Core.Init runs, and the collection, agent and starting field values are not set.
/// </summary>
internal BTAutomationT8()
{
    Core.Init();
}
/// <summary>
/// One entry for each of the three actions this tree ticks, in ascending order rather than tick
/// order.
/// </summary>
private static int[] sa = new int[3] { 32, 40, 46 };
public override Type LibraryActions { get { return typeof(BLAutomation.ActionType); } }
public override string Name { get { return "LevelUp"; } }
public override string ToString() { return Name; }

private void SetActiveComponent(int id)
{
ActiveComponent = id;
ActiveReferenceTree = null;
}

/// <summary>
/// TickActive covers the whole of Tick0, so a Reset called during it is only recorded. The recorded
/// reset runs here afterwards with the same agent and data, and the tick's result is still
/// returned.
/// </summary>
public override BehaveResult Tick(IAgent agent, Tree sender, object data)
{
TickActive = true;
ActiveAgent = agent;
ActiveData = data;
LastTickTime = Resources.Time;
BehaveResult __result = Tick0(sender);
ActiveData = null;
ActiveAgent = null;
TickActive = false;
if(ResetRequest) Reset(agent, sender, data);
return __result;
}
public override void Reset(IAgent agent, Tree sender, object data)
{
// Tearing down idx0 and the init flags while Tick0 runs would change the tick under way, so the
// request waits for Tick.
if(TickActive)
{
    ResetRequest = true;
    return;
}
ResetRequest = false;
ActiveAgent = agent;
ActiveData = data;
Reset0(sender);
ActiveData = null;
ActiveAgent = null;
LastTickedAction = LastTicked = (int)BLAutomation.ActionType.Unknown;
LastTickedDecorator = 62;
ActiveContext = 21;
}
/// <summary>
/// Looks for a forward delegate first, then the typed agent's method, and for the tick step only,
/// falls back to the generic agent's Tick. Because result starts at Success, an action with no init
/// source goes straight to its tick step. An init Failure skips the tick step and is returned.
/// Unknown ids log an error and fail.
/// </summary>
public override BehaveResult TickAgent(int id, bool init, Tree sender, string stringParameter, float floatParameter)
{
	BehaveResult result = BehaveResult.Success;
	ActiveID = id;
	TickInit = init;
	ActiveStringParameter = stringParameter;
	ActiveFloatParameter = floatParameter;
	switch(id)
	{
	case (int)BLAutomation.ActionType.ClickOnLevelupWindow:
		if(init)
		{
			if(AIFClickOnLevelupWindow != null) result = AIFClickOnLevelupWindow(sender);
			else if(sender.ActiveAgent is BAAutomation_BLAutomation) result = ((BAAutomation_BLAutomation)sender.ActiveAgent).InitClickOnLevelupWindowAction(sender);
			// On this break the tick step is skipped, and the init step's Failure is what the
			// caller gets.
			if(result == BehaveResult.Failure) break;
		}
		if(ATFClickOnLevelupWindow != null) result = ATFClickOnLevelupWindow(sender);
		else if(sender.ActiveAgent is BAAutomation_BLAutomation) result = ((BAAutomation_BLAutomation)sender.ActiveAgent).TickClickOnLevelupWindowAction(sender);
		else result = sender.ActiveAgent.Tick(sender);
		break;
	case (int)BLAutomation.ActionType.LevelupPlaying:
		if(init)
		{
			if(AIFLevelupPlaying != null) result = AIFLevelupPlaying(sender);
			else if(sender.ActiveAgent is BAAutomation_BLAutomation) result = ((BAAutomation_BLAutomation)sender.ActiveAgent).InitLevelupPlayingAction(sender);
			if(result == BehaveResult.Failure) break;
		}
		if(ATFLevelupPlaying != null) result = ATFLevelupPlaying(sender);
		else if(sender.ActiveAgent is BAAutomation_BLAutomation) result = ((BAAutomation_BLAutomation)sender.ActiveAgent).TickLevelupPlayingAction(sender);
		else result = sender.ActiveAgent.Tick(sender);
		break;
	case (int)BLAutomation.ActionType.Quicksave:
		if(init)
		{
			if(AIFQuicksave != null) result = AIFQuicksave(sender);
			else if(sender.ActiveAgent is BAAutomation_BLAutomation) result = ((BAAutomation_BLAutomation)sender.ActiveAgent).InitQuicksaveAction(sender);
			if(result == BehaveResult.Failure) break;
		}
		if(ATFQuicksave != null) result = ATFQuicksave(sender);
		else if(sender.ActiveAgent is BAAutomation_BLAutomation) result = ((BAAutomation_BLAutomation)sender.ActiveAgent).TickQuicksaveAction(sender);
		else result = sender.ActiveAgent.Tick(sender);
		break;
	default:
		Resources.LogError("Tree evaluation error: Invalid ID: " + id);
		result = BehaveResult.Failure;
		break;
	}
	// These are cleared on every path, including the invalid-id case, so the next dispatch starts
	// clean.
	ActiveID = (int)BLAutomation.ActionType.Unknown;
	ActiveStringParameter = string.Empty;
	ActiveFloatParameter = 0.0f;
	return result;
}
/// <summary>
/// Uses the same order of sources as TickAgent. With no default case, an unknown id resets nothing
/// and logs nothing, though ActiveID is still set and cleared.
/// </summary>
public override void ResetAgent(int id, Tree sender, string stringParameter, float floatParameter)
{
ActiveID = id;
ActiveStringParameter = stringParameter;
ActiveFloatParameter = floatParameter;
switch(id)
{
case (int)BLAutomation.ActionType.ClickOnLevelupWindow:
	if(ARFClickOnLevelupWindow != null) ARFClickOnLevelupWindow(sender);
	else if(sender.ActiveAgent is BAAutomation_BLAutomation) ((BAAutomation_BLAutomation)sender.ActiveAgent).ResetClickOnLevelupWindowAction(sender);
	else sender.ActiveAgent.Reset(sender);
	break;
case (int)BLAutomation.ActionType.LevelupPlaying:
	if(ARFLevelupPlaying != null) ARFLevelupPlaying(sender);
	else if(sender.ActiveAgent is BAAutomation_BLAutomation) ((BAAutomation_BLAutomation)sender.ActiveAgent).ResetLevelupPlayingAction(sender);
	else sender.ActiveAgent.Reset(sender);
	break;
case (int)BLAutomation.ActionType.Quicksave:
	if(ARFQuicksave != null) ARFQuicksave(sender);
	else if(sender.ActiveAgent is BAAutomation_BLAutomation) ((BAAutomation_BLAutomation)sender.ActiveAgent).ResetQuicksaveAction(sender);
	else sender.ActiveAgent.Reset(sender);
	break;
}
ActiveID = (int)BLAutomation.ActionType.Unknown;
ActiveStringParameter = string.Empty;
ActiveFloatParameter = 0.0f;
}
/// <summary>
/// Returns false, and changes nothing, for any id other than the three this tree ticks. Setting
/// null restores the agent fallback for that action.
/// </summary>
public override bool SetInitForward(int id, TickForward forward)
{
switch(id)
{
case (int)BLAutomation.ActionType.ClickOnLevelupWindow:
AIFClickOnLevelupWindow = forward;
break;
case (int)BLAutomation.ActionType.LevelupPlaying:
AIFLevelupPlaying = forward;
break;
case (int)BLAutomation.ActionType.Quicksave:
AIFQuicksave = forward;
break;
default:
return false;
}
return true;
}
/// <summary>
/// Follows the same id rule, for the tick-step delegates.
/// </summary>
public override bool SetTickForward(int id, TickForward forward)
{
switch(id)
{
case (int)BLAutomation.ActionType.ClickOnLevelupWindow:
ATFClickOnLevelupWindow = forward;
break;
case (int)BLAutomation.ActionType.LevelupPlaying:
ATFLevelupPlaying = forward;
break;
case (int)BLAutomation.ActionType.Quicksave:
ATFQuicksave = forward;
break;
default:
return false;
}
return true;
}
/// <summary>
/// Follows the same id rule, for the delegates ResetAgent tries before the agent.
/// </summary>
public override bool SetResetForward(int id, ResetForward forward)
{
switch(id)
{
case (int)BLAutomation.ActionType.ClickOnLevelupWindow:
ARFClickOnLevelupWindow = forward;
break;
case (int)BLAutomation.ActionType.LevelupPlaying:
ARFLevelupPlaying = forward;
break;
case (int)BLAutomation.ActionType.Quicksave:
ARFQuicksave = forward;
break;
default:
return false;
}
return true;
}
/// <summary>
/// Nothing is bound for a null target. Otherwise each action is looked up on the target under the
/// name given.
/// </summary>
public override void ReflectForwards(object target)
{
if(target != null)
{
ReflectForwards(target, (int)BLAutomation.ActionType.ClickOnLevelupWindow, "ClickOnLevelupWindowAction");
ReflectForwards(target, (int)BLAutomation.ActionType.LevelupPlaying, "LevelupPlayingAction");
ReflectForwards(target, (int)BLAutomation.ActionType.Quicksave, "QuicksaveAction");
}
}

#region Components
/// <summary>
/// idx0 is the next child to tick, from 0 to 2. rst0 marks that the sequence has run since it was
/// last reset, so Reset0 skips all work otherwise.
/// </summary>
private int idx0 = 0; private bool rst0 = false;
/// <summary>
/// Sequence node: Tick1 (40), Tick2 (32), Tick3 (46). A child success advances idx0 and returns
/// Running, so the next child runs on the following tick.
/// </summary>
private BehaveResult Tick0(Tree sender)
{
rst0 = true; SetActiveComponent(0);
// Trace: LevelupPlaying succeeds, so idx0 becomes 1 and Running is returned. ClickOnLevelupWindow
// succeeds, so idx0 becomes 2 and Running is returned. Quicksave succeeds, so idx0 reaches 3 and
// Reset0 brings it back to 0 before Success. Any Running child leaves idx0 where it is.
BehaveResult __result; switch(idx0)
{
case 0:
	__result = Tick1(sender);
break;
case 1:
	__result = Tick2(sender);
break;
case 2:
	__result = Tick3(sender);
break;
// Tick0 resets when idx0 reaches 3, so it never leaves idx0 out of range itself. An out-of-range
// value counts as a completed sequence.
default:
	Reset0(sender); return BehaveResult.Success;
}
switch(__result)
{
case BehaveResult.Success:
	if(++idx0 >= 3)
    {
	Reset0(sender); return BehaveResult.Success;
	}
	return BehaveResult.Running;

// A failure at any step ends the run, so the window is never clicked and no quicksave happens
// after LevelupPlaying fails.
case BehaveResult.Failure:
	Reset0(sender); return BehaveResult.Failure;
}
return BehaveResult.Running;
}
private void Reset0(Tree sender)
{
// idx0 is rewound first. Children that already reset on completion are skipped by their own rst
// flags.
if(!rst0) return; idx0 = 0;
Reset1(sender);
Reset2(sender);
Reset3(sender);
rst0 = false;
}
private bool rst1 = false;
private BehaveResult Tick1(Tree sender)
{
rst1 = true; SetActiveComponent(1);

// The first child ticks LevelupPlaying, so the later steps run only after it succeeds.
// LastTickedAction and LastTicked are set on sender after the call, whatever the result.
BehaveResult __result = sender.TickAgent((int)BLAutomation.ActionType.LevelupPlaying, init1, sender, string.Empty, 0.0f); sender.LastTickedAction = (int)BLAutomation.ActionType.LevelupPlaying; sender.LastTicked = (int)BLAutomation.ActionType.LevelupPlaying;
// Only Running keeps init1 false, so LevelupPlaying is initialised once per run. Reset1 sets init1
// back to true on completion.
init1 = (__result != BehaveResult.Running);
switch(__result)
{
case BehaveResult.Success:
	// ResetAgent runs for the finished action before the sequence sees the result.
	Reset1(sender); return BehaveResult.Success;
case BehaveResult.Failure:
	Reset1(sender); return BehaveResult.Failure;
}
return BehaveResult.Running;
}
private void Reset1(Tree sender)
{
if(!rst1) return;
init1 = true;
sender.ResetAgent((int)BLAutomation.ActionType.LevelupPlaying, sender, string.Empty, 0.0f);
rst1 = false;
}
private bool rst2 = false;
private BehaveResult Tick2(Tree sender)
{
rst2 = true; SetActiveComponent(2);

// The second child ticks ClickOnLevelupWindow, which is reached only after LevelupPlaying has
// succeeded.
BehaveResult __result = sender.TickAgent((int)BLAutomation.ActionType.ClickOnLevelupWindow, init2, sender, string.Empty, 0.0f); sender.LastTickedAction = (int)BLAutomation.ActionType.ClickOnLevelupWindow; sender.LastTicked = (int)BLAutomation.ActionType.ClickOnLevelupWindow;
// ClickOnLevelupWindow skips its init step on the next tick only while it stays Running.
init2 = (__result != BehaveResult.Running);
switch(__result)
{
case BehaveResult.Success:
	Reset2(sender); return BehaveResult.Success;
case BehaveResult.Failure:
	Reset2(sender); return BehaveResult.Failure;
}
return BehaveResult.Running;
}
private void Reset2(Tree sender)
{
if(!rst2) return;
init2 = true;
sender.ResetAgent((int)BLAutomation.ActionType.ClickOnLevelupWindow, sender, string.Empty, 0.0f);
rst2 = false;
}
private bool rst3 = false;
private BehaveResult Tick3(Tree sender)
{
rst3 = true; SetActiveComponent(3);

// Quicksave runs last, after the window step has succeeded.
BehaveResult __result = sender.TickAgent((int)BLAutomation.ActionType.Quicksave, init3, sender, string.Empty, 0.0f); sender.LastTickedAction = (int)BLAutomation.ActionType.Quicksave; sender.LastTicked = (int)BLAutomation.ActionType.Quicksave;
// Quicksave skips its init step on the next tick only while it stays Running.
init3 = (__result != BehaveResult.Running);
switch(__result)
{
case BehaveResult.Success:
	Reset3(sender); return BehaveResult.Success;
case BehaveResult.Failure:
	Reset3(sender); return BehaveResult.Failure;
}
return BehaveResult.Running;
}
private void Reset3(Tree sender)
{
// rst3 is false unless Tick3 has run since the last reset, so a sequence that stopped early sends
// no ResetAgent for Quicksave.
if(!rst3) return;
init3 = true;
sender.ResetAgent((int)BLAutomation.ActionType.Quicksave, sender, string.Empty, 0.0f);
rst3 = false;
}
#endregion
}
