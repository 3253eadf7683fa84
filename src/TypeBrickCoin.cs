/// <summary>
/// Brick kinds; Scenes.Level builds one brick per value, placed by index.
/// </summary>
public enum TypeBrickCoin
{
	coin_in_brick,
	brick_hoicham_coin,
	brick_nam,
	brick_hoa,
	brick_sao
}
