/// <summary>
/// The side of the room a doorway faces; none for a doorway without a side.
/// </summary>
public enum Orientation
{
    north,
    east,
    south,
    west,
    none
}
