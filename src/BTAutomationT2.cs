/*
 * Runs a two-step sequence: first a reference tree, then the Plant action. Actions are dispatched
 * by id through forward delegates or the agent. The reference tree ref1 is ticked and reset with
 * this tree's sender passed on, so its leaves call back into that tree's TickAgent and ResetAgent
 * and use its forwards and agent. While ref1's node runs, SetActiveComponent exposes ref1 through
 * ActiveReferenceTree. Reset is deferred during a tick, and it reaches ref1 only if ref1's node
 * ran since the last reset.
 */
using System;
using Behave.Runtime;

/// <summary>
/// Behaviour tree "StartContract". It is a sequence of the reference tree ShouldStartContract
/// (ref1), then action 44 (plant). ref1 dispatches its actions through sender, so this tree
/// handles its ids 56 and 60 as well.
/// </summary>
public class BTAutomationT2 : Tree
{
#region Cache

// Action Components
private TickForward AIFPlant;
/// <summary>
/// This tree's own leaf ticks only Plant. The other two ids arrive through TickAgent calls made
/// with this tree as sender.
/// </summary>
private TickForward ATFPlant;
private ResetForward ARFPlant;
private TickForward AIFSelectVTStartContract;
private TickForward ATFSelectVTStartContract;
private ResetForward ARFSelectVTStartContract;
private TickForward AIFTestStartContract;
private TickForward ATFTestStartContract;
private ResetForward ARFTestStartContract;

#endregion

/// <summary>
/// Initializes the same fields that Reset restores, then calls Init. reflectAgent decides whether
/// ReflectForwards runs on the agent.
/// </summary>
internal BTAutomationT2(IAgent agent, ICollection collection, bool reflectAgent)
{
    Core.Init();
    ActiveCollection = collection;
    ActiveContext = 21;
    LastTickedAction = LastTicked = ActiveID = (int)BLAutomation.ActionType.Unknown;
    LastTickedDecorator = 62;
    ActiveComponent = -1;
    
    TickInit = TickActive = false;

    Init(agent);
    

    // Skipped for a BAAutomation_BLAutomation agent, whose typed methods TickAgent calls directly.
    if(reflectAgent) ReflectForwards(agent);
            
}
internal BTAutomationT2(IAgent agent, ICollection collection) : this(agent, collection, true) { }
internal BTAutomationT2(BAAutomation_BLAutomation agent, ICollection collection) : this(agent, collection, false) { }
/// <summary>
/// Only node 2 is a leaf here. Node 1's first-tick state lives inside ref1.
/// </summary>
private bool init2 = true;
/// <summary>
/// Built with the parameterless constructor, so ref1 holds no agent of its own. Tick1 passes it
/// sender.ActiveAgent and sender.ActiveData on every call. The same instance persists across ticks,
/// which keeps its position while Tick1 returns Running.
/// </summary>
private BTAutomationT4 ref1 = new BTAutomationT4();
internal BTAutomationT2()
{
    Core.Init();
}
private static int[] sa = new int[3] { 44, 56, 60 };
public override Type LibraryActions { get { return typeof(BLAutomation.ActionType); } }
public override string Name { get { return "StartContract"; } }
public override string ToString() { return Name; }

/// <summary>
/// Component 1 is the ref1 node, so ActiveReferenceTree points at ref1 only while that node is
/// active.
/// </summary>
private void SetActiveComponent(int id)
{
ActiveComponent = id;
switch(id)
{
case 1: ActiveReferenceTree = ref1; break;
default: ActiveReferenceTree = null; break;
}
}

/// <summary>
/// ActiveAgent and ActiveData are valid only during Tick0, and ref1 reads them from here through
/// sender.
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
// A reset requested while ticking is replayed once TickActive is false.
if(ResetRequest) Reset(agent, sender, data);
return __result;
}
/// <summary>
/// If a tick is under way, this only flags the request for Tick to replay afterwards.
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
/// Besides Plant, this handles the two ids ref1's leaves send. For each, the order is forward, then
/// the typed agent method, then the agent's Tick. An init Failure skips the tick step.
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
	case (int)BLAutomation.ActionType.Plant:
		if(init)
		{
			if(AIFPlant != null) result = AIFPlant(sender);
			else if(sender.ActiveAgent is BAAutomation_BLAutomation) result = ((BAAutomation_BLAutomation)sender.ActiveAgent).InitPlantAction(sender);
			if(result == BehaveResult.Failure) break;
		}
		if(ATFPlant != null) result = ATFPlant(sender);
		else if(sender.ActiveAgent is BAAutomation_BLAutomation) result = ((BAAutomation_BLAutomation)sender.ActiveAgent).TickPlantAction(sender);
		else result = sender.ActiveAgent.Tick(sender);
		break;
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
	// Any other id, including one a reference tree sends that this tree lacks, logs an error and
	// fails.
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
/// Same fallback order as TickAgent. Unknown ids do nothing beyond setting and clearing the active
/// fields.
/// </summary>
public override void ResetAgent(int id, Tree sender, string stringParameter, float floatParameter)
{
ActiveID = id;
ActiveStringParameter = stringParameter;
ActiveFloatParameter = floatParameter;
switch(id)
{
case (int)BLAutomation.ActionType.Plant:
	if(ARFPlant != null) ARFPlant(sender);
	else if(sender.ActiveAgent is BAAutomation_BLAutomation) ((BAAutomation_BLAutomation)sender.ActiveAgent).ResetPlantAction(sender);
	else sender.ActiveAgent.Reset(sender);
	break;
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
/// Returns false for an id outside Plant and the two reference-tree actions. A null forward
/// restores the agent fallback.
/// </summary>
public override bool SetInitForward(int id, TickForward forward)
{
switch(id)
{
case (int)BLAutomation.ActionType.Plant:
AIFPlant = forward;
break;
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
public override bool SetTickForward(int id, TickForward forward)
{
switch(id)
{
case (int)BLAutomation.ActionType.Plant:
ATFPlant = forward;
break;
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
public override bool SetResetForward(int id, ResetForward forward)
{
switch(id)
{
case (int)BLAutomation.ActionType.Plant:
ARFPlant = forward;
break;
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
/// One base call per action this tree dispatches, including the two reached through ref1. A null
/// target does nothing.
/// </summary>
public override void ReflectForwards(object target)
{
if(target != null)
{
ReflectForwards(target, (int)BLAutomation.ActionType.Plant, "PlantAction");
ReflectForwards(target, (int)BLAutomation.ActionType.SelectVTStartContract, "SelectVTStartContractAction");
ReflectForwards(target, (int)BLAutomation.ActionType.TestStartContract, "TestStartContractAction");
}
}

#region Components
/// <summary>
/// idx0 holds the next child to tick. rst0 marks that the sequence has run since its last reset.
/// </summary>
private int idx0 = 0; private bool rst0 = false;
/// <summary>
/// Sequence node: the reference tree Tick1, then Tick2 (44). A child success advances idx0
/// and returns Running, so the next child runs on the following tick.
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
	Reset0(sender); return BehaveResult.Success;
}
switch(__result)
{
case BehaveResult.Success:
	// Example: ref1 succeeds on tick one, so idx0 becomes 1 and Running is returned. Plant runs
	// from tick two, and its Success makes idx0 2, which resets and returns Success.
	if(++idx0 >= 2)
    {
	Reset0(sender); return BehaveResult.Success;
	}
	return BehaveResult.Running;

// A failure from ref1 or Plant resets both children that ran and restarts the sequence at ref1.
case BehaveResult.Failure:
	Reset0(sender); return BehaveResult.Failure;
}
return BehaveResult.Running;
}
private void Reset0(Tree sender)
{
// Does nothing unless the sequence ran, so a fresh tree never resets ref1 or Plant.
if(!rst0) return; idx0 = 0;
Reset1(sender);
Reset2(sender);
rst0 = false;
}
private bool rst1 = false;
private BehaveResult Tick1(Tree sender)
{
rst1 = true; SetActiveComponent(1);

// ref1 gets this call's sender, so its leaves dispatch through it. The agent and data are read
// from sender, which is mid-tick here.
switch(ref1.Tick(sender.ActiveAgent, sender, sender.ActiveData))
{
case BehaveResult.Success:
	// Either outcome resets ref1, so a later pass through the sequence ticks ref1 from its own
	// start.
	Reset1(sender); return BehaveResult.Success;
case BehaveResult.Failure:
	Reset1(sender); return BehaveResult.Failure;
}
return BehaveResult.Running;
}
private void Reset1(Tree sender)
{
if(!rst1) return;
// ref1 has finished its own Tick by the time this runs, so ref1's Reset is not deferred.
ref1.Reset(sender.ActiveAgent, sender, sender.ActiveData);
rst1 = false;
}
private bool rst2 = false;
private BehaveResult Tick2(Tree sender)
{
rst2 = true; SetActiveComponent(2);

// Plant runs only after ref1 succeeded. It is dispatched through sender like any leaf.
BehaveResult __result = sender.TickAgent((int)BLAutomation.ActionType.Plant, init2, sender, string.Empty, 0.0f); sender.LastTickedAction = (int)BLAutomation.ActionType.Plant; sender.LastTicked = (int)BLAutomation.ActionType.Plant;
// Running keeps init2 false, so Plant's init hook runs only on the first tick of each run.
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
// Restores init2 before the reset hook, so the next run starts with the init step.
init2 = true;
sender.ResetAgent((int)BLAutomation.ActionType.Plant, sender, string.Empty, 0.0f);
rst2 = false;
}
#endregion
}
