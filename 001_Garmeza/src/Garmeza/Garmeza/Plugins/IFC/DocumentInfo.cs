/*
 * Abstract base that keeps nine document metadata values, each behind a getter and setter pair.
 * The setters store values as given, with no validation. Values never set keep their defaults:
 * null strings, zero numbers, and DateTime.MinValue for the creation time.
 */
using System;

public abstract class DocumentInfo
{
    private string _name;
    private long _size;
    private string _author;
    private DateTime _created;
    private string _reference;
    private string _revision;
    private string _owner;
    private string _category;
    private int _priority;

    public string GetName() => this._name;

    public void SetName(string value) => this._name = value;

    public long GetSize() => this._size;

    public void SetSize(long value) => this._size = value;

    public string GetAuthor() => this._author;

    public void SetAuthor(string value) => this._author = value;

    public DateTime GetCreated() => this._created;

    public void SetCreated(DateTime value) => this._created = value;

    public string GetReference() => this._reference;

    public void SetReference(string value) => this._reference = value;

    public string GetRevision() => this._revision;

    public void SetRevision(string value) => this._revision = value;

    public string GetOwner() => this._owner;

    public void SetOwner(string value) => this._owner = value;

    public string GetCategory() => this._category;

    public void SetCategory(string value) => this._category = value;

    public int GetPriority() => this._priority;

    public void SetPriority(int value) => this._priority = value;
}
