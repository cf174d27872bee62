/*
 * A behaviour tree with a single action node, SelectRandomTrade, which it runs for a given agent.
 * Tick stores the agent and data, then Tick0 asks the sender tree's TickAgent to run the action,
 * passing an init flag that is true on a fresh start. TickAgent sends the init and tick steps to
 * forward delegates when they are set, and otherwise to BAAutomation's own methods or the generic
 * agent Tick. A Success or Failure result resets the action through Reset0 and ResetAgent, while
 * Running keeps it mid-run. A Reset requested during a tick is deferred until that tick has
 * finished.
 */
using BAAutomation = BAAutomation_BLAutomation;

public class BTAutomationT9
    : Behave.Runtime.Tree
{

// Constructors
//---BEGIN USER CODE---
//---END USER CODE---
    internal BTAutomationT9(Behave.Runtime.IAgent agent, Behave.Runtime.ICollection collection, bool reflectAgent)
    {
// True means the next tick must run the action's init step before its tick step.
init0 = true;
        Behave.Runtime.Core.Init(); // for lazy bootstrapping
        ActiveCollection = collection;
        ActiveContext = 21;
        LastTickedAction = LastTicked = ActiveID = (int)BLAutomation.ActionType.Unknown;
        LastTickedDecorator = 62;
        ActiveComponent = -1;
        TickInit = TickActive = false;
        // Only the IAgent overload passes true here; the BAAutomation overload passes false, so
        // its forwards stay null and dispatch uses the typed agent methods.
        Init(agent);
        if (reflectAgent)
        {
            ReflectForwards(agent);
        }
    }

    internal BTAutomationT9(Behave.Runtime.IAgent agent, Behave.Runtime.ICollection collection)
        : this(agent: agent, collection: collection, reflectAgent: true)
    {}

    internal BTAutomationT9(BAAutomation agent, Behave.Runtime.ICollection collection)
        : this(agent: agent, collection: collection, reflectAgent: false)
    {}

    /// <summary>
    /// Cleared while the action keeps returning Running, so init runs only once per run.
    /// </summary>
    private bool init0 = true;
    /// <summary>
    /// Set once the action has been ticked, so Reset0 resets only an action that actually ran since
    /// its last reset.
    /// </summary>
    private bool rst0;


    /// <summary>
    /// Sets no state beyond the field initializers; init0 still starts true.
    /// </summary>
    internal BTAutomationT9()
        : base()
    {
        Behave.Runtime.Core.Init();
    }

// Action definitions
//---BEGIN USER CODE---
//---END USER CODE---

// LibraryActions
//---BEGIN USER CODE---
//---END USER CODE---

    private static int[] sa = new int[]
                                        { 53 };

    public override System.Type LibraryActions
    {
        get
        { return typeof(BLAutomation.ActionType); }
    }

    public override string Name
    {
        get
            { return "TradeSelector"; }
    }

// ToString
//---BEGIN USER CODE---
//---END USER CODE---

    public override string ToString()
    {
        return Name;
    }

    private void SetActiveComponent(int id)
    {
        ActiveComponent = id;
        // Switching components drops any reference tree held for the previous one.
        ActiveReferenceTree = null;
    }

// Tick
//---BEGIN USER CODE---
//---END USER CODE---
    public override Behave.Runtime.BehaveResult Tick(Behave.Runtime.IAgent agent, Behave.Runtime.Tree sender, object data)
    {
        // TickActive makes a Reset issued from inside this tick set ResetRequest instead of
        // resetting mid-evaluation.
        TickActive = true;
        ActiveAgent = agent;
        ActiveData = data;
        LastTickTime = Behave.Runtime.Resources.Time;
        Behave.Runtime.BehaveResult result = Tick0(sender);
        ActiveData = null;
        ActiveAgent = null;
        TickActive = false;
        // Runs the deferred reset after the tick state has been cleared, so Reset takes its
        // immediate path.
        if (ResetRequest)
        {
            Reset(agent, sender, data);
        }
        return result;
    }

// Reset
//---BEGIN USER CODE---
//---END USER CODE---
    public override void Reset(Behave.Runtime.IAgent agent, Behave.Runtime.Tree sender, object data)
    {
        if (TickActive)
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
        // Returns the last-ticked markers to Unknown, as the constructor does.
        LastTickedAction = LastTicked = (int)BLAutomation.ActionType.Unknown;
        LastTickedDecorator = 62;
        ActiveContext = 21;
    }

// TickAgent
//---BEGIN USER CODE---
//---END USER CODE---
    public override Behave.Runtime.BehaveResult TickAgent(int id, bool init, Behave.Runtime.Tree sender, string stringParameter, float floatParameter)
    {
        // Starts as Success, so when init has no forward and the agent is not BAAutomation, init
        // counts as succeeded and the tick step still runs.
        Behave.Runtime.BehaveResult result = Behave.Runtime.BehaveResult.Success;
        ActiveID = id;
        TickInit = init;
        ActiveStringParameter = stringParameter;
        ActiveFloatParameter = floatParameter;
        switch (id)
        {
        case (int)BLAutomation.ActionType.SelectRandomTrade:
            if (init)
            {
                if (AIFSelectRandomTrade != null)
                {
                    result = AIFSelectRandomTrade(sender);
                }
                else
                {
                if (sender.ActiveAgent is BAAutomation)
                    result = ((BAAutomation)sender.ActiveAgent).InitSelectRandomTradeAction(sender);
                }
                // A failed init skips the tick step, and Failure is returned.
                if (result == Behave.Runtime.BehaveResult.Failure)
                    break;
            }
            if (ATFSelectRandomTrade != null)
            {
                result = ATFSelectRandomTrade(sender);
            }
            else
            {
            if (sender.ActiveAgent is BAAutomation)
                result = ((BAAutomation)sender.ActiveAgent).TickSelectRandomTradeAction(sender);
            else
                result = sender.ActiveAgent.Tick(sender);
            }
            break;
        default:
            // Ids this tree does not know are logged and reported as Failure.
            Behave.Runtime.Resources.LogError("Tree evaluation error: Invalid ID: " + id);
            result = Behave.Runtime.BehaveResult.Failure;
            break;
        }
        // Clears the per-call context so nothing stale is visible after dispatch.
        ActiveID = (int)BLAutomation.ActionType.Unknown;
        ActiveStringParameter = System.String.Empty;
        ActiveFloatParameter = 0f;
        return result;
    }

// ResetAgent
//---BEGIN USER CODE---
//---END USER CODE---
    public override void ResetAgent(int id, Behave.Runtime.Tree sender, string stringParameter, float floatParameter)
    {
        ActiveID = id;
        ActiveStringParameter = stringParameter;
        ActiveFloatParameter = floatParameter;
        switch (id)
        {
        case (int)BLAutomation.ActionType.SelectRandomTrade:
            if (ARFSelectRandomTrade != null)
            {
                ARFSelectRandomTrade(sender);
            }
            else
            {
                if (sender.ActiveAgent is BAAutomation)
                    ((BAAutomation)sender.ActiveAgent).ResetSelectRandomTradeAction(sender);
                else
                    sender.ActiveAgent.Reset(sender);
            }
            break;
        default:
            // Unknown ids are ignored on reset, with no log.
            break;
        }
        ActiveID = (int)BLAutomation.ActionType.Unknown;
        ActiveStringParameter = System.String.Empty;
        ActiveFloatParameter = 0f;
    }

// Configurations
//---BEGIN USER CODE---
//---END USER CODE---

    private Behave.Runtime.TickForward AIFSelectRandomTrade;
    private Behave.Runtime.TickForward ATFSelectRandomTrade;
    private Behave.Runtime.ResetForward ARFSelectRandomTrade;

    /// <summary>
    /// Returns false and stores nothing for ids other than SelectRandomTrade; the same holds for
    /// the tick and reset setters.
    /// </summary>
    public override bool SetInitForward(int id, Behave.Runtime.TickForward forward)
    {
        switch (id)
        {
        case (int)BLAutomation.ActionType.SelectRandomTrade:
            AIFSelectRandomTrade = forward;
            break;
        default:
            return false;
        }
        return true;
    }

    public override bool SetTickForward(int id, Behave.Runtime.TickForward forward)
    {
        switch (id)
        {
        case (int)BLAutomation.ActionType.SelectRandomTrade:
            ATFSelectRandomTrade = forward;
            break;
        default:
            return false;
        }
        return true;
    }

    public override bool SetResetForward(int id, Behave.Runtime.ResetForward forward)
    {
        switch (id)
        {
        case (int)BLAutomation.ActionType.SelectRandomTrade:
            ARFSelectRandomTrade = forward;
            break;
        default:
            return false;
        }
        return true;
    }

    public override void ReflectForwards(object target)
    {
        // A null target leaves all forwards unchanged.
        if (target != null)
        {
            base.ReflectForwards(target, (int)BLAutomation.ActionType.SelectRandomTrade, "SelectRandomTradeAction");
        }
    }

// Ticks
//---BEGIN USER CODE---
private Behave.Runtime.BehaveResult Tick0(Behave.Runtime.Tree sender)
{
    // Marked before ticking, so a reset that arrives while the action is Running still reaches it.
    rst0 = true;
    SetActiveComponent(0);
    Behave.Runtime.BehaveResult result = sender.TickAgent((int)BLAutomation.ActionType.SelectRandomTrade, init0, sender, "", 0f);
    sender.LastTickedAction = (int)BLAutomation.ActionType.SelectRandomTrade;
    sender.LastTicked = (int)BLAutomation.ActionType.SelectRandomTrade;
    // Example: a first tick returning Running sets init0 false, so the next call passes init false
    // and skips init. A later Success calls Reset0, which sets init0 back to true for the
    // following run.
    init0 = (result != Behave.Runtime.BehaveResult.Running);
    switch (result)
    {
    case Behave.Runtime.BehaveResult.Success:
        Reset0(sender);
        return Behave.Runtime.BehaveResult.Success;
    case Behave.Runtime.BehaveResult.Failure:
        Reset0(sender);
        return Behave.Runtime.BehaveResult.Failure;
    default:
        // Any result other than Success or Failure is reported as Running, and the action keeps
        // its state.
        return Behave.Runtime.BehaveResult.Running;
    }
}
//---END USER CODE---

// Resets
//---BEGIN USER CODE---
private void Reset0(Behave.Runtime.Tree sender)
{
    // Example: after Success, Reset0 has already cleared rst0, so an outside Reset does not call
    // ResetAgent a second time.
    if (!rst0)
        return;
    // Forces init on the next tick after any reset.
    init0 = true;
    sender.ResetAgent((int)BLAutomation.ActionType.SelectRandomTrade, sender, "", 0f);
    rst0 = false;
}
//---END USER CODE---
}
