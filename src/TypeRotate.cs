/// <summary>
/// Rotation kinds: Scenes gives Player to the shield, BulletPlayer to bullets.
/// </summary>
public enum TypeRotate
{
	Player,
	BulletPlayer
}
