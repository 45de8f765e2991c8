// Stand-in for the maker's evaluation framework: the description of an evaluation system (its
// components, their connectors and the connections between them) and a repository in memory.
using System.Collections.Generic;
using System.Linq;

namespace AnalogDevices.Csa.Evaluation
{
    public interface IComponentInfo
    {
        string ComponentId { get; }
    }

    public interface IEvalComponent
    {
        IComponentInfo Info { get; }

        IEnumerable<EvalConnector> Connectors { get; }
    }

    public class ComponentInfo : IComponentInfo
    {
        public ComponentInfo(string componentId)
        {
            this.ComponentId = componentId;
        }

        public string ComponentId { get; }
    }

    public class EvalConnector
    {
        public EvalConnector(string name)
        {
            this.Name = name;
        }

        public string Name { get; }

        public override string ToString() => this.Name;
    }

    public class EvalComponent : IEvalComponent
    {
        public EvalComponent(string componentId)
        {
            this.Info = new ComponentInfo(componentId);
            this.Connectors = new List<EvalConnector> { new EvalConnector(componentId + ".Connector1") };
        }

        public IComponentInfo Info { get; }

        public IEnumerable<EvalConnector> Connectors { get; }
    }

    public class EvalConnection
    {
        public EvalConnection(EvalConnector from, EvalConnector to)
        {
            this.From = from;
            this.To = to;
        }

        public EvalConnector From { get; }

        public EvalConnector To { get; }

        public override string ToString() => this.From + " -> " + this.To;
    }

    public interface IEvalSystemInfo
    {
        IEnumerable<IEvalComponent> Components { get; }

        IEnumerable<EvalConnection> Connections { get; }
    }

    public class SimpleEvalSystemInfo : IEvalSystemInfo
    {
        public SimpleEvalSystemInfo() : this(new List<IEvalComponent>(), new List<EvalConnection>())
        {
        }

        public SimpleEvalSystemInfo(List<IEvalComponent> components, List<EvalConnection> connections)
        {
            this.Components = components;
            this.Connections = connections;
        }

        public IEnumerable<IEvalComponent> Components { get; }

        public IEnumerable<EvalConnection> Connections { get; }
    }

    public interface IEvalSystemComparer
    {
        bool IsMatch(IEvalSystemInfo first, IEvalSystemInfo second);
    }

    /// <summary>
    /// Two systems match when they hold the same component ids in the same order.
    /// </summary>
    public class SimpleEvalSystemComparer : IEvalSystemComparer
    {
        public bool IsMatch(IEvalSystemInfo first, IEvalSystemInfo second)
        {
            if (first == null || second == null)
            {
                return first == second;
            }

            return first.Components.Select(c => c.Info.ComponentId).SequenceEqual(second.Components.Select(c => c.Info.ComponentId));
        }
    }

    public interface IEvalComponentRepository
    {
        IEnumerable<IComponentInfo> ComponentInfoCollection { get; }

        IEvalComponent GetComponent(string componentId);
    }

    /// <summary>
    /// Holds one component, with one connector, for each id it is given.
    /// </summary>
    public class EvalComponentRepository : IEvalComponentRepository
    {
        private readonly Dictionary<string, IEvalComponent> components;

        public EvalComponentRepository(params string[] componentIds)
        {
            this.components = componentIds.ToDictionary(id => id, id => (IEvalComponent)new EvalComponent(id));
        }

        public IEnumerable<IComponentInfo> ComponentInfoCollection => this.components.Values.Select(c => c.Info);

        /// <summary>
        /// Throws KeyNotFoundException for an id the repository does not hold.
        /// </summary>
        public IEvalComponent GetComponent(string componentId) => this.components[componentId];
    }
}
