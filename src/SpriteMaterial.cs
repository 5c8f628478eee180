/// <summary>
/// The kinds of material a sprite atlas has.
/// </summary>
public enum SpriteMaterial
{
	Normal,
	Additive
}
