/*
 * Runs a three-step sequence of automation actions: ShouldCollectWorldDecor, then HasWorldDecor,
 * then CollectWorldDecor, each step starting on a separate tick. Tick stores the agent and data
 * and calls Tick0, which picks the current step by idx0 and calls the leaf that sends its action
 * ID through sender.TickAgent. TickAgent routes that ID to a forward delegate if one is set,
 * otherwise to the typed agent's Init and Tick methods, otherwise to the agent's generic Tick. A
 * failure, or success of the last step, resets the sequence through Reset0, and a Reset asked for
 * during a tick waits until the tick ends.
 */
using System;
using Behave.Runtime;

public class BTAutomationT12 : Tree
{
#region Cache

// Action Components
private TickForward AIFCollectWorldDecor;
/// <summary>
/// Per-action delegates filled by SetInitForward, SetTickForward, SetResetForward or
/// ReflectForwards; while one is null, TickAgent and ResetAgent fall back to the agent's own
/// methods.
/// </summary>
private TickForward ATFCollectWorldDecor;
private ResetForward ARFCollectWorldDecor;
private TickForward AIFHasWorldDecor;
private TickForward ATFHasWorldDecor;
private ResetForward ARFHasWorldDecor;
private TickForward AIFShouldCollectWorldDecor;
private TickForward ATFShouldCollectWorldDecor;
private ResetForward ARFShouldCollectWorldDecor;

#endregion

/// <summary>
/// Puts the shared tree state into its idle values before Init, so ActiveID, LastTicked and
/// LastTickedAction read Unknown until a leaf ticks; Reset later writes the same context and
/// decorator values back.
/// </summary>
internal BTAutomationT12(IAgent agent, ICollection collection, bool reflectAgent)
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
/// <summary>
/// A general IAgent gets its forwards looked up by reflection, while an agent typed as
/// BAAutomation_BLAutomation selects the next overload and skips reflection, because TickAgent and
/// ResetAgent call its Init, Tick and Reset methods directly when no forward is set.
/// </summary>
internal BTAutomationT12(IAgent agent, ICollection collection) : this(agent, collection, true) { }
internal BTAutomationT12(BAAutomation_BLAutomation agent, ICollection collection) : this(agent, collection, false) { }
/// <summary>
/// Init flags for the three leaves; a leaf clears its flag while its action returns Running and
/// sets it again on completion or reset, so an action's init step runs once per start.
/// </summary>
private bool init1 = true;
private bool init2 = true;
private bool init3 = true;
/// <summary>
/// Only initializes the core; agent, collection and the other tree state keep their default values.
/// </summary>
internal BTAutomationT12()
{
    Core.Init();
}
private static int[] sa = new int[3] { 33, 39, 57 };
public override Type LibraryActions { get { return typeof(BLAutomation.ActionType); } }
public override string Name { get { return "WorldDecorCollection"; } }
public override string ToString() { return Name; }

private void SetActiveComponent(int id)
{
ActiveComponent = id;
ActiveReferenceTree = null;
}

/// <summary>
/// TickActive stays true for all of Tick0, so a Reset raised from inside an action is only flagged;
/// the flagged reset runs here with the same agent, sender and data after they are cleared, and the
/// tick's result is still returned.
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
/// <summary>
/// While a tick is in progress nothing is reset; the request is kept in ResetRequest and carried
/// out at the end of Tick.
/// </summary>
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
/// With init true the init step runs first, and a Failure from it is returned without ticking the
/// action. If there is no init forward and the agent is not BAAutomation_BLAutomation, the init
/// step is skipped and the result stays Success. An ID not handled here logs an error and returns
/// Failure. ActiveID and the parameters hold their values only for the call and go back to Unknown,
/// empty and zero afterward.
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
	case (int)BLAutomation.ActionType.CollectWorldDecor:
		if(init)
		{
			if(AIFCollectWorldDecor != null) result = AIFCollectWorldDecor(sender);
			else if(sender.ActiveAgent is BAAutomation_BLAutomation) result = ((BAAutomation_BLAutomation)sender.ActiveAgent).InitCollectWorldDecorAction(sender);
			if(result == BehaveResult.Failure) break;
		}
		if(ATFCollectWorldDecor != null) result = ATFCollectWorldDecor(sender);
		else if(sender.ActiveAgent is BAAutomation_BLAutomation) result = ((BAAutomation_BLAutomation)sender.ActiveAgent).TickCollectWorldDecorAction(sender);
		else result = sender.ActiveAgent.Tick(sender);
		break;
	case (int)BLAutomation.ActionType.HasWorldDecor:
		if(init)
		{
			if(AIFHasWorldDecor != null) result = AIFHasWorldDecor(sender);
			else if(sender.ActiveAgent is BAAutomation_BLAutomation) result = ((BAAutomation_BLAutomation)sender.ActiveAgent).InitHasWorldDecorAction(sender);
			if(result == BehaveResult.Failure) break;
		}
		if(ATFHasWorldDecor != null) result = ATFHasWorldDecor(sender);
		else if(sender.ActiveAgent is BAAutomation_BLAutomation) result = ((BAAutomation_BLAutomation)sender.ActiveAgent).TickHasWorldDecorAction(sender);
		else result = sender.ActiveAgent.Tick(sender);
		break;
	case (int)BLAutomation.ActionType.ShouldCollectWorldDecor:
		if(init)
		{
			if(AIFShouldCollectWorldDecor != null) result = AIFShouldCollectWorldDecor(sender);
			else if(sender.ActiveAgent is BAAutomation_BLAutomation) result = ((BAAutomation_BLAutomation)sender.ActiveAgent).InitShouldCollectWorldDecorAction(sender);
			if(result == BehaveResult.Failure) break;
		}
		if(ATFShouldCollectWorldDecor != null) result = ATFShouldCollectWorldDecor(sender);
		else if(sender.ActiveAgent is BAAutomation_BLAutomation) result = ((BAAutomation_BLAutomation)sender.ActiveAgent).TickShouldCollectWorldDecorAction(sender);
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
/// Uses the same three-way fallback as TickAgent; an ID not listed here is ignored without logging.
/// </summary>
public override void ResetAgent(int id, Tree sender, string stringParameter, float floatParameter)
{
ActiveID = id;
ActiveStringParameter = stringParameter;
ActiveFloatParameter = floatParameter;
switch(id)
{
case (int)BLAutomation.ActionType.CollectWorldDecor:
	if(ARFCollectWorldDecor != null) ARFCollectWorldDecor(sender);
	else if(sender.ActiveAgent is BAAutomation_BLAutomation) ((BAAutomation_BLAutomation)sender.ActiveAgent).ResetCollectWorldDecorAction(sender);
	else sender.ActiveAgent.Reset(sender);
	break;
case (int)BLAutomation.ActionType.HasWorldDecor:
	if(ARFHasWorldDecor != null) ARFHasWorldDecor(sender);
	else if(sender.ActiveAgent is BAAutomation_BLAutomation) ((BAAutomation_BLAutomation)sender.ActiveAgent).ResetHasWorldDecorAction(sender);
	else sender.ActiveAgent.Reset(sender);
	break;
case (int)BLAutomation.ActionType.ShouldCollectWorldDecor:
	if(ARFShouldCollectWorldDecor != null) ARFShouldCollectWorldDecor(sender);
	else if(sender.ActiveAgent is BAAutomation_BLAutomation) ((BAAutomation_BLAutomation)sender.ActiveAgent).ResetShouldCollectWorldDecorAction(sender);
	else sender.ActiveAgent.Reset(sender);
	break;
}
ActiveID = (int)BLAutomation.ActionType.Unknown;
ActiveStringParameter = string.Empty;
ActiveFloatParameter = 0.0f;
}
/// <summary>
/// This setter and the two below return false and store nothing for an ID this tree does not use,
/// so a caller can tell whether the forward was accepted.
/// </summary>
public override bool SetInitForward(int id, TickForward forward)
{
switch(id)
{
case (int)BLAutomation.ActionType.CollectWorldDecor:
AIFCollectWorldDecor = forward;
break;
case (int)BLAutomation.ActionType.HasWorldDecor:
AIFHasWorldDecor = forward;
break;
case (int)BLAutomation.ActionType.ShouldCollectWorldDecor:
AIFShouldCollectWorldDecor = forward;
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
case (int)BLAutomation.ActionType.CollectWorldDecor:
ATFCollectWorldDecor = forward;
break;
case (int)BLAutomation.ActionType.HasWorldDecor:
ATFHasWorldDecor = forward;
break;
case (int)BLAutomation.ActionType.ShouldCollectWorldDecor:
ATFShouldCollectWorldDecor = forward;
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
case (int)BLAutomation.ActionType.CollectWorldDecor:
ARFCollectWorldDecor = forward;
break;
case (int)BLAutomation.ActionType.HasWorldDecor:
ARFHasWorldDecor = forward;
break;
case (int)BLAutomation.ActionType.ShouldCollectWorldDecor:
ARFShouldCollectWorldDecor = forward;
break;
default:
return false;
}
return true;
}
/// <summary>
/// Binds forwards for each of the three actions by the given method-name stem; a null target leaves
/// every forward unchanged.
/// </summary>
public override void ReflectForwards(object target)
{
if(target != null)
{
ReflectForwards(target, (int)BLAutomation.ActionType.CollectWorldDecor, "CollectWorldDecorAction");
ReflectForwards(target, (int)BLAutomation.ActionType.HasWorldDecor, "HasWorldDecorAction");
ReflectForwards(target, (int)BLAutomation.ActionType.ShouldCollectWorldDecor, "ShouldCollectWorldDecorAction");
}
}

#region Components
/// <summary>
/// idx0 is the step the sequence is on; rst0 is set on every tick so Reset0 does work only after
/// the sequence has ticked.
/// </summary>
private int idx0 = 0; private bool rst0 = false;
/// <summary>
/// Example: tick 1, ShouldCollectWorldDecor succeeds, so idx0 becomes 1 and the result is Running;
/// tick 2, HasWorldDecor is Running; tick 3, it succeeds, so idx0 becomes 2; tick 4,
/// CollectWorldDecor succeeds, so idx0 becomes 3, Reset0 runs and the result is Success.
/// </summary>
private BehaveResult Tick0(Tree sender)
{
rst0 = true; SetActiveComponent(0);
BehaveResult __result; switch(idx0)
{
case 0:
	__result = Tick3(sender);
break;
case 1:
	__result = Tick1(sender);
break;
case 2:
	__result = Tick2(sender);
break;
default:
	// An index outside the three steps resets the sequence and counts as success.
	Reset0(sender); return BehaveResult.Success;
}
switch(__result)
{
case BehaveResult.Success:
	// Each success moves to the next step but still reports Running, so the next step starts on
	// the following tick.
	if(++idx0 >= 3)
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
// Children are reset in the order they run, and each child's own rst flag makes its reset a no-op
// unless it ticked after its last reset.
if(!rst0) return; idx0 = 0;
Reset3(sender);
Reset1(sender);
Reset2(sender);
rst0 = false;
}
private bool rst1 = false;
private BehaveResult Tick1(Tree sender)
{
rst1 = true; SetActiveComponent(1);

BehaveResult __result = sender.TickAgent((int)BLAutomation.ActionType.HasWorldDecor, init1, sender, string.Empty, 0.0f); sender.LastTickedAction = (int)BLAutomation.ActionType.HasWorldDecor; sender.LastTicked = (int)BLAutomation.ActionType.HasWorldDecor;
// init1 goes false while the action is Running, so the next tick continues the action without
// rerunning its init step.
init1 = (__result != BehaveResult.Running);
switch(__result)
{
case BehaveResult.Success:
	// On completion the leaf resets at once: ResetAgent is called and init1 is restored before the
	// sequence moves on, so the later Reset0 skips it.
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
sender.ResetAgent((int)BLAutomation.ActionType.HasWorldDecor, sender, string.Empty, 0.0f);
rst1 = false;
}
private bool rst2 = false;
private BehaveResult Tick2(Tree sender)
{
rst2 = true; SetActiveComponent(2);

// Same leaf pattern as Tick1, for CollectWorldDecor with init2.
BehaveResult __result = sender.TickAgent((int)BLAutomation.ActionType.CollectWorldDecor, init2, sender, string.Empty, 0.0f); sender.LastTickedAction = (int)BLAutomation.ActionType.CollectWorldDecor; sender.LastTicked = (int)BLAutomation.ActionType.CollectWorldDecor;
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
sender.ResetAgent((int)BLAutomation.ActionType.CollectWorldDecor, sender, string.Empty, 0.0f);
rst2 = false;
}
private bool rst3 = false;
private BehaveResult Tick3(Tree sender)
{
rst3 = true; SetActiveComponent(3);

// Same leaf pattern as Tick1, for ShouldCollectWorldDecor with init3; it runs first in the
// sequence.
BehaveResult __result = sender.TickAgent((int)BLAutomation.ActionType.ShouldCollectWorldDecor, init3, sender, string.Empty, 0.0f); sender.LastTickedAction = (int)BLAutomation.ActionType.ShouldCollectWorldDecor; sender.LastTicked = (int)BLAutomation.ActionType.ShouldCollectWorldDecor;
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
sender.ResetAgent((int)BLAutomation.ActionType.ShouldCollectWorldDecor, sender, string.Empty, 0.0f);
rst3 = false;
}
#endregion
}
