namespace MyLoveIsAcrossTheGap
{
    /// <summary>
    /// Direction of the board
    /// </summary>
    public enum Direction
    {
        Up,
        Right,
        Down,
        Left,
        /// <summary>
        /// Marks no direction; set apart from the four real directions, which count 0 to 3
        /// clockwise from Up.
        /// </summary>
        Empty = -1,
    }
}
