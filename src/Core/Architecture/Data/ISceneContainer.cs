using System.Collections.Generic;
using System.Linq;

namespace ElleLia.Core.Architecture.Data
{
    /// <summary>
    /// A loaded scene: its managers and the project it belongs to.
    /// </summary>
    public interface ISceneContainer
    {
        Project Project { get; }

        T GetElement<T>();
    }

    /// <summary>
    /// A scene holding its managers, found by type.
    /// </summary>
    public class SceneContainer : ISceneContainer
    {
        private readonly List<object> _elements;

        public Project Project { get; }

        public SceneContainer(Project p_project, params object[] p_elements)
        {
            Project = p_project;
            _elements = new List<object>(p_elements);
        }

        public T GetElement<T>()
        {
            return _elements.OfType<T>().FirstOrDefault();
        }
    }
}
