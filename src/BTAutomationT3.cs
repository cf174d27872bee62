/*
 * Runs a two-step sequence. The first step is a selector that tries SelectVTCollectContract and,
 * if that fails, SelectRandomCollectContract; the second is CanStoreItem. Each node advances at
 * most one child per tick, returning Running in between, so the whole check spans several ticks.
 * Leaves dispatch through sender.TickAgent, which picks the forward delegate, the typed
 * BAAutomation_BLAutomation method or the agent's own Tick by action id. The idx, init and rst
 * fields keep the position in each node and which leaves ran between ticks. Reset, deferred during
 * a tick, uses those fields to reset only the actions that ran.
 */
using System;
using Behave.Runtime;

/// <summary>
/// Behaviour tree "ShouldCollectContracts". It is a sequence of a selector, which runs action 55
/// (select the village-trade collect contract) and, when that fails, 52 (a random one), then 31
/// (can the item be stored).
/// </summary>
public class BTAutomationT3 : Tree
{
#region Cache

// Action Components
private TickForward AIFCanStoreItem;
/// <summary>
/// Each of the three actions has init, tick and reset slots. A null slot makes dispatch fall back
/// to the agent.
/// </summary>
private TickForward ATFCanStoreItem;
private ResetForward ARFCanStoreItem;
private TickForward AIFSelectRandomCollectContract;
private TickForward ATFSelectRandomCollectContract;
private ResetForward ARFSelectRandomCollectContract;
private TickForward AIFSelectVTCollectContract;
private TickForward ATFSelectVTCollectContract;
private ResetForward ARFSelectVTCollectContract;

#endregion

/// <summary>
/// Sets the same fields Reset restores, then calls Init. reflectAgent decides whether
/// ReflectForwards runs on the agent.
/// </summary>
internal BTAutomationT3(IAgent agent, ICollection collection, bool reflectAgent)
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
internal BTAutomationT3(IAgent agent, ICollection collection) : this(agent, collection, true) { }
internal BTAutomationT3(BAAutomation_BLAutomation agent, ICollection collection) : this(agent, collection, false) { }
/// <summary>
/// One first-tick flag per leaf (nodes 2, 3 and 4). Node 1 is the selector and has none.
/// </summary>
private bool init2 = true;
private bool init3 = true;
private bool init4 = true;
internal BTAutomationT3()
{
    Core.Init();
}
private static int[] sa = new int[3] { 31, 52, 55 };
public override Type LibraryActions { get { return typeof(BLAutomation.ActionType); } }
public override string Name { get { return "ShouldCollectContracts"; } }
public override string ToString() { return Name; }

/// <summary>
/// This tree embeds no reference tree, so ActiveReferenceTree is always null.
/// </summary>
private void SetActiveComponent(int id)
{
ActiveComponent = id;
ActiveReferenceTree = null;
}

/// <summary>
/// The agent and data are exposed only while Tick0 runs. TickActive makes a Reset during the pass
/// into a request.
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
// A reset requested during the pass runs here, once TickActive is false.
if(ResetRequest) Reset(agent, sender, data);
return __result;
}
/// <summary>
/// Called during a tick, this only sets ResetRequest for Tick to honour afterwards.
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
/// For each id: the forward delegate, else the typed agent method, else (tick step only) the
/// agent's Tick. An init Failure is returned without ticking. With no init forward and a different
/// agent type, init leaves result as Success.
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
	case (int)BLAutomation.ActionType.CanStoreItem:
		if(init)
		{
			if(AIFCanStoreItem != null) result = AIFCanStoreItem(sender);
			else if(sender.ActiveAgent is BAAutomation_BLAutomation) result = ((BAAutomation_BLAutomation)sender.ActiveAgent).InitCanStoreItemAction(sender);
			if(result == BehaveResult.Failure) break;
		}
		if(ATFCanStoreItem != null) result = ATFCanStoreItem(sender);
		else if(sender.ActiveAgent is BAAutomation_BLAutomation) result = ((BAAutomation_BLAutomation)sender.ActiveAgent).TickCanStoreItemAction(sender);
		else result = sender.ActiveAgent.Tick(sender);
		break;
	case (int)BLAutomation.ActionType.SelectRandomCollectContract:
		if(init)
		{
			if(AIFSelectRandomCollectContract != null) result = AIFSelectRandomCollectContract(sender);
			else if(sender.ActiveAgent is BAAutomation_BLAutomation) result = ((BAAutomation_BLAutomation)sender.ActiveAgent).InitSelectRandomCollectContractAction(sender);
			if(result == BehaveResult.Failure) break;
		}
		if(ATFSelectRandomCollectContract != null) result = ATFSelectRandomCollectContract(sender);
		else if(sender.ActiveAgent is BAAutomation_BLAutomation) result = ((BAAutomation_BLAutomation)sender.ActiveAgent).TickSelectRandomCollectContractAction(sender);
		else result = sender.ActiveAgent.Tick(sender);
		break;
	case (int)BLAutomation.ActionType.SelectVTCollectContract:
		if(init)
		{
			if(AIFSelectVTCollectContract != null) result = AIFSelectVTCollectContract(sender);
			else if(sender.ActiveAgent is BAAutomation_BLAutomation) result = ((BAAutomation_BLAutomation)sender.ActiveAgent).InitSelectVTCollectContractAction(sender);
			if(result == BehaveResult.Failure) break;
		}
		if(ATFSelectVTCollectContract != null) result = ATFSelectVTCollectContract(sender);
		else if(sender.ActiveAgent is BAAutomation_BLAutomation) result = ((BAAutomation_BLAutomation)sender.ActiveAgent).TickSelectVTCollectContractAction(sender);
		else result = sender.ActiveAgent.Tick(sender);
		break;
	// Unknown ids log an error and fail the calling node, which also fails the selector
	// alternative or sequence above it.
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
/// Same fallback order as TickAgent. Ids without a case only set and clear the active fields.
/// </summary>
public override void ResetAgent(int id, Tree sender, string stringParameter, float floatParameter)
{
ActiveID = id;
ActiveStringParameter = stringParameter;
ActiveFloatParameter = floatParameter;
switch(id)
{
case (int)BLAutomation.ActionType.CanStoreItem:
	if(ARFCanStoreItem != null) ARFCanStoreItem(sender);
	else if(sender.ActiveAgent is BAAutomation_BLAutomation) ((BAAutomation_BLAutomation)sender.ActiveAgent).ResetCanStoreItemAction(sender);
	else sender.ActiveAgent.Reset(sender);
	break;
case (int)BLAutomation.ActionType.SelectRandomCollectContract:
	if(ARFSelectRandomCollectContract != null) ARFSelectRandomCollectContract(sender);
	else if(sender.ActiveAgent is BAAutomation_BLAutomation) ((BAAutomation_BLAutomation)sender.ActiveAgent).ResetSelectRandomCollectContractAction(sender);
	else sender.ActiveAgent.Reset(sender);
	break;
case (int)BLAutomation.ActionType.SelectVTCollectContract:
	if(ARFSelectVTCollectContract != null) ARFSelectVTCollectContract(sender);
	else if(sender.ActiveAgent is BAAutomation_BLAutomation) ((BAAutomation_BLAutomation)sender.ActiveAgent).ResetSelectVTCollectContractAction(sender);
	else sender.ActiveAgent.Reset(sender);
	break;
}
ActiveID = (int)BLAutomation.ActionType.Unknown;
ActiveStringParameter = string.Empty;
ActiveFloatParameter = 0.0f;
}
/// <summary>
/// False, with nothing stored, for ids other than the three actions here. A null forward restores
/// the fallback.
/// </summary>
public override bool SetInitForward(int id, TickForward forward)
{
switch(id)
{
case (int)BLAutomation.ActionType.CanStoreItem:
AIFCanStoreItem = forward;
break;
case (int)BLAutomation.ActionType.SelectRandomCollectContract:
AIFSelectRandomCollectContract = forward;
break;
case (int)BLAutomation.ActionType.SelectVTCollectContract:
AIFSelectVTCollectContract = forward;
break;
default:
return false;
}
return true;
}
/// <summary>
/// Same id rule, for the per-tick delegate.
/// </summary>
public override bool SetTickForward(int id, TickForward forward)
{
switch(id)
{
case (int)BLAutomation.ActionType.CanStoreItem:
ATFCanStoreItem = forward;
break;
case (int)BLAutomation.ActionType.SelectRandomCollectContract:
ATFSelectRandomCollectContract = forward;
break;
case (int)BLAutomation.ActionType.SelectVTCollectContract:
ATFSelectVTCollectContract = forward;
break;
default:
return false;
}
return true;
}
/// <summary>
/// Same id rule, for the reset delegate.
/// </summary>
public override bool SetResetForward(int id, ResetForward forward)
{
switch(id)
{
case (int)BLAutomation.ActionType.CanStoreItem:
ARFCanStoreItem = forward;
break;
case (int)BLAutomation.ActionType.SelectRandomCollectContract:
ARFSelectRandomCollectContract = forward;
break;
case (int)BLAutomation.ActionType.SelectVTCollectContract:
ARFSelectVTCollectContract = forward;
break;
default:
return false;
}
return true;
}
/// <summary>
/// One base call per action with its id and a name ending in Action. A null target does nothing.
/// </summary>
public override void ReflectForwards(object target)
{
if(target != null)
{
ReflectForwards(target, (int)BLAutomation.ActionType.CanStoreItem, "CanStoreItemAction");
ReflectForwards(target, (int)BLAutomation.ActionType.SelectRandomCollectContract, "SelectRandomCollectContractAction");
ReflectForwards(target, (int)BLAutomation.ActionType.SelectVTCollectContract, "SelectVTCollectContractAction");
}
}

#region Components
/// <summary>
/// idx0 picks the sequence child. rst0 marks that the sequence ran since its last reset.
/// </summary>
private int idx0 = 0; private bool rst0 = false;
/// <summary>
/// Sequence node: the selector Tick1, then Tick4 (31). A child success advances idx0 and
/// returns Running, so the next child runs on the following tick.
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
	__result = Tick4(sender);
break;
default:
	Reset0(sender); return BehaveResult.Success;
}
switch(__result)
{
case BehaveResult.Success:
	// Example: the selector succeeds, so idx0 becomes 1 and Running is returned. CanStoreItem runs
	// on the next tick, and its Success makes idx0 2, returning Success.
	if(++idx0 >= 2)
    {
	Reset0(sender); return BehaveResult.Success;
	}
	return BehaveResult.Running;

// A failure from either child resets both and rewinds idx0 to 0.
case BehaveResult.Failure:
	Reset0(sender); return BehaveResult.Failure;
}
return BehaveResult.Running;
}
private void Reset0(Tree sender)
{
// Returns at once if the sequence never ran, so no leaf resets fire.
if(!rst0) return; idx0 = 0;
Reset1(sender);
Reset4(sender);
rst0 = false;
}
/// <summary>
/// idx1 is the selector alternative to try next. rst1 marks that the selector ran since its last
/// reset.
/// </summary>
private int idx1 = 0; private bool rst1 = false;
/// <summary>
/// Selector node: Tick2 (55), Tick3 (52). A child failure advances idx1 and returns
/// Running; the first success ends the selector.
/// </summary>
private BehaveResult Tick1(Tree sender)
{
rst1 = true; SetActiveComponent(1);
BehaveResult __result; switch(idx1)
{
case 0:
	__result = Tick2(sender);
break;
case 1:
	__result = Tick3(sender);
break;
default:
	// An index past the last alternative means every alternative has failed.
	Reset1(sender); return BehaveResult.Failure;
}
switch(__result)
{
case BehaveResult.Failure:
	// Example: SelectVTCollectContract fails on tick one, so idx1 becomes 1 and Running goes up,
	// and Tick0 keeps idx0 at 0. SelectRandomCollectContract runs on tick two; its Success resets
	// the selector and advances the sequence, so CanStoreItem runs on tick three.
	if(++idx1 >= 2)
    {
	Reset1(sender); return BehaveResult.Failure;
	}
	return BehaveResult.Running;

case BehaveResult.Success:
	// A success from either alternative rewinds idx1, so the next run tries
	// SelectVTCollectContract first again.
	Reset1(sender); return BehaveResult.Success;
}
return BehaveResult.Running;
}
private void Reset1(Tree sender)
{
// Reset3 does nothing if the random alternative never ran, because rst3 is still false.
if(!rst1) return; idx1 = 0;
Reset2(sender);
Reset3(sender);
rst1 = false;
}
private bool rst2 = false;
private BehaveResult Tick2(Tree sender)
{
rst2 = true; SetActiveComponent(2);

// Dispatched through sender, so when another tree ticks this one, that tree's forwards handle the
// id. The LastTicked fields are set on sender afterwards.
BehaveResult __result = sender.TickAgent((int)BLAutomation.ActionType.SelectVTCollectContract, init2, sender, string.Empty, 0.0f); sender.LastTickedAction = (int)BLAutomation.ActionType.SelectVTCollectContract; sender.LastTicked = (int)BLAutomation.ActionType.SelectVTCollectContract;
// Running keeps init2 false, so the init hook fires only on a run's first tick.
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
sender.ResetAgent((int)BLAutomation.ActionType.SelectVTCollectContract, sender, string.Empty, 0.0f);
rst2 = false;
}
private bool rst3 = false;
private BehaveResult Tick3(Tree sender)
{
rst3 = true; SetActiveComponent(3);

// Reached only after SelectVTCollectContract failed. It has the same leaf pattern, with its own
// first-tick flag.
BehaveResult __result = sender.TickAgent((int)BLAutomation.ActionType.SelectRandomCollectContract, init3, sender, string.Empty, 0.0f); sender.LastTickedAction = (int)BLAutomation.ActionType.SelectRandomCollectContract; sender.LastTicked = (int)BLAutomation.ActionType.SelectRandomCollectContract;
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
sender.ResetAgent((int)BLAutomation.ActionType.SelectRandomCollectContract, sender, string.Empty, 0.0f);
rst3 = false;
}
private bool rst4 = false;
private BehaveResult Tick4(Tree sender)
{
rst4 = true; SetActiveComponent(4);

// Reached only once the selector succeeded. A failure here fails the whole sequence and rewinds
// it.
BehaveResult __result = sender.TickAgent((int)BLAutomation.ActionType.CanStoreItem, init4, sender, string.Empty, 0.0f); sender.LastTickedAction = (int)BLAutomation.ActionType.CanStoreItem; sender.LastTicked = (int)BLAutomation.ActionType.CanStoreItem;
init4 = (__result != BehaveResult.Running);
switch(__result)
{
case BehaveResult.Success:
	Reset4(sender); return BehaveResult.Success;
case BehaveResult.Failure:
	Reset4(sender); return BehaveResult.Failure;
}
return BehaveResult.Running;
}
private void Reset4(Tree sender)
{
// Restores init4 before the reset hook, so the next run of CanStoreItem starts with its init step.
if(!rst4) return;
init4 = true;
sender.ResetAgent((int)BLAutomation.ActionType.CanStoreItem, sender, string.Empty, 0.0f);
rst4 = false;
}
#endregion
}
