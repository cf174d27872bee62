/*
 * Runs a two-step sequence of automation actions, CanResizeStorage and then ResizeStorage, with
 * the second step starting on the tick after the first succeeds. Tick stores the agent and data
 * and calls Tick0, which uses idx0 to pick the leaf that sends its action ID through
 * sender.TickAgent. TickAgent sends that ID to a forward delegate when one is set, otherwise to
 * the typed agent's Init and Tick methods, otherwise to the agent's generic Tick. A failure, or
 * success of the last step, resets both leaves through Reset0, and a Reset asked for during a tick
 * is put off until the tick ends.
 */
using System;
using Behave.Runtime;

public class BTAutomationT13 : Tree
{
#region Cache

// Action Components
private TickForward AIFCanResizeStorage;
/// <summary>
/// Per-action delegates filled by the Set*Forward methods or ReflectForwards; while one is null,
/// TickAgent and ResetAgent fall back to the agent's own methods.
/// </summary>
private TickForward ATFCanResizeStorage;
private ResetForward ARFCanResizeStorage;
private TickForward AIFResizeStorage;
private TickForward ATFResizeStorage;
private ResetForward ARFResizeStorage;

#endregion

/// <summary>
/// Sets the shared tree state to the same idle values that Reset restores, then initializes with
/// the agent; reflectAgent decides whether forwards are looked up on the agent by name.
/// </summary>
internal BTAutomationT13(IAgent agent, ICollection collection, bool reflectAgent)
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
internal BTAutomationT13(IAgent agent, ICollection collection) : this(agent, collection, true) { }
/// <summary>
/// An agent typed as BAAutomation_BLAutomation skips reflection, because TickAgent and ResetAgent
/// call its methods directly when no forward is set.
/// </summary>
internal BTAutomationT13(BAAutomation_BLAutomation agent, ICollection collection) : this(agent, collection, false) { }
/// <summary>
/// Each leaf keeps its flag false while its action is Running, so the init step runs only when the
/// action starts.
/// </summary>
private bool init1 = true;
private bool init2 = true;
internal BTAutomationT13()
{
    Core.Init();
}
private static int[] sa = new int[2] { 30, 47 };
public override Type LibraryActions { get { return typeof(BLAutomation.ActionType); } }
public override string Name { get { return "Storage"; } }
public override string ToString() { return Name; }

private void SetActiveComponent(int id)
{
ActiveComponent = id;
ActiveReferenceTree = null;
}

/// <summary>
/// A Reset raised during Tick0 sees TickActive and is only flagged, then carried out here after the
/// tick with the same arguments.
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
/// A Failure from the init step is returned without ticking the action. Without an init forward or
/// a typed agent, the init step is skipped and the result stays Success. An unhandled ID logs an
/// error and fails, and ActiveID and the parameters are cleared after every call.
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
	case (int)BLAutomation.ActionType.CanResizeStorage:
		if(init)
		{
			if(AIFCanResizeStorage != null) result = AIFCanResizeStorage(sender);
			else if(sender.ActiveAgent is BAAutomation_BLAutomation) result = ((BAAutomation_BLAutomation)sender.ActiveAgent).InitCanResizeStorageAction(sender);
			if(result == BehaveResult.Failure) break;
		}
		if(ATFCanResizeStorage != null) result = ATFCanResizeStorage(sender);
		else if(sender.ActiveAgent is BAAutomation_BLAutomation) result = ((BAAutomation_BLAutomation)sender.ActiveAgent).TickCanResizeStorageAction(sender);
		else result = sender.ActiveAgent.Tick(sender);
		break;
	case (int)BLAutomation.ActionType.ResizeStorage:
		if(init)
		{
			if(AIFResizeStorage != null) result = AIFResizeStorage(sender);
			else if(sender.ActiveAgent is BAAutomation_BLAutomation) result = ((BAAutomation_BLAutomation)sender.ActiveAgent).InitResizeStorageAction(sender);
			if(result == BehaveResult.Failure) break;
		}
		if(ATFResizeStorage != null) result = ATFResizeStorage(sender);
		else if(sender.ActiveAgent is BAAutomation_BLAutomation) result = ((BAAutomation_BLAutomation)sender.ActiveAgent).TickResizeStorageAction(sender);
		else result = sender.ActiveAgent.Tick(sender);
		break;
	default:
		Resources.LogError("Tree evaluation error: Invalid ID: " + id);
		result = BehaveResult.Failure;
		break;
	}
	ActiveID = (int)BLAutomation.ActionType.Unknown;
	ActiveStringParameter = string.Empty;
	ActiveFloatParameter = 0.0f;
	return result;
}
/// <summary>
/// An ID not listed here is ignored without logging.
/// </summary>
public override void ResetAgent(int id, Tree sender, string stringParameter, float floatParameter)
{
ActiveID = id;
ActiveStringParameter = stringParameter;
ActiveFloatParameter = floatParameter;
switch(id)
{
case (int)BLAutomation.ActionType.CanResizeStorage:
	if(ARFCanResizeStorage != null) ARFCanResizeStorage(sender);
	else if(sender.ActiveAgent is BAAutomation_BLAutomation) ((BAAutomation_BLAutomation)sender.ActiveAgent).ResetCanResizeStorageAction(sender);
	else sender.ActiveAgent.Reset(sender);
	break;
case (int)BLAutomation.ActionType.ResizeStorage:
	if(ARFResizeStorage != null) ARFResizeStorage(sender);
	else if(sender.ActiveAgent is BAAutomation_BLAutomation) ((BAAutomation_BLAutomation)sender.ActiveAgent).ResetResizeStorageAction(sender);
	else sender.ActiveAgent.Reset(sender);
	break;
}
ActiveID = (int)BLAutomation.ActionType.Unknown;
ActiveStringParameter = string.Empty;
ActiveFloatParameter = 0.0f;
}
/// <summary>
/// Returns false and stores nothing for an ID outside this tree's two actions; the other two
/// setters do the same.
/// </summary>
public override bool SetInitForward(int id, TickForward forward)
{
switch(id)
{
case (int)BLAutomation.ActionType.CanResizeStorage:
AIFCanResizeStorage = forward;
break;
case (int)BLAutomation.ActionType.ResizeStorage:
AIFResizeStorage = forward;
break;
default:
return false;
}
return true;
}
public override bool SetTickForward(int id, TickForward forward)
{
switch(id)
{
case (int)BLAutomation.ActionType.CanResizeStorage:
ATFCanResizeStorage = forward;
break;
case (int)BLAutomation.ActionType.ResizeStorage:
ATFResizeStorage = forward;
break;
default:
return false;
}
return true;
}
public override bool SetResetForward(int id, ResetForward forward)
{
switch(id)
{
case (int)BLAutomation.ActionType.CanResizeStorage:
ARFCanResizeStorage = forward;
break;
case (int)BLAutomation.ActionType.ResizeStorage:
ARFResizeStorage = forward;
break;
default:
return false;
}
return true;
}
public override void ReflectForwards(object target)
{
if(target != null)
{
ReflectForwards(target, (int)BLAutomation.ActionType.CanResizeStorage, "CanResizeStorageAction");
ReflectForwards(target, (int)BLAutomation.ActionType.ResizeStorage, "ResizeStorageAction");
}
}

#region Components
private int idx0 = 0; private bool rst0 = false;
/// <summary>
/// Example: tick 1, CanResizeStorage succeeds, so idx0 becomes 1 and Running is returned; tick 2,
/// ResizeStorage returns Running; tick 3, it succeeds, so idx0 reaches 2, Reset0 runs and Success
/// is returned. A Failure at any step returns Failure right away.
/// </summary>
private BehaveResult Tick0(Tree sender)
{
rst0 = true; SetActiveComponent(0);
BehaveResult __result; switch(idx0)
{
case 0:
	__result = Tick1(sender);
break;
case 1:
	__result = Tick2(sender);
break;
default:
	// An out-of-range index resets and reports success.
	Reset0(sender); return BehaveResult.Success;
}
switch(__result)
{
case BehaveResult.Success:
	if(++idx0 >= 2)
    {
	Reset0(sender); return BehaveResult.Success;
	}
	return BehaveResult.Running;

case BehaveResult.Failure:
	Reset0(sender); return BehaveResult.Failure;
}
return BehaveResult.Running;
}
private void Reset0(Tree sender)
{
// rst0 makes this a no-op before the first tick; each child's reset likewise does nothing unless
// that child ticked after its last reset.
if(!rst0) return; idx0 = 0;
Reset1(sender);
Reset2(sender);
rst0 = false;
}
private bool rst1 = false;
private BehaveResult Tick1(Tree sender)
{
rst1 = true; SetActiveComponent(1);

BehaveResult __result = sender.TickAgent((int)BLAutomation.ActionType.CanResizeStorage, init1, sender, string.Empty, 0.0f); sender.LastTickedAction = (int)BLAutomation.ActionType.CanResizeStorage; sender.LastTicked = (int)BLAutomation.ActionType.CanResizeStorage;
// Cleared while CanResizeStorage is Running, so later ticks continue it without its init step.
init1 = (__result != BehaveResult.Running);
switch(__result)
{
case BehaveResult.Success:
	// Completion resets the leaf at once, calling ResetAgent and restoring init1, so the later
	// Reset0 skips it.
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
sender.ResetAgent((int)BLAutomation.ActionType.CanResizeStorage, sender, string.Empty, 0.0f);
rst1 = false;
}
private bool rst2 = false;
private BehaveResult Tick2(Tree sender)
{
rst2 = true; SetActiveComponent(2);

// Same leaf pattern as Tick1, for ResizeStorage with init2.
BehaveResult __result = sender.TickAgent((int)BLAutomation.ActionType.ResizeStorage, init2, sender, string.Empty, 0.0f); sender.LastTickedAction = (int)BLAutomation.ActionType.ResizeStorage; sender.LastTicked = (int)BLAutomation.ActionType.ResizeStorage;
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
sender.ResetAgent((int)BLAutomation.ActionType.ResizeStorage, sender, string.Empty, 0.0f);
rst2 = false;
}
#endregion
}
