using System;

/// <summary>
/// Klasse die das Ergebnis und eine Notiz für ein Ereignis enthält
/// </summary>
public sealed class ItemEventArgs : EventArgs
{
	private ExportResult _item;
	private String _note;
	/// <summary>
	/// Konstruktor
	/// </summary>
	/// <param name="item"></param>
	/// <param name="fileName"></param>
	/// <param name="note"></param>
	public ItemEventArgs(ExportResult item, String fileName = "", String note = "")
	{
		SetItem(item);
		SetNote(note);
		item.FileName = fileName;
		if (fileName != string.Empty) item.IsFinal = true;
	}
	/// <summary>
	/// Methode zum zurückgeben des Ergebnisses
	/// </summary>
	/// <returns></returns>
	public ExportResult GetItem()
	{
		return _item;
	}
	/// <summary>
	/// Methode zum setzen des Ergebnisses
	/// </summary>
	/// <param name="item"></param>
	public void SetItem(ExportResult item)
	{
		_item = item;
	}
	/// <summary>
	/// Methode zum zurückgeben der Notiz
	/// </summary>
	/// <returns></returns>
	public String GetNote()
	{
		return _note;
	}
	/// <summary>
	/// Methode zum Setzen der Notiz
	/// </summary>
	/// <param name="note"></param>
	public void SetNote(String note)
	{
		_note = note;
	}
}
