/*
 * Describes an upload as a bundle of six strings (key, label, folder, pattern, filter, order),
 * with nine preset values that the static constructor builds once from resource-string lookups.
 * Create fills a default instance through private setters, so only this type can produce populated
 * values and callers can only read them. Equality and hashing use every field except the label.
 */
using System;

public struct UploadSpec : IEquatable<UploadSpec>
{
	/// <summary>
	/// All six fields are null in default(UploadSpec); only Create assigns them.
	/// </summary>
	private string key;
	private string label;
	private string folder;
	private string pattern;
	private string filter;
	private string order;

	/// <summary>
	/// The presets are readonly fields of a struct, so each reader gets a copy and cannot change
	/// the shared values.
	/// </summary>
	public static readonly UploadSpec Standard;
	public static readonly UploadSpec Alternate;
	public static readonly UploadSpec Extended;
	public static readonly UploadSpec StandardCopy;
	public static readonly UploadSpec Compact;
	public static readonly UploadSpec CompactExtended;
	public static readonly UploadSpec Legacy;
	public static readonly UploadSpec Minimal;
	public static readonly UploadSpec Fallback;

	/// <summary>
	/// Runs once before the type is first used. For most presets the pattern is the label lookup
	/// combined with one more segment by CombinePath, while Minimal takes its pattern straight from
	/// a lookup. Several presets reuse the same lookup ids: for example, Standard and Legacy share
	/// label, folder, pattern and order, and differ only in key and filter.
	/// </summary>
	static UploadSpec()
	{
		Standard = Create(
			ResourceStrings.LookupString(-337373760),
			ResourceStrings.LookupString(-337374196),
			ResourceStrings.LookupString(-337374101),
			SystemHelpers.CombinePath(ResourceStrings.LookupString(-337374196), new string[] { ResourceStrings.LookupString(-337374143) }),
			ResourceStrings.LookupString(-337374040),
			ResourceStrings.LookupString(-337373975));

		Alternate = Create(
			ResourceStrings.LookupString(-337373405),
			ResourceStrings.LookupString(-337373333),
			ResourceStrings.LookupString(-337373367),
			SystemHelpers.CombinePath(ResourceStrings.LookupString(-337373333), new string[] { ResourceStrings.LookupString(-337374143) }),
			ResourceStrings.LookupString(-337373266),
			ResourceStrings.LookupString(-337373203));

		Extended = Create(
			ResourceStrings.LookupString(-337373405),
			ResourceStrings.LookupString(-337373655),
			ResourceStrings.LookupString(-337373367),
			SystemHelpers.CombinePath(ResourceStrings.LookupString(-337373655), new string[] { ResourceStrings.LookupString(-337373591) }),
			ResourceStrings.LookupString(-337373266),
			ResourceStrings.LookupString(-337373507));

		StandardCopy = Create(
			ResourceStrings.LookupString(-337373760),
			ResourceStrings.LookupString(-337374196),
			ResourceStrings.LookupString(-337373367),
			SystemHelpers.CombinePath(ResourceStrings.LookupString(-337374196), new string[] { ResourceStrings.LookupString(-337374143) }),
			ResourceStrings.LookupString(-337374040),
			ResourceStrings.LookupString(-337373975));

		Compact = Create(
			ResourceStrings.LookupString(-337373450),
			ResourceStrings.LookupString(-337374196),
			ResourceStrings.LookupString(-337373367),
			SystemHelpers.CombinePath(ResourceStrings.LookupString(-337374196), new string[] { ResourceStrings.LookupString(-337374143) }),
			ResourceStrings.LookupString(-337373497),
			ResourceStrings.LookupString(-337373975));

		CompactExtended = Create(
			ResourceStrings.LookupString(-337373405),
			ResourceStrings.LookupString(-337373655),
			ResourceStrings.LookupString(-337374971),
			SystemHelpers.CombinePath(ResourceStrings.LookupString(-337373655), new string[] { ResourceStrings.LookupString(-337373591) }),
			ResourceStrings.LookupString(-337373266),
			ResourceStrings.LookupString(-337373507));

		Legacy = Create(
			ResourceStrings.LookupString(-337373450),
			ResourceStrings.LookupString(-337374196),
			ResourceStrings.LookupString(-337374101),
			SystemHelpers.CombinePath(ResourceStrings.LookupString(-337374196), new string[] { ResourceStrings.LookupString(-337374143) }),
			ResourceStrings.LookupString(-337373497),
			ResourceStrings.LookupString(-337373975));

		// Minimal and Fallback pass null as the order, so GetOrder returns null for them and their
		// hash uses 0 for that field.
		Minimal = Create(
			ResourceStrings.LookupString(-337373450),
			ResourceStrings.LookupString(-337374908),
			ResourceStrings.LookupString(-337374838),
			ResourceStrings.LookupString(-337374769),
			ResourceStrings.LookupString(-337374040),
			null);

		Fallback = Create(
			ResourceStrings.LookupString(-337373405),
			ResourceStrings.LookupString(-337375107),
			ResourceStrings.LookupString(-337375160),
			SystemHelpers.CombinePath(ResourceStrings.LookupString(-337375107), new string[] { ResourceStrings.LookupString(-337374143) }),
			ResourceStrings.LookupString(-337373266),
			null);
	}

	/// <summary>
	/// Starts from default so that any field left unset stays null, then assigns each argument
	/// through its private setter. The local struct is changed in place and returned as a copy.
	/// </summary>
	private static UploadSpec Create(string key, string label, string folder, string pattern, string filter, string order)
	{
		UploadSpec spec = default(UploadSpec);
		spec.Key = key;
		spec.SetLabel(label);
		spec.SetFolder(folder);
		spec.SetPattern(pattern);
		spec.SetFilter(filter);
		spec.SetOrder(order);
		return spec;
	}

	/// <summary>
	/// Key is the only field exposed as a property. The other fields use Get/Set method pairs, and
	/// every setter is private.
	/// </summary>
	public string Key
	{
		get { return key; }
		private set { key = value; }
	}

	public string GetLabel()
	{
		return label;
	}

	private void SetLabel(string value)
	{
		label = value;
	}

	public string GetFolder()
	{
		return folder;
	}

	private void SetFolder(string value)
	{
		folder = value;
	}

	public string GetPattern()
	{
		return pattern;
	}

	private void SetPattern(string value)
	{
		pattern = value;
	}

	public string GetFilter()
	{
		return filter;
	}

	private void SetFilter(string value)
	{
		filter = value;
	}

	public string GetOrder()
	{
		return order;
	}

	private void SetOrder(string value)
	{
		order = value;
	}

	/// <summary>
	/// Label is left out, so two specs that differ only in label compare equal. String == compares
	/// by value and treats two nulls as equal.
	/// </summary>
	public bool Equals(UploadSpec other)
	{
		return Key == other.Key
			&& GetFolder() == other.GetFolder()
			&& GetPattern() == other.GetPattern()
			&& GetFilter() == other.GetFilter()
			&& GetOrder() == other.GetOrder();
	}

	/// <summary>
	/// A null or non-UploadSpec object fails the is test and returns false. A boxed UploadSpec is
	/// unboxed and compared field by field.
	/// </summary>
	public override bool Equals(object obj)
	{
		if (obj is UploadSpec)
		{
			return Equals((UploadSpec)obj);
		}
		return false;
	}

	/// <summary>
	/// Combines the same five fields as Equals and keeps label out, so specs that are equal also
	/// hash alike. Each step multiplies the running value by 397 and XORs in the next field's hash,
	/// using 0 for null. For example, with a Key hash of 1 and a null Folder, the value after two
	/// steps is 1*397 ^ 0 = 397. Overflow wraps in the default unchecked context.
	/// </summary>
	public override int GetHashCode()
	{
		int hash = Key != null ? Key.GetHashCode() : 0;
		hash = (hash * 397) ^ (GetFolder() != null ? GetFolder().GetHashCode() : 0);
		hash = (hash * 397) ^ (GetPattern() != null ? GetPattern().GetHashCode() : 0);
		hash = (hash * 397) ^ (GetFilter() != null ? GetFilter().GetHashCode() : 0);
		hash = (hash * 397) ^ (GetOrder() != null ? GetOrder().GetHashCode() : 0);
		return hash;
	}
}
