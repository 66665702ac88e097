/// <summary>
/// The colour of a hero or an enemy.
/// </summary>
public enum ColorType
{
    Red,
    Green,
    Blue
}
