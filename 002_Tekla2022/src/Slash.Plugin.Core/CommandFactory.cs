/*
 * Builds user-facing messages from pooled text templates. It renders them either through
 * LocalizationManager or as plain formatted text. Message pairs one template with its format
 * arguments, and CompositeMessage joins several IMessage values with a separator; both expose the
 * same three operations through IMessage, so callers can nest and mix them. The static fields hold
 * argument-free messages created once, when the class is initialized, while the Create methods
 * build a new Message on each call, carrying the arguments their template expects. Localization
 * runs through the private TranslateText, which the nested Message can reach because it is a
 * member of the enclosing class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calbedex.Plugins.Core.Client.Shared.Models;
using Calbedex.Plugins.Core.Validation.VersionValidation;

public sealed class CommandFactory
{
	/// <summary>
	/// A single template plus its arguments. Both fields are readonly, but the args array is stored
	/// as given, not copied, so a caller that keeps a reference to that array can still change its
	/// contents after construction.
	/// </summary>
	public sealed class Message : IMessage
	{
		private readonly string text;
		private readonly object[] args;
		/// <summary>
		/// Called with only a text, params supplies an empty array rather than null. Every static
		/// field below is built this way, so FormatText's Length check and the argument overload of
		/// the translator both see a zero-length array for them.
		/// </summary>
		public Message(string text, params object[] args)
		{
			this.text = text;
			this.args = args;
		}
		/// <summary>
		/// Rebinds an existing template to new arguments: the text comes from source, and source's
		/// own arguments are dropped entirely. The source instance is left unchanged, which lets
		/// the shared static messages be reused with per-call arguments by CompositeMessage's
		/// dictionary constructor.
		/// </summary>
		public Message(Message source, object[] args)
		{
			text = source.text;
			this.args = args;
		}
		/// <summary>
		/// Lets a plain string stand wherever a Message is expected. The static fields and
		/// FromPlainText/FromPlainLabel rely on this conversion, and each result has an empty
		/// argument array.
		/// </summary>
		public static implicit operator Message(string text)
		{
			return new Message(text);
		}
		/// <summary>
		/// Converts a (text, list) tuple. ToArray copies the list, so items added to or removed
		/// from the list afterwards do not change this message.
		/// </summary>
		public static implicit operator Message((string text, List<object> args) value)
		{
			return new Message(value.text, value.args.ToArray());
		}
		/// <summary>
		/// Passes the raw template and arguments to the translator; the newline substitution done
		/// in FormatText is not applied on this path.
		/// </summary>
		public string Localize()
		{
			return CommandFactory.TranslateText(text, args);
		}
		public string FormatText()
		{
			// Swaps every occurrence of one pooled token for the platform newline before any
			// placeholders are filled. The substitution therefore happens even when there are no
			// arguments.
			string formatted = text.Replace(StringPool.GetString(744401487), Environment.NewLine);
			// With no arguments, string.Format is skipped, so braces in the template stay literal.
			// For example, "{0} items" with no arguments returns "{0} items" unchanged, while with
			// arguments [3] it returns "3 items".
			if (args.Length != 0)
			{
				return string.Format(formatted, args);
			}
			return formatted;
		}
		/// <summary>
		/// Only the template decides emptiness; a null or "" text counts as empty whatever
		/// arguments are attached.
		/// </summary>
		public bool IsEmpty()
		{
			return string.IsNullOrEmpty(text);
		}
	}
	/// <summary>
	/// Joins several messages into one, using a fixed separator between their rendered texts.
	/// </summary>
	public sealed class CompositeMessage : IMessage
	{
		/// <summary>
		/// Holds a deferred LINQ query rather than a materialized list. Every call to Localize,
		/// FormatText or IsEmpty enumerates the source collection again, so changes made to that
		/// collection after construction appear in the output. In the dictionary case, a new
		/// Message is also built on each enumeration.
		/// </summary>
		private readonly IEnumerable<(IMessage message, object[] args)> parts;
		private readonly string separator;
		public CompositeMessage(string separator, Dictionary<IMessage, object[]> messages)
		{
			this.separator = separator;
			// For Message keys, the dictionary value becomes that message's argument array through
			// the rebinding constructor. Keys of any other IMessage type are passed through as
			// they are; their paired array is kept in the tuple, but none of the methods shown
			// here reads it.
			parts = messages.Select(delegate(KeyValuePair<IMessage, object[]> pair)
			{
				Message message = pair.Key as Message;
				if (message != null)
				{
					// The cast to IMessage gives both return statements the same tuple type, which
					// the compiler needs to infer a single return type for the lambda.
					return ((IMessage)new Message(message, pair.Value), pair.Value);
				}
				return (pair.Key, pair.Value);
			});
		}
		public CompositeMessage(string separator, params IMessage[] messages)
		{
			this.separator = separator;
			// Each part's args slot is null here because every message already carries its own
			// arguments.
			parts = messages.Select(message => (message, (object[])null));
		}
		/// <summary>
		/// Accepts any sequence, including a List&lt;IMessage&gt;; Join(List) binds to this
		/// overload because a list is not an IMessage array.
		/// </summary>
		public CompositeMessage(string separator, IEnumerable<IMessage> messages)
		{
			this.separator = separator;
			parts = messages.Select(message => (message, (object[])null));
		}
		public string Localize()
		{
			// Parts are rendered in enumeration order and joined with the separator. For the
			// dictionary constructor, that order is whatever order the dictionary enumerates in.
			return string.Join(separator, parts.Select(part => part.message.Localize())) ?? string.Empty;
		}
		public string FormatText()
		{
			// Same join as Localize, but each part is rendered through its own FormatText, so
			// nested composites render recursively.
			return string.Join(separator, parts.Select(part => part.message.FormatText())) ?? string.Empty;
		}
		public bool IsEmpty()
		{
			// All returns true on an empty sequence, so a composite with no parts counts as empty.
			// Any single non-empty part makes the whole composite non-empty, and the check stops
			// at the first such part.
			return parts.Select(part => part.message.IsEmpty()).All(isEmpty => isEmpty);
		}
	}
	/// <summary>
	/// Common contract for single and combined messages: translated text, locally formatted text,
	/// and an emptiness test.
	/// </summary>
	public interface IMessage
	{
		string Localize();
		string FormatText();
		bool IsEmpty();
	}
	/// <summary>
	/// Each field converts its pooled string through the implicit string operator, so it has no
	/// arguments. Fields are set in declaration order during type initialization, which means
	/// StringPool must already work when CommandFactory is first touched. All callers share these
	/// instances.
	/// </summary>
	public static readonly Message Msg001 = (Message)StringPool.GetString(744401476);
	public static readonly Message Msg002 = (Message)StringPool.GetString(744401528);
	public static readonly Message Msg003 = (Message)StringPool.GetString(744401512);
	public static readonly Message Msg004 = (Message)StringPool.GetString(744401562);
	public static readonly Message Msg005 = (Message)StringPool.GetString(744401538);
	public static readonly Message Msg006 = (Message)StringPool.GetString(744401647);
	public static readonly Message Msg007 = (Message)StringPool.GetString(744401691);
	public static readonly Message Msg008 = (Message)StringPool.GetString(744401704);
	public static readonly Message Msg009 = (Message)StringPool.GetString(744401734);
	public static readonly Message Msg010 = (Message)StringPool.GetString(744401829);
	public static readonly Message Msg011 = (Message)StringPool.GetString(744401910);
	public static readonly Message Msg012 = (Message)StringPool.GetString(744401888);
	public static readonly Message Msg013 = (Message)StringPool.GetString(744400936);
	public static readonly Message Msg014 = (Message)StringPool.GetString(744400990);
	public static readonly Message AppInfo = (Message)StringPool.GetString(744400983);
	public static readonly Message Msg016 = (Message)StringPool.GetString(744400972);
	public static readonly Message Msg017 = (Message)StringPool.GetString(744401040);
	public static readonly Message Msg018 = (Message)StringPool.GetString(744401087);
	public static readonly Message Msg019 = (Message)StringPool.GetString(744401070);
	public static readonly Message Msg020 = (Message)StringPool.GetString(744401111);
	public static readonly Message Msg021 = (Message)StringPool.GetString(744401091);
	public static readonly Message Msg022 = (Message)StringPool.GetString(744401130);
	public static readonly Message Msg023 = (Message)StringPool.GetString(744401180);
	public static readonly Message Msg024 = (Message)StringPool.GetString(744401169);
	public static readonly Message Msg025 = (Message)StringPool.GetString(744401152);
	public static readonly Message Msg026 = (Message)StringPool.GetString(744401190);
	public static readonly Message Msg027 = (Message)StringPool.GetString(744401219);
	public static readonly Message Msg028 = (Message)StringPool.GetString(744401307);
	public static readonly Message Msg029 = (Message)StringPool.GetString(744401328);
	public static readonly Message Msg030 = (Message)StringPool.GetString(744401360);
	public static readonly Message Msg031 = (Message)StringPool.GetString(744401382);
	public static readonly Message Msg032 = (Message)StringPool.GetString(744404536);
	public static readonly Message Msg033 = (Message)StringPool.GetString(744404517);
	public static readonly Message Msg034 = (Message)StringPool.GetString(744404690);
	public static readonly Message Msg035 = (Message)StringPool.GetString(744404765);
	public static readonly Message Msg036 = (Message)StringPool.GetString(744404778);
	public static readonly Message Msg037 = (Message)StringPool.GetString(744404856);
	public static readonly Message Msg038 = (Message)StringPool.GetString(744404878);
	public static readonly Message Msg039 = (Message)StringPool.GetString(744404901);
	public static readonly Message Msg040 = (Message)StringPool.GetString(744404988);
	public static readonly Message Msg041 = (Message)StringPool.GetString(744403987);
	public static readonly Message Msg042 = (Message)StringPool.GetString(744404014);
	public static readonly Message Msg043 = (Message)StringPool.GetString(744404100);
	public static readonly Message Msg044 = (Message)StringPool.GetString(744404202);
	public static readonly Message Msg045 = (Message)StringPool.GetString(744404283);
	public static readonly Message Msg046 = (Message)StringPool.GetString(744404314);
	public static readonly Message Msg047 = (Message)StringPool.GetString(744404351);
	public static readonly Message Msg048 = (Message)StringPool.GetString(744404329);
	public static readonly Message Msg049 = (Message)StringPool.GetString(744404358);
	public static readonly Message Msg050 = (Message)StringPool.GetString(744404393);
	public static readonly Message Msg051 = (Message)StringPool.GetString(744404419);
	public static readonly Message Msg052 = (Message)StringPool.GetString(744404459);
	public static readonly Message Msg053 = (Message)StringPool.GetString(744403492);
	public static readonly Message Msg054 = (Message)StringPool.GetString(744403570);
	public static readonly Message Msg055 = (Message)StringPool.GetString(744403598);
	public static readonly Message Msg056 = (Message)StringPool.GetString(744403671);
	public static readonly Message Msg057 = (Message)StringPool.GetString(744403680);
	public static readonly Message Msg058 = (Message)StringPool.GetString(744403717);
	public static readonly Message Msg059 = (Message)StringPool.GetString(744403750);
	public static readonly Message Msg060 = (Message)StringPool.GetString(744423127);
	public static readonly Message Msg061 = (Message)StringPool.GetString(744403838);
	public static readonly Message Msg062 = (Message)StringPool.GetString(744403820);
	public static readonly Message Msg063 = (Message)StringPool.GetString(744403868);
	public static readonly Message Msg064 = (Message)StringPool.GetString(744403852);
	public static readonly Message Msg065 = (Message)StringPool.GetString(744403888);
	public static readonly Message Msg066 = (Message)StringPool.GetString(744403872);
	public static readonly Message Msg067 = (Message)StringPool.GetString(744403923);
	public static readonly Message Msg068 = (Message)StringPool.GetString(744402949);
	public static readonly Message Msg069 = (Message)StringPool.GetString(744402997);
	public static readonly Message Msg070 = (Message)StringPool.GetString(744403036);
	public static readonly Message Msg071 = (Message)StringPool.GetString(744403145);
	public static readonly Message Msg072 = (Message)StringPool.GetString(744403181);
	public static readonly Message Msg073 = (Message)StringPool.GetString(744403223);
	public static readonly Message Msg074 = (Message)StringPool.GetString(744403306);
	public static readonly Message Msg075 = (Message)StringPool.GetString(744403360);
	public static readonly Message Msg076 = (Message)StringPool.GetString(744406556);
	public static readonly Message Msg077 = (Message)StringPool.GetString(744406535);
	public static readonly Message Msg078 = (Message)StringPool.GetString(744406604);
	public static readonly Message Msg079 = (Message)StringPool.GetString(744406637);
	public static readonly Message Msg080 = (Message)StringPool.GetString(744406698);
	public static readonly Message Msg081 = (Message)StringPool.GetString(744406737);
	public static readonly Message Msg082 = (Message)StringPool.GetString(744406813);
	public static readonly Message Msg083 = (Message)StringPool.GetString(744406842);
	public static readonly Message Msg084 = (Message)StringPool.GetString(744406902);
	public static readonly Message Msg085 = (Message)StringPool.GetString(744406916);
	public static readonly Message Msg086 = (Message)StringPool.GetString(744407006);
	public static readonly Message Msg087 = (Message)StringPool.GetString(744407033);
	public static readonly Message Msg088 = (Message)StringPool.GetString(744406019);
	public static readonly Message Msg089 = (Message)StringPool.GetString(744406091);
	public static readonly Message Msg090 = (Message)StringPool.GetString(744406116);
	public static readonly Message Msg091 = (Message)StringPool.GetString(744406232);
	public static readonly Message Msg092 = (Message)StringPool.GetString(744406300);
	public static readonly Message Msg093 = (Message)StringPool.GetString(744406278);
	public static readonly Message Msg094 = (Message)StringPool.GetString(744406318);
	public static readonly Message Msg095 = (Message)StringPool.GetString(744406347);
	public static readonly Message Msg096 = (Message)StringPool.GetString(744406370);
	public static readonly Message Msg097 = (Message)StringPool.GetString(744406414);
	public static readonly Message Msg098 = (Message)StringPool.GetString(744406479);
	public static readonly Message Msg099 = (Message)StringPool.GetString(744406500);
	public static readonly Message Msg100 = (Message)StringPool.GetString(744405595);
	public static readonly Message Msg101 = (Message)StringPool.GetString(744405647);
	public static readonly Message Msg102 = (Message)StringPool.GetString(744405820);
	public static readonly Message Msg103 = (Message)StringPool.GetString(744405895);
	public static readonly Message Msg104 = (Message)StringPool.GetString(744405987);
	public static readonly Message Msg105 = (Message)StringPool.GetString(744405043);
	public static readonly Message Msg106 = (Message)StringPool.GetString(744405063);
	public static readonly Message Msg107 = (Message)StringPool.GetString(744405093);
	public static readonly Message Msg108 = (Message)StringPool.GetString(744405244);
	public static readonly Message Texts = (Message)StringPool.GetString(744405221);
	public static readonly Message Msg110 = (Message)StringPool.GetString(744405266);
	public static readonly Message Msg111 = (Message)StringPool.GetString(744405285);
	public static readonly Message Msg112 = (Message)StringPool.GetString(744405370);
	public static readonly Message Msg113 = (Message)StringPool.GetString(744405395);
	public static readonly Message Msg114 = (Message)StringPool.GetString(744405468);
	public static readonly Message Msg115 = (Message)StringPool.GetString(744392209);
	public static readonly Message Msg116 = (Message)StringPool.GetString(744392243);
	public static readonly Message Msg117 = (Message)StringPool.GetString(744392277);
	public static readonly Message Msg118 = (Message)StringPool.GetString(744392315);
	public static readonly Message Msg119 = (Message)StringPool.GetString(744392293);
	public static readonly Message Msg120 = (Message)StringPool.GetString(744392328);
	public static readonly Message Msg121 = (Message)StringPool.GetString(744392370);
	public static readonly Message Msg122 = (Message)StringPool.GetString(744392408);
	public static readonly Message Msg123 = (Message)StringPool.GetString(744392387);
	public static readonly Message Msg124 = (Message)StringPool.GetString(744392466);
	public static readonly Message Msg125 = (Message)StringPool.GetString(744392500);
	public static readonly Message Msg126 = (Message)StringPool.GetString(744392531);
	public static readonly Message Msg127 = (Message)StringPool.GetString(744392676);
	public static readonly Message Msg128 = (Message)StringPool.GetString(744391694);
	public static readonly Message Msg129 = (Message)StringPool.GetString(744391738);
	public static readonly Message Msg130 = (Message)StringPool.GetString(744391762);
	public static readonly Message Msg131 = (Message)StringPool.GetString(744391827);
	public static readonly Message Msg132 = (Message)StringPool.GetString(744391871);
	public static readonly Message Msg133 = (Message)StringPool.GetString(744391944);
	public static readonly Message Msg134 = (Message)StringPool.GetString(744392023);
	public static readonly Message Msg135 = (Message)StringPool.GetString(744392057);
	public static readonly Message Msg136 = (Message)StringPool.GetString(744392141);
	public static readonly Message Msg137 = (Message)StringPool.GetString(744392128);
	public static readonly Message Msg138 = (Message)StringPool.GetString(744391195);
	public static readonly Message Msg139 = (Message)StringPool.GetString(744391249);
	public static readonly Message Msg140 = (Message)StringPool.GetString(744391280);
	public static readonly Message Msg141 = (Message)StringPool.GetString(744391327);
	public static readonly Message Msg142 = (Message)StringPool.GetString(744391298);
	public static readonly Message Msg143 = (Message)StringPool.GetString(744391417);
	public static readonly Message Msg144 = (Message)StringPool.GetString(744391525);
	public static readonly Message Msg145 = (Message)StringPool.GetString(744391565);
	public static readonly Message Msg146 = (Message)StringPool.GetString(744391611);
	public static readonly Message Msg147 = (Message)StringPool.GetString(744390665);
	public static readonly Message Msg148 = (Message)StringPool.GetString(744390714);
	public static readonly Message Msg149 = (Message)StringPool.GetString(744390771);
	public static readonly Message Msg150 = (Message)StringPool.GetString(744390756);
	public static readonly Message Msg151 = (Message)StringPool.GetString(744390798);
	public static readonly Message Msg152 = (Message)StringPool.GetString(744390844);
	public static readonly Message Msg153 = (Message)StringPool.GetString(744390878);
	public static readonly Message Msg154 = (Message)StringPool.GetString(744390893);
	public static readonly Message Msg155 = (Message)StringPool.GetString(744390944);
	public static readonly Message Msg156 = (Message)StringPool.GetString(744391102);
	public static readonly Message Msg157 = (Message)StringPool.GetString(744391111);
	public static readonly Message Msg158 = (Message)StringPool.GetString(744394260);
	public static readonly Message Msg159 = (Message)StringPool.GetString(744394249);
	public static readonly Message Msg160 = (Message)StringPool.GetString(744394289);
	public static readonly Message Msg161 = (Message)StringPool.GetString(744394333);
	public static readonly Message Msg162 = (Message)StringPool.GetString(744394316);
	public static readonly Message Msg163 = (Message)StringPool.GetString(744394395);
	public static readonly Message Msg164 = (Message)StringPool.GetString(744394430);
	public static readonly Message Msg165 = (Message)StringPool.GetString(744394538);
	public static readonly Message Msg166 = (Message)StringPool.GetString(744394621);
	public static readonly Message Msg167 = (Message)StringPool.GetString(744394675);
	public static readonly Message Msg168 = (Message)StringPool.GetString(744394736);
	public static readonly Message Msg169 = (Message)StringPool.GetString(744393770);
	public static readonly Message Msg170 = (Message)StringPool.GetString(744393848);
	/// <summary>
	/// The program value is turned into a string at creation time, so the template receives text
	/// rather than the CadProgram object.
	/// </summary>
	public static Message CreateForProgram(CadProgram program)
	{
		return new Message(StringPool.GetString(744394034), program.ToString());
	}
	/// <summary>
	/// The four integers are boxed in the order given, as arguments 0 to 3. For example, (1, 2, 3,
	/// 4) stores [1, 2, 3, 4], and layout is left to the template's placeholders.
	/// </summary>
	public static Message CreateFromFourInts(int major, int minor, int patch, int build)
	{
		return new Message(StringPool.GetString(744394071), major, minor, patch, build);
	}
	public static Message CreateFromInt(int steps)
	{
		return new Message(StringPool.GetString(744394215), steps);
	}
	/// <summary>
	/// This method and CreateFromName have the same shape; they differ only in which pooled
	/// template they use.
	/// </summary>
	public static Message CreateFromString(string fileName)
	{
		return new Message(StringPool.GetString(744393255), fileName);
	}
	public static Message CreateFromName(string fileName)
	{
		return new Message(StringPool.GetString(744393372), fileName);
	}
	/// <summary>
	/// The two class names become arguments 0 and 1 in the order passed.
	/// </summary>
	public static Message CreateFromClassNames(string className, string className2)
	{
		return new Message(StringPool.GetString(744393424), className, className2);
	}
	/// <summary>
	/// CreateFromUuidsA, B and C each take two strings as arguments 0 and 1, and differ only in
	/// their pooled template.
	/// </summary>
	public static Message CreateFromUuidsA(string uuid, string uuid2)
	{
		return new Message(StringPool.GetString(744393532), uuid, uuid2);
	}
	public static Message CreateFromUuidsB(string uuid, string uuid2)
	{
		return new Message(StringPool.GetString(744393570), uuid, uuid2);
	}
	public static Message CreateFromUuidsC(string uuid, string uuid2)
	{
		return new Message(StringPool.GetString(744393674), uuid, uuid2);
	}
	/// <summary>
	/// FromPlainText and FromPlainLabel both hand the string through the implicit conversion with
	/// no arguments. A null or empty input therefore yields a message whose IsEmpty is true.
	/// </summary>
	public static Message FromPlainText(string message)
	{
		return message;
	}
	public static Message FromPlainLabel(string message)
	{
		return message;
	}
	public static Message CreateFromVersion(PluginVersion pluginVersion)
	{
		// The PluginVersion is stored as an object, so whatever renders the message converts it to
		// text.
		return new Message(StringPool.GetString(744392748), pluginVersion);
	}
	public static Message CreateFromVersionText(string version)
	{
		return new Message(StringPool.GetString(744392871), version);
	}
	public static Message CreateFromMissingMetadata(string missingUpdateMetadataName)
	{
		return new Message(StringPool.GetString(744392904), missingUpdateMetadataName);
	}
	public static Message CreateFromMissingFile(string missingUpdateFilename)
	{
		return new Message(StringPool.GetString(744392975), missingUpdateFilename);
	}
	public static Message CreateFromUrl(string url)
	{
		return new Message(StringPool.GetString(744393050), url);
	}
	public static Message CreateFromExtension(string ext, string className)
	{
		return new Message(StringPool.GetString(744393104), ext, className);
	}
	public static Message CreateFromCount(int major)
	{
		// major.ToString() runs now, using the culture current at creation rather than at
		// rendering, and the template receives a finished string.
		return new Message(StringPool.GetString(744393171), major.ToString());
	}
	public static Message CreateFromIntFormatted(int num)
	{
		// The integer is formatted with a pooled format string before it is stored. The culture in
		// effect at this call, not at display time, decides the result. CreateFromNumberA, B and C
		// use the same format entry, with different templates.
		return new Message(StringPool.GetString(744396318), num.ToString(StringPool.GetString(744396349)));
	}
	public static Message CreateFromDouble(double num)
	{
		// Doubles use their own pooled format string, again applied at creation, so the template
		// gets text rather than a number.
		return new Message(StringPool.GetString(744396338), num.ToString(StringPool.GetString(744396412)));
	}
	public static Message CreateFromNumberA(int num)
	{
		return new Message(StringPool.GetString(744396404), num.ToString(StringPool.GetString(744396349)));
	}
	public static Message CreateFromNumberB(int num)
	{
		return new Message(StringPool.GetString(744396474), num.ToString(StringPool.GetString(744396349)));
	}
	public static Message CreateFromNumberC(int num)
	{
		return new Message(StringPool.GetString(744396505), num.ToString(StringPool.GetString(744396349)));
	}
	public static Message CreateFromText(string text)
	{
		return new Message(StringPool.GetString(744396534), text);
	}
	public static Message CreateFromPoint(string text, double x, double y, double z)
	{
		// Unlike CreateFromDouble, the three coordinates are stored as raw doubles after the text.
		// Any numeric formatting is left to placeholders 1 to 3 in the template at render time.
		return new Message(StringPool.GetString(744396630), text, x, y, z);
	}
	public static Message CreateNamedA(string name)
	{
		// CreateNamedA through CreateNamedG all pass one name as argument 0; only the pooled
		// template differs.
		return new Message(StringPool.GetString(744396712), name);
	}
	public static Message CreateFromTextB(string text)
	{
		return new Message(StringPool.GetString(744396772), text);
	}
	public static Message CreateNamedB(string name)
	{
		return new Message(StringPool.GetString(744395860), name);
	}
	public static Message CreateNamedC(string name)
	{
		return new Message(StringPool.GetString(744395841), name);
	}
	public static Message CreateNamedD(string name)
	{
		return new Message(StringPool.GetString(744396030), name);
	}
	public static Message CreateNamedE(string name)
	{
		return new Message(StringPool.GetString(744396086), name);
	}
	public static Message CreateNamedF(string name)
	{
		return new Message(StringPool.GetString(744396103), name);
	}
	public static Message CreateNamedG(string name)
	{
		return new Message(StringPool.GetString(744396179), name);
	}
	public static Message CreateFromClassNamesB(string className, string className2)
	{
		// Same argument order as CreateFromClassNames, paired with a different template.
		return new Message(StringPool.GetString(744396197), className, className2);
	}
	public static CompositeMessage Combine(IMessage[] messages)
	{
		// Combine and Join use different pooled separators. The array is captured by the lazy
		// query, so editing its elements later changes the combined output.
		return new CompositeMessage(StringPool.GetString(744417011), messages);
	}
	public static CompositeMessage Join(IMessage[] messages)
	{
		// An IMessage array binds to the params constructor in its normal form, so the array
		// itself becomes the source of parts.
		return new CompositeMessage(StringPool.GetString(744416922), messages);
	}
	public static CompositeMessage Join(List<IMessage> messages)
	{
		// The list is held by reference through the lazy query, so messages added to it after this
		// call are still joined when the result is rendered.
		return new CompositeMessage(StringPool.GetString(744416922), messages);
	}
	private static string TranslateText(string message, object[] args)
	{
		// A null argument array selects the single-argument Translate. An empty array still takes
		// the argument overload, which is the case for every argument-free Message built from a
		// plain string. Null reaches this method only when a Message was constructed with a null
		// array.
		if (args == null)
		{
			return LocalizationManager.Translate(message);
		}
		return LocalizationManager.Translate(message, args);
	}
}
