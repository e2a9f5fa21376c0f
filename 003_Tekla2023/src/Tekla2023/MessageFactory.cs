/*
 * Builds message objects whose text comes from keys looked up in StringTable, which are later
 * either translated through Localization or formatted directly. MessageFactory holds prebuilt
 * LocalizedMessage fields and static helpers that pair a looked-up key with arguments, and
 * MessageList joins several IMessage values with a separator. LocalizedMessage.Resolve passes its
 * key and arguments to the private TranslateText, which picks the Localization.Translate overload
 * by whether the arguments are null. Render skips translation, swaps a StringTable token for
 * Environment.NewLine and applies string.Format. MessageList evaluates its entries lazily, so each
 * Resolve, Render or IsEmpty call walks the wrapped messages again.
 */
using Calbedex.Plugins.Core.Client.Shared.Models;
using Calbedex.Plugins.Core.Validation.VersionValidation;
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Holds the shared message instances and the factory helpers. The nested LocalizedMessage and
/// MessageList can call the private TranslateText because nested types can see private members of
/// the enclosing class.
/// </summary>
public sealed class MessageFactory
{
    /// <summary>
    /// Static readonly fields are set once, in declaration order, when the type is first
    /// initialized, and every caller shares them. Treat them as templates: the
    /// LocalizedMessage(LocalizedMessage, object[]) constructor reuses one's key with new arguments
    /// and leaves the shared instance unchanged, since LocalizedMessage keeps its fields readonly.
    /// </summary>
    public static readonly LocalizedMessage Message001 = StringTable.Get(-260670584);
    public static readonly LocalizedMessage Message002 = StringTable.Get(-260670540);
    public static readonly LocalizedMessage Message003 = StringTable.Get(-260670556);
    public static readonly LocalizedMessage Message004 = StringTable.Get(-260670634);
    public static readonly LocalizedMessage Message005 = StringTable.Get(-260670642);
    public static readonly LocalizedMessage Message006 = StringTable.Get(-260670685);
    public static readonly LocalizedMessage Message007 = StringTable.Get(-260670761);
    public static readonly LocalizedMessage Message008 = StringTable.Get(-260670748);
    public static readonly LocalizedMessage Message009 = StringTable.Get(-260670838);
    public static readonly LocalizedMessage Message010 = StringTable.Get(-260670871);
    public static readonly LocalizedMessage Message011 = StringTable.Get(-260670918);
    public static readonly LocalizedMessage Message012 = StringTable.Get(-260670932);
    public static readonly LocalizedMessage Message013 = StringTable.Get(-260671004);
    public static readonly LocalizedMessage Message014 = StringTable.Get(-260671086);
    public static readonly LocalizedMessage Message015 = StringTable.Get(-260671077);
    public static readonly LocalizedMessage Message016 = StringTable.Get(-260671104);
    public static readonly LocalizedMessage Message017 = StringTable.Get(-260671140);
    public static readonly LocalizedMessage Message018 = StringTable.Get(-260671117);
    public static readonly LocalizedMessage Message019 = StringTable.Get(-260671134);
    public static readonly LocalizedMessage Message020 = StringTable.Get(-260671205);
    public static readonly LocalizedMessage Message021 = StringTable.Get(-260671217);
    public static readonly LocalizedMessage Message022 = StringTable.Get(-260671194);
    public static readonly LocalizedMessage Message023 = StringTable.Get(-260671280);
    public static readonly LocalizedMessage Message024 = StringTable.Get(-260671267);
    public static readonly LocalizedMessage Message025 = StringTable.Get(-260671284);
    public static readonly LocalizedMessage Message026 = StringTable.Get(-260671254);
    public static readonly LocalizedMessage Message027 = StringTable.Get(-260671345);
    public static readonly LocalizedMessage Message028 = StringTable.Get(-260671401);
    public static readonly LocalizedMessage Message029 = StringTable.Get(-260671364);
    public static readonly LocalizedMessage Message030 = StringTable.Get(-260671460);
    public static readonly LocalizedMessage Message031 = StringTable.Get(-260671446);
    public static readonly LocalizedMessage Message032 = StringTable.Get(-260675596);
    public static readonly LocalizedMessage Message033 = StringTable.Get(-260675607);
    public static readonly LocalizedMessage Message034 = StringTable.Get(-260675810);
    public static readonly LocalizedMessage Message035 = StringTable.Get(-260675887);
    public static readonly LocalizedMessage Message036 = StringTable.Get(-260675866);
    public static readonly LocalizedMessage Message037 = StringTable.Get(-260675916);
    public static readonly LocalizedMessage Message038 = StringTable.Get(-260676030);
    public static readonly LocalizedMessage Message039 = StringTable.Get(-260675991);
    public static readonly LocalizedMessage Message040 = StringTable.Get(-260676048);
    public static readonly LocalizedMessage Message041 = StringTable.Get(-260676129);
    public static readonly LocalizedMessage Message042 = StringTable.Get(-260676126);
    public static readonly LocalizedMessage Message043 = StringTable.Get(-260676280);
    public static readonly LocalizedMessage Message044 = StringTable.Get(-260676314);
    public static readonly LocalizedMessage Message045 = StringTable.Get(-260676361);
    public static readonly LocalizedMessage Message046 = StringTable.Get(-260676458);
    public static readonly LocalizedMessage Message047 = StringTable.Get(-260676429);
    public static readonly LocalizedMessage Message048 = StringTable.Get(-260676443);
    public static readonly LocalizedMessage Message049 = StringTable.Get(-260676534);
    public static readonly LocalizedMessage Message050 = StringTable.Get(-260676507);
    public static readonly LocalizedMessage Message051 = StringTable.Get(-260676593);
    public static readonly LocalizedMessage Message052 = StringTable.Get(-260676569);
    public static readonly LocalizedMessage Message053 = StringTable.Get(-260676632);
    public static readonly LocalizedMessage Message054 = StringTable.Get(-260676674);
    public static readonly LocalizedMessage Message055 = StringTable.Get(-260676798);
    public static readonly LocalizedMessage Message056 = StringTable.Get(-260676837);
    public static readonly LocalizedMessage Message057 = StringTable.Get(-260676820);
    public static readonly LocalizedMessage Message058 = StringTable.Get(-260676919);
    public static readonly LocalizedMessage Message059 = StringTable.Get(-260676886);
    public static readonly LocalizedMessage Message060 = StringTable.Get(-260690149);
    public static readonly LocalizedMessage Message061 = StringTable.Get(-260676942);
    public static readonly LocalizedMessage Message062 = StringTable.Get(-260676960);
    public static readonly LocalizedMessage Message063 = StringTable.Get(-260677040);
    public static readonly LocalizedMessage Message064 = StringTable.Get(-260677056);
    public static readonly LocalizedMessage Message065 = StringTable.Get(-260676996);
    public static readonly LocalizedMessage Message066 = StringTable.Get(-260677012);
    public static readonly LocalizedMessage Message067 = StringTable.Get(-260677089);
    public static readonly LocalizedMessage Message068 = StringTable.Get(-260677175);
    public static readonly LocalizedMessage Message069 = StringTable.Get(-260677127);
    public static readonly LocalizedMessage Message070 = StringTable.Get(-260677232);
    public static readonly LocalizedMessage Message071 = StringTable.Get(-260677371);
    public static readonly LocalizedMessage Message072 = StringTable.Get(-260677343);
    public static readonly LocalizedMessage Message073 = StringTable.Get(-260677413);
    public static readonly LocalizedMessage Message074 = StringTable.Get(-260677466);
    public static readonly LocalizedMessage Message075 = StringTable.Get(-260677524);
    public static readonly LocalizedMessage Message076 = StringTable.Get(-260673584);
    public static readonly LocalizedMessage Message077 = StringTable.Get(-260673589);
    public static readonly LocalizedMessage Message078 = StringTable.Get(-260673664);
    public static readonly LocalizedMessage Message079 = StringTable.Get(-260673631);
    public static readonly LocalizedMessage Message080 = StringTable.Get(-260673690);
    public static readonly LocalizedMessage Message081 = StringTable.Get(-260673763);
    public static readonly LocalizedMessage Message082 = StringTable.Get(-260673839);
    public static readonly LocalizedMessage Message083 = StringTable.Get(-260673802);
    public static readonly LocalizedMessage Message084 = StringTable.Get(-260673862);
    public static readonly LocalizedMessage Message085 = StringTable.Get(-260673976);
    public static readonly LocalizedMessage Message086 = StringTable.Get(-260674030);
    public static readonly LocalizedMessage Message087 = StringTable.Get(-260673995);
    public static readonly LocalizedMessage Message088 = StringTable.Get(-260674097);
    public static readonly LocalizedMessage Message089 = StringTable.Get(-260674169);
    public static readonly LocalizedMessage Message090 = StringTable.Get(-260674136);
    public static readonly LocalizedMessage Message091 = StringTable.Get(-260674284);
    public static readonly LocalizedMessage Message092 = StringTable.Get(-260674352);
    public static readonly LocalizedMessage Message093 = StringTable.Get(-260674358);
    public static readonly LocalizedMessage Message094 = StringTable.Get(-260674334);
    public static readonly LocalizedMessage Message095 = StringTable.Get(-260674425);
    public static readonly LocalizedMessage Message096 = StringTable.Get(-260674386);
    public static readonly LocalizedMessage Message097 = StringTable.Get(-260674494);
    public static readonly LocalizedMessage Message098 = StringTable.Get(-260674557);
    public static readonly LocalizedMessage Message099 = StringTable.Get(-260674520);
    public static readonly LocalizedMessage Message100 = StringTable.Get(-260674665);
    public static readonly LocalizedMessage Message101 = StringTable.Get(-260674749);
    public static readonly LocalizedMessage Message102 = StringTable.Get(-260674832);
    public static readonly LocalizedMessage Message103 = StringTable.Get(-260674997);
    public static readonly LocalizedMessage Message104 = StringTable.Get(-260675025);
    public static readonly LocalizedMessage Message105 = StringTable.Get(-260675073);
    public static readonly LocalizedMessage Message106 = StringTable.Get(-260675189);
    public static readonly LocalizedMessage Message107 = StringTable.Get(-260675159);
    public static readonly LocalizedMessage Message108 = StringTable.Get(-260675280);
    public static readonly LocalizedMessage Message109 = StringTable.Get(-260675287);
    public static readonly LocalizedMessage Message110 = StringTable.Get(-260675362);
    public static readonly LocalizedMessage Message111 = StringTable.Get(-260675351);
    public static readonly LocalizedMessage Message112 = StringTable.Get(-260675402);
    public static readonly LocalizedMessage Message113 = StringTable.Get(-260675489);
    public static readonly LocalizedMessage Message114 = StringTable.Get(-260675568);
    public static readonly LocalizedMessage Message115 = StringTable.Get(-260679715);
    public static readonly LocalizedMessage Message116 = StringTable.Get(-260679681);
    public static readonly LocalizedMessage Message117 = StringTable.Get(-260679783);
    public static readonly LocalizedMessage Message118 = StringTable.Get(-260679753);
    public static readonly LocalizedMessage Message119 = StringTable.Get(-260679767);
    public static readonly LocalizedMessage Message120 = StringTable.Get(-260679868);
    public static readonly LocalizedMessage Message121 = StringTable.Get(-260679810);
    public static readonly LocalizedMessage Message122 = StringTable.Get(-260679916);
    public static readonly LocalizedMessage Message123 = StringTable.Get(-260679921);
    public static readonly LocalizedMessage Message124 = StringTable.Get(-260679970);
    public static readonly LocalizedMessage Message125 = StringTable.Get(-260679944);
    public static readonly LocalizedMessage Message126 = StringTable.Get(-260680033);
    public static readonly LocalizedMessage Message127 = StringTable.Get(-260680152);
    public static readonly LocalizedMessage Message128 = StringTable.Get(-260680254);
    public static readonly LocalizedMessage Message129 = StringTable.Get(-260680202);
    public static readonly LocalizedMessage Message130 = StringTable.Get(-260680290);
    public static readonly LocalizedMessage Message131 = StringTable.Get(-260680353);
    public static readonly LocalizedMessage Message132 = StringTable.Get(-260680333);
    public static readonly LocalizedMessage Message133 = StringTable.Get(-260680508);
    public static readonly LocalizedMessage Message134 = StringTable.Get(-260680549);
    public static readonly LocalizedMessage Message135 = StringTable.Get(-260680523);
    public static readonly LocalizedMessage Message136 = StringTable.Get(-260680703);
    public static readonly LocalizedMessage Message137 = StringTable.Get(-260680692);
    public static readonly LocalizedMessage Message138 = StringTable.Get(-260680745);
    public static readonly LocalizedMessage Message139 = StringTable.Get(-260680803);
    public static readonly LocalizedMessage Message140 = StringTable.Get(-260680772);
    public static readonly LocalizedMessage Message141 = StringTable.Get(-260680877);
    public static readonly LocalizedMessage Message142 = StringTable.Get(-260680882);
    public static readonly LocalizedMessage Message143 = StringTable.Get(-260680907);
    public static readonly LocalizedMessage Message144 = StringTable.Get(-260681047);
    public static readonly LocalizedMessage Message145 = StringTable.Get(-260681151);
    public static readonly LocalizedMessage Message146 = StringTable.Get(-260681097);
    public static readonly LocalizedMessage Message147 = StringTable.Get(-260681275);
    public static readonly LocalizedMessage Message148 = StringTable.Get(-260681226);
    public static readonly LocalizedMessage Message149 = StringTable.Get(-260681281);
    public static readonly LocalizedMessage Message150 = StringTable.Get(-260681304);
    public static readonly LocalizedMessage Message151 = StringTable.Get(-260681406);
    public static readonly LocalizedMessage Message152 = StringTable.Get(-260681360);
    public static readonly LocalizedMessage Message153 = StringTable.Get(-260681454);
    public static readonly LocalizedMessage Message154 = StringTable.Get(-260681439);
    public static readonly LocalizedMessage Message155 = StringTable.Get(-260681492);
    public static readonly LocalizedMessage Message156 = StringTable.Get(-260681614);
    public static readonly LocalizedMessage Message157 = StringTable.Get(-260681717);
    public static readonly LocalizedMessage Message158 = StringTable.Get(-260677672);
    public static readonly LocalizedMessage Message159 = StringTable.Get(-260677691);
    public static readonly LocalizedMessage Message160 = StringTable.Get(-260677635);
    public static readonly LocalizedMessage Message161 = StringTable.Get(-260677743);
    public static readonly LocalizedMessage Message162 = StringTable.Get(-260677760);
    public static readonly LocalizedMessage Message163 = StringTable.Get(-260677801);
    public static readonly LocalizedMessage Message164 = StringTable.Get(-260677774);
    public static readonly LocalizedMessage Message165 = StringTable.Get(-260677914);
    public static readonly LocalizedMessage Message166 = StringTable.Get(-260677967);
    public static readonly LocalizedMessage Message167 = StringTable.Get(-260678017);
    public static readonly LocalizedMessage Message168 = StringTable.Get(-260678084);
    public static readonly LocalizedMessage Message169 = StringTable.Get(-260678170);
    public static readonly LocalizedMessage Message170 = StringTable.Get(-260678220);

    /// <summary>
    /// The program value is turned into text with ToString before it is stored, so Render and
    /// Resolve see its string form, not the object.
    /// </summary>
    public static LocalizedMessage FromProgram(CadProgram _)
    {
        return new LocalizedMessage(StringTable.Get(-260678402), _.ToString());
    }

    /// <summary>
    /// The four integers are boxed into the params array in order, so they fill placeholders {0} to
    /// {3} of the looked-up key when formatted. For FromFourInts(1, 2, 3, 4) the stored arguments
    /// are [1, 2, 3, 4].
    /// </summary>
    public static LocalizedMessage FromFourInts(int _0, int _1, int _2, int _3)
    {
        return new LocalizedMessage(StringTable.Get(-260678501), _0, _1, _2, _3);
    }

    /// <summary>
    /// The int is boxed unchanged, so any numeric format written in the key's placeholder is
    /// applied only when the message is formatted.
    /// </summary>
    public static LocalizedMessage FromInt(int _)
    {
        return new LocalizedMessage(StringTable.Get(-260678613), _);
    }

    public static LocalizedMessage FromText(string _)
    {
        return new LocalizedMessage(StringTable.Get(-260678677), _);
    }

    public static LocalizedMessage FromName(string _)
    {
        return new LocalizedMessage(StringTable.Get(-260678832), _);
    }

    public static LocalizedMessage FromKeyValue(string _, string _1)
    {
        return new LocalizedMessage(StringTable.Get(-260678884), _, _1);
    }

    public static LocalizedMessage FromKeyPair(string _, string _1)
    {
        return new LocalizedMessage(StringTable.Get(-260678928), _, _1);
    }

    public static LocalizedMessage FromNamedPair(string _, string _1)
    {
        return new LocalizedMessage(StringTable.Get(-260678994), _, _1);
    }

    public static LocalizedMessage FromLabelPair(string _, string _1)
    {
        return new LocalizedMessage(StringTable.Get(-260679162), _, _1);
    }

    /// <summary>
    /// FromPlain and FromPlainText use the caller's text itself as the key. With no arguments
    /// given, params yields an empty array rather than null. Resolve therefore calls the
    /// two-argument Translate with an empty array, and Render returns the text unformatted, leaving
    /// any braces as typed.
    /// </summary>
    public static LocalizedMessage FromPlain(string _)
    {
        return new LocalizedMessage(_);
    }

    public static LocalizedMessage FromPlainText(string _)
    {
        return new LocalizedMessage(_);
    }

    /// <summary>
    /// The version object is stored as it is, so its text form comes from its own formatting when
    /// string.Format or Translate consumes it.
    /// </summary>
    public static LocalizedMessage FromPluginVersion(PluginVersion _)
    {
        return new LocalizedMessage(StringTable.Get(-260679200), _);
    }

    public static LocalizedMessage FromValue(string _)
    {
        return new LocalizedMessage(StringTable.Get(-260679317), _);
    }

    public static LocalizedMessage FromCount(string _)
    {
        return new LocalizedMessage(StringTable.Get(-260679420), _);
    }

    public static LocalizedMessage FromItem(string _)
    {
        return new LocalizedMessage(StringTable.Get(-260679485), _);
    }

    public static LocalizedMessage FromLabel(string _)
    {
        return new LocalizedMessage(StringTable.Get(-260679530), _);
    }

    public static LocalizedMessage FromTagPair(string _, string _1)
    {
        return new LocalizedMessage(StringTable.Get(-260679588), _, _1);
    }

    /// <summary>
    /// Unlike FromInt, the number is converted to a string here, using the current culture, so the
    /// stored argument is text and placeholder formats no longer apply to it.
    /// </summary>
    public static LocalizedMessage FromNumber(int _)
    {
        return new LocalizedMessage(StringTable.Get(-260679649), _.ToString());
    }

    /// <summary>
    /// The four integer helpers that follow share one format string from StringTable and differ
    /// only in the message key. ToString(format) uses the current culture, so any culture-sensitive
    /// parts of the output follow the thread's settings at the time of the call.
    /// </summary>
    public static LocalizedMessage FromIntegerText(int _)
    {
        return new LocalizedMessage(StringTable.Get(-260683822), _.ToString(StringTable.Get(-260683791)));
    }

    /// <summary>
    /// The double is formatted with its own format string from StringTable before it is stored, so
    /// the message receives finished text and not the number.
    /// </summary>
    public static LocalizedMessage FromDecimal(double _)
    {
        return new LocalizedMessage(StringTable.Get(-260683778), _.ToString(StringTable.Get(-260683856)));
    }

    public static LocalizedMessage FromIntegerFormat(int _)
    {
        return new LocalizedMessage(StringTable.Get(-260683848), _.ToString(StringTable.Get(-260683791)));
    }

    public static LocalizedMessage FromIntegerPadded(int _)
    {
        return new LocalizedMessage(StringTable.Get(-260683914), _.ToString(StringTable.Get(-260683791)));
    }

    public static LocalizedMessage FromIntegerHex(int _)
    {
        return new LocalizedMessage(StringTable.Get(-260684011), _.ToString(StringTable.Get(-260683791)));
    }

    public static LocalizedMessage FromQuote(string _)
    {
        return new LocalizedMessage(StringTable.Get(-260683974), _);
    }

    /// <summary>
    /// The text and the three doubles are passed in that order as {0} to {3}. The doubles stay
    /// numeric, so any number format in the key's placeholders is applied when Render calls
    /// string.Format.
    /// </summary>
    public static LocalizedMessage FromThreeValues(string _, double _1,
        double _2, double _3)
    {
        return new LocalizedMessage(StringTable.Get(-260684134), _, _1, _2, _3);
    }

    public static LocalizedMessage FromTitle(string _)
    {
        return new LocalizedMessage(StringTable.Get(-260684188), _);
    }

    public static LocalizedMessage FromDescription(string _)
    {
        return new LocalizedMessage(StringTable.Get(-260684248), _);
    }

    public static LocalizedMessage FromCaption(string _)
    {
        return new LocalizedMessage(StringTable.Get(-260684392), _);
    }

    public static LocalizedMessage FromHint(string _)
    {
        return new LocalizedMessage(StringTable.Get(-260684403), _);
    }

    public static LocalizedMessage FromWarning(string _)
    {
        return new LocalizedMessage(StringTable.Get(-260684494), _);
    }

    public static LocalizedMessage FromError(string _)
    {
        return new LocalizedMessage(StringTable.Get(-260684550), _);
    }

    public static LocalizedMessage FromStatus(string _)
    {
        return new LocalizedMessage(StringTable.Get(-260684661), _);
    }

    public static LocalizedMessage FromDetail(string _)
    {
        return new LocalizedMessage(StringTable.Get(-260684705), _);
    }

    public static LocalizedMessage FromPairWithZero(string _, string _1)
    {
        return new LocalizedMessage(StringTable.Get(-260684695), _, _1);
    }

    /// <summary>
    /// Wraps the given messages in a MessageList whose separator is looked up from StringTable.
    /// Both CombineMessages overloads use one other separator key.
    /// </summary>
    public static MessageList FromMessages(IMessage[] _)
    {
        return new MessageList(StringTable.Get(-260688065), _);
    }

    /// <summary>
    /// An IMessage[] argument binds to the params constructor in its normal form, so the same array
    /// is wrapped without copying. Because entries are evaluated lazily, later changes to its
    /// elements show up in the output.
    /// </summary>
    public static MessageList CombineMessages(IMessage[] _)
    {
        return new MessageList(StringTable.Get(-260688042), _);
    }

    /// <summary>
    /// The cast selects the IEnumerable constructor. The list is kept by reference, so adding to it
    /// after this call changes what the result outputs.
    /// </summary>
    public static MessageList CombineMessages(List<IMessage> _)
    {
        return new MessageList(StringTable.Get(-260688042), (IEnumerable<IMessage>)_);
    }

    /// <summary>
    /// A null args array selects the one-argument Translate overload, and any other array, an empty
    /// one included, goes to the overload that takes arguments. LocalizedMessage.Resolve passes its
    /// key and arguments here unchanged.
    /// </summary>
    private static string TranslateText(string title, object[] args)
    {
        if (args == null)
        {
            return Localization.Translate(title);
        }

        return Localization.Translate(title, args);
    }

    /// <summary>
    /// Composite message: each operation maps over the stored entries and combines the children's
    /// results. A MessageList nested inside another is therefore joined recursively.
    /// </summary>
    public sealed class MessageList : IMessage
    {
        /// <summary>
        /// A deferred LINQ query, not a materialized list. It runs again on every enumeration, so
        /// it reflects the current state of the source collection and builds any derived messages
        /// anew each time.
        /// </summary>
        private readonly IEnumerable<(IMessage Command, object[] Args)> entries;

        /// <summary>
        /// Placed between children by string.Join, which treats a null separator as empty.
        /// </summary>
        private readonly string joinSeparator;

        /// <summary>
        /// Each dictionary value becomes the argument array. A LocalizedMessage key is rebuilt with
        /// that value as its arguments, replacing the key's own, so Resolve and Render format it
        /// with the dictionary value. Keys of other IMessage types are kept as they are and produce
        /// their own text. Output order follows the dictionary's enumeration order.
        /// </summary>
        public MessageList(string separator, Dictionary<IMessage, object[]> commands)
        {
            joinSeparator = separator;
            entries = commands.Select((component) =>
            {
                // The as operator yields null for keys of any other IMessage type, which sends
                // them to the unchanged branch below.
                LocalizedMessage commandPackage = component.Key as LocalizedMessage;

                if (commandPackage != null)
                {
                    return ((IMessage)new LocalizedMessage(commandPackage, component.Value), component.Value);
                }

                return (component.Key, component.Value);
            });
        }

        public MessageList(string separator, params IMessage[] commands)
        {
            joinSeparator = separator;
            IMessage[] commandsArray = commands;
            // Each child is paired with a null argument array only to fill the tuple; children
            // keep and use their own arguments.
            entries = commandsArray.Select((component) => (component, (object[]) null));
        }

        public MessageList(
            string separator,
            IEnumerable<IMessage> commands)
        {
            joinSeparator = separator;
            IEnumerable<IMessage> commandsList = commands;
            entries = commandsList.Select((component) => (component, (object[])null));
        }

        /// <summary>
        /// Translates every child and joins the results. For two children resolving to "A" and "B"
        /// with separator ", " the result is "A, B"; with no children it is an empty string. A null
        /// child throws a NullReferenceException when its Resolve is reached.
        /// </summary>
        public string Resolve()
        {
            string separator = joinSeparator;
            IEnumerable<(IMessage Command, object[] Args)> commands = entries;

            return string.Join(
                separator,
                commands.Select((_) =>
                {
                    return _.Command.Resolve();
                })) ?? string.Empty;
        }

        /// <summary>
        /// Same join as Resolve but over each child's untranslated Render output, so the two
        /// methods differ only in whether Localization runs.
        /// </summary>
        public string Render()
        {
            string separator = joinSeparator;
            IEnumerable<(IMessage Command, object[] Args)> commands = entries;

            return string.Join(
                separator,
                commands.Select((_) =>
                {
                    return _.Command.Render();
                })) ?? string.Empty;
        }

        /// <summary>
        /// All returns true for an empty sequence, so a list with no children counts as empty;
        /// otherwise it is empty only when every child is. With children whose keys are "" and "x"
        /// the result is false. All stops at the first false, so IsEmpty is not called on the
        /// remaining children.
        /// </summary>
        public bool IsEmpty()
        {
            IEnumerable<(IMessage Command, object[] Args)> commands = entries;

            IEnumerable<bool> results = commands.Select((_) =>
            {
                return _.Command.IsEmpty();
            });

            return results.All((bool result) => result);
        }
    }

    /// <summary>
    /// Pairs a key with optional arguments. Resolve hands both to Localization through
    /// TranslateText, while Render formats the key itself without translating it.
    /// </summary>
    public sealed class LocalizedMessage : IMessage
    {
        private readonly string key;

        /// <summary>
        /// May be null, from the tuple conversion or the copy constructor, or empty, from the
        /// params constructor called with no arguments. TranslateText treats the two cases
        /// differently.
        /// </summary>
        private readonly object[] arguments;

        /// <summary>
        /// Stores the array reference as given, so an array passed in normal form stays shared with
        /// the caller.
        /// </summary>
        public LocalizedMessage(string messageKey, params object[] args)
        {
            key = messageKey;
            arguments = args;
        }

        /// <summary>
        /// Takes only the key from the other message. Its arguments are dropped and replaced by
        /// args, which may be null.
        /// </summary>
        public LocalizedMessage(LocalizedMessage command, object[] args)
        {
            key = command.key;
            arguments = args;
        }

        /// <summary>
        /// Lets a plain string be used where a LocalizedMessage is expected. The result has an
        /// empty argument array.
        /// </summary>
        public static implicit operator LocalizedMessage(string messageKey)
        {
            return new LocalizedMessage(messageKey);
        }

        /// <summary>
        /// A null list gives null arguments, so Resolve uses the one-argument Translate and Render
        /// returns the key unformatted. A non-null list is copied into a new array, so later
        /// changes to the list do not reach the message.
        /// </summary>
        public static implicit operator LocalizedMessage((string, List<object>) tuple)
        {
            return new LocalizedMessage(tuple.Item1, tuple.Item2?.ToArray());
        }

        public string Resolve()
        {
            return MessageFactory.TranslateText(key, arguments);
        }

        /// <summary>
        /// Replaces each occurrence of a StringTable token in the key with Environment.NewLine,
        /// then formats only when there are arguments. Without arguments, braces are left
        /// untouched. With them, string.Format throws a FormatException on a placeholder index
        /// beyond the argument count or on malformed braces. A null key throws at the Replace call.
        /// </summary>
        public string Render()
        {
            string message = key.Replace(StringTable.Get(-260670589), Environment.NewLine ?? string.Empty);

            if (arguments != null && arguments.Length != 0)
            {
                // The stored array goes to string.Format's params parameter directly, so element 0
                // fills {0}, element 1 fills {1}, and so on.
                return string.Format(message, arguments);
            }

            return message;
        }

        /// <summary>
        /// Looks only at the key and ignores the arguments. A key made only of whitespace counts as
        /// not empty.
        /// </summary>
        public bool IsEmpty()
        {
            return string.IsNullOrEmpty(key);
        }
    }

    /// <summary>
    /// Common contract for single and composite messages. Resolve gives translated text, Render
    /// gives text built from the raw keys, and IsEmpty reports whether there is any key content.
    /// </summary>
    public interface IMessage
    {
        string Resolve();

        string Render();

        bool IsEmpty();
    }
}
