// Stand-in for the Behave runtime that the generated trees in src/ derive from. The real runtime
// is outside code that no registry serves; this holds only the members that src/ uses.
using System;
using System.Diagnostics;
using System.Reflection;

namespace Behave.Runtime
{
    public enum BehaveResult { Running, Success, Failure }

    public delegate BehaveResult TickForward(Tree sender);
    public delegate void ResetForward(Tree sender);
    public delegate float GetForward(ICollection collection, int id);
    public delegate void SetForward(ICollection collection, int id, float value);

    /// <summary>The agent whose actions a tree ticks; Tick and Reset serve every action it has no
    /// forward for.</summary>
    public interface IAgent
    {
        BehaveResult Tick(Tree sender);
        void Reset(Tree sender);
    }

    /// <summary>A store of float records by id.</summary>
    public interface ICollection
    {
        float Get(int id);
        void Set(int id, float value);
        /// <summary>Gives record id its get and set forwards; false when the store has no such
        /// record.</summary>
        bool SetForward(int id, GetForward get, SetForward set);
    }

    public static class Core
    {
        /// <summary>Starts the runtime clock on first use; later calls do nothing.</summary>
        public static void Init()
        {
            lock (Resources.Clock) { if (!Resources.Clock.IsRunning) Resources.Clock.Start(); }
        }
    }

    public static class Resources
    {
        internal static readonly Stopwatch Clock = new Stopwatch();

        /// <summary>Seconds since Core.Init first ran.</summary>
        public static float Time { get { return (float)Clock.Elapsed.TotalSeconds; } }

        public static void LogError(string message) { Console.Error.WriteLine(message); }
    }

    public abstract class Tree
    {
        public IAgent ActiveAgent { get; set; }
        public object ActiveData { get; set; }
        public ICollection ActiveCollection { get; set; }
        public int ActiveContext { get; set; }
        public int ActiveID { get; set; }
        public int ActiveComponent { get; set; }
        public Tree ActiveReferenceTree { get; set; }
        public string ActiveStringParameter { get; set; }
        public float ActiveFloatParameter { get; set; }
        public int LastTicked { get; set; }
        public int LastTickedAction { get; set; }
        public int LastTickedDecorator { get; set; }
        public float LastTickTime { get; set; }
        public bool TickInit { get; set; }
        public bool TickActive { get; set; }
        public bool ResetRequest { get; set; }

        /// <summary>Called by each tree's constructor with the agent it was made for; the trees
        /// take the agent again on every Tick, so nothing is kept here.</summary>
        protected void Init(IAgent agent) { }

        public abstract Type LibraryActions { get; }
        public abstract string Name { get; }
        public abstract BehaveResult Tick(IAgent agent, Tree sender, object data);
        public abstract void Reset(IAgent agent, Tree sender, object data);
        public abstract BehaveResult TickAgent(int id, bool init, Tree sender, string stringParameter, float floatParameter);
        public abstract void ResetAgent(int id, Tree sender, string stringParameter, float floatParameter);
        public abstract bool SetInitForward(int id, TickForward forward);
        public abstract bool SetTickForward(int id, TickForward forward);
        public abstract bool SetResetForward(int id, ResetForward forward);
        public abstract void ReflectForwards(object target);

        /// <summary>Binds the target's public methods "Init" + name, "Tick" + name and "Reset" +
        /// name, where they have the forward's signature, as the forwards of action id.</summary>
        protected void ReflectForwards(object target, int id, string name)
        {
            TickForward init = (TickForward)Bind(target, "Init" + name, typeof(TickForward));
            TickForward tick = (TickForward)Bind(target, "Tick" + name, typeof(TickForward));
            ResetForward reset = (ResetForward)Bind(target, "Reset" + name, typeof(ResetForward));
            if (init != null) SetInitForward(id, init);
            if (tick != null) SetTickForward(id, tick);
            if (reset != null) SetResetForward(id, reset);
        }

        static Delegate Bind(object target, string method, Type forward)
        {
            MethodInfo signature = forward.GetMethod("Invoke");
            MethodInfo found = target.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance,
                null, new Type[] { typeof(Tree) }, null);
            if (found == null || found.ReturnType != signature.ReturnType) return null;
            return Delegate.CreateDelegate(forward, target, found);
        }
    }
}
