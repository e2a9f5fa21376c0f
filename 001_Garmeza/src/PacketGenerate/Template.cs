using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

internal sealed class Template
{
	public string Text;

	public bool IsValid;

	public Dictionary<int, object> Values = new Dictionary<int, object>();

	public Template()
	{
	}

	public static implicit operator string(Template template)
	{
		string result;
		if (template == null)
		{
			result = String.Empty;
		}
		else
		{
			string serialized = template.ToString();
			result = ((serialized != null) ? serialized : String.Empty);
		}
		return result;
	}

	public override string ToString()
	{
		StringBuilder stringBuilder = new StringBuilder("ca3:" + Template.Quote(this.Text) + "\n");
		stringBuilder.Append(string.Join("\n", from kvp in this.Values
		select kvp.Key.ToString() + ":" + Template.Quote(kvp.Value)));
		return stringBuilder.ToString().TrimEnd(new char[]
		{
			'\n'
		});
	}

	public static Template Create(string text, object[] values)
	{
		Template template = new Template
		{
			Text = text
		};
		int index = 0;
		foreach (object value in values.ToArray())
		{
			if (value is DateTime)
			{
				DateTime dt = (DateTime)value;
				DateTime truncated = new DateTime(dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second);
				values[index] = truncated;
				template.Values.Add(index, truncated);
			}
			else
			{
				template.Values.Add(index, value);
			}
			index++;
		}

		string serialized = template;
		Template b = Template.Parse(serialized);
		if (!b.IsValid)
		{
			throw new ArgumentException("Packet generator error: " + serialized);
		}
		if (b.Text != text)
		{
			throw new ArgumentException("Packet generator error: " + serialized);
		}
		foreach (KeyValuePair<int, object> keyValuePair in b.Values)
		{
			object expected = values[keyValuePair.Key];
			if (expected is string)
			{
				expected = Template.Escape((string)expected);
			}
			if (!expected.Equals(keyValuePair.Value))
			{
				throw new ArgumentException("Packet generator error: " + serialized);
			}
		}
		return template;
	}

	public static Template Parse(string source)
	{
		if (!source.StartsWith("ca3"))
		{
			return new Template
			{
				Text = source
			};
		}
		string[] splitLines = source.Split(new char[]
		{
			'\n'
		});
		string text = null;
		Dictionary<int, object> dictionary = new Dictionary<int, object>();
		string[] lines = splitLines;
		int lineIndex = 0;
		while (lineIndex < lines.Length)
		{
			KeyValuePair<string, object>? keyValuePair = Template.ParseLine(lines[lineIndex]);
			if (!keyValuePair.HasValue)
			{
				return new Template
				{
					Text = source
				};
			}
			if (keyValuePair.Value.Key == "ca3")
			{
				text = (string)keyValuePair.Value.Value;
			}
			else
			{
				int key;
				if (int.TryParse(keyValuePair.Value.Key, out key))
				{
					if (dictionary.ContainsKey(key))
					{
						return new Template
						{
							Text = source
						};
					}
					object value = keyValuePair.Value.Value;
					dictionary.Add(key, value);
				}
			}
			lineIndex++;
		}

		if (string.IsNullOrWhiteSpace(text))
		{
			return new Template
			{
				Text = source
			};
		}
		return new Template
		{
			Text = text,
			Values = dictionary,
			IsValid = true
		};
	}

	public static string[] ToParts(Template template)
	{
		string text = template.Text;
		if (!text.StartsWith("ca3"))
		{
			text = "ca3," + Template.Quote(text);
		}
		string values = string.Empty;
		if (template.Values.Count() > 0)
		{
			values = "," + string.Join(",", from kvp in template.Values
			select kvp.Key.ToString() + ":" + Template.Quote(kvp.Value));
		}
		return new string[]
		{
			text,
			values
		};
	}

	private static IEnumerable<string> FormatAll(IEnumerable<object> items)
	{
		foreach (object item in items)
		{
			yield return Template.FormatValue(item);
		}
		yield break;
	}

	private static string FormatValue(object value)
	{
		if (value is string)
		{
			return (string)value;
		}
		if (value is int)
		{
			return ((int)value).ToString();
		}
		if (value is DateTime)
		{
			return "`" + ((DateTime)value).ToString("dd.MM.yyyy_HH:mm:ss") + "^";
		}
		throw new NotSupportedException();
	}

	private static KeyValuePair<string, object>? ParseLine(string line)
	{
		int colonIndex = line.IndexOf(":");
		if (colonIndex <= 0)
		{
			return null;
		}
		string key = line.Substring(0, colonIndex);
		object value = Template.ParseValue(line.Substring(colonIndex + 1));
		if (value == null)
		{
			return null;
		}
		return new KeyValuePair<string, object>?(new KeyValuePair<string, object>(key, value));
	}

	private static object ParseValue(string value)
	{
		if (value.StartsWith("\"", StringComparison.Ordinal) && value.EndsWith("\"", StringComparison.Ordinal))
		{
			if (value.Contains(","))
			{
				return null;
			}
			return value.Substring(1, value.Length - 2);
		}
		else
		{
			if (value.StartsWith("`") && value.EndsWith("^"))
			{
				int length = "`".Length;
				return DateTime.ParseExact(value.Substring(length, value.Length - 1 - length), "dd.MM.yyyy_HH:mm:ss", CultureInfo.InvariantCulture);
			}
			throw new NotSupportedException();
		}
	}

	private static string Quote(object value)
	{
		object obj = value;
		if (obj == null)
		{
			throw new ArgumentNullException("p0");
		}
		if (obj is string)
		{
			return Template.Quote((string)value);
		}
		if (value is DateTime)
		{
			return Template.Quote((DateTime)value);
		}
		throw new NotSupportedException();
	}

	private static string Quote(DateTime value)
	{
		string formatted = value.ToString("dd.MM.yyyy_HH:mm:ss");
		return "`" + formatted + "^";
	}

	private static string Quote(string value)
	{
		string escaped = Template.Escape(value);
		return "\"" + escaped.ToString() + "\"";
	}

	private static string Escape(string value)
	{
		string s = value;
		return s.Replace("#.,/$&", ",").Replace(",", "#.,/$&");
	}

	public string Format(string format)
	{
		return this.Format(format, null);
	}

	public string Format(string format, Func<object, string> formatter)
	{
		if (!this.IsValid)
		{
			return format;
		}
		if (string.IsNullOrEmpty(format))
		{
			throw new ArgumentException("Format have to specified.");
		}
		if (formatter == null)
		{
			formatter = new Func<object, string>(this.FormatDefault);
		}
		IEnumerable<string> source = from kvp in this.Values
		orderby kvp.Key
		select formatter(kvp.Value);
		return string.Format(format, source.Cast<object>().ToArray());
	}

	private string FormatDefault(object value)
	{
		if (value is DateTime)
		{
			throw new NotSupportedException();
		}
		return value.ToString();
	}
}
