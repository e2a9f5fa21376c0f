/*
 * Holds a text plus integer-keyed string and DateTime values, and converts it to and from a
 * line-based serialized form built from pooled strings. Create builds a block, serializes it with
 * ToString, parses the result back with Parse and throws if the round trip changes the text or any
 * value. Parse returns an invalid block that keeps the raw input for most malformed shapes, but
 * throws on an unrecognised value form. Format and ToParts then render the values, with Format
 * feeding them in key order to string.Format.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

internal sealed class Block {
	/// <summary>
	/// For a valid parsed block this is the name entry's value; for an invalid one it is the whole
	/// raw input.
	/// </summary>
	public string Text;
	/// <summary>
	/// Set only by Parse; a block returned by Create keeps false, so Format on it returns the
	/// format unchanged.
	/// </summary>
	public bool IsValid;
	/// <summary>
	/// Keys are positional indices; Quote rejects any value that is not a string or DateTime.
	/// </summary>
	public Dictionary<int, object> Values = new Dictionary<int, object>();

	public Block() {
	}

	/// <summary>
	/// A null block converts to an empty string rather than null.
	/// </summary>
	public static implicit operator string(Block block) {
		if (block == null) {
			return string.Empty;
		}

		string? text = block.ToString();
		if (text == null) {
			return string.Empty;
		}

		return text;
	}

	public override string ToString() {
		StringBuilder builder = new StringBuilder(StringPool.GetString(744478763) + Block.Quote(this.Text) + StringPool.GetString(744416922));
		// Each entry is the index, the pooled key separator and the quoted value, joined by the
		// same pooled string that follows the header.
		builder.Append(string.Join(StringPool.GetString(744416922), this.Values.Select((KeyValuePair<int, object> pair) => pair.Key.ToString() + StringPool.GetString(744363011) + Block.Quote(pair.Value))));
		return builder.ToString().TrimEnd(new char[] {
			'\n'
		});
	}

	public static Block Create(string text, object[] values) {
		Block created = new Block();
		created.Text = text;
		Block block = created;
		int index = 0;
		// Loops over a copy while writing truncated dates back into the caller's array at the same
		// index.
		object[] valuesCopy = values.ToArray<object>();
		for (int i = 0; i < valuesCopy.Length; i++) {
			object value;
			if ((value = valuesCopy[i]) is DateTime) {
				DateTime date = (DateTime)value;
				// Drops sub-second ticks, e.g. 12:30:15.750 becomes 12:30:15, and the caller's
				// array gets this value so the comparison below uses it.
				DateTime truncated = new DateTime(date.Year, date.Month, date.Day, date.Hour, date.Minute, date.Second);
				values[index] = truncated;
				block.Values.Add(index, truncated);
			} else {
				block.Values.Add(index, value);
			}

			index++;
		}

		string serialized = block.ToString();
		Block parsed = Block.Parse(serialized);
		if (!parsed.IsValid) {
			throw new ArgumentException(StringPool.GetString(744478814) + serialized);
		}

		if (parsed.Text != text) {
			throw new ArgumentException(StringPool.GetString(744478814) + serialized);
		}

		foreach (KeyValuePair<int, object> pair in parsed.Values) {
			object expected = values[pair.Key];
			if (expected is string) {
				// Strings are compared in escaped form because ParseValue returns the quoted text
				// without undoing Escape.
				expected = Block.Escape((string)expected);
			}

			if (!expected.Equals(pair.Value)) {
				throw new ArgumentException(StringPool.GetString(744478814) + serialized);
			}
		}

		return block;
	}

	public static Block Parse(string text) {
		string? name = null;
		Dictionary<int, object> values = new Dictionary<int, object>();
		// Input without the pooled prefix yields an invalid block holding the raw text.
		if (!text.StartsWith(StringPool.GetString(744478830))) {
			return new Block() {
				Text = text
			};
		}

		string[] lines = text.Split(new char[] {
			'\n'
		});
		for (int i = 0; i < lines.Length; i++) {
			KeyValuePair<string, object>? entry = Block.ParseLine(lines[i]);
			if (!entry.HasValue) {
				return new Block() {
					Text = text
				};
			}

			// A later name entry overwrites an earlier one.
			if (entry.Value.Key == StringPool.GetString(744365833)) {
				name = (string)entry.Value.Value;
			} else {
				int index;
				// Keys that are neither the name key nor an integer are skipped.
				if (int.TryParse(entry.Value.Key, out index)) {
					// A repeated index invalidates the whole block.
					if (values.ContainsKey(index)) {
						return new Block() {
							Text = text
						};
					}

					object value = entry.Value.Value;
					values.Add(index, value);
				}
			}
		}

		if (string.IsNullOrWhiteSpace(name)) {
			return new Block() {
				Text = text
			};
		}

		return new Block() {
			Text = name,
			Values = values,
			IsValid = true
		};
	}

	public static string[] ToParts(Block block) {
		string head = block.Text;
		// Text that already starts with Parse's prefix is used as the header unchanged; the tail
		// stays empty when there are no values.
		if (!head.StartsWith(StringPool.GetString(744478830))) {
			head = StringPool.GetString(744478763) + Block.Quote(head);
		}

		string tail = string.Empty;
		if (block.Values.Count<KeyValuePair<int, object>>() > 0) {
			tail = StringPool.GetString(744416922) + string.Join(StringPool.GetString(744416922), block.Values.Select((KeyValuePair<int, object> pair) => pair.Key.ToString() + StringPool.GetString(744363011) + Block.Quote(pair.Value)));
		}

		return new string[] {
			head,
			tail
		};
	}

	private static KeyValuePair<string, object>? ParseLine(string line) {
		int separator = line.IndexOf(StringPool.GetString(744363011));
		// A missing separator (-1) or one at position 0 leaves no key, so the line is rejected.
		if (separator <= 0) {
			return null;
		}

		string key = line.Substring(0, separator);
		object? value = Block.ParseValue(line.Substring(separator + 1));
		if (value == null) {
			return null;
		}

		return new KeyValuePair<string, object>?(new KeyValuePair<string, object>(key, value));
	}

	private static object? ParseValue(string text) {
		if (text.StartsWith(StringPool.GetString(744481829), StringComparison.Ordinal) && text.EndsWith(StringPool.GetString(744481829), StringComparison.Ordinal)) {
			// A quoted value containing the entry-join string is rejected.
			if (text.Contains(StringPool.GetString(744416922))) {
				return null;
			}

			return text.Substring(1, text.Length - 2);
		}

		if (text.StartsWith(StringPool.GetString(744478818)) && text.EndsWith(StringPool.GetString(744394899))) {
			int prefixLength = StringPool.GetString(744478818).Length;
			// Strips the pooled prefix and one trailing character; ParseExact throws
			// FormatException on a mismatch.
			return DateTime.ParseExact(text.Substring(prefixLength, text.Length - 1 - prefixLength), StringPool.GetString(744423276), CultureInfo.InvariantCulture);
		}

		// Any other value form throws, so Parse throws instead of returning an invalid block.
		throw new NotSupportedException();
	}

	private static string Quote(object value) {
		if (value == null) {
			throw new ArgumentNullException(StringPool.GetString(744478870));
		}

		if (value is string) {
			return Block.Quote((string)value);
		}

		if (value is DateTime) {
			return Block.Quote((DateTime)value);
		}

		throw new NotSupportedException();
	}

	private static string Quote(DateTime value) {
		string text = value.ToString(StringPool.GetString(744423276), CultureInfo.InvariantCulture);
		return StringPool.GetString(744478818) + text + StringPool.GetString(744394899);
	}

	private static string Quote(string value) {
		string escaped = Block.Escape(value);
		return StringPool.GetString(744481829) + escaped + StringPool.GetString(744481829);
	}

	private static string Escape(string value) {
		// Replacements run in order, so text from the first replacement is then replaced again by
		// the second.
		return value.Replace(StringPool.GetString(744363747), StringPool.GetString(744416922)).Replace(StringPool.GetString(744416922), StringPool.GetString(744401487));
	}

	public string Format(string format) {
		return this.Format(format, null);
	}

	public string Format(string format, Func<object, string>? formatter) {
		if (!IsValid) {
			return format;
		}

		if (string.IsNullOrEmpty(format)) {
			throw new ArgumentException(StringPool.GetString(744478881));
		}

		Func<object, string>? func = formatter;
		if (func == null) {
			func = (object value) => this.FormatValue(value);
		}

		// Values are ordered by key, so keys 0 and 2 with values "a" and "b" fill {0} and {1}, not
		// {2}.
		IEnumerable<string> parts = from pair in this.Values
			orderby pair.Key
			select func(pair.Value);
		return string.Format(format, parts.Cast<object>().ToArray<object>());
	}

	private string FormatValue(object value) {
		if (value is DateTime) {
			// The default formatter rejects dates, so blocks holding dates need a formatter passed
			// in.
			throw new NotSupportedException();
		}

		return value.ToString();
	}
}
