/// <summary>
/// Klasse die zwei Texte speichert
/// </summary>
public sealed class TextPair
{
	private string firstText;
	private string secondText;
	/// <summary>
	/// Methode zum zurückgeben des ersten Textes
	/// </summary>
	/// <returns></returns>
	public string GetFirstText()
	{
		return firstText;
	}
	/// <summary>
	/// Methode zum setzen des ersten Textes
	/// </summary>
	/// <param name="val"></param>
	public void SetFirstText(string val)
	{
		firstText = val;
	}
	/// <summary>
	/// Methode zum zurückgeben des zweiten Textes
	/// </summary>
	/// <returns></returns>
	public string GetSecondText()
	{
		return secondText;
	}
	/// <summary>
	/// Methode zum Setzen des zweiten Textes
	/// </summary>
	/// <param name="val"></param>
	public void SetSecondText(string val)
	{
		secondText = val;
	}
}
