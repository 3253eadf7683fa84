/// <summary>
/// Pooled kinds: Scenes gives coin to the coin prefab, text to score.
/// </summary>
public enum TypeItem
{
	coin,
	text
}
