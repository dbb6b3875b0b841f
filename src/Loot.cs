/// <summary>
/// A pickup placed in a level; what it gives is set by its lootType.
/// </summary>
public class Loot : BaseLoot
{
}
