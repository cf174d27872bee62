/*
 * Tests how a generated tree runs its agent's actions. A tick forward set on the tree takes the
 * place of the agent's Tick for that action. Public methods named after actions on any IAgent are
 * bound by reflection. A Reset asked for during a tick is held until the tick ends. Unknown ids
 * and tree types fail. Each agent logs its calls, and the tests compare that log in order.
 */
using System.Collections.Generic;
using System.IO;
using Behave.Runtime;
using Xunit;
using TreeType = BLAutomation.TreeType;

public class RuntimeTests
{
    [Fact]
    public void TickForwardReplacesTheAgentsMethod()
    {
        RecordingAgent agent = new RecordingAgent();
        Tree tree = BLAutomation.InstantiateTree(TreeType.Storage, agent);
        Assert.True(tree.SetTickForward((int)BLAutomation.ActionType.CanResizeStorage,
            sender => { agent.Log.Add("forward"); return BehaveResult.Failure; }));
        // The Storage tree refuses a forward for Harvest and reports false.
        Assert.False(tree.SetTickForward((int)BLAutomation.ActionType.Harvest, sender => BehaveResult.Success));

        Assert.Equal(BehaveResult.Failure, tree.Tick(agent, tree, null));
        // Only the forward ran; the agent's own Tick was never called.
        Assert.Equal(new[] { "forward" }, agent.Log);
    }

    /// <summary>An agent of its own type: the tree binds its methods by name.</summary>
    public class PlainAgent : IAgent
    {
        public readonly List<string> Log = new List<string>();
        /// <summary>
        /// Bound because it is public, takes one Tree and returns BehaveResult like TickForward.
        /// The "Tick" prefix plus the action name with an "Action" suffix is what reflection looks
        /// up.
        /// </summary>
        public BehaveResult TickCanResizeStorageAction(Tree sender) { Log.Add("TickCanResizeStorage"); return BehaveResult.Success; }
        public BehaveResult InitShouldCollectWorldDecorAction(Tree sender) { Log.Add("InitShouldCollectWorldDecor"); return BehaveResult.Failure; }
        public BehaveResult Tick(Tree sender) { Log.Add("Tick " + (BLAutomation.ActionType)sender.ActiveID); return BehaveResult.Success; }
        public void Reset(Tree sender) { Log.Add("Reset " + (BLAutomation.ActionType)sender.ActiveID); }
    }

    [Fact]
    public void AnyAgentsMethodsAreBoundByReflection()
    {
        PlainAgent agent = new PlainAgent();
        Tree storage = BLAutomation.InstantiateTree(TreeType.Storage, (IAgent)agent);
        Assert.Equal(BehaveResult.Running, storage.Tick(agent, storage, null));
        Assert.Equal(BehaveResult.Success, storage.Tick(agent, storage, null));
        // The first tick runs the bound CanResizeStorage tick, resets that action and returns
        // Running. The second tick sends ResizeStorage to the plain Tick and ends in Success.
        Assert.Equal(new[] { "TickCanResizeStorage", "Reset CanResizeStorage", "Tick ResizeStorage", "Reset ResizeStorage" }, agent.Log);

        // A bound init that fails keeps the agent's Tick from running.
        agent.Log.Clear();
        Tree decor = BLAutomation.InstantiateTree(TreeType.WorldDecorCollection, (IAgent)agent);
        Assert.Equal(BehaveResult.Failure, decor.Tick(agent, decor, null));
        // Only the init and its reset are logged, and the tree fails.
        Assert.Equal(new[] { "InitShouldCollectWorldDecor", "Reset ShouldCollectWorldDecor" }, agent.Log);
    }

    class ResettingAgent : RecordingAgent
    {
        public override BehaveResult Tick(Tree sender)
        {
            base.Tick(sender);
            // Asks for a reset while the tree is still inside its own tick.
            sender.Reset(this, sender, null);
            Log.Add("asked");
            return BehaveResult.Running;
        }
        public override void Reset(Tree sender) { Log.Add("reset"); }
    }

    [Fact]
    public void ResetDuringATickWaitsUntilTheTickEnds()
    {
        ResettingAgent agent = new ResettingAgent();
        Tree tree = BLAutomation.InstantiateTree(TreeType.Storage, agent);
        Assert.Equal(BehaveResult.Running, tree.Tick(agent, tree, null));
        // "reset" follows "asked", so the request waited until the tick returned, and ResetRequest
        // is cleared afterwards.
        Assert.Equal(new[] { "CanResizeStorage", "asked", "reset" }, agent.Log);
        Assert.False(tree.ResetRequest);
    }

    [Fact]
    public void UnknownIdsFail()
    {
        Tree tree = BLAutomation.InstantiateTree(TreeType.Storage, new RecordingAgent());
        StringWriter error = new StringWriter();
        TextWriter standardError = System.Console.Error;
        // Resources.LogError writes to standard error, so it is captured here and restored in
        // finally for the other tests.
        System.Console.SetError(error);
        try { Assert.Equal(BehaveResult.Failure, tree.TickAgent(99, true, tree, string.Empty, 0f)); }
        finally { System.Console.SetError(standardError); }
        Assert.Contains("Invalid ID: 99", error.ToString());

        // InstantiateTree gives null for a tree type it cannot make.
        Assert.Null(BLAutomation.InstantiateTree(TreeType.Unknown, new RecordingAgent()));
    }
}
