/// <summary>
/// Pipe kinds; Scenes.Level builds one pipe each, Doc at x 20.5.
/// </summary>
public enum TypeMatCong
{
	Ngang,
	Doc
}
