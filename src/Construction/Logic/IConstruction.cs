namespace ElleLia.VF.Construction.Logic
{
    /// <summary>
    /// A construction of the settlement and the building manager that runs it.
    /// </summary>
    public interface IConstruction
    {
        object Implementer { get; }
    }

    /// <summary>
    /// A construction run by its implementer.
    /// </summary>
    public class ConstructionObject : IConstruction
    {
        public object Implementer { get; }

        public ConstructionObject(object p_implementer)
        {
            Implementer = p_implementer;
        }
    }
}
