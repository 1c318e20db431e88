/*
 * Wraps each built implementer in a ConstructionObject, keeps it, and then raises
 * OnConstructionBuilt with it, so a listener finds the new construction already in the list.
 * GetWithImplementer filters the kept constructions by implementer type, in build order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ElleLia.VF.Construction.Logic
{
    /// <summary>
    /// The scene's built constructions.
    /// </summary>
    public interface IConstructionSceneManager
    {
        event Action<IConstruction> OnConstructionBuilt;

        IEnumerable<T> GetWithImplementer<T>();
    }

    /// <summary>
    /// Keeps the built constructions and tells when one is built.
    /// </summary>
    public class ConstructionSceneManager : IConstructionSceneManager
    {
        private readonly List<IConstruction> _constructions = new List<IConstruction>();

        public event Action<IConstruction> OnConstructionBuilt;

        public IEnumerable<T> GetWithImplementer<T>()
        {
            // OfType keeps implementers assignable to T and drops nulls; the query is lazy, so
            // each enumeration sees constructions built since.
            return _constructions.Select(p_construction => p_construction.Implementer).OfType<T>();
        }

        public void Build(object p_implementer)
        {
            IConstruction l_construction = new ConstructionObject(p_implementer);
            _constructions.Add(l_construction);
            // Raised only after the Add; with no subscribers nothing happens.
            OnConstructionBuilt?.Invoke(l_construction);
        }
    }
}
