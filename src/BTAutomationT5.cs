/*
 * Runs the behaviour tree named VillageTrades by walking a fixed graph of numbered nodes, each
 * with its own Tick and Reset method. The public Tick enters at Tick2, which runs two branches
 * side by side. The first loops over fulfilled trades. The second runs ShouldRecalculateTrades and
 * then a nested BTAutomationT9 tree, runs CreateActions, and runs ForceTradeRecalculation when
 * HasVTAction fails. Leaf nodes call TickAgent on the sender tree, which sends each action id to a
 * registered forward delegate or else to a typed or generic agent method. Per-node flags carry
 * progress between ticks: init flags decide whether an action's init step runs, rst flags mark
 * nodes that need resetting, and comp and idx fields record which children of parallel and
 * sequence nodes are done.
 */
using Behave;
using Behave.Runtime;
using System.Collections.Generic;


/// <summary>
/// All progress lives in instance fields that persist across ticks, so ticking one instance for two
/// different agents would mix their progress. ActiveAgent, ActiveData, ResetRequest and the other
/// Active fields are inherited from Tree.
/// </summary>
public class BTAutomationT5 : Behave.Runtime.Tree
{
	/// <summary>
	/// Sets the idle values that Reset also restores: ActiveContext 21, LastTickedDecorator 62,
	/// last ticked action Unknown and no active component. It then binds the agent through the base
	/// Init and, if asked, reflects forwards from the agent object.
	/// </summary>
	internal BTAutomationT5(Behave.Runtime.IAgent agent, Behave.Runtime.ICollection  collection, bool reflectAgent): base()
	{
		Behave.Runtime.Core.Init();
		ActiveCollection = collection;
		ActiveContext = 21;
		LastTickedAction = LastTicked = ActiveID = (int)BLAutomation.ActionType.Unknown;
		LastTickedDecorator = 62;
		ActiveComponent = -1;
		TickInit = TickActive = false;
		Init(agent);
		// The IAgent overload passes true. The BAAutomation_BLAutomation overload passes false,
		// because TickAgent and ResetAgent already call that type's methods directly when no
		// forward is set.
		if(reflectAgent)
		{
			ReflectForwards(agent);
		}
	}
	internal BTAutomationT5(Behave.Runtime.IAgent agent, Behave.Runtime.ICollection  collection): this(agent, collection, true)
	{
	}
	internal BTAutomationT5(BAAutomation_BLAutomation agent, Behave.Runtime.ICollection  collection): this(agent, collection, false)
	{
	}
	/// <summary>
	/// Each initN is true when the matching leaf's next TickAgent call must run the action's init
	/// step. A leaf clears it while its action returns Running and sets it again on completion or
	/// reset.
	/// </summary>
	private bool init0 = true, init1 = true, init5 = true;
	/// <summary>
	/// The nested tree ticked by node 6. It is created per instance, so each instance keeps its own
	/// sub-tree progress.
	/// </summary>
	private BTAutomationT9 ref6 =new BTAutomationT9();
	private bool init7 = true, init8 = true, init13 = true, init14 = true;
	/// <summary>
	/// Only initialises the runtime. No agent is bound, no forwards are reflected, and the idle
	/// values assigned by the other constructors are not assigned here.
	/// </summary>
	internal BTAutomationT5(): base()
	{
		Behave.Runtime.Core.Init();
	}
	private static int[] sa = new int[7]{23, 34, 35, 36, 38, 53, 58};
	/// <summary>
	/// Override delegates, three per action: AIF runs the init step, ATF the tick step and ARF the
	/// reset step. A null field makes TickAgent or ResetAgent fall back to the agent's own methods.
	/// </summary>
	private Behave.Runtime.TickForward AIFAnyFulfilledTrades; 
	private Behave.Runtime.TickForward ATFAnyFulfilledTrades; 
	private Behave.Runtime.ResetForward ARFAnyFulfilledTrades; 
	private Behave.Runtime.TickForward AIFCreateActions; 
	private Behave.Runtime.TickForward ATFCreateActions; 
	private Behave.Runtime.ResetForward ARFCreateActions; 
	private Behave.Runtime.TickForward AIFFihishFulfilledTrade; 
	private Behave.Runtime.TickForward ATFFihishFulfilledTrade; 
	private Behave.Runtime.ResetForward ARFFihishFulfilledTrade; 
	private Behave.Runtime.TickForward AIFForceTradeRecalculation; 
	private Behave.Runtime.TickForward ATFForceTradeRecalculation; 
	private Behave.Runtime.ResetForward ARFForceTradeRecalculation; 
	private Behave.Runtime.TickForward AIFHasVTAction; 
	private Behave.Runtime.TickForward ATFHasVTAction; 
	private Behave.Runtime.ResetForward ARFHasVTAction; 
	private Behave.Runtime.TickForward AIFSelectRandomTrade; 
	private Behave.Runtime.TickForward ATFSelectRandomTrade; 
	private Behave.Runtime.ResetForward ARFSelectRandomTrade; 
	private Behave.Runtime.TickForward AIFShouldRecalculateTrades; 
	private Behave.Runtime.TickForward ATFShouldRecalculateTrades; 
	private Behave.Runtime.ResetForward ARFShouldRecalculateTrades;
	/// <summary>
	/// Reports the enum whose values are the action ids handled by TickAgent, ResetAgent and the
	/// forward setters.
	/// </summary>
	public override System.Type LibraryActions
	{
		get
		{
			return typeof(BLAutomation.ActionType);
		}
	}
	public override string Name
	{
		get
		{
			return "VillageTrades";
		}
	}
	public override string ToString()
	{
		return Name;
	}
	
	/// <summary>
	/// ActiveReferenceTree points at ref6 only while node 6 is the active component. Entering any
	/// other node clears it.
	/// </summary>
	private  void SetActiveComponent(int id)
	{
		ActiveComponent = id;
		switch(id)
		{
			case 6: ActiveReferenceTree = ref6; break;
			default: ActiveReferenceTree = null; break;
		}
	}
	
	/// <summary>
	/// Publishes agent and data on the tree and stamps LastTickTime for the length of one pass from
	/// the root node Tick2, then clears them. Leaves read the agent through sender.ActiveAgent, so
	/// when this tree is its own sender the agent is reachable only during this call.
	/// </summary>
	public override Behave.Runtime.BehaveResult Tick(Behave.Runtime.IAgent agent, Behave.Runtime.Tree sender, object data)
	{
		TickActive = true;
		ActiveAgent = agent;
		ActiveData = data;
		LastTickTime = Behave.Runtime.Resources.Time;
		 Behave.Runtime.BehaveResult returnValue = Tick2( sender);
		ActiveData = null;
		ActiveAgent = null;
		TickActive = false;
		// A Reset requested while the pass was running was only recorded. It is carried out here,
		// after TickActive is false, so node flags are not cleared underneath a running walk.
		if(ResetRequest)
		{
			Reset(agent, sender, data);
		}
		return returnValue;
	}
	
	/// <summary>
	/// Resets every node ticked since its last reset by starting at Reset2, then restores the idle
	/// values the constructor set.
	/// </summary>
	public override void Reset(Behave.Runtime.IAgent agent, Behave.Runtime.Tree sender, object data)
	{
		// A reset called from inside a tick is deferred to the end of Tick instead of running now.
		if(TickActive)
		{
			ResetRequest = true;
			return;
		}
		ResetRequest = false;
		ActiveAgent = agent;
		ActiveData = data;
		Reset2( sender);
		ActiveData = null;
		ActiveAgent = null;
		
		LastTickedAction = LastTicked = (int)BLAutomation.ActionType.Unknown;
		LastTickedDecorator = 62;
		ActiveContext = 21;
	}
	
	/// <summary>
	/// Runs one action step for a leaf: the init step first when init is true, then the tick step,
	/// and returns the action's status. ActiveID, TickInit, ActiveStringParameter and
	/// ActiveFloatParameter hold the arguments only for the length of the call.
	/// </summary>
	public override Behave.Runtime.BehaveResult TickAgent(int id, bool init, Behave.Runtime.Tree sender, string stringParameter, float floatParameter)
	{
		 Behave.Runtime.BehaveResult returnValue = Behave.Runtime.BehaveResult.Success;
		ActiveID = id;
		TickInit = init;
		ActiveStringParameter = stringParameter;
		ActiveFloatParameter = floatParameter;
		// Every case picks handlers in the same order. A forward delegate set through
		// SetInitForward or SetTickForward comes first. Next come the typed methods of a
		// BAAutomation_BLAutomation agent, and, for the tick step only, the generic IAgent.Tick.
		switch(id)
		{
				case (int)BLAutomation.ActionType.AnyFulfilledTrades:
				{
					// If no init forward exists and the agent is not BAAutomation_BLAutomation, no
					// init step runs and returnValue stays Success, so the tick step still
					// follows.
					if(init)
					{
						if(AIFAnyFulfilledTrades != null)
						{
							returnValue = AIFAnyFulfilledTrades(sender);
						}
						else if(sender.ActiveAgent is BAAutomation_BLAutomation)
						{
							returnValue = ((BAAutomation_BLAutomation)sender.ActiveAgent).InitAnyFulfilledTradesAction(sender);
						}
						// A failed init skips the tick step and returns Failure. Success or
						// Running from init both go on to the tick step in the same call.
						if(returnValue == Behave.Runtime.BehaveResult.Failure)
						{
							break;
						}
					}
					if(ATFAnyFulfilledTrades != null)
					{
						returnValue = ATFAnyFulfilledTrades(sender);
					}
					else if(sender.ActiveAgent is BAAutomation_BLAutomation)
					{
						returnValue = ((BAAutomation_BLAutomation)sender.ActiveAgent).TickAnyFulfilledTradesAction(sender);
					}
					else
					{
						// The generic call receives no action id as an argument; the id is only
						// available through ActiveID set above.
						returnValue = sender.ActiveAgent.Tick(sender);
					}
					break;
				}
				case (int)BLAutomation.ActionType.SelectRandomTrade:
				{
					if(init)
					{
						if(AIFSelectRandomTrade != null)
						{
							returnValue = AIFSelectRandomTrade(sender);
						}
						else if(sender.ActiveAgent is BAAutomation_BLAutomation)
						{
							returnValue = ((BAAutomation_BLAutomation)sender.ActiveAgent).InitSelectRandomTradeAction(sender);
						}
						if(returnValue == Behave.Runtime.BehaveResult.Failure)
						{
							break;
						}
					}
					if(ATFSelectRandomTrade != null)
					{
						returnValue = ATFSelectRandomTrade(sender);
					}
					else if(sender.ActiveAgent is BAAutomation_BLAutomation)
					{
						returnValue = ((BAAutomation_BLAutomation)sender.ActiveAgent).TickSelectRandomTradeAction(sender);
					}
					else
					{
						returnValue = sender.ActiveAgent.Tick(sender);
					}
					break;
				}
				case (int)BLAutomation.ActionType.ShouldRecalculateTrades:
				{
					if(init)
					{
						if(AIFShouldRecalculateTrades != null)
						{
							returnValue = AIFShouldRecalculateTrades(sender);
						}
						else if(sender.ActiveAgent is BAAutomation_BLAutomation)
						{
							returnValue = ((BAAutomation_BLAutomation)sender.ActiveAgent).InitShouldRecalculateTradesAction(sender);
						}
						if(returnValue == Behave.Runtime.BehaveResult.Failure)
						{
							break;
						}
					}
					if(ATFShouldRecalculateTrades != null)
					{
						returnValue = ATFShouldRecalculateTrades(sender);
					}
					else if(sender.ActiveAgent is BAAutomation_BLAutomation)
					{
						returnValue = ((BAAutomation_BLAutomation)sender.ActiveAgent).TickShouldRecalculateTradesAction(sender);
					}
					else
					{
						returnValue = sender.ActiveAgent.Tick(sender);
					}
					break;
				}
				case (int)BLAutomation.ActionType.CreateActions:
				{
					if(init)
					{
						if(AIFCreateActions != null)
						{
							returnValue = AIFCreateActions(sender);
						}
						else if(sender.ActiveAgent is BAAutomation_BLAutomation)
						{
							returnValue = ((BAAutomation_BLAutomation)sender.ActiveAgent).InitCreateActionsAction(sender);
						}
						if(returnValue == Behave.Runtime.BehaveResult.Failure)
						{
							break;
						}
					}
					if(ATFCreateActions != null)
					{
						returnValue = ATFCreateActions(sender);
					}
					else if(sender.ActiveAgent is BAAutomation_BLAutomation)
					{
						returnValue = ((BAAutomation_BLAutomation)sender.ActiveAgent).TickCreateActionsAction(sender);
					}
					else
					{
						returnValue = sender.ActiveAgent.Tick(sender);
					}
					break;
				}
				case (int)BLAutomation.ActionType.FihishFulfilledTrade:
				{
					if(init)
					{
						if(AIFFihishFulfilledTrade != null)
						{
							returnValue = AIFFihishFulfilledTrade(sender);
						}
						else if(sender.ActiveAgent is BAAutomation_BLAutomation)
						{
							returnValue = ((BAAutomation_BLAutomation)sender.ActiveAgent).InitFihishFulfilledTradeAction(sender);
						}
						if(returnValue == Behave.Runtime.BehaveResult.Failure)
						{
							break;
						}
					}
					if(ATFFihishFulfilledTrade != null)
					{
						returnValue = ATFFihishFulfilledTrade(sender);
					}
					else if(sender.ActiveAgent is BAAutomation_BLAutomation)
					{
						returnValue = ((BAAutomation_BLAutomation)sender.ActiveAgent).TickFihishFulfilledTradeAction(sender);
					}
					else
					{
						returnValue = sender.ActiveAgent.Tick(sender);
					}
					break;
				}
				case (int)BLAutomation.ActionType.ForceTradeRecalculation:
				{
					if(init)
					{
						if(AIFForceTradeRecalculation != null)
						{
							returnValue = AIFForceTradeRecalculation(sender);
						}
						else if(sender.ActiveAgent is BAAutomation_BLAutomation)
						{
							returnValue = ((BAAutomation_BLAutomation)sender.ActiveAgent).InitForceTradeRecalculationAction(sender);
						}
						if(returnValue == Behave.Runtime.BehaveResult.Failure)
						{
							break;
						}
					}
					if(ATFForceTradeRecalculation != null)
					{
						returnValue = ATFForceTradeRecalculation(sender);
					}
					else if(sender.ActiveAgent is BAAutomation_BLAutomation)
					{
						returnValue = ((BAAutomation_BLAutomation)sender.ActiveAgent).TickForceTradeRecalculationAction(sender);
					}
					else
					{
						returnValue = sender.ActiveAgent.Tick(sender);
					}
					break;
				}
				case (int)BLAutomation.ActionType.HasVTAction:
				{
					if(init)
					{
						if(AIFHasVTAction != null)
						{
							returnValue = AIFHasVTAction(sender);
						}
						else if(sender.ActiveAgent is BAAutomation_BLAutomation)
						{
							returnValue = ((BAAutomation_BLAutomation)sender.ActiveAgent).InitHasVTActionAction(sender);
						}
						if(returnValue == Behave.Runtime.BehaveResult.Failure)
						{
							break;
						}
					}
					if(ATFHasVTAction != null)
					{
						returnValue = ATFHasVTAction(sender);
					}
					else if(sender.ActiveAgent is BAAutomation_BLAutomation)
					{
						returnValue = ((BAAutomation_BLAutomation)sender.ActiveAgent).TickHasVTActionAction(sender);
					}
					else
					{
						returnValue = sender.ActiveAgent.Tick(sender);
					}
					break;
				}
				// An id outside the seven actions is logged and fails the leaf instead of
				// throwing.
				default:
				{
					Behave.Runtime.Resources.LogError("Tree evaluation error: Invalid ID: " + id);
					returnValue = Behave.Runtime.BehaveResult.Failure;
					break;
				}
		}
		// Cleared on every exit from the switch, including the failed-init break, so later code
		// sees no stale action id or parameters.
		ActiveID = (int)BLAutomation.ActionType.Unknown;
		ActiveStringParameter = string.Empty;
		ActiveFloatParameter = 0.0f;
		return returnValue;
	}
	
	/// <summary>
	/// Mirrors TickAgent for the reset step: reset forward first, then the typed agent method, then
	/// IAgent.Reset. It has no default case, so an unknown id does nothing beyond setting and
	/// clearing the Active fields.
	/// </summary>
	public override void ResetAgent(int id, Behave.Runtime.Tree sender, string stringParameter, float floatParameter)
	{
		ActiveID = id;
		ActiveStringParameter = stringParameter;
		ActiveFloatParameter = floatParameter;
		switch(id)
		{
				case (int)BLAutomation.ActionType.AnyFulfilledTrades:
				{
					if(ARFAnyFulfilledTrades != null)
					{
						ARFAnyFulfilledTrades(sender);
					}
					else if(sender.ActiveAgent is BAAutomation_BLAutomation)
					{
						((BAAutomation_BLAutomation)sender.ActiveAgent).ResetAnyFulfilledTradesAction(sender);
					}
					else
					{
						sender.ActiveAgent.Reset(sender);
					}
					break;
				}
				case (int)BLAutomation.ActionType.SelectRandomTrade:
				{
					if(ARFSelectRandomTrade != null)
					{
						ARFSelectRandomTrade(sender);
					}
					else if(sender.ActiveAgent is BAAutomation_BLAutomation)
					{
						((BAAutomation_BLAutomation)sender.ActiveAgent).ResetSelectRandomTradeAction(sender);
					}
					else
					{
						sender.ActiveAgent.Reset(sender);
					}
					break;
				}
				case (int)BLAutomation.ActionType.ShouldRecalculateTrades:
				{
					if(ARFShouldRecalculateTrades != null)
					{
						ARFShouldRecalculateTrades(sender);
					}
					else if(sender.ActiveAgent is BAAutomation_BLAutomation)
					{
						((BAAutomation_BLAutomation)sender.ActiveAgent).ResetShouldRecalculateTradesAction(sender);
					}
					else
					{
						sender.ActiveAgent.Reset(sender);
					}
					break;
				}
				case (int)BLAutomation.ActionType.CreateActions:
				{
					if(ARFCreateActions != null)
					{
						ARFCreateActions(sender);
					}
					else if(sender.ActiveAgent is BAAutomation_BLAutomation)
					{
						((BAAutomation_BLAutomation)sender.ActiveAgent).ResetCreateActionsAction(sender);
					}
					else
					{
						sender.ActiveAgent.Reset(sender);
					}
					break;
				}
				case (int)BLAutomation.ActionType.FihishFulfilledTrade:
				{
					if(ARFFihishFulfilledTrade != null)
					{
						ARFFihishFulfilledTrade(sender);
					}
					else if(sender.ActiveAgent is BAAutomation_BLAutomation)
					{
						((BAAutomation_BLAutomation)sender.ActiveAgent).ResetFihishFulfilledTradeAction(sender);
					}
					else
					{
						sender.ActiveAgent.Reset(sender);
					}
					break;
				}
				case (int)BLAutomation.ActionType.ForceTradeRecalculation:
				{
					if(ARFForceTradeRecalculation != null)
					{
						ARFForceTradeRecalculation(sender);
					}
					else if(sender.ActiveAgent is BAAutomation_BLAutomation)
					{
						((BAAutomation_BLAutomation)sender.ActiveAgent).ResetForceTradeRecalculationAction(sender);
					}
					else
					{
						sender.ActiveAgent.Reset(sender);
					}
					break;
				}
				case (int)BLAutomation.ActionType.HasVTAction:
				{
					if(ARFHasVTAction != null)
					{
						ARFHasVTAction(sender);
					}
					else if(sender.ActiveAgent is BAAutomation_BLAutomation)
					{
						((BAAutomation_BLAutomation)sender.ActiveAgent).ResetHasVTActionAction(sender);
					}
					else
					{
						sender.ActiveAgent.Reset(sender);
					}
					break;
				}
		}
		ActiveID = (int)BLAutomation.ActionType.Unknown;
		ActiveStringParameter = string.Empty;
		ActiveFloatParameter = 0.0f;
	}
	
	/// <summary>
	/// Stores the init override for one action, or removes it when forward is null. It returns
	/// false only for an id outside the seven actions, leaving every field unchanged.
	/// </summary>
	public override bool SetInitForward(int id, Behave.Runtime.TickForward forward)
	{
		switch(id)
		{
				case (int)BLAutomation.ActionType.AnyFulfilledTrades:
				{
					AIFAnyFulfilledTrades = forward;
					break;
				}
				case (int)BLAutomation.ActionType.SelectRandomTrade:
				{
					AIFSelectRandomTrade = forward;
					break;
				}
				case (int)BLAutomation.ActionType.ShouldRecalculateTrades:
				{
					AIFShouldRecalculateTrades = forward;
					break;
				}
				case (int)BLAutomation.ActionType.CreateActions:
				{
					AIFCreateActions = forward;
					break;
				}
				case (int)BLAutomation.ActionType.FihishFulfilledTrade:
				{
					AIFFihishFulfilledTrade = forward;
					break;
				}
				case (int)BLAutomation.ActionType.ForceTradeRecalculation:
				{
					AIFForceTradeRecalculation = forward;
					break;
				}
				case (int)BLAutomation.ActionType.HasVTAction:
				{
					AIFHasVTAction = forward;
					break;
				}
				default:
				{
					return false;
				}
		}
		return true;
	}
	
	/// <summary>
	/// Same contract as SetInitForward, for the tick step read by TickAgent.
	/// </summary>
	public override bool SetTickForward(int id, Behave.Runtime.TickForward forward)
	{
		switch(id)
		{
				case (int)BLAutomation.ActionType.AnyFulfilledTrades:
				{
					ATFAnyFulfilledTrades = forward;
					break;
				}
				case (int)BLAutomation.ActionType.SelectRandomTrade:
				{
					ATFSelectRandomTrade = forward;
					break;
				}
				case (int)BLAutomation.ActionType.ShouldRecalculateTrades:
				{
					ATFShouldRecalculateTrades = forward;
					break;
				}
				case (int)BLAutomation.ActionType.CreateActions:
				{
					ATFCreateActions = forward;
					break;
				}
				case (int)BLAutomation.ActionType.FihishFulfilledTrade:
				{
					ATFFihishFulfilledTrade = forward;
					break;
				}
				case (int)BLAutomation.ActionType.ForceTradeRecalculation:
				{
					ATFForceTradeRecalculation = forward;
					break;
				}
				case (int)BLAutomation.ActionType.HasVTAction:
				{
					ATFHasVTAction = forward;
					break;
				}
				default:
				{
					return false;
				}
		}
		return true;
	}
	
	/// <summary>
	/// Same contract as SetInitForward, for the reset step read by ResetAgent.
	/// </summary>
	public override bool SetResetForward(int id, Behave.Runtime.ResetForward forward)
	{
		switch(id)
		{
				case (int)BLAutomation.ActionType.AnyFulfilledTrades:
				{
					ARFAnyFulfilledTrades = forward;
					break;
				}
				case (int)BLAutomation.ActionType.SelectRandomTrade:
				{
					ARFSelectRandomTrade = forward;
					break;
				}
				case (int)BLAutomation.ActionType.ShouldRecalculateTrades:
				{
					ARFShouldRecalculateTrades = forward;
					break;
				}
				case (int)BLAutomation.ActionType.CreateActions:
				{
					ARFCreateActions = forward;
					break;
				}
				case (int)BLAutomation.ActionType.FihishFulfilledTrade:
				{
					ARFFihishFulfilledTrade = forward;
					break;
				}
				case (int)BLAutomation.ActionType.ForceTradeRecalculation:
				{
					ARFForceTradeRecalculation = forward;
					break;
				}
				case (int)BLAutomation.ActionType.HasVTAction:
				{
					ARFHasVTAction = forward;
					break;
				}
				default:
				{
					return false;
				}
		}
		return true;
	}
	
	/// <summary>
	/// Hands each of the seven action ids, with its method-name suffix, to the base
	/// ReflectForwards. A null target is ignored.
	/// </summary>
	public override void ReflectForwards(object target)
	{
		if(target != null)
		{
			base.ReflectForwards(target, (int)BLAutomation.ActionType.AnyFulfilledTrades, "AnyFulfilledTradesAction");
			base.ReflectForwards(target, (int)BLAutomation.ActionType.CreateActions, "CreateActionsAction");
			base.ReflectForwards(target, (int)BLAutomation.ActionType.FihishFulfilledTrade, "FihishFulfilledTradeAction");
			base.ReflectForwards(target, (int)BLAutomation.ActionType.ForceTradeRecalculation, "ForceTradeRecalculationAction");
			base.ReflectForwards(target, (int)BLAutomation.ActionType.HasVTAction, "HasVTActionAction");
			base.ReflectForwards(target, (int)BLAutomation.ActionType.SelectRandomTrade, "SelectRandomTradeAction");
			base.ReflectForwards(target, (int)BLAutomation.ActionType.ShouldRecalculateTrades, "ShouldRecalculateTradesAction");
		}
	}

	 /// <summary>
	 /// Leaf for FihishFulfilledTrade. It records the action as last ticked on sender and keeps
	 /// init0 false while Running, so the next tick continues without re-initialising. It resets
	 /// itself on Success or Failure, so the action's reset step runs once per completion.
	 /// </summary>
	 private Behave.Runtime.BehaveResult Tick0( Behave.Runtime.Tree sender)
	 {
		 Behave.Runtime.BehaveResult returnValue;
		// Set before ticking so Reset0 knows there is agent state to undo. Reset0 does nothing
		// while rst0 is false, which makes repeated resets from parent nodes harmless.
		rst0 = true;
		SetActiveComponent(0);
		returnValue = sender.TickAgent( (int)BLAutomation.ActionType.FihishFulfilledTrade, init0, sender, string.Empty, 0.0f);
		sender.LastTickedAction = sender.LastTicked = (int)BLAutomation.ActionType.FihishFulfilledTrade;
		init0 = (returnValue != Behave.Runtime.BehaveResult.Running);
		switch(returnValue)
		{
			case Behave.Runtime.BehaveResult.Running: return Behave.Runtime.BehaveResult.Running;
			case Behave.Runtime.BehaveResult.Success:
			{
				Reset0(sender);
				return Behave.Runtime.BehaveResult.Success;
			}
			case Behave.Runtime.BehaveResult.Failure:
			{
				Reset0(sender);
				return Behave.Runtime.BehaveResult.Failure;
			}
		}
		 return  Behave.Runtime.BehaveResult.Running;
	}
	  private bool rst0 = false;
	 /// <summary>
	 /// Example: Tick0 returns Success and calls Reset0, which clears rst0. Tick3 then calls Reset0
	 /// again, which returns at once, so ResetAgent runs only once.
	 /// </summary>
	 private void Reset0( Behave.Runtime.Tree sender)
	 {
		if(!rst0)
		{
			return;
		}
		init0 = true;
		sender.ResetAgent( (int)BLAutomation.ActionType.FihishFulfilledTrade, sender, string.Empty, 0.0f);
		rst0 = false;
	}
	 /// <summary>
	 /// Same leaf pattern as Tick0, for AnyFulfilledTrades, acting as the gate at the start of node
	 /// 4.
	 /// </summary>
	 private Behave.Runtime.BehaveResult Tick1( Behave.Runtime.Tree sender)
	 {
		 Behave.Runtime.BehaveResult returnValue;
		rst1 = true;
		SetActiveComponent(1);
		returnValue = sender.TickAgent( (int)BLAutomation.ActionType.AnyFulfilledTrades, init1, sender, string.Empty, 0.0f);
		sender.LastTickedAction = sender.LastTicked = (int)BLAutomation.ActionType.AnyFulfilledTrades;
		init1 = (returnValue != Behave.Runtime.BehaveResult.Running);
		switch(returnValue)
		{
			case Behave.Runtime.BehaveResult.Running: return Behave.Runtime.BehaveResult.Running;
			case Behave.Runtime.BehaveResult.Success:
			{
				Reset1(sender);
				return Behave.Runtime.BehaveResult.Success;
			}
			case Behave.Runtime.BehaveResult.Failure:
			{
				Reset1(sender);
				return Behave.Runtime.BehaveResult.Failure;
			}
		}
		 return  Behave.Runtime.BehaveResult.Running;
	}
	  private bool rst1 = false;
	 private void Reset1( Behave.Runtime.Tree sender)
	 {
		if(!rst1)
		{
			return;
		}
		init1 = true;
		sender.ResetAgent( (int)BLAutomation.ActionType.AnyFulfilledTrades, sender, string.Empty, 0.0f);
		rst1 = false;
	}
	 /// <summary>
	 /// Root node: a parallel that keeps ticking node 4 and node 11 until each returns something
	 /// other than Running, then resets and reports Success. A child Failure counts as done too, so
	 /// this node returns only Running or Success.
	 /// </summary>
	 private Behave.Runtime.BehaveResult Tick2( Behave.Runtime.Tree sender)
	 {
		rst2 = true;
		SetActiveComponent(2);
		if( !comp2_0)
		{
			// A finished branch is not ticked again until Reset2 clears its flag, while the other
			// branch keeps running on later ticks.
			comp2_0 = (Tick4(sender) != Behave.Runtime.BehaveResult.Running);
		}
		if( !comp2_1)
		{
			comp2_1 = (Tick11(sender) != Behave.Runtime.BehaveResult.Running);
		}
		if( comp2_0 && comp2_1)
		{
			Reset2(sender);
			return Behave.Runtime.BehaveResult.Success;
		}
		return Behave.Runtime.BehaveResult.Running;
	}
	  /// <summary>
	  /// comp2_0 tracks node 4 and comp2_1 tracks node 11. Both false means neither branch has
	  /// finished in the current round.
	  /// </summary>
	  private bool comp2_0 = false, comp2_1 = false;
	 private bool rst2 = false;
	 /// <summary>
	 /// Clears the completion flags and then resets both children, so the next Tick2 starts both
	 /// branches again.
	 /// </summary>
	 private void Reset2( Behave.Runtime.Tree sender)
	 {
		if(!rst2)
		{
			return;
		}
		comp2_0 = false;
		comp2_1 = false;
		Reset4(sender);
		Reset11(sender);
		rst2 = false;
	}
	 /// <summary>
	 /// Loop over fulfilled trades: finishes one trade with node 0, then asks node 5 whether any
	 /// remain. If node 5 succeeds, node 3 resets itself and returns Running so the next tick
	 /// starts another round. If node 5 fails, the loop ends with node 0's result.
	 /// </summary>
	 private Behave.Runtime.BehaveResult Tick3( Behave.Runtime.Tree sender)
	 {
		 Behave.Runtime.BehaveResult returnValue;
		rst3 = true;
		SetActiveComponent(3);
		returnValue = Tick0(sender);
		// Running from node 0 is passed up unchanged, and node 5 is not ticked in that pass.
		switch(returnValue)
		{
			case Behave.Runtime.BehaveResult.Failure:
			case Behave.Runtime.BehaveResult.Success:
			{
				// Node 0 already reset itself on completion, so this call returns at once because
				// of the rst0 guard.
				Reset0(sender);
				break;
			}
			default:
			{
				return returnValue;
			}
		}
		switch(Tick5(sender))
		{
			case Behave.Runtime.BehaveResult.Success:
			{
				Reset3(sender);
				// Trace: node 0 succeeds, node 5 succeeds, Reset3 runs and Running is returned. On
				// the next tick, node 4 calls node 1 again and, if it succeeds, re-enters here at
				// node 0.
				return Behave.Runtime.BehaveResult.Running;
			}
			case Behave.Runtime.BehaveResult.Running:
			{
				return Behave.Runtime.BehaveResult.Running;
			}
			// returnValue still holds node 0's status, so when node 5 fails the loop returns
			// Success or Failure depending on the last finished trade.
			default:
			{
				Reset3(sender);
				return returnValue;
			}
		}
	}
	 private bool rst3 = false;
	 private void Reset3( Behave.Runtime.Tree sender)
	 {
		if(!rst3)
		{
			return;
		}
		Reset0(sender);
		Reset5(sender);
		rst3 = false;
	}
	 /// <summary>
	 /// Sequence gate: node 1 must succeed before node 3 runs. Node 4 keeps no record of that
	 /// success, so node 1 is ticked again on every call, including while node 3 is looping.
	 /// </summary>
	 private Behave.Runtime.BehaveResult Tick4( Behave.Runtime.Tree sender)
	 {
		rst4 = true;
		SetActiveComponent(4);
		switch(Tick1(sender))
		{
			case Behave.Runtime.BehaveResult.Failure:
			{
				Reset4(sender);
				return Behave.Runtime.BehaveResult.Failure;
			}
			case Behave.Runtime.BehaveResult.Running:
			{
				return Behave.Runtime.BehaveResult.Running;
			}
		}
		// Node 3's status becomes node 4's status, so node 4 stays Running as long as the loop
		// keeps finding fulfilled trades.
		return Tick3(sender);
	}
	 private bool rst4 = false;
	 /// <summary>
	 /// Resets the loop before the gate, the reverse of the tick order.
	 /// </summary>
	 private void Reset4( Behave.Runtime.Tree sender)
	 {
		if(!rst4)
		{
			return;
		}
		Reset3(sender);
		Reset1(sender);
		rst4 = false;
	}
	 /// <summary>
	 /// Second AnyFulfilledTrades leaf with its own init5 and rst5, so its init and reset state is
	 /// independent of node 1.
	 /// </summary>
	 private Behave.Runtime.BehaveResult Tick5( Behave.Runtime.Tree sender)
	 {
		 Behave.Runtime.BehaveResult returnValue;
		rst5 = true;
		SetActiveComponent(5);
		returnValue = sender.TickAgent( (int)BLAutomation.ActionType.AnyFulfilledTrades, init5, sender, string.Empty, 0.0f);
		sender.LastTickedAction = sender.LastTicked = (int)BLAutomation.ActionType.AnyFulfilledTrades;
		init5 = (returnValue != Behave.Runtime.BehaveResult.Running);
		switch(returnValue)
		{
			case Behave.Runtime.BehaveResult.Running: return Behave.Runtime.BehaveResult.Running;
			case Behave.Runtime.BehaveResult.Success:
			{
				Reset5(sender);
				return Behave.Runtime.BehaveResult.Success;
			}
			case Behave.Runtime.BehaveResult.Failure:
			{
				Reset5(sender);
				return Behave.Runtime.BehaveResult.Failure;
			}
		}
		 return  Behave.Runtime.BehaveResult.Running;
	}
	  private bool rst5 = false;
	 private void Reset5( Behave.Runtime.Tree sender)
	 {
		if(!rst5)
		{
			return;
		}
		init5 = true;
		sender.ResetAgent( (int)BLAutomation.ActionType.AnyFulfilledTrades, sender, string.Empty, 0.0f);
		rst5 = false;
	}
	 /// <summary>
	 /// Runs the nested tree as one node, passing on sender's agent and data, and resets it once it
	 /// completes. Any status other than Success or Failure is reported as Running.
	 /// </summary>
	 private Behave.Runtime.BehaveResult Tick6( Behave.Runtime.Tree sender)
	 {
		rst6 = true;
		SetActiveComponent(6);
		switch(ref6.Tick(sender.ActiveAgent, sender, sender.ActiveData))
		{
			case Behave.Runtime.BehaveResult.Success:
			{
				Reset6(sender);
				return Behave.Runtime.BehaveResult.Success;
			}
			case Behave.Runtime.BehaveResult.Failure:
			{
				Reset6(sender);
				return Behave.Runtime.BehaveResult.Failure;
			}
		}
		return Behave.Runtime.BehaveResult.Running;
	}
	 private bool rst6 = false;
	 private void Reset6( Behave.Runtime.Tree sender)
	 {
		if(!rst6)
		{
			return;
		}
		// Uses sender.ActiveAgent and ActiveData, which Tick and Reset set only for the length of
		// their call.
		ref6.Reset(sender.ActiveAgent, sender, sender.ActiveData);
		rst6 = false;
	}
	 /// <summary>
	 /// Leaf for CreateActions, same pattern as Tick0, wrapped by node 10.
	 /// </summary>
	 private Behave.Runtime.BehaveResult Tick7( Behave.Runtime.Tree sender)
	 {
		 Behave.Runtime.BehaveResult returnValue;
		rst7 = true;
		SetActiveComponent(7);
		returnValue = sender.TickAgent( (int)BLAutomation.ActionType.CreateActions, init7, sender, string.Empty, 0.0f);
		sender.LastTickedAction = sender.LastTicked = (int)BLAutomation.ActionType.CreateActions;
		init7 = (returnValue != Behave.Runtime.BehaveResult.Running);
		switch(returnValue)
		{
			case Behave.Runtime.BehaveResult.Running: return Behave.Runtime.BehaveResult.Running;
			case Behave.Runtime.BehaveResult.Success:
			{
				Reset7(sender);
				return Behave.Runtime.BehaveResult.Success;
			}
			case Behave.Runtime.BehaveResult.Failure:
			{
				Reset7(sender);
				return Behave.Runtime.BehaveResult.Failure;
			}
		}
		 return  Behave.Runtime.BehaveResult.Running;
	}
	  private bool rst7 = false;
	 private void Reset7( Behave.Runtime.Tree sender)
	 {
		if(!rst7)
		{
			return;
		}
		init7 = true;
		sender.ResetAgent( (int)BLAutomation.ActionType.CreateActions, sender, string.Empty, 0.0f);
		rst7 = false;
	}
	 /// <summary>
	 /// Leaf for ShouldRecalculateTrades, the first step of node 9.
	 /// </summary>
	 private Behave.Runtime.BehaveResult Tick8( Behave.Runtime.Tree sender)
	 {
		 Behave.Runtime.BehaveResult returnValue;
		rst8 = true;
		SetActiveComponent(8);
		returnValue = sender.TickAgent( (int)BLAutomation.ActionType.ShouldRecalculateTrades, init8, sender, string.Empty, 0.0f);
		sender.LastTickedAction = sender.LastTicked = (int)BLAutomation.ActionType.ShouldRecalculateTrades;
		init8 = (returnValue != Behave.Runtime.BehaveResult.Running);
		switch(returnValue)
		{
			case Behave.Runtime.BehaveResult.Running: return Behave.Runtime.BehaveResult.Running;
			case Behave.Runtime.BehaveResult.Success:
			{
				Reset8(sender);
				return Behave.Runtime.BehaveResult.Success;
			}
			case Behave.Runtime.BehaveResult.Failure:
			{
				Reset8(sender);
				return Behave.Runtime.BehaveResult.Failure;
			}
		}
		 return  Behave.Runtime.BehaveResult.Running;
	}
	  private bool rst8 = false;
	 private void Reset8( Behave.Runtime.Tree sender)
	 {
		if(!rst8)
		{
			return;
		}
		init8 = true;
		sender.ResetAgent( (int)BLAutomation.ActionType.ShouldRecalculateTrades, sender, string.Empty, 0.0f);
		rst8 = false;
	}
	  /// <summary>
	  /// Index of node 9's current child: 0 for node 8, 1 for node 6.
	  /// </summary>
	  private int idx9 = 0;
	  private bool rst9 = false;
	 /// <summary>
	 /// Sequence that runs at most one child per tick. Success advances idx9 and returns Running,
	 /// so two successes take at least two ticks.
	 /// </summary>
	 private Behave.Runtime.BehaveResult Tick9( Behave.Runtime.Tree sender)
	 {
		Behave.Runtime.BehaveResult returnValue;
		rst9 = true;
		SetActiveComponent(9);
		switch(idx9)
		{
			case 0: returnValue = Tick8(sender);
				break;
			case 1: returnValue = Tick6(sender);
				break;
			// Reached only if idx9 is out of range; treats the sequence as already finished.
			default:
		{
			Reset9(sender);
			return Behave.Runtime.BehaveResult.Success;
		}
		}
		switch(returnValue)
		{
			case Behave.Runtime.BehaveResult.Success:
			{
				// Trace: on tick 1, node 8 succeeds, idx9 becomes 1 and Running is returned. On
				// tick 2, node 6 succeeds and idx9 becomes 2, so Reset9 sets it back to 0 and
				// Success is returned.
				if(++idx9 >= 2)
				{
					Reset9(sender);
					return Behave.Runtime.BehaveResult.Success;
				}
				return Behave.Runtime.BehaveResult.Running;
			}
			case Behave.Runtime.BehaveResult.Failure:
			{
				// Any failing child ends the sequence at once, so node 6 is skipped when node 8
				// fails.
				Reset9(sender);
				return Behave.Runtime.BehaveResult.Failure;
			}
		}
		return Behave.Runtime.BehaveResult.Running;
	}
	 /// <summary>
	 /// Rewinds to the first child and resets both children; each child reset is guarded by its own
	 /// rst flag.
	 /// </summary>
	 private void Reset9( Behave.Runtime.Tree sender)
	 {
		if(!rst9)
		{
			return;
		}
		idx9 = 0;
		Reset8(sender);
		Reset6(sender);
		rst9 = false;
	}
	 /// <summary>
	 /// Pass-through wrapper around node 7 that resets itself when the action completes and returns
	 /// the same status.
	 /// </summary>
	 private Behave.Runtime.BehaveResult Tick10( Behave.Runtime.Tree sender)
	 {
		rst10 = true;
		SetActiveComponent(10);
		switch(Tick7(sender))
		{
			case Behave.Runtime.BehaveResult.Success:
			{
				Reset10(sender);
				return Behave.Runtime.BehaveResult.Success;
			}
			case Behave.Runtime.BehaveResult.Failure:
			{
				Reset10(sender);
				return Behave.Runtime.BehaveResult.Failure;
			}
		}
		return Behave.Runtime.BehaveResult.Running;
	}
	 private bool rst10 = false;
	 private void Reset10( Behave.Runtime.Tree sender)
	 {
		if(!rst10)
		{
			return;
		}
		Reset7(sender);
		rst10 = false;
	}
	 /// <summary>
	 /// Parallel of nodes 9, 10 and 12 with the same rules as Tick2. Each child is ticked until it
	 /// stops returning Running, failures count as done, and the node succeeds once all three are
	 /// done.
	 /// </summary>
	 private Behave.Runtime.BehaveResult Tick11( Behave.Runtime.Tree sender)
	 {
		rst11 = true;
		SetActiveComponent(11);
		if( !comp11_0)
		{
			comp11_0 = (Tick9(sender) != Behave.Runtime.BehaveResult.Running);
		}
		if( !comp11_1)
		{
			comp11_1 = (Tick10(sender) != Behave.Runtime.BehaveResult.Running);
		}
		if( !comp11_2)
		{
			comp11_2 = (Tick12(sender) != Behave.Runtime.BehaveResult.Running);
		}
		// Example: node 10 finishes on tick 1, node 9 on tick 2 and node 12 on tick 3. Only on
		// tick 3 does Tick11 reset and return Success, and node 10 is not ticked on ticks 2 and 3.
		if( comp11_0 && comp11_1 && comp11_2)
		{
			Reset11(sender);
			return Behave.Runtime.BehaveResult.Success;
		}
		return Behave.Runtime.BehaveResult.Running;
	}
	  private bool comp11_0 = false, comp11_1 = false, comp11_2 = false;
	 private bool rst11 = false;
	 /// <summary>
	 /// Clears the three completion flags before resetting the children, so a later Tick11 runs all
	 /// three branches again.
	 /// </summary>
	 private void Reset11( Behave.Runtime.Tree sender)
	 {
		if(!rst11)
		{
			return;
		}
		comp11_0 = false;
		comp11_1 = false;
		comp11_2 = false;
		Reset9(sender);
		Reset10(sender);
		Reset12(sender);
		rst11 = false;
	}
	  private int idx12 = 0;
	  private bool rst12 = false;
	 /// <summary>
	 /// Sequence of node 13 then node 14, with the same one-child-per-tick rule as Tick9.
	 /// </summary>
	 private Behave.Runtime.BehaveResult Tick12( Behave.Runtime.Tree sender)
	 {
		Behave.Runtime.BehaveResult returnValue;
		rst12 = true;
		SetActiveComponent(12);
		switch(idx12)
		{
			case 0: returnValue = Tick13(sender);
				break;
			case 1: returnValue = Tick14(sender);
				break;
			default:
		{
			Reset12(sender);
			return Behave.Runtime.BehaveResult.Success;
		}
		}
		switch(returnValue)
		{
			case Behave.Runtime.BehaveResult.Success:
			{
				// Node 14 runs only after node 13 succeeds, which means HasVTAction itself failed.
				if(++idx12 >= 2)
				{
					Reset12(sender);
					return Behave.Runtime.BehaveResult.Success;
				}
				return Behave.Runtime.BehaveResult.Running;
			}
			case Behave.Runtime.BehaveResult.Failure:
			{
				Reset12(sender);
				return Behave.Runtime.BehaveResult.Failure;
			}
		}
		return Behave.Runtime.BehaveResult.Running;
	}
	 private void Reset12( Behave.Runtime.Tree sender)
	 {
		if(!rst12)
		{
			return;
		}
		idx12 = 0;
		Reset13(sender);
		Reset14(sender);
		rst12 = false;
	}
	 /// <summary>
	 /// HasVTAction leaf whose result is inverted on completion.
	 /// </summary>
	 private Behave.Runtime.BehaveResult Tick13( Behave.Runtime.Tree sender)
	 {
		 Behave.Runtime.BehaveResult returnValue;
		rst13 = true;
		SetActiveComponent(13);
		returnValue = sender.TickAgent( (int)BLAutomation.ActionType.HasVTAction, init13, sender, string.Empty, 0.0f);
		sender.LastTickedAction = sender.LastTicked = (int)BLAutomation.ActionType.HasVTAction;
		init13 = (returnValue != Behave.Runtime.BehaveResult.Running);
		switch(returnValue)
		{
			case Behave.Runtime.BehaveResult.Running: return Behave.Runtime.BehaveResult.Running;
			// Success of the action becomes Failure here, and Failure becomes Success; Running
			// stays Running. So node 12 goes on to ForceTradeRecalculation only when HasVTAction
			// fails.
			case Behave.Runtime.BehaveResult.Success:
			{
				Reset13(sender);
				return Behave.Runtime.BehaveResult.Failure;
			}
			case Behave.Runtime.BehaveResult.Failure:
			{
				Reset13(sender);
				return Behave.Runtime.BehaveResult.Success;
			}
		}
		 return  Behave.Runtime.BehaveResult.Running;
	}
	  private bool rst13 = false;
	 private void Reset13( Behave.Runtime.Tree sender)
	 {
		if(!rst13)
		{
			return;
		}
		init13 = true;
		sender.ResetAgent( (int)BLAutomation.ActionType.HasVTAction, sender, string.Empty, 0.0f);
		rst13 = false;
	}
	 /// <summary>
	 /// Leaf for ForceTradeRecalculation, the last step of node 12.
	 /// </summary>
	 private Behave.Runtime.BehaveResult Tick14( Behave.Runtime.Tree sender)
	 {
		 Behave.Runtime.BehaveResult returnValue;
		rst14 = true;
		SetActiveComponent(14);
		returnValue = sender.TickAgent( (int)BLAutomation.ActionType.ForceTradeRecalculation, init14, sender, string.Empty, 0.0f);
		sender.LastTickedAction = sender.LastTicked = (int)BLAutomation.ActionType.ForceTradeRecalculation;
		init14 = (returnValue != Behave.Runtime.BehaveResult.Running);
		switch(returnValue)
		{
			case Behave.Runtime.BehaveResult.Running: return Behave.Runtime.BehaveResult.Running;
			case Behave.Runtime.BehaveResult.Success:
			{
				Reset14(sender);
				return Behave.Runtime.BehaveResult.Success;
			}
			case Behave.Runtime.BehaveResult.Failure:
			{
				Reset14(sender);
				return Behave.Runtime.BehaveResult.Failure;
			}
		}
		 return  Behave.Runtime.BehaveResult.Running;
	}
	  private bool rst14 = false;
	 private void Reset14( Behave.Runtime.Tree sender)
	 {
		if(!rst14)
		{
			return;
		}
		// Puts init14 back so the next tick of node 14 runs the action's init step again.
		init14 = true;
		sender.ResetAgent( (int)BLAutomation.ActionType.ForceTradeRecalculation, sender, string.Empty, 0.0f);
		rst14 = false;
	}
}
