using System.Linq;

/// <summary>
/// A mirror placed on the board.
/// </summary>
public class Effector : GridElement, IUserPoolable
{
    public EffectorTypeEnum Type;

    public void ReturnToPool()
    {
        FreeTile();
        Level.Instance.Mirrors.First(m => m.Type == Type).Count += 1;
        Destroy(gameObject);
    }
}
