// A caller of the library: ticks one tree with an agent that prints each action it is asked to
// tick. Arguments: a tree type, then the names of actions that should fail.
using System;
using System.Collections.Generic;
using System.Linq;
using Behave.Runtime;

class PrintingAgent : BAAutomation_BLAutomation
{
    readonly HashSet<string> failing;

    public PrintingAgent(IEnumerable<string> failing) { this.failing = new HashSet<string>(failing); }

    // Every action that is not overridden on its own ticks through here.
    public override BehaveResult Tick(Tree sender)
    {
        string action = ((BLAutomation.ActionType)sender.ActiveID).ToString();
        Console.WriteLine("  " + action);
        return failing.Contains(action) ? BehaveResult.Failure : BehaveResult.Success;
    }
}

static class Program
{
    static int Main(string[] args)
    {
        BLAutomation.TreeType type;
        if (args.Length == 0 || !Enum.TryParse(args[0], out type))
        {
            Console.Error.WriteLine("usage: Example TreeType [FailingAction ...]");
            return 1;
        }
        PrintingAgent agent = new PrintingAgent(args.Skip(1));
        Tree tree = BLAutomation.InstantiateTree(type, agent);
        if (tree == null)
        {
            Console.Error.WriteLine("no tree of type " + type);
            return 1;
        }
        for (int tick = 1; tick <= 20; tick++)
        {
            BehaveResult result = tree.Tick(agent, tree, null);
            Console.WriteLine("tick " + tick + ": " + result);
            if (result != BehaveResult.Running) break;
        }
        return 0;
    }
}
