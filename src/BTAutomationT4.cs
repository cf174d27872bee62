/*
 * Runs a two-child selector over the agent's start-contract actions, ticking one child per call,
 * on top of the Behave runtime's Tree base. Tick wraps Tick0, which picks a child by idx0. Each
 * child calls back into sender.TickAgent, and TickAgent sends the action id to a registered
 * forward delegate, to the typed BAAutomation_BLAutomation agent, or to the generic agent.
 * Per-child init and rst flags carry state from one tick to the next, and Reset0 clears that
 * state. Forwards are read at tick time, so they take effect from the next tick after they are
 * set.
 */
using System;
using Behave.Runtime;

/// <summary>
/// Behaviour tree "ShouldStartContract". It is a selector that runs action 56 (select the
/// village-trade start contract) and, when that fails, 60 (the test start contract).
/// </summary>
public class BTAutomationT4 : Tree
{
#region Cache

// Action Components
private TickForward AIFSelectVTStartContract;
/// <summary>
/// Together with the AIF field above, these fields hold the per-action delegates. SetInitForward
/// fills the AIF fields, SetTickForward the ATF fields and SetResetForward the ARF fields. A null
/// entry makes TickAgent or ResetAgent fall back to the agent.
/// </summary>
private TickForward ATFSelectVTStartContract;
private ResetForward ARFSelectVTStartContract;
private TickForward AIFTestStartContract;
private TickForward ATFTestStartContract;
private ResetForward ARFTestStartContract;

#endregion

/// <summary>
/// Both public overloads end up here, and reflectAgent decides whether ReflectForwards runs on the
/// agent after Init. LastTickedAction, LastTicked, LastTickedDecorator and ActiveContext get the
/// same values here that Reset later restores.
/// </summary>
internal BTAutomationT4(IAgent agent, ICollection collection, bool reflectAgent)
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
internal BTAutomationT4(IAgent agent, ICollection collection) : this(agent, collection, true) { }
/// <summary>
/// Overload resolution sends an agent statically typed as BAAutomation_BLAutomation here, and that
/// path skips reflection. When no forward is set, TickAgent and ResetAgent already call that type's
/// Init, Tick and Reset methods directly.
/// </summary>
internal BTAutomationT4(BAAutomation_BLAutomation agent, ICollection collection) : this(agent, collection, false) { }
/// <summary>
/// init1 and init2 are true when the next TickAgent call for child 1 or child 2 should run the
/// action's init step first. They are false only while that action keeps returning Running.
/// </summary>
private bool init1 = true;
private bool init2 = true;
/// <summary>
/// Only Core.Init runs here. The collection, the agent and the starting field values set by the
/// main constructor are left unset.
/// </summary>
internal BTAutomationT4()
{
    Core.Init();
}
private static int[] sa = new int[2] { 56, 60 };
public override Type LibraryActions { get { return typeof(BLAutomation.ActionType); } }
public override string Name { get { return "ShouldStartContract"; } }
public override string ToString() { return Name; }

/// <summary>
/// Records which component is being ticked, 0 for the root selector and 1 or 2 for a child, and
/// clears ActiveReferenceTree each time.
/// </summary>
private void SetActiveComponent(int id)
{
ActiveComponent = id;
ActiveReferenceTree = null;
}

/// <summary>
/// TickActive stays raised for the whole of Tick0, so a Reset that arrives during the tick is only
/// recorded. That deferred reset then runs with the same agent and data after the result is known,
/// and the result is still returned.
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
// Resetting here would change idx0 and the init flags while Tick0 is still using them, so the
// request is stored for Tick to act on.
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
/// Sends an action id through three tiers: a forward delegate first, then the typed agent method,
/// and for the tick step only, the generic agent's Tick. result starts at Success, so when neither
/// init source exists the init step counts as passed. An init Failure breaks out before the tick
/// step and is returned as is. An unknown id logs an error and fails.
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
	case (int)BLAutomation.ActionType.SelectVTStartContract:
		if(init)
		{
			if(AIFSelectVTStartContract != null) result = AIFSelectVTStartContract(sender);
			else if(sender.ActiveAgent is BAAutomation_BLAutomation) result = ((BAAutomation_BLAutomation)sender.ActiveAgent).InitSelectVTStartContractAction(sender);
			if(result == BehaveResult.Failure) break;
		}
		if(ATFSelectVTStartContract != null) result = ATFSelectVTStartContract(sender);
		else if(sender.ActiveAgent is BAAutomation_BLAutomation) result = ((BAAutomation_BLAutomation)sender.ActiveAgent).TickSelectVTStartContractAction(sender);
		else result = sender.ActiveAgent.Tick(sender);
		break;
	case (int)BLAutomation.ActionType.TestStartContract:
		if(init)
		{
			if(AIFTestStartContract != null) result = AIFTestStartContract(sender);
			else if(sender.ActiveAgent is BAAutomation_BLAutomation) result = ((BAAutomation_BLAutomation)sender.ActiveAgent).InitTestStartContractAction(sender);
			if(result == BehaveResult.Failure) break;
		}
		if(ATFTestStartContract != null) result = ATFTestStartContract(sender);
		else if(sender.ActiveAgent is BAAutomation_BLAutomation) result = ((BAAutomation_BLAutomation)sender.ActiveAgent).TickTestStartContractAction(sender);
		else result = sender.ActiveAgent.Tick(sender);
		break;
	default:
		Resources.LogError("Tree evaluation error: Invalid ID: " + id);
		result = BehaveResult.Failure;
		break;
	}
	// ActiveID and the active parameters are cleared on every path, including the invalid-id case.
	ActiveID = (int)BLAutomation.ActionType.Unknown;
	ActiveStringParameter = string.Empty;
	ActiveFloatParameter = 0.0f;
	return result;
}
/// <summary>
/// Uses the same three tiers as TickAgent but has no default case. An unknown id resets nothing and
/// logs nothing, though ActiveID is still set and then cleared.
/// </summary>
public override void ResetAgent(int id, Tree sender, string stringParameter, float floatParameter)
{
ActiveID = id;
ActiveStringParameter = stringParameter;
ActiveFloatParameter = floatParameter;
switch(id)
{
case (int)BLAutomation.ActionType.SelectVTStartContract:
	if(ARFSelectVTStartContract != null) ARFSelectVTStartContract(sender);
	else if(sender.ActiveAgent is BAAutomation_BLAutomation) ((BAAutomation_BLAutomation)sender.ActiveAgent).ResetSelectVTStartContractAction(sender);
	else sender.ActiveAgent.Reset(sender);
	break;
case (int)BLAutomation.ActionType.TestStartContract:
	if(ARFTestStartContract != null) ARFTestStartContract(sender);
	else if(sender.ActiveAgent is BAAutomation_BLAutomation) ((BAAutomation_BLAutomation)sender.ActiveAgent).ResetTestStartContractAction(sender);
	else sender.ActiveAgent.Reset(sender);
	break;
}
ActiveID = (int)BLAutomation.ActionType.Unknown;
ActiveStringParameter = string.Empty;
ActiveFloatParameter = 0.0f;
}
/// <summary>
/// Returns false for any id this tree does not tick, and then leaves every forward unchanged.
/// Passing null clears the forward, and TickAgent falls back to the agent again.
/// </summary>
public override bool SetInitForward(int id, TickForward forward)
{
switch(id)
{
case (int)BLAutomation.ActionType.SelectVTStartContract:
AIFSelectVTStartContract = forward;
break;
case (int)BLAutomation.ActionType.TestStartContract:
AIFTestStartContract = forward;
break;
default:
return false;
}
return true;
}
/// <summary>
/// Follows the same id rule as SetInitForward, but for the tick step.
/// </summary>
public override bool SetTickForward(int id, TickForward forward)
{
switch(id)
{
case (int)BLAutomation.ActionType.SelectVTStartContract:
ATFSelectVTStartContract = forward;
break;
case (int)BLAutomation.ActionType.TestStartContract:
ATFTestStartContract = forward;
break;
default:
return false;
}
return true;
}
/// <summary>
/// Follows the same id rule, and these delegates are what ResetAgent tries first.
/// </summary>
public override bool SetResetForward(int id, ResetForward forward)
{
switch(id)
{
case (int)BLAutomation.ActionType.SelectVTStartContract:
ARFSelectVTStartContract = forward;
break;
case (int)BLAutomation.ActionType.TestStartContract:
ARFTestStartContract = forward;
break;
default:
return false;
}
return true;
}
/// <summary>
/// A null target is ignored. Otherwise the base overload is asked to bind each action from the
/// target under the name given.
/// </summary>
public override void ReflectForwards(object target)
{
if(target != null)
{
ReflectForwards(target, (int)BLAutomation.ActionType.SelectVTStartContract, "SelectVTStartContractAction");
ReflectForwards(target, (int)BLAutomation.ActionType.TestStartContract, "TestStartContractAction");
}
}

#region Components
/// <summary>
/// idx0 is the child the selector will tick next, 0 or 1. rst0 marks that the selector has run
/// since its last reset, which lets Reset0 skip all work when nothing ran.
/// </summary>
private int idx0 = 0; private bool rst0 = false;
/// <summary>
/// Selector node: Tick1 (56), Tick2 (60). A child failure advances idx0 and returns
/// Running, so the next child runs on the following tick; the first success ends the selector.
/// </summary>
private BehaveResult Tick0(Tree sender)
{
rst0 = true; SetActiveComponent(0);
// A Running child leaves idx0 unchanged and falls through to the final Running. Trace: on the
// first tick child 1 fails, so idx0 becomes 1 and Running is returned. On the next tick child 2
// succeeds, and Reset0 sets idx0 back to 0 before Success is returned.
BehaveResult __result; switch(idx0)
{
case 0:
	__result = Tick1(sender);
break;
case 1:
	__result = Tick2(sender);
break;
// This method always resets when idx0 reaches 2, so it never leaves idx0 out of range itself. An
// out-of-range value is treated as an exhausted selector.
default:
	Reset0(sender); return BehaveResult.Failure;
}
switch(__result)
{
case BehaveResult.Failure:
	if(++idx0 >= 2)
    {
	Reset0(sender); return BehaveResult.Failure;
	}
	return BehaveResult.Running;

case BehaveResult.Success:
	Reset0(sender); return BehaveResult.Success;
}
return BehaveResult.Running;
}
private void Reset0(Tree sender)
{
// The child resets below do nothing for a child that already reset itself on completion, because
// its rst flag is false by then.
if(!rst0) return; idx0 = 0;
Reset1(sender);
Reset2(sender);
rst0 = false;
}
private bool rst1 = false;
private BehaveResult Tick1(Tree sender)
{
rst1 = true; SetActiveComponent(1);

// The action is sent through sender's TickAgent, not this tree's. LastTickedAction and LastTicked
// are then set on sender whatever the result was.
BehaveResult __result = sender.TickAgent((int)BLAutomation.ActionType.SelectVTStartContract, init1, sender, string.Empty, 0.0f); sender.LastTickedAction = (int)BLAutomation.ActionType.SelectVTStartContract; sender.LastTicked = (int)BLAutomation.ActionType.SelectVTStartContract;
// Only a Running result leaves init1 false, so a running action is not re-initialised on the next
// tick. After Success or Failure, Reset1 sets init1 back to true anyway.
init1 = (__result != BehaveResult.Running);
switch(__result)
{
case BehaveResult.Success:
	// Resetting on completion calls ResetAgent at once, so a finished action is reset exactly
	// once, before the selector sees its result.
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
sender.ResetAgent((int)BLAutomation.ActionType.SelectVTStartContract, sender, string.Empty, 0.0f);
rst1 = false;
}
private bool rst2 = false;
private BehaveResult Tick2(Tree sender)
{
rst2 = true; SetActiveComponent(2);

BehaveResult __result = sender.TickAgent((int)BLAutomation.ActionType.TestStartContract, init2, sender, string.Empty, 0.0f); sender.LastTickedAction = (int)BLAutomation.ActionType.TestStartContract; sender.LastTicked = (int)BLAutomation.ActionType.TestStartContract;
// Follows the same rule as init1: child 2 skips its init step only while TestStartContract stays
// Running.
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
// rst2 stays false until Tick2 has run. Resetting a selector that never reached child 2 therefore
// sends no ResetAgent for TestStartContract.
if(!rst2) return;
init2 = true;
sender.ResetAgent((int)BLAutomation.ActionType.TestStartContract, sender, string.Empty, 0.0f);
rst2 = false;
}
#endregion
}
