/// <summary>
/// A tile of the board; the level's grid is built from these.
/// </summary>
public class FloorSlot : GridElement
{
}
