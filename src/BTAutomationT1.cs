/*
 * Runs a fixed behaviour tree. It first ticks one reference subtree, and on that subtree's success
 * ticks a second reference subtree followed by the Harvest action, repeating that pair while
 * Harvest succeeds. Tick wraps each pass by publishing the agent and data on the base tree,
 * walking from Tick3 down to Tick4, Tick2, Tick1 and Tick0, and then clearing them again. A Reset
 * asked for during a tick waits until the pass ends. Leaf actions reach the agent through
 * TickAgent and ResetAgent, which prefer per-action delegates and otherwise call the agent's typed
 * methods. Each TickN sets an rstN flag, so its ResetN acts only after that node has run.
 */
using System;
using Behave.Runtime;

public class BTAutomationT1 : Behave.Runtime.Tree
{

/// <summary>
/// True while the next Harvest tick should pass init. Tick0 sets it false only after a Running
/// result, so an action that is resumed is not initialised again.
/// </summary>
private bool init0 = true;
/// <summary>
/// Reference subtree ticked by Tick1, exposed as ActiveReferenceTree while component 1 is active.
/// </summary>
private BTAutomationT3 ref1 = new BTAutomationT3();
/// <summary>
/// Reference subtree ticked by Tick4, the first node checked on every root pass, exposed while
/// component 4 is active.
/// </summary>
private BTAutomationT3 ref4 = new BTAutomationT3();

/// <summary>
/// Puts the tree into its idle state: no action ticked, no component active and no tick in
/// progress. Core.Init runs before any base member is touched.
/// </summary>
internal BTAutomationT1(Behave.Runtime.IAgent agent, Behave.Runtime.ICollection collection, bool reflectAgent)
	{
		Behave.Runtime.Core.Init();
        base.ActiveCollection = collection;
        base.ActiveContext = 21;
        // Unknown marks that no action has been ticked yet; Reset restores the same value.
        base.LastTickedAction = base.LastTicked = base.ActiveID = (int)BLAutomation.ActionType.Unknown;
        base.LastTickedDecorator = 62;
        this.ActiveComponent = -1;
        base.TickInit = base.TickActive = false;
				base.Init(agent);
		// With reflection on, delegates are bound from the agent itself, so TickAgent calls those
		// instead of the typed fallbacks.
		if (reflectAgent)
			this.ReflectForwards(agent);
	}

internal BTAutomationT1(Behave.Runtime.IAgent agent, Behave.Runtime.ICollection collection)
	: this(agent, collection, true)
	{
	}

/// <summary>
/// A typed agent skips reflection, so TickAgent and ResetAgent reach it through its typed Init,
/// Tick and Reset methods unless forwards are set later.
/// </summary>
internal BTAutomationT1(BAAutomation_BLAutomation agent, Behave.Runtime.ICollection collection)
	: this(agent, collection, false)
	{
	}

/// <summary>
/// Leaves the agent, the collection and all state fields unset; only the runtime is initialised.
/// </summary>
internal BTAutomationT1()
	{
		Behave.Runtime.Core.Init();
	}

private static int[] sa = {31, 37, 52, 55};

public override Type LibraryActions
	{
		get { return typeof(BLAutomation.ActionType); }
	}

public override string Name
	{
		get { return "CollectContract"; }
	}

public override string ToString()
	{
		return this.Name;
	}

/// <summary>
/// Per-action delegates: AIF for init, ATF for tick and ARF for reset. A null delegate means the
/// agent's typed method, or its generic Tick or Reset, is used instead.
/// </summary>
private Behave.Runtime.TickForward AIFCanStoreItem;
private Behave.Runtime.TickForward ATFCanStoreItem;
private Behave.Runtime.ResetForward ARFCanStoreItem;
private Behave.Runtime.TickForward AIFHarvest;
private Behave.Runtime.TickForward ATFHarvest;
private Behave.Runtime.ResetForward ARFHarvest;
private Behave.Runtime.TickForward AIFSelectRandomCollectContract;
private Behave.Runtime.TickForward ATFSelectRandomCollectContract;
private Behave.Runtime.ResetForward ARFSelectRandomCollectContract;
private Behave.Runtime.TickForward AIFSelectVTCollectContract;
private Behave.Runtime.TickForward ATFSelectVTCollectContract;
private Behave.Runtime.ResetForward ARFSelectVTCollectContract;

/// <summary>
/// Ids 1 and 4 are the nodes that wrap reference subtrees; every other id clears
/// ActiveReferenceTree.
/// </summary>
private void SetActiveComponent(int id)
	{
		this.ActiveComponent = id;
		switch (id)
		{
		case 1:
			this.ActiveReferenceTree = ref1;
			break;
		case 4:
			this.ActiveReferenceTree = ref4;
			break;
		default:
			this.ActiveReferenceTree = null;
			break;
		}
	}

/// <summary>
/// Agent and data are published on the base tree only for the length of this call, so node code
/// reading sender.ActiveAgent sees them only while ticking.
/// </summary>
public override Behave.Runtime.BehaveResult Tick(Behave.Runtime.IAgent agent, Behave.Runtime.Tree sender, object data)
	{
		base.TickActive = true;
		base.ActiveAgent = agent;
		base.ActiveData = data;
		base.LastTickTime = Behave.Runtime.Resources.Time;
		Behave.Runtime.BehaveResult result = Tick3(sender);
		base.ActiveData = null;
		base.ActiveAgent = null;
		base.TickActive = false;
		// A Reset asked for during the pass only set ResetRequest; it runs here once TickActive is
		// false again.
		if (base.ResetRequest)
			this.Reset(agent, sender, data);

		return result;
	}

/// <summary>
/// Called while a tick is running, this only flags the request, and Tick carries it out after the
/// pass.
/// </summary>
public override void Reset(Behave.Runtime.IAgent agent, Behave.Runtime.Tree sender, object data)
	{
		if (base.TickActive)
		{
			base.ResetRequest = true;
			return;
		}
		
		base.ResetRequest = false;
		base.ActiveAgent = agent;
		base.ActiveData = data;
		// Reset3 cascades through the whole tree, resetting only the nodes whose rst flag shows
		// they ran.
		Reset3(sender);
		base.ActiveData = null;
		base.ActiveAgent = null;
		base.LastTickedAction = base.LastTicked = (int)BLAutomation.ActionType.Unknown;
		base.LastTickedDecorator = 62;
		base.ActiveContext = 21;
	}

/// <summary>
/// Runs one leaf action for id, with init true on its first tick. For example, a Harvest call with
/// init true whose init returns Failure returns Failure without ticking; if init returns Success,
/// the tick result is returned.
/// </summary>
public override Behave.Runtime.BehaveResult TickAgent(int id, bool init, Behave.Runtime.Tree sender, string stringParameter, float floatParameter)
	{
		Behave.Runtime.BehaveResult result = BehaveResult.Success;
		base.ActiveID = id;
		base.TickInit = init;
		base.ActiveStringParameter = stringParameter;
		base.ActiveFloatParameter = floatParameter;
		
		switch (id)
		{
		
		case (int)BLAutomation.ActionType.CanStoreItem:
		
			if (init)
			{
				if (this.AIFCanStoreItem != null)
				{
					result = this.AIFCanStoreItem(sender);
				}
				else
				{
					// If no forward is set and the agent has a different type, init is skipped,
					// result stays Success and the tick handler runs at once.
					BAAutomation_BLAutomation _CanStoreItem = sender.ActiveAgent as BAAutomation_BLAutomation;
					if (_CanStoreItem != null)
					{
						result = _CanStoreItem.InitCanStoreItemAction(sender);
					}
				}
				
				// An init that reports Failure skips the tick handler and is the result.
				if (result == BehaveResult.Failure)
					break;
			}
			
			if (this.ATFCanStoreItem != null)
			{
				result = this.ATFCanStoreItem(sender);
			}
			else
			{
				BAAutomation_BLAutomation _CanStoreItem = sender.ActiveAgent as BAAutomation_BLAutomation;
				if (_CanStoreItem != null)
				{
					result = _CanStoreItem.TickCanStoreItemAction(sender);
				}
				else
				{
					// An agent that is not the typed class gets its generic Tick, with ActiveID
					// still holding this action's id.
					result = sender.ActiveAgent.Tick(sender);
				}
			}
			
			break;
		
		case (int)BLAutomation.ActionType.Harvest:
		
			if (init)
			{
				if (this.AIFHarvest != null)
				{
					result = this.AIFHarvest(sender);
				}
				else
				{
					BAAutomation_BLAutomation _Harvest = sender.ActiveAgent as BAAutomation_BLAutomation;
					if (_Harvest != null)
					{
						result = _Harvest.InitHarvestAction(sender);
					}
				}
				
				if (result == BehaveResult.Failure)
					break;
			}
			
			if (this.ATFHarvest != null)
			{
				result = this.ATFHarvest(sender);
			}
			else
			{
				BAAutomation_BLAutomation _Harvest = sender.ActiveAgent as BAAutomation_BLAutomation;
				if (_Harvest != null)
				{
					result = _Harvest.TickHarvestAction(sender);
				}
				else
				{
					result = sender.ActiveAgent.Tick(sender);
				}
			}
			
			break;
		
		case (int)BLAutomation.ActionType.SelectRandomCollectContract:
		
			if (init)
			{
				if (this.AIFSelectRandomCollectContract != null)
				{
					result = this.AIFSelectRandomCollectContract(sender);
				}
				else
				{
					BAAutomation_BLAutomation _SelectRandomCollectContract = sender.ActiveAgent as BAAutomation_BLAutomation;
					if (_SelectRandomCollectContract != null)
					{
						result = _SelectRandomCollectContract.InitSelectRandomCollectContractAction(sender);
					}
				}
				
				if (result == BehaveResult.Failure)
					break;
			}
			
			if (this.ATFSelectRandomCollectContract != null)
			{
				result = this.ATFSelectRandomCollectContract(sender);
			}
			else
			{
				BAAutomation_BLAutomation _SelectRandomCollectContract = sender.ActiveAgent as BAAutomation_BLAutomation;
				if (_SelectRandomCollectContract != null)
				{
					result = _SelectRandomCollectContract.TickSelectRandomCollectContractAction(sender);
				}
				else
				{
					result = sender.ActiveAgent.Tick(sender);
				}
			}
			
			break;
		
		case (int)BLAutomation.ActionType.SelectVTCollectContract:
		
			if (init)
			{
				if (this.AIFSelectVTCollectContract != null)
				{
					result = this.AIFSelectVTCollectContract(sender);
				}
				else
				{
					BAAutomation_BLAutomation _SelectVTCollectContract = sender.ActiveAgent as BAAutomation_BLAutomation;
					if (_SelectVTCollectContract != null)
					{
						result = _SelectVTCollectContract.InitSelectVTCollectContractAction(sender);
					}
				}
				
				if (result == BehaveResult.Failure)
					break;
			}
			
			if (this.ATFSelectVTCollectContract != null)
			{
				result = this.ATFSelectVTCollectContract(sender);
			}
			else
			{
				BAAutomation_BLAutomation _SelectVTCollectContract = sender.ActiveAgent as BAAutomation_BLAutomation;
				if (_SelectVTCollectContract != null)
				{
					result = _SelectVTCollectContract.TickSelectVTCollectContractAction(sender);
				}
				else
				{
					result = sender.ActiveAgent.Tick(sender);
				}
			}
			
			break;
		
		// An id outside the four actions is logged and fails the leaf.
		default:
		
			Resources.LogError("Tree evaluation error: Invalid ID: "+id);
			result = BehaveResult.Failure;
			break;
		
		}
		
		// Active id and parameters are cleared after every call, so they hold values only while an
		// action is being run.
		base.ActiveID = (int)BLAutomation.ActionType.Unknown;
		base.ActiveStringParameter = string.Empty;
		base.ActiveFloatParameter = 0;
		return result;
	}

/// <summary>
/// Follows the same dispatch as TickAgent for reset. Unknown ids do nothing and log nothing.
/// </summary>
public override void ResetAgent(int id, Behave.Runtime.Tree sender, string stringParameter, float floatParameter)
	{
		base.ActiveID = id;
		base.ActiveStringParameter = stringParameter;
		base.ActiveFloatParameter = floatParameter;
		switch (id)
		{
		
		case (int)BLAutomation.ActionType.CanStoreItem:
			
			if (this.ARFCanStoreItem != null)
			{
				this.ARFCanStoreItem(sender);
			}
			else
			{
				BAAutomation_BLAutomation _CanStoreItem = sender.ActiveAgent as BAAutomation_BLAutomation;
				if (_CanStoreItem != null)
				{
					_CanStoreItem.ResetCanStoreItemAction(sender);
				}
				else
				{
					sender.ActiveAgent.Reset(sender);
				}
			}
		
			break;
		
		case (int)BLAutomation.ActionType.Harvest:
			
			if (this.ARFHarvest != null)
			{
				this.ARFHarvest(sender);
			}
			else
			{
				BAAutomation_BLAutomation _Harvest = sender.ActiveAgent as BAAutomation_BLAutomation;
				if (_Harvest != null)
				{
					_Harvest.ResetHarvestAction(sender);
				}
				else
				{
					sender.ActiveAgent.Reset(sender);
				}
			}
		
			break;
		
		case (int)BLAutomation.ActionType.SelectRandomCollectContract:
			
			if (this.ARFSelectRandomCollectContract != null)
			{
				this.ARFSelectRandomCollectContract(sender);
			}
			else
			{
				BAAutomation_BLAutomation _SelectRandomCollectContract = sender.ActiveAgent as BAAutomation_BLAutomation;
				if (_SelectRandomCollectContract != null)
				{
					_SelectRandomCollectContract.ResetSelectRandomCollectContractAction(sender);
				}
				else
				{
					sender.ActiveAgent.Reset(sender);
				}
			}
		
			break;
		
		case (int)BLAutomation.ActionType.SelectVTCollectContract:
			
			if (this.ARFSelectVTCollectContract != null)
			{
				this.ARFSelectVTCollectContract(sender);
			}
			else
			{
				BAAutomation_BLAutomation _SelectVTCollectContract = sender.ActiveAgent as BAAutomation_BLAutomation;
				if (_SelectVTCollectContract != null)
				{
					_SelectVTCollectContract.ResetSelectVTCollectContractAction(sender);
				}
				else
				{
					sender.ActiveAgent.Reset(sender);
				}
			}
		
			break;
		
		default:
		
			break;
		
		}
		
		base.ActiveID = (int)BLAutomation.ActionType.Unknown;
		base.ActiveStringParameter = string.Empty;
		base.ActiveFloatParameter = 0;
	}

/// <summary>
/// Stores the delegate for one of the four actions and returns true. Any other id changes no field
/// and returns false.
/// </summary>
public override bool SetInitForward(int id, Behave.Runtime.TickForward forward)
	{
		switch (id)
		{
		
		case (int)BLAutomation.ActionType.CanStoreItem:
			this.AIFCanStoreItem = forward;
			break;
		
		case (int)BLAutomation.ActionType.Harvest:
			this.AIFHarvest = forward;
			break;
		
		case (int)BLAutomation.ActionType.SelectRandomCollectContract:
			this.AIFSelectRandomCollectContract = forward;
			break;
		
		case (int)BLAutomation.ActionType.SelectVTCollectContract:
			this.AIFSelectVTCollectContract = forward;
			break;

		default:
			return false;
		
		}
		return true;
	}

/// <summary>
/// Follows the same rule as SetInitForward, for tick delegates.
/// </summary>
public override bool SetTickForward(int id, Behave.Runtime.TickForward forward)
	{
		switch (id)
		{
		
		case (int)BLAutomation.ActionType.CanStoreItem:
			this.ATFCanStoreItem = forward;
			break;
		
		case (int)BLAutomation.ActionType.Harvest:
			this.ATFHarvest = forward;
			break;
		
		case (int)BLAutomation.ActionType.SelectRandomCollectContract:
			this.ATFSelectRandomCollectContract = forward;
			break;
		
		case (int)BLAutomation.ActionType.SelectVTCollectContract:
			this.ATFSelectVTCollectContract = forward;
			break;

		default:
			return false;
		
		}
		return true;
	}

/// <summary>
/// Follows the same rule as SetInitForward, for reset delegates.
/// </summary>
public override bool SetResetForward(int id, Behave.Runtime.ResetForward forward)
	{
		switch (id)
		{
		
		case (int)BLAutomation.ActionType.CanStoreItem:
			this.ARFCanStoreItem = forward;
			break;
		
		case (int)BLAutomation.ActionType.Harvest:
			this.ARFHarvest = forward;
			break;
		
		case (int)BLAutomation.ActionType.SelectRandomCollectContract:
			this.ARFSelectRandomCollectContract = forward;
			break;
		
		case (int)BLAutomation.ActionType.SelectVTCollectContract:
			this.ARFSelectVTCollectContract = forward;
			break;

		default:
			return false;
		}
		return true;
	}

/// <summary>
/// Asks the base tree to bind delegates on target for each action, passing the action id and its
/// method-name stem. A null target binds nothing, leaving the typed fallbacks in place.
/// </summary>
public override void ReflectForwards(object target)
	{
		if (target != null)
		{
			base.ReflectForwards(target, (int)BLAutomation.ActionType.CanStoreItem, "CanStoreItemAction");
			base.ReflectForwards(target, (int)BLAutomation.ActionType.Harvest, "HarvestAction");
			base.ReflectForwards(target, (int)BLAutomation.ActionType.SelectRandomCollectContract, "SelectRandomCollectContractAction");
			base.ReflectForwards(target, (int)BLAutomation.ActionType.SelectVTCollectContract, "SelectVTCollectContractAction");
		}
	}

/// <summary>
/// Set while a node has run since its last reset. Each ResetN returns at once when its flag is
/// false, so repeated resets do nothing.
/// </summary>
private bool rst0;
/// <summary>
/// Leaf node for Harvest. It records Harvest as the last ticked action and resets it after Success
/// or Failure, so the next tick starts with init true again.
/// </summary>
private Behave.Runtime.BehaveResult Tick0(Behave.Runtime.Tree sender)
	{
		this.rst0 = true;
		SetActiveComponent(0);
		Behave.Runtime.BehaveResult result = sender.TickAgent( (int)BLAutomation.ActionType.Harvest,this.init0, sender, string.Empty, 0);
		sender.LastTickedAction = sender.LastTicked = (int)BLAutomation.ActionType.Harvest;
		// Running leaves init0 false, so the next call continues the action. Success or Failure
		// sets it true, and Reset0 sets it true as well.
		this.init0 = !(result == BehaveResult.Running);
		switch (result)
		{
		case BehaveResult.Success:
			this.Reset0(sender);
			return BehaveResult.Success;
		case BehaveResult.Failure:
			this.Reset0(sender);
			return BehaveResult.Failure;
		default:
			return BehaveResult.Running;
		}
	}

private void Reset0(Behave.Runtime.Tree sender)
	{
		if (this.rst0 == false) return;
		this.init0 = true;
		sender.ResetAgent((int)BLAutomation.ActionType.Harvest, sender, string.Empty, 0);
		this.rst0 = false;
	}

private bool rst1;
/// <summary>
/// Wraps ref1: it resets the subtree before passing Success or Failure up, and passes Running up
/// unchanged.
/// </summary>
private Behave.Runtime.BehaveResult Tick1(Behave.Runtime.Tree sender)
	{
		this.rst1 = true;
		SetActiveComponent(1);
		switch (this.ref1.Tick(sender.ActiveAgent, sender, sender.ActiveData))
		{
		case BehaveResult.Success:
			this.Reset1(sender);
			return BehaveResult.Success;
		case BehaveResult.Failure:
			this.Reset1(sender);
			return BehaveResult.Failure;
		default:
			return BehaveResult.Running;
		}
	}

private void Reset1(Behave.Runtime.Tree sender)
	{
		if (this.rst1 == false) return;
		this.ref1.Reset(sender.ActiveAgent, sender, sender.ActiveData);
		this.rst1 = false;
	}

private bool rst2;
/// <summary>
/// Runs ref1, then Harvest. Both Success and Failure of ref1 move on to Harvest; only Running stops
/// here. Harvest Success resets this node and reports Running, so Tick2 never returns Success. For
/// example, ref1 then a successful Harvest gives Running, and the next pass starts at ref1 again.
/// </summary>
private Behave.Runtime.BehaveResult Tick2(Behave.Runtime.Tree sender)
	{
		this.rst2 = true;
		SetActiveComponent(2);
		Behave.Runtime.BehaveResult result = this.Tick1(sender);
		switch (result)
		{
		case BehaveResult.Success:
		case BehaveResult.Failure:
			// Tick1 has already reset ref1 for these results, so this call returns at once because
			// rst1 is false.
			this.Reset1(sender);
			break;

		default:
			return result;
		}

		switch (this.Tick0(sender))
		{
		case Behave.Runtime.BehaveResult.Success:
			this.Reset2(sender);
			return Behave.Runtime.BehaveResult.Running;
		case Behave.Runtime.BehaveResult.Running:
			return Behave.Runtime.BehaveResult.Running;
		default:
			this.Reset2(sender);
			return Behave.Runtime.BehaveResult.Failure;
		}
	}

private void Reset2(Behave.Runtime.Tree sender)
	{
		if (this.rst2 == false) return;
		this.Reset1(sender);
		this.Reset0(sender);
		this.rst2 = false;
	}

private bool rst3;
/// <summary>
/// Root node: ref4 must succeed before Tick2 runs, and it is ticked again on every pass because
/// Tick4 resets it on Success. A ref4 Failure resets the whole tree and fails; Running waits.
/// </summary>
private Behave.Runtime.BehaveResult Tick3(Behave.Runtime.Tree sender)
	{
		this.rst3 = true;
		SetActiveComponent(3);
		switch (this.Tick4(sender))
		{
		case Behave.Runtime.BehaveResult.Failure:
			this.Reset3(sender);
			return Behave.Runtime.BehaveResult.Failure;
		case Behave.Runtime.BehaveResult.Running:
			return Behave.Runtime.BehaveResult.Running;
		default:
			// Tick2's result is returned unchanged. A Failure from it has already reset that
			// branch, though rst3 stays set.
			return this.Tick2(sender);
		}
	}

/// <summary>
/// Resets the Harvest branch before ref4.
/// </summary>
private void Reset3(Behave.Runtime.Tree sender)
	{
		if (this.rst3 == false) return;
		this.Reset2(sender);
		this.Reset4(sender);
		this.rst3 = false;
	}

private bool rst4;
/// <summary>
/// Wraps ref4 the same way Tick1 wraps ref1.
/// </summary>
private Behave.Runtime.BehaveResult Tick4(Behave.Runtime.Tree sender)
	{
		this.rst4 = true;
		SetActiveComponent(4);
		switch (this.ref4.Tick(sender.ActiveAgent, sender, sender.ActiveData))
		{
		case BehaveResult.Success:
			this.Reset4(sender);
			return BehaveResult.Success;
		case BehaveResult.Failure:
			this.Reset4(sender);
			return BehaveResult.Failure;
		default:
			return BehaveResult.Running;
		}
	}

private void Reset4(Behave.Runtime.Tree sender)
	{
		if (this.rst4 == false) return;
		this.ref4.Reset(sender.ActiveAgent, sender, sender.ActiveData);
		this.rst4 = false;
	}
}
