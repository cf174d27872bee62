/*
 * Runs a three-step sequence of opening actions, ticking one child per call, on the Behave
 * runtime's Tree base. Tick wraps Tick0, which uses idx0 to choose which of Tick1, Tick2 or Tick3
 * runs. Each child sends its action id back through sender.TickAgent, which resolves it to a
 * forward delegate, the typed agent method or the generic agent. The per-child init and rst flags
 * hold the state that lasts between ticks. Reset0 clears that state, and Reset defers it while a
 * tick is under way.
 */
using System;
using Behave.Runtime;

/// <summary>
/// Behaviour tree "OpenBuildings". It is a sequence that runs action 42 (need to open), then 54
/// (select what to open), then 43 (open), and stops at the first failure.
/// </summary>
public class BTAutomationT7 : Tree
{
#region Cache

// Action Components
private TickForward AIFNeedToOpen;
/// <summary>
/// Paired with the AIF field above: ATF fields are the tick-step delegates from SetTickForward and
/// ARF fields the reset delegates from SetResetForward. A null entry means the agent handles that
/// step.
/// </summary>
private TickForward ATFNeedToOpen;
private ResetForward ARFNeedToOpen;
private TickForward AIFOpen;
private TickForward ATFOpen;
private ResetForward ARFOpen;
/// <summary>
/// The SelectToOpen delegates are declared last, but Tick2 ticks that action before Tick3 ticks
/// Open.
/// </summary>
private TickForward AIFSelectToOpen;
private TickForward ATFSelectToOpen;
private ResetForward ARFSelectToOpen;

#endregion

/// <summary>
/// The LastTicked fields, LastTickedDecorator and ActiveContext set here are restored to the same
/// values by Reset. reflectAgent controls whether the agent's methods are bound as forwards after
/// Init.
/// </summary>
internal BTAutomationT7(IAgent agent, ICollection collection, bool reflectAgent)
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
internal BTAutomationT7(IAgent agent, ICollection collection) : this(agent, collection, true) { }
/// <summary>
/// An argument statically typed as BAAutomation_BLAutomation binds to this overload, which skips
/// reflection. TickAgent and ResetAgent call that type's methods directly whenever no forward is
/// set.
/// </summary>
internal BTAutomationT7(BAAutomation_BLAutomation agent, ICollection collection) : this(agent, collection, false) { }
/// <summary>
/// One init flag per child. While it is true, the next TickAgent call for that child runs the init
/// step before ticking.
/// </summary>
private bool init1 = true;
private bool init2 = true;
private bool init3 = true;
/// <summary>
/// Only Core.Init runs, so collection, agent and the starting values from the main constructor stay
/// unset.
/// </summary>
internal BTAutomationT7()
{
    Core.Init();
}
private static int[] sa = new int[3] { 42, 43, 54 };
public override Type LibraryActions { get { return typeof(BLAutomation.ActionType); } }
public override string Name { get { return "OpenBuildings"; } }
public override string ToString() { return Name; }

private void SetActiveComponent(int id)
{
ActiveComponent = id;
ActiveReferenceTree = null;
}

/// <summary>
/// TickActive is held for the whole of Tick0, so a Reset called during the tick is only recorded.
/// That reset runs here afterwards with the same agent and data, and the tick's result is still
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
// Resetting now would move idx0 and the init flags under the running Tick0, so the reset is left
// for Tick to do.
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
/// Tries a forward delegate, then the typed agent's method, then, for the tick step only, the
/// generic agent's Tick. result starts at Success, so a missing init source counts as a passed
/// init. An init Failure breaks out before the tick step. Unknown ids log an error and return
/// Failure.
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
	case (int)BLAutomation.ActionType.NeedToOpen:
		if(init)
		{
			if(AIFNeedToOpen != null) result = AIFNeedToOpen(sender);
			else if(sender.ActiveAgent is BAAutomation_BLAutomation) result = ((BAAutomation_BLAutomation)sender.ActiveAgent).InitNeedToOpenAction(sender);
			if(result == BehaveResult.Failure) break;
		}
		if(ATFNeedToOpen != null) result = ATFNeedToOpen(sender);
		else if(sender.ActiveAgent is BAAutomation_BLAutomation) result = ((BAAutomation_BLAutomation)sender.ActiveAgent).TickNeedToOpenAction(sender);
		else result = sender.ActiveAgent.Tick(sender);
		break;
	case (int)BLAutomation.ActionType.Open:
		if(init)
		{
			if(AIFOpen != null) result = AIFOpen(sender);
			else if(sender.ActiveAgent is BAAutomation_BLAutomation) result = ((BAAutomation_BLAutomation)sender.ActiveAgent).InitOpenAction(sender);
			if(result == BehaveResult.Failure) break;
		}
		if(ATFOpen != null) result = ATFOpen(sender);
		else if(sender.ActiveAgent is BAAutomation_BLAutomation) result = ((BAAutomation_BLAutomation)sender.ActiveAgent).TickOpenAction(sender);
		else result = sender.ActiveAgent.Tick(sender);
		break;
	case (int)BLAutomation.ActionType.SelectToOpen:
		if(init)
		{
			if(AIFSelectToOpen != null) result = AIFSelectToOpen(sender);
			else if(sender.ActiveAgent is BAAutomation_BLAutomation) result = ((BAAutomation_BLAutomation)sender.ActiveAgent).InitSelectToOpenAction(sender);
			if(result == BehaveResult.Failure) break;
		}
		if(ATFSelectToOpen != null) result = ATFSelectToOpen(sender);
		else if(sender.ActiveAgent is BAAutomation_BLAutomation) result = ((BAAutomation_BLAutomation)sender.ActiveAgent).TickSelectToOpenAction(sender);
		else result = sender.ActiveAgent.Tick(sender);
		break;
	default:
		Resources.LogError("Tree evaluation error: Invalid ID: " + id);
		result = BehaveResult.Failure;
		break;
	}
	// These are cleared on every path, so nothing leaks into the next dispatch.
	ActiveID = (int)BLAutomation.ActionType.Unknown;
	ActiveStringParameter = string.Empty;
	ActiveFloatParameter = 0.0f;
	return result;
}
/// <summary>
/// Uses the same order of sources as TickAgent. There is no default case, so an unknown id triggers
/// no reset and no log, but ActiveID is still set and cleared.
/// </summary>
public override void ResetAgent(int id, Tree sender, string stringParameter, float floatParameter)
{
ActiveID = id;
ActiveStringParameter = stringParameter;
ActiveFloatParameter = floatParameter;
switch(id)
{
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
case (int)BLAutomation.ActionType.SelectToOpen:
	if(ARFSelectToOpen != null) ARFSelectToOpen(sender);
	else if(sender.ActiveAgent is BAAutomation_BLAutomation) ((BAAutomation_BLAutomation)sender.ActiveAgent).ResetSelectToOpenAction(sender);
	else sender.ActiveAgent.Reset(sender);
	break;
}
ActiveID = (int)BLAutomation.ActionType.Unknown;
ActiveStringParameter = string.Empty;
ActiveFloatParameter = 0.0f;
}
/// <summary>
/// Accepts only the three ids this tree ticks and returns false for any other, with nothing
/// changed. A null forward restores the agent fallback.
/// </summary>
public override bool SetInitForward(int id, TickForward forward)
{
switch(id)
{
case (int)BLAutomation.ActionType.NeedToOpen:
AIFNeedToOpen = forward;
break;
case (int)BLAutomation.ActionType.Open:
AIFOpen = forward;
break;
case (int)BLAutomation.ActionType.SelectToOpen:
AIFSelectToOpen = forward;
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
case (int)BLAutomation.ActionType.NeedToOpen:
ATFNeedToOpen = forward;
break;
case (int)BLAutomation.ActionType.Open:
ATFOpen = forward;
break;
case (int)BLAutomation.ActionType.SelectToOpen:
ATFSelectToOpen = forward;
break;
default:
return false;
}
return true;
}
/// <summary>
/// Follows the same id rule, for the delegates ResetAgent tries first.
/// </summary>
public override bool SetResetForward(int id, ResetForward forward)
{
switch(id)
{
case (int)BLAutomation.ActionType.NeedToOpen:
ARFNeedToOpen = forward;
break;
case (int)BLAutomation.ActionType.Open:
ARFOpen = forward;
break;
case (int)BLAutomation.ActionType.SelectToOpen:
ARFSelectToOpen = forward;
break;
default:
return false;
}
return true;
}
/// <summary>
/// A null target binds nothing. Otherwise each of the three actions is looked up on the target
/// under its given name.
/// </summary>
public override void ReflectForwards(object target)
{
if(target != null)
{
ReflectForwards(target, (int)BLAutomation.ActionType.NeedToOpen, "NeedToOpenAction");
ReflectForwards(target, (int)BLAutomation.ActionType.Open, "OpenAction");
ReflectForwards(target, (int)BLAutomation.ActionType.SelectToOpen, "SelectToOpenAction");
}
}

#region Components
/// <summary>
/// idx0 is the next child to tick, from 0 to 2. rst0 records that the sequence has run since its
/// last reset, so Reset0 does nothing otherwise.
/// </summary>
private int idx0 = 0; private bool rst0 = false;
/// <summary>
/// Sequence node: Tick1 (42), Tick2 (54), Tick3 (43). A child success advances idx0 and returns
/// Running, so the next child runs on the following tick.
/// </summary>
private BehaveResult Tick0(Tree sender)
{
rst0 = true; SetActiveComponent(0);
// Trace of a full run: on the first tick NeedToOpen succeeds, idx0 becomes 1 and Running is
// returned. On the second tick SelectToOpen succeeds, idx0 becomes 2 and Running is returned. On
// the third tick Open succeeds, idx0 reaches 3 and Reset0 sets it back to 0 before Success. A
// Running child leaves idx0 unchanged.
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
// Tick0 resets as soon as idx0 reaches 3, so it never leaves idx0 out of range itself. An
// out-of-range value is treated as a finished sequence and returns Success.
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

// The first failing child ends the sequence. Later children are never ticked, and Reset0 sends no
// ResetAgent for them because their rst flags were never set.
case BehaveResult.Failure:
	Reset0(sender); return BehaveResult.Failure;
}
return BehaveResult.Running;
}
private void Reset0(Tree sender)
{
// idx0 returns to 0 before the children reset. A child that already reset itself on completion is
// skipped through its own rst flag.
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

// Dispatch goes through sender's TickAgent. LastTickedAction and LastTicked are written on sender
// after the call, whatever the result.
BehaveResult __result = sender.TickAgent((int)BLAutomation.ActionType.NeedToOpen, init1, sender, string.Empty, 0.0f); sender.LastTickedAction = (int)BLAutomation.ActionType.NeedToOpen; sender.LastTicked = (int)BLAutomation.ActionType.NeedToOpen;
// Only Running leaves init1 false, which keeps NeedToOpen from being re-initialised in the middle
// of a run. On Success or Failure, Reset1 restores it to true.
init1 = (__result != BehaveResult.Running);
switch(__result)
{
case BehaveResult.Success:
	// A finished action is reset immediately through ResetAgent, before the sequence acts on its
	// result.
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
sender.ResetAgent((int)BLAutomation.ActionType.NeedToOpen, sender, string.Empty, 0.0f);
rst1 = false;
}
private bool rst2 = false;
private BehaveResult Tick2(Tree sender)
{
rst2 = true; SetActiveComponent(2);

// The second child ticks SelectToOpen, not Open, so selection always happens before opening.
BehaveResult __result = sender.TickAgent((int)BLAutomation.ActionType.SelectToOpen, init2, sender, string.Empty, 0.0f); sender.LastTickedAction = (int)BLAutomation.ActionType.SelectToOpen; sender.LastTicked = (int)BLAutomation.ActionType.SelectToOpen;
// SelectToOpen skips its init step on the next tick only while it stays Running.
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
sender.ResetAgent((int)BLAutomation.ActionType.SelectToOpen, sender, string.Empty, 0.0f);
rst2 = false;
}
private bool rst3 = false;
private BehaveResult Tick3(Tree sender)
{
rst3 = true; SetActiveComponent(3);

// The third child ticks Open, which is reached only after both earlier children have succeeded.
BehaveResult __result = sender.TickAgent((int)BLAutomation.ActionType.Open, init3, sender, string.Empty, 0.0f); sender.LastTickedAction = (int)BLAutomation.ActionType.Open; sender.LastTicked = (int)BLAutomation.ActionType.Open;
// Open skips its init step on the next tick only while it stays Running.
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
// rst3 is false unless Tick3 has run since the last reset. A sequence that stopped early therefore
// sends no ResetAgent for Open.
if(!rst3) return;
init3 = true;
sender.ResetAgent((int)BLAutomation.ActionType.Open, sender, string.Empty, 0.0f);
rst3 = false;
}
#endregion
}
