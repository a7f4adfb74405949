/// <summary>
/// While Remove is on, a dragged element follows the pointer onto any tile.
/// </summary>
public static class GameInputModifier
{
    public static bool Remove;
}
