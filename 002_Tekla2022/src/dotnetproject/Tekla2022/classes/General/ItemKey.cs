/*
 * Wraps a TypeBinding as a key compared by its name and by the TypeKind from CreateBinder, both
 * read once at construction.
 */
using System;

internal sealed class ItemKey : IEquatable<ItemKey> {
  private readonly string      name;
  private readonly TypeKind    kind;
  private readonly TypeBinding source;

  public ItemKey(TypeBinding source) {
    this.source = source;
    name = source.Name;
    kind = source.CreateBinder();
  }

  public string Name => name;

  public TypeKind GetKind() => kind;

  public TypeBinding GetSource() => source;

  public bool Equals(ItemKey other) =>
      !Name.Equals(other.Name)
          ? false
          : GetKind() == other.GetKind();

  public override bool Equals(object obj) {
    ItemKey other = obj as ItemKey;

    return other != null && Name.Equals(other.Name) &&
           GetKind() == other.GetKind();
  }

  public override int GetHashCode() {
    string   keyName = Name;
    TypeKind keyKind = GetKind();

    // Hashing the joined name and kind text means keys that match in both parts, and so are equal,
    // get the same hash.
    return (keyName + keyKind.ToString()).GetHashCode();
  }
}
