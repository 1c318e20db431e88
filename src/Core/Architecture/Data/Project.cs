namespace ElleLia.Core.Architecture.Data
{
    /// <summary>
    /// The running game, which holds the player.
    /// </summary>
    public class Project
    {
        public Player Player { get; set; }
    }
}
