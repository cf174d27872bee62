using System.Collections.Generic;
using Behave.Runtime;
using TreeType = BLAutomation.TreeType;

/// <summary>An agent that records each action it ticks, by name, and fails the named ones.</summary>
class RecordingAgent : BAAutomation_BLAutomation
{
    public readonly List<string> Log = new List<string>();
    readonly HashSet<string> failing;

    public RecordingAgent(params string[] failing) { this.failing = new HashSet<string>(failing); }

    public override BehaveResult Tick(Tree sender)
    {
        string action = ((BLAutomation.ActionType)sender.ActiveID).ToString();
        Log.Add(action);
        return failing.Contains(action) ? BehaveResult.Failure : BehaveResult.Success;
    }

    /// <summary>Ticks a new tree of the type until it ends, or for at most max ticks; each tick's
    /// actions, joined by spaces, are followed by its result.</summary>
    public List<string> Run(TreeType type, int max = 20)
    {
        Tree tree = BLAutomation.InstantiateTree(type, this);
        List<string> ticks = new List<string>();
        for (int i = 0; i < max; i++)
        {
            Log.Clear();
            BehaveResult result = tree.Tick(this, tree, null);
            ticks.Add(string.Join(" ", Log) + " => " + result);
            if (result != BehaveResult.Running) break;
        }
        return ticks;
    }
}
