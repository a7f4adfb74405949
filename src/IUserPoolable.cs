/// <summary>
/// Contract with one method, ReturnToPool, which ReturnToUserPool calls on components when an
/// animator state exits.
/// </summary>
public interface IUserPoolable
{
    void ReturnToPool();
}
