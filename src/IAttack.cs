/// <summary>
/// What an enemy does when its finder sees the player.
/// </summary>
public interface IAttack
{
    void PerformAttack();
}
