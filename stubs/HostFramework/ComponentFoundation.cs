// Stand-in for the host application's component foundation (torneTec.SystemDesk.ComponentFoundation):
// a component creates its parts and hands each one on as the implementation behind its ports.
using System;

namespace torneTec.SystemDesk.ComponentFoundation
{
    public interface IComponentAdmin
    {
    }

    public interface IRunnableAdmin
    {
        void Run();

        void Run(IComponentAdmin systemDeskExecutionClass);
    }

    /// <summary>Base of a part included in the component <typeparamref name="T"/>.</summary>
    public abstract class ComponentPartBase<T>
    {
    }

    /// <summary>A port: Interface0 is the implementation registered for <typeparamref name="T"/>.</summary>
    public class MultiPort<T> where T : class
    {
        internal static T Implementation;

        protected T Interface0
        {
            get { return Implementation; }
        }
    }

    /// <summary>Base of a component: the constructor builds the ports and parts and connects them.</summary>
    public abstract class ComponentBase
    {
        protected ComponentBase()
        {
            CreateMultiPorts();
            CreateParts();
            ConnectProvidedInternal();
            ConnectRequiredInternal();
        }

        protected abstract void CreateMultiPorts();

        protected abstract void CreateParts();

        protected abstract void ConnectProvidedInternal();

        protected abstract void ConnectRequiredInternal();

        /// <summary>Creates the part and makes it the implementation behind the ports of both interfaces.</summary>
        protected TPart CreateIncludedComponentPart<TPart, TI1, TI2>()
            where TPart : TI1, TI2, new()
            where TI1 : class
            where TI2 : class
        {
            TPart part = new TPart();
            MultiPort<TI1>.Implementation = part;
            MultiPort<TI2>.Implementation = part;
            return part;
        }

        public virtual void InitializeComponents() { }

        public virtual void PrepareToStart() { }

        public virtual void StartupCompleted() { }

        public virtual void ProjectOpening(string path) { }

        public virtual void ProjectOpened(string path) { }

        public virtual void ProjectCreating(string path) { }

        public virtual void ProjectCreated(string path) { }

        public virtual void ProjectSaving(string path) { }

        public virtual void ProjectSaved(string path) { }

        public virtual void ProjectClosing(string path) { }

        public virtual void ProjectClosed(string path) { }
    }
}
