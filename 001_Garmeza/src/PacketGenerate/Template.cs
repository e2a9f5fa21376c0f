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
			string text = template.ToString();
			result = ((text != null) ? text : String.Empty);
		}
		return result;
	}

	public override string ToString()
	{
		StringBuilder stringBuilder = new StringBuilder("ca3," + Template.Quote(this.Text) + ",");
		stringBuilder.Append(string.Join(",", from kvp in this.Values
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
		int num = 0;
		foreach (object obj in values.ToArray())
		{
			if (obj is DateTime)
			{
				DateTime dt = (DateTime)obj;
				DateTime dt2 = new DateTime(dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second);
				values[num] = dt2;
				template.Values.Add(num, dt2);
			}
			else
			{
				template.Values.Add(num, obj);
			}
			num++;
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
			object obj2 = values[keyValuePair.Key];
			if (obj2 is string)
			{
				obj2 = Template.Escape((string)obj2);
			}
			if (!obj2.Equals(keyValuePair.Value))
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
		string[] array = source.Split(new char[]
		{
			'\n'
		});
		string text = null;
		Dictionary<int, object> dictionary = new Dictionary<int, object>();
		string[] array2 = array;
		int num = 0;
		while (num < array2.Length)
		{
			KeyValuePair<string, object>? keyValuePair = Template.ParseLine(array2[num]);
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
			num++;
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
		int num = line.IndexOf(":");
		if (num <= 0)
		{
			return null;
		}
		string key = line.Substring(0, num);
		object obj = Template.ParseValue(line.Substring(num + 1));
		if (obj == null)
		{
			return null;
		}
		return new KeyValuePair<string, object>?(new KeyValuePair<string, object>(key, obj));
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
		string str = value.ToString("dd.MM.yyyy_HH:mm:ss");
		return "`" + str + "^";
	}

	private static string Quote(string value)
	{
		string str = Template.Escape(value);
		return "\"" + str.ToString() + "\"";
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
