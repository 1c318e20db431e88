using System.Collections.Generic;
using System.Linq;

namespace ElleLia.Core.Architecture.Data
{
    /// <summary>
    /// The player's object, holding its object managers, in the scene it stands in.
    /// </summary>
    public class Player
    {
        private readonly List<object> _elements;

        public ISceneContainer Scene { get; }

        public Player(ISceneContainer p_scene, params object[] p_elements)
        {
            Scene = p_scene;
            _elements = new List<object>(p_elements);
        }

        public T GetElement<T>()
        {
            return _elements.OfType<T>().FirstOrDefault();
        }
    }
}
