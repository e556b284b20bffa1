/// <summary>
/// The six directions the character and its weapon can face.
/// </summary>
public enum DireccionAim
{
    Up,
    UpRight,
    UpLeft,
    Right,
    Left,
    Down
}
