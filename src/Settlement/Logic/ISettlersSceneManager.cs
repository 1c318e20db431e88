namespace ElleLia.VF.Settlement.Logic
{
    /// <summary>
    /// The scene's settlers.
    /// </summary>
    public interface ISettlersSceneManager
    {
        AppearingController AppearingController { get; }
    }

    /// <summary>
    /// The scene's settlers and the timing of new ones.
    /// </summary>
    public class SettlersSceneManager : ISettlersSceneManager
    {
        public AppearingController AppearingController { get; } = new AppearingController();
    }
}
