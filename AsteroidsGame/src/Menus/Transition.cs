namespace AsteroidsGame.Menus
{
    /// <summary>
    /// All of the types of transitions that can be used when the
    /// user changes between menus.
    /// </summary>
    public enum Transition
    {
        /// <summary>
        /// Directions for moving between menus; None means a direct change.
        /// </summary>
        Left,
        Right,
        None,
        Center
    }
}
