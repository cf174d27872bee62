/*
 * Runs a three-step action sequence for an agent, advancing at most one step per tick. Each step's
 * init, tick and reset go to a registered delegate, to typed methods on a
 * BAAutomation_BLAutomation agent, or to the agent's own Tick and Reset. Tick sets the active
 * agent and data and walks Tick0 down to one leaf, which calls back into sender.TickAgent to pick
 * the handler by action id. The idx, init and rst fields carry the sequence position, the
 * first-tick state and which nodes ran from one tick to the next. Reset is deferred while a tick
 * is under way, and it walks the same nodes so that only actions that actually ran get their reset
 * hook.
 */
using System;
using Behave.Runtime;

/// <summary>
/// Behaviour tree "Simple". It is a sequence that runs action 24 (autoclicker), then 29 (can build
/// a random building), then 26 (build it), and stops at the first failure.
/// </summary>
public class BTAutomationT0 : Tree
{
#region Cache

// Action Components
private TickForward AIFAutoclickerLogic;
/// <summary>
/// Each action has three delegate slots: the AIF slot runs on a run's first tick, the ATF slot on
/// every tick, and the ARF slot on reset. A null slot makes TickAgent and ResetAgent fall back to
/// the agent.
/// </summary>
private TickForward ATFAutoclickerLogic;
private ResetForward ARFAutoclickerLogic;
private TickForward AIFBuildRandomBuilding;
private TickForward ATFBuildRandomBuilding;
private ResetForward ARFBuildRandomBuilding;
private TickForward AIFCanBuildRandomBuilding;
private TickForward ATFCanBuildRandomBuilding;
private ResetForward ARFCanBuildRandomBuilding;

#endregion

/// <summary>
/// Sets the bookkeeping fields to the same values Reset restores, then calls Init with the agent.
/// reflectAgent decides whether ReflectForwards is run on it.
/// </summary>
internal BTAutomationT0(IAgent agent, ICollection collection, bool reflectAgent)
{
    Core.Init();
    ActiveCollection = collection;
    ActiveContext = 21;
    LastTickedAction = LastTicked = ActiveID = (int)BLAutomation.ActionType.Unknown;
    LastTickedDecorator = 62;
    ActiveComponent = -1;
    
    TickInit = TickActive = false;

    Init(agent);
    

    // Skipped for the BAAutomation_BLAutomation overload, since TickAgent reaches that type's
    // methods directly whenever no forward is set.
    if(reflectAgent) ReflectForwards(agent);
            
}
/// <summary>
/// A statically typed BAAutomation_BLAutomation argument picks the more specific overload below,
/// which passes false. Any other IAgent gets reflectAgent true.
/// </summary>
internal BTAutomationT0(IAgent agent, ICollection collection) : this(agent, collection, true) { }
internal BTAutomationT0(BAAutomation_BLAutomation agent, ICollection collection) : this(agent, collection, false) { }
/// <summary>
/// True means the next TickAgent call for that leaf runs the init hook first. These are field
/// initializers, so every constructor starts them true.
/// </summary>
private bool init1 = true;
private bool init2 = true;
private bool init3 = true;
/// <summary>
/// Runs only Core.Init. The collection, context, agent and other fields the full constructor sets
/// keep their defaults.
/// </summary>
internal BTAutomationT0()
{
    Core.Init();
}
private static int[] sa = new int[3] { 24, 26, 29 };
public override Type LibraryActions { get { return typeof(BLAutomation.ActionType); } }
public override string Name { get { return "Simple"; } }
public override string ToString() { return Name; }

/// <summary>
/// This tree has no reference-tree node, so ActiveReferenceTree is always cleared here.
/// </summary>
private void SetActiveComponent(int id)
{
ActiveComponent = id;
ActiveReferenceTree = null;
}

/// <summary>
/// ActiveAgent and ActiveData are set only for the length of one Tick0 pass. TickActive turns any
/// Reset made during the pass into a request.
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
// A reset requested during the pass runs here, once TickActive is false, so it is not deferred
// again. The result computed before it is still what gets returned.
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
// The agent is set before Reset0 because the leaf resets dispatch through sender, and when sender
// is this tree they read ActiveAgent.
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
/// Dispatch order for each action: the forward if set, else the typed method on a
/// BAAutomation_BLAutomation agent, else (tick step only) the agent's own Tick. The init step has
/// no generic fallback. With no forward and another agent type, result stays Success and the tick
/// step runs.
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
	case (int)BLAutomation.ActionType.AutoclickerLogic:
		if(init)
		{
			if(AIFAutoclickerLogic != null) result = AIFAutoclickerLogic(sender);
			else if(sender.ActiveAgent is BAAutomation_BLAutomation) result = ((BAAutomation_BLAutomation)sender.ActiveAgent).InitAutoclickerLogicAction(sender);
			// An init Failure skips the tick step and is returned as is, so the calling leaf fails
			// and resets.
			if(result == BehaveResult.Failure) break;
		}
		if(ATFAutoclickerLogic != null) result = ATFAutoclickerLogic(sender);
		else if(sender.ActiveAgent is BAAutomation_BLAutomation) result = ((BAAutomation_BLAutomation)sender.ActiveAgent).TickAutoclickerLogicAction(sender);
		else result = sender.ActiveAgent.Tick(sender);
		break;
	case (int)BLAutomation.ActionType.BuildRandomBuilding:
		if(init)
		{
			if(AIFBuildRandomBuilding != null) result = AIFBuildRandomBuilding(sender);
			else if(sender.ActiveAgent is BAAutomation_BLAutomation) result = ((BAAutomation_BLAutomation)sender.ActiveAgent).InitBuildRandomBuildingAction(sender);
			if(result == BehaveResult.Failure) break;
		}
		if(ATFBuildRandomBuilding != null) result = ATFBuildRandomBuilding(sender);
		else if(sender.ActiveAgent is BAAutomation_BLAutomation) result = ((BAAutomation_BLAutomation)sender.ActiveAgent).TickBuildRandomBuildingAction(sender);
		else result = sender.ActiveAgent.Tick(sender);
		break;
	case (int)BLAutomation.ActionType.CanBuildRandomBuilding:
		if(init)
		{
			if(AIFCanBuildRandomBuilding != null) result = AIFCanBuildRandomBuilding(sender);
			else if(sender.ActiveAgent is BAAutomation_BLAutomation) result = ((BAAutomation_BLAutomation)sender.ActiveAgent).InitCanBuildRandomBuildingAction(sender);
			if(result == BehaveResult.Failure) break;
		}
		if(ATFCanBuildRandomBuilding != null) result = ATFCanBuildRandomBuilding(sender);
		else if(sender.ActiveAgent is BAAutomation_BLAutomation) result = ((BAAutomation_BLAutomation)sender.ActiveAgent).TickCanBuildRandomBuildingAction(sender);
		else result = sender.ActiveAgent.Tick(sender);
		break;
	// An id this tree has no case for logs an error and fails the calling node.
	default:
		Resources.LogError("Tree evaluation error: Invalid ID: " + id);
		result = BehaveResult.Failure;
		break;
	}
	// Active id and parameters are cleared after every dispatch, so they only hold meaning inside
	// a handler call.
	ActiveID = (int)BLAutomation.ActionType.Unknown;
	ActiveStringParameter = string.Empty;
	ActiveFloatParameter = 0.0f;
	return result;
}
/// <summary>
/// Uses the same fallback order as TickAgent. An id with no case only sets and clears the active
/// fields.
/// </summary>
public override void ResetAgent(int id, Tree sender, string stringParameter, float floatParameter)
{
ActiveID = id;
ActiveStringParameter = stringParameter;
ActiveFloatParameter = floatParameter;
switch(id)
{
case (int)BLAutomation.ActionType.AutoclickerLogic:
	if(ARFAutoclickerLogic != null) ARFAutoclickerLogic(sender);
	else if(sender.ActiveAgent is BAAutomation_BLAutomation) ((BAAutomation_BLAutomation)sender.ActiveAgent).ResetAutoclickerLogicAction(sender);
	else sender.ActiveAgent.Reset(sender);
	break;
case (int)BLAutomation.ActionType.BuildRandomBuilding:
	if(ARFBuildRandomBuilding != null) ARFBuildRandomBuilding(sender);
	else if(sender.ActiveAgent is BAAutomation_BLAutomation) ((BAAutomation_BLAutomation)sender.ActiveAgent).ResetBuildRandomBuildingAction(sender);
	else sender.ActiveAgent.Reset(sender);
	break;
case (int)BLAutomation.ActionType.CanBuildRandomBuilding:
	if(ARFCanBuildRandomBuilding != null) ARFCanBuildRandomBuilding(sender);
	else if(sender.ActiveAgent is BAAutomation_BLAutomation) ((BAAutomation_BLAutomation)sender.ActiveAgent).ResetCanBuildRandomBuildingAction(sender);
	else sender.ActiveAgent.Reset(sender);
	break;
}
ActiveID = (int)BLAutomation.ActionType.Unknown;
ActiveStringParameter = string.Empty;
ActiveFloatParameter = 0.0f;
}
/// <summary>
/// Returns false and stores nothing for an id outside this tree's three actions. Passing null
/// clears the slot, so dispatch falls back to the agent.
/// </summary>
public override bool SetInitForward(int id, TickForward forward)
{
switch(id)
{
case (int)BLAutomation.ActionType.AutoclickerLogic:
AIFAutoclickerLogic = forward;
break;
case (int)BLAutomation.ActionType.BuildRandomBuilding:
AIFBuildRandomBuilding = forward;
break;
case (int)BLAutomation.ActionType.CanBuildRandomBuilding:
AIFCanBuildRandomBuilding = forward;
break;
default:
return false;
}
return true;
}
/// <summary>
/// Same id rule as SetInitForward, for the delegate run on every tick.
/// </summary>
public override bool SetTickForward(int id, TickForward forward)
{
switch(id)
{
case (int)BLAutomation.ActionType.AutoclickerLogic:
ATFAutoclickerLogic = forward;
break;
case (int)BLAutomation.ActionType.BuildRandomBuilding:
ATFBuildRandomBuilding = forward;
break;
case (int)BLAutomation.ActionType.CanBuildRandomBuilding:
ATFCanBuildRandomBuilding = forward;
break;
default:
return false;
}
return true;
}
/// <summary>
/// Same id rule again, for the delegate run by ResetAgent.
/// </summary>
public override bool SetResetForward(int id, ResetForward forward)
{
switch(id)
{
case (int)BLAutomation.ActionType.AutoclickerLogic:
ARFAutoclickerLogic = forward;
break;
case (int)BLAutomation.ActionType.BuildRandomBuilding:
ARFBuildRandomBuilding = forward;
break;
case (int)BLAutomation.ActionType.CanBuildRandomBuilding:
ARFCanBuildRandomBuilding = forward;
break;
default:
return false;
}
return true;
}
/// <summary>
/// Calls the base overload once per action with its id and a name ending in Action. A null target
/// does nothing.
/// </summary>
public override void ReflectForwards(object target)
{
if(target != null)
{
ReflectForwards(target, (int)BLAutomation.ActionType.AutoclickerLogic, "AutoclickerLogicAction");
ReflectForwards(target, (int)BLAutomation.ActionType.BuildRandomBuilding, "BuildRandomBuildingAction");
ReflectForwards(target, (int)BLAutomation.ActionType.CanBuildRandomBuilding, "CanBuildRandomBuildingAction");
}
}

#region Components
/// <summary>
/// idx0 is the index of the child to tick next. rst0 records that the sequence has run since its
/// last reset.
/// </summary>
private int idx0 = 0; private bool rst0 = false;
/// <summary>
/// Sequence node: Tick1 (24), Tick2 (29), Tick3 (26). A child success advances idx0 and returns
/// Running, so the next child runs on the following tick.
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
case 2:
	__result = Tick3(sender);
break;
// An index past the last child is treated as a finished sequence.
default:
	Reset0(sender); return BehaveResult.Success;
}
switch(__result)
{
case BehaveResult.Success:
	// Example: three successes take three ticks. idx0 goes 0 to 1 and then 1 to 2, returning
	// Running each time; the third success makes it 3, which resets and returns Success.
	if(++idx0 >= 3)
    {
	Reset0(sender); return BehaveResult.Success;
	}
	return BehaveResult.Running;

// A failure resets every child that ran and rewinds idx0 to 0, so the next tick starts again at
// Tick1.
case BehaveResult.Failure:
	Reset0(sender); return BehaveResult.Failure;
}
return BehaveResult.Running;
}
private void Reset0(Tree sender)
{
// While rst0 is false this returns at once, so a tree that was never ticked resets no actions.
if(!rst0) return; idx0 = 0;
Reset1(sender);
Reset2(sender);
Reset3(sender);
rst0 = false;
}
/// <summary>
/// rst1 is set whenever Tick1 runs and cleared by Reset1, so ResetAgent is called at most once per
/// run of the action.
/// </summary>
private bool rst1 = false;
private BehaveResult Tick1(Tree sender)
{
rst1 = true; SetActiveComponent(1);

// Dispatched through sender, not this, so when another tree ticks this one, that tree's forwards
// and agent handle the action. The LastTicked fields are written on sender after the call.
BehaveResult __result = sender.TickAgent((int)BLAutomation.ActionType.AutoclickerLogic, init1, sender, string.Empty, 0.0f); sender.LastTickedAction = (int)BLAutomation.ActionType.AutoclickerLogic; sender.LastTicked = (int)BLAutomation.ActionType.AutoclickerLogic;
// Running keeps init1 false, so the init hook fires only on the first tick of each run.
init1 = (__result != BehaveResult.Running);
switch(__result)
{
case BehaveResult.Success:
	// Both outcomes reset the leaf, so the reset hook runs after a finished run as well as an
	// aborted one, and init1 is true again.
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
sender.ResetAgent((int)BLAutomation.ActionType.AutoclickerLogic, sender, string.Empty, 0.0f);
rst1 = false;
}
private bool rst2 = false;
private BehaveResult Tick2(Tree sender)
{
rst2 = true; SetActiveComponent(2);

// Same leaf pattern as Tick1, for CanBuildRandomBuilding.
BehaveResult __result = sender.TickAgent((int)BLAutomation.ActionType.CanBuildRandomBuilding, init2, sender, string.Empty, 0.0f); sender.LastTickedAction = (int)BLAutomation.ActionType.CanBuildRandomBuilding; sender.LastTicked = (int)BLAutomation.ActionType.CanBuildRandomBuilding;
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
sender.ResetAgent((int)BLAutomation.ActionType.CanBuildRandomBuilding, sender, string.Empty, 0.0f);
rst2 = false;
}
private bool rst3 = false;
private BehaveResult Tick3(Tree sender)
{
rst3 = true; SetActiveComponent(3);

// Same leaf pattern, for BuildRandomBuilding. It runs only after CanBuildRandomBuilding succeeded
// on an earlier tick.
BehaveResult __result = sender.TickAgent((int)BLAutomation.ActionType.BuildRandomBuilding, init3, sender, string.Empty, 0.0f); sender.LastTickedAction = (int)BLAutomation.ActionType.BuildRandomBuilding; sender.LastTicked = (int)BLAutomation.ActionType.BuildRandomBuilding;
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
if(!rst3) return;
init3 = true;
sender.ResetAgent((int)BLAutomation.ActionType.BuildRandomBuilding, sender, string.Empty, 0.0f);
rst3 = false;
}
#endregion
}
