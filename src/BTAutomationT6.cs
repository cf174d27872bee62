using System;
using Behave.Runtime;

/* BAAutomation_BLAutomation tree 6: Build */

#if (!BEHAVE_REFLECT)
[System.Obsolete("Tree class requires reflection to be enabled (compile with BEHAVE_REFLECT, and strip at build or linking to trim fat)", true)]
#endif
public class BTAutomationT6 : Tree
{
  private TickForward AIFBuild;
  private TickForward ATFBuild;
  private ResetForward ARFBuild;

  private TickForward AIFCanBuild;
  private TickForward ATFCanBuild;
  private ResetForward ARFCanBuild;

  private TickForward AIFNeedsToBuild;
  private TickForward ATFNeedsToBuild;
  private ResetForward ARFNeedsToBuild;

  private TickForward AIFSelectBuilding;
  private TickForward ATFSelectBuilding;
  private ResetForward ARFSelectBuilding;

  private Boolean rst0 = false;
  private Boolean rst1 = false;
  private Boolean rst2 = false;
  private Boolean rst3 = false;
  private Boolean rst4 = false;
  private Boolean rst5 = false;
  private Int32 idx6;
  private Boolean rst6 = false;

  internal BTAutomationT6(IAgent agent, ICollection collection, Boolean reflectAgent) : base()
  {
    /* This forces resource initialisation when the project loads, making it possible to
     * store Behaviour Designer Tree Assets in Resources that get unloaded/reloaded,
     * while still having valid reference to them here. */
    Core.Init();

    ActiveCollection = collection;
    ActiveContext = -1;
    LastTickedAction = LastTicked = ActiveID = (-1);
    LastTickedDecorator = -2;
    ActiveComponent = -1;
    TickActive = TickInit = false;

    Init(agent);

    if(reflectAgent) ReflectForwards(agent);
  }

  internal BTAutomationT6(IAgent agent, ICollection collection) : this(agent, collection, true)
  {
  }
  internal BTAutomationT6(BAAutomation_BLAutomation agent, ICollection collection) : this(agent, collection, false)
  {
  }
  private Boolean init0 = true;
  private Boolean init1 = true;
  private Boolean init4 = true;
  private Boolean init5 = true;

  internal BTAutomationT6()
  {

    /* This forces resource initialisation when the project loads, making it possible to
     * store Behaviour Designer Tree Assets in Resources that get unloaded/reloaded,
     * while still having valid reference to them here. */
    Core.Init();
  }
  private static Int32[] sa = new Int32[] {25, 28, 41, 51};
  public override Type LibraryActions { get { return typeof(BLAutomation.ActionType); } }
  public override String Name { get { return "Build"; } }
  public override String ToString()
  {
    return Name;
  }
  private void SetActiveComponent(Int32 id)
  {
    ActiveComponent = id;
    ActiveReferenceTree = null;
  }

  public override BehaveResult Tick(IAgent agent, Tree sender, object data)
  {
    TickActive = true;
    ActiveAgent = agent;
    ActiveData = data;
    LastTickTime = Resources.Time;
    BehaveResult r = Tick3(sender);
    ActiveData = null;
    ActiveAgent = null;
    TickActive = false;

    // Only if someone attempted to reset while ticking.
    if (ResetRequest) Reset(agent, sender, data);

    return r;
  }

  public override void Reset(IAgent agent, Tree sender, object data)
  {
    if (TickActive) /* Reset during tick must be delayed */
    {
      ResetRequest = true;
      return;
    }
    ResetRequest = false;
    ActiveAgent = agent;
    ActiveData = data;
    Reset3(sender);
    ActiveData = null;
    ActiveAgent = null;
    LastTickedAction = LastTicked = -1;
    LastTickedDecorator = ActiveContext = -2;
  }

  public override BehaveResult TickAgent(Int32 id, Boolean init, Tree sender, String stringParameter, Single floatParameter)
  {
    BehaveResult res = BehaveResult.Success;
    ActiveID = id;
    TickInit = init;
    ActiveStringParameter = stringParameter;
    ActiveFloatParameter = floatParameter;
    switch (id) 
    {
      case (int)BLAutomation.ActionType.Build:
		if(init) 
		{
			if (AIFBuild != null) res = AIFBuild(sender);
			else if (sender.ActiveAgent is BAAutomation_BLAutomation) res = ((BAAutomation_BLAutomation)sender.ActiveAgent).InitBuildAction(sender);
			if (res == BehaveResult.Failure) break;
		}
		if (ATFBuild != null) res = ATFBuild(sender);
		else if (sender.ActiveAgent is BAAutomation_BLAutomation) res = ((BAAutomation_BLAutomation)sender.ActiveAgent).TickBuildAction(sender);
		else res = sender.ActiveAgent.Tick(sender);
        break;
      case (int)BLAutomation.ActionType.CanBuild:
		if(init) 
		{
			if (AIFCanBuild != null) res = AIFCanBuild(sender);
			else if (sender.ActiveAgent is BAAutomation_BLAutomation) res = ((BAAutomation_BLAutomation)sender.ActiveAgent).InitCanBuildAction(sender);
			if (res == BehaveResult.Failure) break;
		}
		if (ATFCanBuild != null) res = ATFCanBuild(sender);
		else if (sender.ActiveAgent is BAAutomation_BLAutomation) res = ((BAAutomation_BLAutomation)sender.ActiveAgent).TickCanBuildAction(sender);
		else res = sender.ActiveAgent.Tick(sender);
        break;
      case (int)BLAutomation.ActionType.NeedsToBuild:
		if(init) 
		{
			if (AIFNeedsToBuild != null) res = AIFNeedsToBuild(sender);
			else if (sender.ActiveAgent is BAAutomation_BLAutomation) res = ((BAAutomation_BLAutomation)sender.ActiveAgent).InitNeedsToBuildAction(sender);
			if (res == BehaveResult.Failure) break;
		}
		if (ATFNeedsToBuild != null) res = ATFNeedsToBuild(sender);
		else if (sender.ActiveAgent is BAAutomation_BLAutomation) res = ((BAAutomation_BLAutomation)sender.ActiveAgent).TickNeedsToBuildAction(sender);
		else res = sender.ActiveAgent.Tick(sender);
        break;
      case (int)BLAutomation.ActionType.SelectBuilding:
		if(init) 
		{
			if (AIFSelectBuilding != null) res = AIFSelectBuilding(sender);
			else if (sender.ActiveAgent is BAAutomation_BLAutomation) res = ((BAAutomation_BLAutomation)sender.ActiveAgent).InitSelectBuildingAction(sender);
			if (res == BehaveResult.Failure) break;
		}
		if (ATFSelectBuilding != null) res = ATFSelectBuilding(sender);
		else if (sender.ActiveAgent is BAAutomation_BLAutomation) res = ((BAAutomation_BLAutomation)sender.ActiveAgent).TickSelectBuildingAction(sender);
		else res = sender.ActiveAgent.Tick(sender);
        break;
      default:
        Resources.LogError("Tree evaluation error: Invalid ID: " + id);
        res = BehaveResult.Failure;
        break;
    }
    ActiveID = (int)BLAutomation.ActionType.Unknown; ActiveStringParameter = string.Empty; ActiveFloatParameter = 0.0f;
    return res;
  }
  public override void ResetAgent(Int32 id, Tree sender, String stringParameter, Single floatParameter)
  {
    ActiveID = id;
    ActiveStringParameter = stringParameter;
    ActiveFloatParameter = floatParameter;
    switch (id) 
	{
      case (int)BLAutomation.ActionType.Build:
        if(ARFBuild != null) ARFBuild(sender);
        else if (sender.ActiveAgent is BAAutomation_BLAutomation) ((BAAutomation_BLAutomation)sender.ActiveAgent).ResetBuildAction(sender);
        else sender.ActiveAgent.Reset(sender);
        break;
      case (int)BLAutomation.ActionType.CanBuild:
        if(ARFCanBuild != null) ARFCanBuild(sender);
        else if (sender.ActiveAgent is BAAutomation_BLAutomation) ((BAAutomation_BLAutomation)sender.ActiveAgent).ResetCanBuildAction(sender);
        else sender.ActiveAgent.Reset(sender);
        break;
      case (int)BLAutomation.ActionType.NeedsToBuild:
        if(ARFNeedsToBuild != null) ARFNeedsToBuild(sender);
        else if (sender.ActiveAgent is BAAutomation_BLAutomation) ((BAAutomation_BLAutomation)sender.ActiveAgent).ResetNeedsToBuildAction(sender);
        else sender.ActiveAgent.Reset(sender);
        break;
      case (int)BLAutomation.ActionType.SelectBuilding:
        if(ARFSelectBuilding != null) ARFSelectBuilding(sender);
        else if (sender.ActiveAgent is BAAutomation_BLAutomation) ((BAAutomation_BLAutomation)sender.ActiveAgent).ResetSelectBuildingAction(sender);
        else sender.ActiveAgent.Reset(sender);
        break;
    default:
	  break;
    }
	ActiveID = (int)BLAutomation.ActionType.Unknown; ActiveStringParameter = string.Empty; ActiveFloatParameter = 0.0f;
  }

  public override Boolean SetInitForward(Int32 id, TickForward forward)
  {
    switch (id) 
    {
      case (int)BLAutomation.ActionType.Build:
        AIFBuild = forward;
        break;
      case (int)BLAutomation.ActionType.CanBuild:
        AIFCanBuild = forward;
        break;
      case (int)BLAutomation.ActionType.NeedsToBuild:
        AIFNeedsToBuild = forward;
        break;
      case (int)BLAutomation.ActionType.SelectBuilding:
        AIFSelectBuilding = forward;
        break;
      default: return false;
    }
    return true;
  }

  public override Boolean SetTickForward(Int32 id, TickForward forward)
  {
    switch (id) 
    {
      case (int)BLAutomation.ActionType.Build:
        ATFBuild = forward;
        break;
      case (int)BLAutomation.ActionType.CanBuild:
        ATFCanBuild = forward;
        break;
      case (int)BLAutomation.ActionType.NeedsToBuild:
        ATFNeedsToBuild = forward;
        break;
      case (int)BLAutomation.ActionType.SelectBuilding:
        ATFSelectBuilding = forward;
        break;
      default: return false;
    }
    return true;
  }

  public override Boolean SetResetForward(Int32 id, ResetForward forward)
  {
    switch (id) {
      case (int)BLAutomation.ActionType.Build:
        ARFBuild = forward;
        break;
      case (int)BLAutomation.ActionType.CanBuild:
        ARFCanBuild = forward;
        break;
      case (int)BLAutomation.ActionType.NeedsToBuild:
        ARFNeedsToBuild = forward;
        break;
      case (int)BLAutomation.ActionType.SelectBuilding:
        ARFSelectBuilding = forward;
        break;
      default:
        return false;
    }
    return true;
  }

  public override void ReflectForwards(Object target)
  {
    if (target == null) return;
    ReflectForwards(target, (int)BLAutomation.ActionType.Build, "BuildAction");
    ReflectForwards(target, (int)BLAutomation.ActionType.CanBuild, "CanBuildAction");
    ReflectForwards(target, (int)BLAutomation.ActionType.NeedsToBuild, "NeedsToBuildAction");
    ReflectForwards(target, (int)BLAutomation.ActionType.SelectBuilding, "SelectBuildingAction");
  }

  private BehaveResult Tick0(Tree sender)
  {
    rst0 = true;
    SetActiveComponent(0);
    BehaveResult res = sender.TickAgent((int)BLAutomation.ActionType.NeedsToBuild, init0, sender, String.Empty, 0.0f);
    sender.LastTicked = sender.LastTickedAction = (int)BLAutomation.ActionType.NeedsToBuild;
    init0 = (res != BehaveResult.Running);
    switch (res)
    {
      case BehaveResult.Success: Reset0(sender); return BehaveResult.Success;
      case BehaveResult.Failure: Reset0(sender); return BehaveResult.Failure;
      default:
        return BehaveResult.Running;
    }
  }
  private void Reset0(Tree sender)
  {
    if (!rst0) return;
    init0 = true;
    sender.ResetAgent((int)BLAutomation.ActionType.NeedsToBuild, sender, String.Empty, 0.0f);
    rst0 = false;
  }

  private BehaveResult Tick1(Tree sender)
  {
    rst1 = true;
    SetActiveComponent(1);
    BehaveResult res = sender.TickAgent((int)BLAutomation.ActionType.Build, init1, sender, String.Empty, 0.0f);
    sender.LastTicked = sender.LastTickedAction = (int)BLAutomation.ActionType.Build;
    init1 = (res != BehaveResult.Running);
    switch (res)
    {
      case BehaveResult.Success: Reset1(sender); return BehaveResult.Success;
      case BehaveResult.Failure: Reset1(sender); return BehaveResult.Failure;
      default:
        return BehaveResult.Running;
    }
  }
  private void Reset1(Tree sender)
  {
    if (!rst1) return;
    init1 = true;
    sender.ResetAgent((int)BLAutomation.ActionType.Build, sender, String.Empty, 0.0f);
    rst1 = false;
  }

  private BehaveResult Tick2(Tree sender)
  {
    rst2 = true;
    SetActiveComponent(2);
    BehaveResult res = Tick6(sender);
    switch (res)
    {
      case BehaveResult.Success:
        Reset6(sender);
        break;
      case BehaveResult.Failure:
        Reset6(sender);
        break;
      default:
        return res;
    }
    switch (Tick4(sender))
    {
      case BehaveResult.Success: Reset2(sender); return BehaveResult.Running;
      case BehaveResult.Running: return BehaveResult.Running;
      default: Reset2(sender); return BehaveResult.Failure;
    }
  }
  private void Reset2(Tree sender)
  {
    if (!rst2) return;
    Reset6(sender);
    Reset4(sender);
    rst2 = false;
  }

  private BehaveResult Tick3(Tree sender)
  {
    rst3 = true;
    SetActiveComponent(3);
    switch (Tick0(sender))
    {
      case BehaveResult.Failure: Reset3(sender); return BehaveResult.Failure;
      case BehaveResult.Running: return BehaveResult.Running;
      default: return Tick2(sender);
    }
  }
  private void Reset3(Tree sender)
  {
    if (!rst3) return;
    Reset2(sender);
    Reset0(sender);
    rst3 = false;
  }

  private BehaveResult Tick4(Tree sender)
  {
    rst4 = true;
    SetActiveComponent(4);
    BehaveResult res = sender.TickAgent((int)BLAutomation.ActionType.SelectBuilding, init4, sender, String.Empty, 0.0f);
    sender.LastTicked = sender.LastTickedAction = (int)BLAutomation.ActionType.SelectBuilding;
    init4 = (res != BehaveResult.Running);
    switch (res)
    {
      case BehaveResult.Success: Reset4(sender); return BehaveResult.Success;
      case BehaveResult.Failure: Reset4(sender); return BehaveResult.Failure;
      default:
        return BehaveResult.Running;
    }
  }
  private void Reset4(Tree sender)
  {
    if (!rst4) return;
    init4 = true;
    sender.ResetAgent((int)BLAutomation.ActionType.SelectBuilding, sender, String.Empty, 0.0f);
    rst4 = false;
  }

  private BehaveResult Tick5(Tree sender)
  {
    rst5 = true;
    SetActiveComponent(5);
    BehaveResult res = sender.TickAgent((int)BLAutomation.ActionType.CanBuild, init5, sender, String.Empty, 0.0f);
    sender.LastTicked = sender.LastTickedAction = (int)BLAutomation.ActionType.CanBuild;
    init5 = (res != BehaveResult.Running);
    switch (res)
    {
      case BehaveResult.Success: Reset5(sender); return BehaveResult.Success;
      case BehaveResult.Failure: Reset5(sender); return BehaveResult.Failure;
      default:
        return BehaveResult.Running;
    }
  }
  private void Reset5(Tree sender)
  {
    if (!rst5) return;
    init5 = true;
    sender.ResetAgent((int)BLAutomation.ActionType.CanBuild, sender, String.Empty, 0.0f);
    rst5 = false;
  }

  private BehaveResult Tick6(Tree sender)
  {
    rst6 = true;
    SetActiveComponent(6);
    BehaveResult res;
    switch (idx6)
    {
      case 0:
        res = Tick5(sender);
        break;
      case 1:
        res = Tick1(sender);
        break;
      default:
        /* Shouldn't happen, but in the case that we end up here
         * we're finished now anyway. */
        Reset6(sender);
        return BehaveResult.Success;
    }
    switch (res)
    {
      case BehaveResult.Success:
        if (++idx6 >= 2)
        {
          Reset6(sender);
          return BehaveResult.Success;
        }
        return BehaveResult.Running;
      case BehaveResult.Failure:
        Reset6(sender);
        return BehaveResult.Failure;
      default: return BehaveResult.Running;
    }
  }
  private void Reset6(Tree sender)
  {
    if (!rst6) return;
    idx6 = 0;
    Reset5(sender);
    Reset1(sender);
    rst6 = false;
  }
}
