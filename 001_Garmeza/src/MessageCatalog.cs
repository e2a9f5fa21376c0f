using System;
using System.Collections.Generic;
using System.Linq;
using Calbedex.Plugins.Core.Client.Shared.Models;
using Calbedex.Plugins.Core.Validation.VersionValidation;

public sealed partial class MessageCatalog
{
    public static readonly FormattedMessage Message001 = ResourceStrings.LookupString(-337354394);
    public static readonly FormattedMessage Message002 = ResourceStrings.LookupString(-337354406);
    public static readonly FormattedMessage Message003 = ResourceStrings.LookupString(-337354422);
    public static readonly FormattedMessage Message004 = ResourceStrings.LookupString(-337354312);
    public static readonly FormattedMessage Message005 = ResourceStrings.LookupString(-337354336);
    public static readonly FormattedMessage Message006 = ResourceStrings.LookupString(-337354291);
    public static readonly FormattedMessage Message007 = ResourceStrings.LookupString(-337354695);
    public static readonly FormattedMessage Message008 = ResourceStrings.LookupString(-337354742);
    public static readonly FormattedMessage Message009 = ResourceStrings.LookupString(-337354652);
    public static readonly FormattedMessage Message010 = ResourceStrings.LookupString(-337354617);
    public static readonly FormattedMessage Message011 = ResourceStrings.LookupString(-337354540);
    public static readonly FormattedMessage Message012 = ResourceStrings.LookupString(-337354558);
    public static readonly FormattedMessage Message013 = ResourceStrings.LookupString(-337353974);
    public static readonly FormattedMessage Message014 = ResourceStrings.LookupString(-337353860);
    public static readonly FormattedMessage Message015 = ResourceStrings.LookupString(-337353867);
    public static readonly FormattedMessage Message016 = ResourceStrings.LookupString(-337353874);
    public static readonly FormattedMessage Message017 = ResourceStrings.LookupString(-337353806);
    public static readonly FormattedMessage Message018 = ResourceStrings.LookupString(-337353827);
    public static readonly FormattedMessage Message019 = ResourceStrings.LookupString(-337353844);
    public static readonly FormattedMessage Message020 = ResourceStrings.LookupString(-337353739);
    public static readonly FormattedMessage Message021 = ResourceStrings.LookupString(-337353759);
    public static readonly FormattedMessage Message022 = ResourceStrings.LookupString(-337353784);
    public static readonly FormattedMessage Message023 = ResourceStrings.LookupString(-337354178);
    public static readonly FormattedMessage Message024 = ResourceStrings.LookupString(-337354189);
    public static readonly FormattedMessage Message025 = ResourceStrings.LookupString(-337354206);
    public static readonly FormattedMessage Message026 = ResourceStrings.LookupString(-337354236);
    public static readonly FormattedMessage Message027 = ResourceStrings.LookupString(-337354143);
    public static readonly FormattedMessage Message028 = ResourceStrings.LookupString(-337354055);
    public static readonly FormattedMessage Message029 = ResourceStrings.LookupString(-337354094);
    public static readonly FormattedMessage Message030 = ResourceStrings.LookupString(-337353998);
    public static readonly FormattedMessage Message031 = ResourceStrings.LookupString(-337354044);
    public static readonly FormattedMessage Message032 = ResourceStrings.LookupString(-337347302);
    public static readonly FormattedMessage Message033 = ResourceStrings.LookupString(-337347321);
    public static readonly FormattedMessage Message034 = ResourceStrings.LookupString(-337347088);
    public static readonly FormattedMessage Message035 = ResourceStrings.LookupString(-337347521);
    public static readonly FormattedMessage Message036 = ResourceStrings.LookupString(-337347576);
    public static readonly FormattedMessage Message037 = ResourceStrings.LookupString(-337347494);
    public static readonly FormattedMessage Message038 = ResourceStrings.LookupString(-337347412);
    public static readonly FormattedMessage Message039 = ResourceStrings.LookupString(-337347449);
    public static readonly FormattedMessage Message040 = ResourceStrings.LookupString(-337347362);
    public static readonly FormattedMessage Message041 = ResourceStrings.LookupString(-337346767);
    public static readonly FormattedMessage Message042 = ResourceStrings.LookupString(-337346804);
    public static readonly FormattedMessage Message043 = ResourceStrings.LookupString(-337346650);
    public static readonly FormattedMessage Message044 = ResourceStrings.LookupString(-337346616);
    public static readonly FormattedMessage Message045 = ResourceStrings.LookupString(-337347047);
    public static readonly FormattedMessage Message046 = ResourceStrings.LookupString(-337346952);
    public static readonly FormattedMessage Message047 = ResourceStrings.LookupString(-337346979);
    public static readonly FormattedMessage Message048 = ResourceStrings.LookupString(-337346997);
    public static readonly FormattedMessage Message049 = ResourceStrings.LookupString(-337346908);
    public static readonly FormattedMessage Message050 = ResourceStrings.LookupString(-337346933);
    public static readonly FormattedMessage Message051 = ResourceStrings.LookupString(-337346847);
    public static readonly FormattedMessage Message052 = ResourceStrings.LookupString(-337346871);
    public static readonly FormattedMessage Message053 = ResourceStrings.LookupString(-337348346);
    public static readonly FormattedMessage Message054 = ResourceStrings.LookupString(-337348272);
    public static readonly FormattedMessage Message055 = ResourceStrings.LookupString(-337348180);
    public static readonly FormattedMessage Message056 = ResourceStrings.LookupString(-337348107);
    public static readonly FormattedMessage Message057 = ResourceStrings.LookupString(-337348158);
    public static readonly FormattedMessage Message058 = ResourceStrings.LookupString(-337348569);
    public static readonly FormattedMessage Message059 = ResourceStrings.LookupString(-337348604);
    public static readonly FormattedMessage Message060 = ResourceStrings.LookupString(-337365515);
    public static readonly FormattedMessage Message061 = ResourceStrings.LookupString(-337348516);
    public static readonly FormattedMessage Message062 = ResourceStrings.LookupString(-337348530);
    public static readonly FormattedMessage Message063 = ResourceStrings.LookupString(-337348418);
    public static readonly FormattedMessage Message064 = ResourceStrings.LookupString(-337348434);
    public static readonly FormattedMessage Message065 = ResourceStrings.LookupString(-337348462);
    public static readonly FormattedMessage Message066 = ResourceStrings.LookupString(-337348478);
    public static readonly FormattedMessage Message067 = ResourceStrings.LookupString(-337348367);
    public static readonly FormattedMessage Message068 = ResourceStrings.LookupString(-337347801);
    public static readonly FormattedMessage Message069 = ResourceStrings.LookupString(-337347817);
    public static readonly FormattedMessage Message070 = ResourceStrings.LookupString(-337347714);
    public static readonly FormattedMessage Message071 = ResourceStrings.LookupString(-337347605);
    public static readonly FormattedMessage Message072 = ResourceStrings.LookupString(-337347633);
    public static readonly FormattedMessage Message073 = ResourceStrings.LookupString(-337348043);
    public static readonly FormattedMessage Message074 = ResourceStrings.LookupString(-337348024);
    public static readonly FormattedMessage Message075 = ResourceStrings.LookupString(-337347966);
    public static readonly FormattedMessage Message076 = ResourceStrings.LookupString(-337349314);
    public static readonly FormattedMessage Message077 = ResourceStrings.LookupString(-337349339);
    public static readonly FormattedMessage Message078 = ResourceStrings.LookupString(-337349266);
    public static readonly FormattedMessage Message079 = ResourceStrings.LookupString(-337349297);
    public static readonly FormattedMessage Message080 = ResourceStrings.LookupString(-337349240);
    public static readonly FormattedMessage Message081 = ResourceStrings.LookupString(-337349133);
    public static readonly FormattedMessage Message082 = ResourceStrings.LookupString(-337349569);
    public static readonly FormattedMessage Message083 = ResourceStrings.LookupString(-337349608);
    public static readonly FormattedMessage Message084 = ResourceStrings.LookupString(-337349548);
    public static readonly FormattedMessage Message085 = ResourceStrings.LookupString(-337349466);
    public static readonly FormattedMessage Message086 = ResourceStrings.LookupString(-337349380);
    public static readonly FormattedMessage Message087 = ResourceStrings.LookupString(-337349413);
    public static readonly FormattedMessage Message088 = ResourceStrings.LookupString(-337348831);
    public static readonly FormattedMessage Message089 = ResourceStrings.LookupString(-337348759);
    public static readonly FormattedMessage Message090 = ResourceStrings.LookupString(-337348794);
    public static readonly FormattedMessage Message091 = ResourceStrings.LookupString(-337348614);
    public static readonly FormattedMessage Message092 = ResourceStrings.LookupString(-337349058);
    public static readonly FormattedMessage Message093 = ResourceStrings.LookupString(-337349084);
    public static readonly FormattedMessage Message094 = ResourceStrings.LookupString(-337349108);
    public static readonly FormattedMessage Message095 = ResourceStrings.LookupString(-337349015);
    public static readonly FormattedMessage Message096 = ResourceStrings.LookupString(-337349056);
    public static readonly FormattedMessage Message097 = ResourceStrings.LookupString(-337348948);
    public static readonly FormattedMessage Message098 = ResourceStrings.LookupString(-337348883);
    public static readonly FormattedMessage Message099 = ResourceStrings.LookupString(-337348922);
    public static readonly FormattedMessage Message100 = ResourceStrings.LookupString(-337350279);
    public static readonly FormattedMessage Message101 = ResourceStrings.LookupString(-337350227);
    public static readonly FormattedMessage Message102 = ResourceStrings.LookupString(-337350626);
    public static readonly FormattedMessage Message103 = ResourceStrings.LookupString(-337350491);
    public static readonly FormattedMessage Message104 = ResourceStrings.LookupString(-337350463);
    public static readonly FormattedMessage Message105 = ResourceStrings.LookupString(-337349871);
    public static readonly FormattedMessage Message106 = ResourceStrings.LookupString(-337349787);
    public static readonly FormattedMessage Message107 = ResourceStrings.LookupString(-337349817);
    public static readonly FormattedMessage Message108 = ResourceStrings.LookupString(-337349666);
    public static readonly FormattedMessage Message109 = ResourceStrings.LookupString(-337349689);
    public static readonly FormattedMessage Message110 = ResourceStrings.LookupString(-337350096);
    public static readonly FormattedMessage Message111 = ResourceStrings.LookupString(-337350137);
    public static readonly FormattedMessage Message112 = ResourceStrings.LookupString(-337350056);
    public static readonly FormattedMessage Message113 = ResourceStrings.LookupString(-337349967);
    public static readonly FormattedMessage Message114 = ResourceStrings.LookupString(-337349890);
    public static readonly FormattedMessage Message115 = ResourceStrings.LookupString(-337359565);
    public static readonly FormattedMessage Message116 = ResourceStrings.LookupString(-337359599);
    public static readonly FormattedMessage Message117 = ResourceStrings.LookupString(-337359497);
    public static readonly FormattedMessage Message118 = ResourceStrings.LookupString(-337359527);
    public static readonly FormattedMessage Message119 = ResourceStrings.LookupString(-337359545);
    public static readonly FormattedMessage Message120 = ResourceStrings.LookupString(-337359446);
    public static readonly FormattedMessage Message121 = ResourceStrings.LookupString(-337359472);
    public static readonly FormattedMessage Message122 = ResourceStrings.LookupString(-337359366);
    public static readonly FormattedMessage Message123 = ResourceStrings.LookupString(-337359391);
    public static readonly FormattedMessage Message124 = ResourceStrings.LookupString(-337359824);
    public static readonly FormattedMessage Message125 = ResourceStrings.LookupString(-337359850);
    public static readonly FormattedMessage Message126 = ResourceStrings.LookupString(-337359759);
    public static readonly FormattedMessage Message127 = ResourceStrings.LookupString(-337359674);
    public static readonly FormattedMessage Message128 = ResourceStrings.LookupString(-337359060);
    public static readonly FormattedMessage Message129 = ResourceStrings.LookupString(-337359080);
    public static readonly FormattedMessage Message130 = ResourceStrings.LookupString(-337358992);
    public static readonly FormattedMessage Message131 = ResourceStrings.LookupString(-337358927);
    public static readonly FormattedMessage Message132 = ResourceStrings.LookupString(-337358947);
    public static readonly FormattedMessage Message133 = ResourceStrings.LookupString(-337359318);
    public static readonly FormattedMessage Message134 = ResourceStrings.LookupString(-337359243);
    public static readonly FormattedMessage Message135 = ResourceStrings.LookupString(-337359269);
    public static readonly FormattedMessage Message136 = ResourceStrings.LookupString(-337359121);
    public static readonly FormattedMessage Message137 = ResourceStrings.LookupString(-337359134);
    public static readonly FormattedMessage Message138 = ResourceStrings.LookupString(-337360583);
    public static readonly FormattedMessage Message139 = ResourceStrings.LookupString(-337360525);
    public static readonly FormattedMessage Message140 = ResourceStrings.LookupString(-337360558);
    public static readonly FormattedMessage Message141 = ResourceStrings.LookupString(-337360451);
    public static readonly FormattedMessage Message142 = ResourceStrings.LookupString(-337360480);
    public static readonly FormattedMessage Message143 = ResourceStrings.LookupString(-337360421);
    public static readonly FormattedMessage Message144 = ResourceStrings.LookupString(-337360825);
    public static readonly FormattedMessage Message145 = ResourceStrings.LookupString(-337360721);
    public static readonly FormattedMessage Message146 = ResourceStrings.LookupString(-337360743);
    public static readonly FormattedMessage Message147 = ResourceStrings.LookupString(-337360085);
    public static readonly FormattedMessage Message148 = ResourceStrings.LookupString(-337360104);
    public static readonly FormattedMessage Message149 = ResourceStrings.LookupString(-337360047);
    public static readonly FormattedMessage Message150 = ResourceStrings.LookupString(-337360058);
    public static readonly FormattedMessage Message151 = ResourceStrings.LookupString(-337359956);
    public static readonly FormattedMessage Message152 = ResourceStrings.LookupString(-337359970);
    public static readonly FormattedMessage Message153 = ResourceStrings.LookupString(-337359876);
    public static readonly FormattedMessage Message154 = ResourceStrings.LookupString(-337359921);
    public static readonly FormattedMessage Message155 = ResourceStrings.LookupString(-337360382);
    public static readonly FormattedMessage Message156 = ResourceStrings.LookupString(-337360228);
    public static readonly FormattedMessage Message157 = ResourceStrings.LookupString(-337360155);
    public static readonly FormattedMessage Message158 = ResourceStrings.LookupString(-337361610);
    public static readonly FormattedMessage Message159 = ResourceStrings.LookupString(-337361621);
    public static readonly FormattedMessage Message160 = ResourceStrings.LookupString(-337361645);
    public static readonly FormattedMessage Message161 = ResourceStrings.LookupString(-337361537);
    public static readonly FormattedMessage Message162 = ResourceStrings.LookupString(-337361554);
    public static readonly FormattedMessage Message163 = ResourceStrings.LookupString(-337361479);
    public static readonly FormattedMessage Message164 = ResourceStrings.LookupString(-337361508);
    public static readonly FormattedMessage Message165 = ResourceStrings.LookupString(-337361912);
    public static readonly FormattedMessage Message166 = ResourceStrings.LookupString(-337361825);
    public static readonly FormattedMessage Message167 = ResourceStrings.LookupString(-337361775);
    public static readonly FormattedMessage Message168 = ResourceStrings.LookupString(-337361710);
    public static readonly FormattedMessage Message169 = ResourceStrings.LookupString(-337361144);
    public static readonly FormattedMessage Message170 = ResourceStrings.LookupString(-337361062);

    /// <summary>
    /// Calls ToString on the program before storing it, so the message holds that text rather than
    /// the object, and a null cadProgram throws NullReferenceException here instead of when the
    /// message is rendered.
    /// </summary>
    public static FormattedMessage FromCadProgram(CadProgram cadProgram)
    {
        // The template key used here appears nowhere else in the catalog, so this template serves
        // only this factory.
        return new FormattedMessage(ResourceStrings.LookupString(-337361392), new object[] { cadProgram.ToString() });
    }

    /// <summary>
    /// The four integers are boxed in the given order, so the template's placeholders {0} to {3}
    /// map to first, second, third and fourth; any numeric format comes from the template itself,
    /// not from this method.
    /// </summary>
    public static FormattedMessage FromFourIntegers(int first, int second, int third, int fourth)
    {
        return new FormattedMessage(ResourceStrings.LookupString(-337361291), new object[] { first, second, third, fourth });
    }

    /// <summary>
    /// Unlike FromCount, the integer is stored unformatted, so a format specifier inside the
    /// template's placeholder still applies to it as a number.
    /// </summary>
    public static FormattedMessage FromInteger(int value)
    {
        return new FormattedMessage(ResourceStrings.LookupString(-337361211), new object[] { value });
    }

    /// <summary>
    /// Like the other single-argument factories, this wraps the caller's string unchanged as
    /// argument {0}; a null text is stored as a null argument and is not rejected here.
    /// </summary>
    public static FormattedMessage FromText(string text)
    {
        return new FormattedMessage(ResourceStrings.LookupString(-337362683), new object[] { text });
    }

    public static FormattedMessage FromLabel(string label)
    {
        return new FormattedMessage(ResourceStrings.LookupString(-337362498), new object[] { label });
    }

    /// <summary>
    /// The arguments' order matters: first fills {0} and second fills {1}, so swapping them changes
    /// the rendered sentence without any error.
    /// </summary>
    public static FormattedMessage FromTextPair(string first, string second)
    {
        return new FormattedMessage(ResourceStrings.LookupString(-337362446), new object[] { first, second });
    }

    /// <summary>
    /// FromTextAndLabel and FromLabelAndText take the same two string types but use different
    /// template keys, so picking the wrong one compiles yet yields the other template's wording.
    /// </summary>
    public static FormattedMessage FromTextAndLabel(string text, string label)
    {
        return new FormattedMessage(ResourceStrings.LookupString(-337362914), new object[] { text, label });
    }

    public static FormattedMessage FromLabelAndText(string label, string text)
    {
        return new FormattedMessage(ResourceStrings.LookupString(-337362880), new object[] { label, text });
    }

    /// <summary>
    /// Same two-string shape as FromTextPair, but with its own template key, so each pair factory
    /// can word its output differently.
    /// </summary>
    public static FormattedMessage FromTextAndDetail(string text, string detail)
    {
        return new FormattedMessage(ResourceStrings.LookupString(-337362712), new object[] { text, detail });
    }

    /// <summary>
    /// The caller's string becomes the template itself, with no catalog lookup. Since the argument
    /// array is empty, ToFormattedText skips string.Format, so braces in text are kept literally
    /// rather than raising FormatException.
    /// </summary>
    public static FormattedMessage PlainText(string text)
    {
        return new FormattedMessage(text, Array.Empty<object>());
    }

    /// <summary>
    /// Builds exactly the same message as PlainText: the given text used directly as the template,
    /// with an empty argument array.
    /// </summary>
    public static FormattedMessage BlankText(string text)
    {
        return new FormattedMessage(text, Array.Empty<object>());
    }

    /// <summary>
    /// The PluginVersion object itself is stored, not its text, so its string form is produced only
    /// when the message is localized or formatted.
    /// </summary>
    public static FormattedMessage FromPluginVersion(PluginVersion version)
    {
        return new FormattedMessage(ResourceStrings.LookupString(-337362162), new object[] { version });
    }

    public static FormattedMessage FromName(string name)
    {
        return new FormattedMessage(ResourceStrings.LookupString(-337362043), new object[] { name });
    }

    public static FormattedMessage FromPath(string path)
    {
        return new FormattedMessage(ResourceStrings.LookupString(-337361942), new object[] { path });
    }

    public static FormattedMessage FromUrl(string url)
    {
        return new FormattedMessage(ResourceStrings.LookupString(-337362387), new object[] { url });
    }

    public static FormattedMessage FromKey(string key)
    {
        return new FormattedMessage(ResourceStrings.LookupString(-337362312), new object[] { key });
    }

    /// <summary>
    /// The key fills {0} and the value fills {1}; both are stored as given, with no null check.
    /// </summary>
    public static FormattedMessage FromKeyAndValue(string key, string value)
    {
        return new FormattedMessage(ResourceStrings.LookupString(-337362254), new object[] { key, value });
    }

    /// <summary>
    /// The count is converted with ToString() using the current culture before storing. The
    /// template therefore receives a string, and numeric format specifiers in its placeholder have
    /// no effect on it.
    /// </summary>
    public static FormattedMessage FromCount(int count)
    {
        return new FormattedMessage(ResourceStrings.LookupString(-337362191), new object[] { count.ToString() });
    }

    public static FormattedMessage FromIndex(int index)
    {
        // The index is pre-formatted with a format string that also comes from the catalog.
        // FromWidth, FromHeight and FromDepth use the same format key, so changing that one
        // resource changes how all four numbers render.
        return new FormattedMessage(ResourceStrings.LookupString(-337355460), new object[] { index.ToString(ResourceStrings.LookupString(-337355489)) });
    }

    public static FormattedMessage FromDistance(double distance)
    {
        // The distance uses a different format key from the integer factories, so doubles get
        // their own format string before being stored as text.
        return new FormattedMessage(ResourceStrings.LookupString(-337355504), new object[] { distance.ToString(ResourceStrings.LookupString(-337355426)) });
    }

    public static FormattedMessage FromWidth(int width)
    {
        // Same approach as FromIndex: the number is turned into text with the shared integer
        // format before it reaches the template.
        return new FormattedMessage(ResourceStrings.LookupString(-337355434), new object[] { width.ToString(ResourceStrings.LookupString(-337355489)) });
    }

    public static FormattedMessage FromHeight(int height)
    {
        return new FormattedMessage(ResourceStrings.LookupString(-337355368), new object[] { height.ToString(ResourceStrings.LookupString(-337355489)) });
    }

    public static FormattedMessage FromDepth(int depth)
    {
        return new FormattedMessage(ResourceStrings.LookupString(-337355269), new object[] { depth.ToString(ResourceStrings.LookupString(-337355489)) });
    }

    public static FormattedMessage FromSource(string source)
    {
        return new FormattedMessage(ResourceStrings.LookupString(-337355308), new object[] { source });
    }

    /// <summary>
    /// The name and the three coordinates are stored raw, as the string and three boxed doubles.
    /// Any precision or rounding therefore has to be written into the template's placeholders,
    /// unlike FromDistance, which formats in code.
    /// </summary>
    public static FormattedMessage FromPoint(string name, double x, double y, double z)
    {
        return new FormattedMessage(ResourceStrings.LookupString(-337355660), new object[] { name, x, y, z });
    }

    public static FormattedMessage FromTitle(string title)
    {
        return new FormattedMessage(ResourceStrings.LookupString(-337355638), new object[] { title });
    }

    public static FormattedMessage FromDescription(string description)
    {
        return new FormattedMessage(ResourceStrings.LookupString(-337355578), new object[] { description });
    }

    public static FormattedMessage FromCategory(string category)
    {
        return new FormattedMessage(ResourceStrings.LookupString(-337354890), new object[] { category });
    }

    public static FormattedMessage FromOwner(string owner)
    {
        return new FormattedMessage(ResourceStrings.LookupString(-337354909), new object[] { owner });
    }

    public static FormattedMessage FromState(string state)
    {
        return new FormattedMessage(ResourceStrings.LookupString(-337354788), new object[] { state });
    }

    public static FormattedMessage FromStatus(string status)
    {
        return new FormattedMessage(ResourceStrings.LookupString(-337355244), new object[] { status });
    }

    public static FormattedMessage FromCode(string code)
    {
        return new FormattedMessage(ResourceStrings.LookupString(-337355163), new object[] { code });
    }

    public static FormattedMessage FromMessage(string message)
    {
        return new FormattedMessage(ResourceStrings.LookupString(-337355087), new object[] { message });
    }

    /// <summary>
    /// The message fills {0} and the code fills {1}, the reverse of a code-first order, so
    /// templates and callers must agree on this order.
    /// </summary>
    public static FormattedMessage FromMessageAndCode(string message, string code)
    {
        return new FormattedMessage(ResourceStrings.LookupString(-337355129), new object[] { message, code });
    }

    /// <summary>
    /// FromItems uses a different separator key from FromItemList, so the two produce the same
    /// child sequence joined with different separators.
    /// </summary>
    public static CompositeMessage FromItems(IMessage[] items)
    {
        // The array overload of the CompositeMessage constructor wins over the IEnumerable one
        // because the conversion is an identity. The composite then reads the caller's array
        // lazily, so later changes to its elements show up when it renders.
        return new CompositeMessage(ResourceStrings.LookupString(-337367599), items);
    }

    public static CompositeMessage FromItemList(IMessage[] items)
    {
        return new CompositeMessage(ResourceStrings.LookupString(-337367624), items);
    }

    /// <summary>
    /// A List&lt;IMessage&gt; binds to the IEnumerable constructor. The composite keeps a deferred
    /// projection over this list, so adding or removing items after the call changes what it
    /// renders and what IsEmpty reports.
    /// </summary>
    public static CompositeMessage FromItemList(List<IMessage> items)
    {
        return new CompositeMessage(ResourceStrings.LookupString(-337367624), items);
    }

    /// <summary>
    /// Picks the LocalizationManager.Translate overload by nullness only. A null array, as produced
    /// by composite children or by a tuple with a null list, calls the text-only overload, while an
    /// empty array still goes to the overload that takes arguments.
    /// </summary>
    private static string Localize(string text, object[] arguments)
    {
        if (arguments != null)
        {
            return LocalizationManager.Translate(text, arguments);
        }
        return LocalizationManager.Translate(text);
    }

    /// <summary>
    /// Renders a sequence of child messages as one string by rendering each child and joining the
    /// results with the separator. Children keep their own arguments, and the composite adds none
    /// for the array and enumerable constructors.
    /// </summary>
    public sealed class CompositeMessage : IMessage
    {
        /// <summary>
        /// The sequence is a LINQ Select held without materializing. It is enumerated again on each
        /// ToPlainText, ToFormattedText or IsEmpty call, and it always reflects the current state
        /// of the source collection.
        /// </summary>
        private readonly IEnumerable<(IMessage Message, object[] Arguments)> items;
        private readonly string separator;

        /// <summary>
        /// For each dictionary entry, a FormattedMessage key is rebuilt with the entry's value as
        /// its arguments, while any other IMessage is kept as is. Because the projection is
        /// deferred, those rebuilt messages are created again on every enumeration.
        /// </summary>
        public CompositeMessage(string separator, Dictionary<IMessage, object[]> items)
        {
            this.separator = separator;
            this.items = items.Select(pair =>
            {
                FormattedMessage formatted = pair.Key as FormattedMessage;
                // Non-FormattedMessage implementations have no argument slot to replace, so the
                // dictionary value is only carried in the tuple, and rendering never reads it.
                if (formatted == null)
                {
                    return (pair.Key, pair.Value);
                }
                // The cast to IMessage gives both lambda branches the same tuple type; without it,
                // the compiler could not infer one return type for the lambda.
                return ((IMessage)new FormattedMessage(formatted, pair.Value), pair.Value);
            });
        }

        /// <summary>
        /// The second tuple element is always null here, because arguments are not applied at the
        /// composite level; each child formats with the arguments it already holds.
        /// </summary>
        public CompositeMessage(string separator, params IMessage[] items)
        {
            this.separator = separator;
            this.items = items.Select(item => (item, (object[])null));
        }

        public CompositeMessage(string separator, IEnumerable<IMessage> items)
        {
            this.separator = separator;
            this.items = items.Select(item => (item, (object[])null));
        }

        public string ToPlainText()
        {
            // Each child's plain text is its localized output. For example, children rendering "A"
            // and "B" with separator ", " give "A, B", and no children give an empty string.
            return string.Join(separator, items.Select(entry => entry.Message.ToPlainText())) ?? string.Empty;
        }

        public string ToFormattedText()
        {
            // Uses each child's ToFormattedText, so children are substituted and newline-expanded
            // but not passed through LocalizationManager.
            return string.Join(separator, items.Select(entry => entry.Message.ToFormattedText())) ?? string.Empty;
        }

        /// <summary>
        /// The composite counts as empty only when every child reports empty; since All is true for
        /// an empty sequence, a composite with no children is also empty.
        /// </summary>
        public bool IsEmpty()
        {
            return items.Select(entry => entry.Message.IsEmpty()).All(empty => empty);
        }
    }

    public sealed partial class FormattedMessage : IMessage
    {
        private readonly string text;
        /// <summary>
        /// May be null, either when null is passed explicitly for the params array or when a tuple
        /// with a null list is converted. Both rendering paths check for null before using it.
        /// </summary>
        private readonly object[] arguments;

        public FormattedMessage(string text, params object[] arguments)
        {
            this.text = text;
            this.arguments = arguments;
        }

        /// <summary>
        /// Copies only the template from message and discards its original arguments;
        /// CompositeMessage uses this to apply per-entry arguments. A null message throws
        /// NullReferenceException.
        /// </summary>
        public FormattedMessage(FormattedMessage message, object[] arguments)
        {
            text = message.text;
            this.arguments = arguments;
        }

        public static implicit operator FormattedMessage(string text)
        {
            return new FormattedMessage(text, Array.Empty<object>());
        }

        /// <summary>
        /// A tuple such as ("{0} items", list) becomes a message whose arguments are the list's
        /// current contents, copied with ToArray so later list changes don't affect it. A null list
        /// gives null arguments.
        /// </summary>
        public static implicit operator FormattedMessage((string, List<object>) value)
        {
            return new FormattedMessage(value.Item1, value.Item2?.ToArray());
        }

        public string ToPlainText()
        {
            // Delegates to the outer Localize, so a null argument array selects the text-only
            // Translate overload.
            return Localize(text, arguments);
        }

        public string ToFormattedText()
        {
            // The looked-up token is replaced with Environment.NewLine before formatting. As a
            // result, only tokens in the template expand, and any token text inside the
            // substituted argument values stays literal.
            string result = text.Replace(ResourceStrings.LookupString(-337354387), Environment.NewLine ?? string.Empty);
            // Skipping string.Format when there are no arguments keeps literal braces safe. With
            // arguments, a placeholder such as {1} given only one argument makes string.Format
            // throw FormatException.
            if (arguments != null && arguments.Length != 0)
            {
                // For example, a template "{0} of {1}" with arguments 2 and 5 returns "2 of 5".
                return string.Format(result, arguments);
            }
            return result;
        }

        public bool IsEmpty()
        {
            // Only the template is checked: a message with an empty or null text counts as empty
            // even when it has arguments, and a non-empty text counts as non-empty even if it
            // renders to nothing.
            return string.IsNullOrEmpty(text);
        }
    }

    /// <summary>
    /// Common contract that lets CompositeMessage join FormattedMessage instances, nested
    /// composites or other implementations, relying on just these three members.
    /// </summary>
    public interface IMessage
    {
        string ToPlainText();
        string ToFormattedText();
        bool IsEmpty();
    }
}
