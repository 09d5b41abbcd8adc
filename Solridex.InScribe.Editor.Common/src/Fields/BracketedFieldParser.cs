using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Solridex.InScribe.Editor.Common.Fields
{
    /// <summary>
    /// Turns a field into its bracket text and that text back into the field. The text is
    /// <code>[KEYWORD name|FUNCTION|FUNCTION(argument,argument)...]</code>
    /// The keyword gives the kind of field:
    /// <list type="bullet">
    /// <item>FIELD name: ChoiceField, e.g. [FIELD Patient Name]</item>
    /// <item>DEMOGRAPHICS reference: DemographicsField; the reference is a DemographicsFieldReference
    /// name, e.g. [DEMOGRAPHICS PatientName]</item>
    /// <item>DICT: DictationTemplateField</item>
    /// <item>TIMEMARKER: DictationTimeMarkerField</item>
    /// <item>CURRENTDATE: CurrentDateField</item>
    /// <item>LIST section: ProblemListField whose Name is the section, e.g. [LIST Allergies]</item>
    /// <item>any other word: UnknownField, which keeps the word as its Keyword</item>
    /// </list>
    /// The name after the keyword is the field's DisplayName; it may be left out except after
    /// DEMOGRAPHICS. Each function follows a '|' and is named after its class:
    /// CAPTION(text), CONDITIONAL(field name,field value,true value,false value),
    /// DEFAULTSELECTION(value), GETDISCRETEDATA(name), SETDISCRETEDATA(name), HIDDEN, NOPROGRESS,
    /// MULTISELECT or MULTISELECT(conjunction), TEXTCASE(Upper|Lower|Title|Sentence) and
    /// LIST(choice,choice,...), where a last item written as ... allows a value not in the list.
    /// Any other function name, with or without arguments, is an UnknownFieldFunction.
    /// Keywords and function names are read in any case and written in upper case. Spaces around
    /// the keyword, the name and each function are dropped; arguments are kept as written. A
    /// backslash makes the next character plain text: the writer puts one before each \ [ ] | of a
    /// name and each \ [ ] | ( ) , of an argument. Parse throws a FormatException for text that
    /// does not follow this form.
    /// </summary>
    public static class BracketedFieldParser
    {
        #region Names

        private const string FieldKeyword = "FIELD";
        private const string DemographicsKeyword = "DEMOGRAPHICS";
        private const string DictationTemplateKeyword = "DICT";
        private const string DictationTimeMarkerKeyword = "TIMEMARKER";
        private const string CurrentDateKeyword = "CURRENTDATE";
        private const string ProblemListKeyword = "LIST";

        private const string CaptionName = "CAPTION";
        private const string ConditionalName = "CONDITIONAL";
        private const string DefaultSelectionName = "DEFAULTSELECTION";
        private const string GetDiscreteDataName = "GETDISCRETEDATA";
        private const string HiddenName = "HIDDEN";
        private const string ListName = "LIST";
        private const string MultiSelectName = "MULTISELECT";
        private const string NoProgressName = "NOPROGRESS";
        private const string SetDiscreteDataName = "SETDISCRETEDATA";
        private const string TextCaseName = "TEXTCASE";

        /// <summary>
        /// The last LIST item that allows other values; a choice that is literally "..." is
        /// written escaped, so the two stay apart.
        /// </summary>
        private const string OtherChoice = "...";

        private const string NameSpecials = "\\[]|";
        private const string ArgumentSpecials = "\\[]|(),";

        private static readonly Regex Word = new Regex("^[A-Za-z][A-Za-z0-9_]*$");

        #endregion

        #region Writing

        /// <summary>
        /// Gets the bracket text of a field with its functions, e.g. [FIELD Side|TEXTCASE(Upper)].
        /// </summary>
        public static string GetFieldString(Field field)
        {
            FieldWriter fieldWriter = new FieldWriter();
            field.ApplyVisitor(fieldWriter);

            StringBuilder text = new StringBuilder("[").Append(fieldWriter.Keyword);
            if (!string.IsNullOrEmpty(fieldWriter.Name))
            {
                text.Append(' ').Append(Escape(fieldWriter.Name, NameSpecials));
            }
            FunctionWriter functionWriter = new FunctionWriter();
            foreach (FieldFunction function in field.Functions ?? new List<FieldFunction>())
            {
                text.Append('|').Append(function.ApplyVisitor(functionWriter));
            }
            return text.Append(']').ToString();
        }

        private static string Escape(string value, string specials)
        {
            StringBuilder escaped = new StringBuilder();
            foreach (char c in value ?? string.Empty)
            {
                if (specials.IndexOf(c) >= 0)
                {
                    escaped.Append('\\');
                }
                escaped.Append(c);
            }
            return escaped.ToString();
        }

        private class FieldWriter : IFieldVisitor
        {
            public string Keyword { get; private set; }
            public string Name { get; private set; }

            public void Visit(UnknownField field) { this.Set(field.Keyword, field.DisplayName); }
            public void Visit(DemographicsField field) { this.Set(DemographicsKeyword, field.Reference.ToString()); }
            public void Visit(DictationTemplateField field) { this.Set(DictationTemplateKeyword, field.DisplayName); }
            public void Visit(DictationTimeMarkerField field) { this.Set(DictationTimeMarkerKeyword, field.DisplayName); }
            public void Visit(ChoiceField field) { this.Set(FieldKeyword, field.DisplayName); }
            public void Visit(CurrentDateField field) { this.Set(CurrentDateKeyword, field.DisplayName); }
            public void Visit(ProblemListField field) { this.Set(ProblemListKeyword, field.Name); }

            private void Set(string keyword, string name)
            {
                this.Keyword = keyword;
                this.Name = name;
            }
        }

        private class FunctionWriter : IFieldFunctionVisitor<string>
        {
            public string Visit(CaptionFieldFunction fieldFunction) { return Write(CaptionName, fieldFunction.Text); }
            public string Visit(DefaultSelectionFieldFunction fieldFunction) { return Write(DefaultSelectionName, fieldFunction.Value); }
            public string Visit(GetDiscreteDataFieldFunction fieldFunction) { return Write(GetDiscreteDataName, fieldFunction.Name); }
            public string Visit(SetDiscreteDataFieldFunction fieldFunction) { return Write(SetDiscreteDataName, fieldFunction.Name); }
            public string Visit(HiddenFieldFunction fieldFunction) { return HiddenName; }
            public string Visit(NoProgressFieldFunction fieldFunction) { return NoProgressName; }
            public string Visit(TextCaseFieldFunction fieldFunction) { return Write(TextCaseName, fieldFunction.Value.ToString()); }

            public string Visit(ConditionalFieldFunction fieldFunction)
            {
                return Write(ConditionalName, fieldFunction.FieldName, fieldFunction.FieldValue, fieldFunction.TrueValue, fieldFunction.FalseValue);
            }

            public string Visit(MultiSelectFieldFunction fieldFunction)
            {
                return fieldFunction.Conjunction == null ? MultiSelectName : Write(MultiSelectName, fieldFunction.Conjunction);
            }

            public string Visit(UnknownFieldFunction fieldFunction)
            {
                return fieldFunction.Arguments == null ? fieldFunction.Name : Write(fieldFunction.Name, fieldFunction.Arguments.ToArray());
            }

            public string Visit(ListFieldFunction fieldFunction)
            {
                List<string> items = (fieldFunction.Choices ?? new List<string>())
                    .Select(i => i == OtherChoice ? "\\" + OtherChoice : Escape(i, ArgumentSpecials))
                    .ToList();
                if (fieldFunction.CanChooseOther)
                {
                    items.Add(OtherChoice);
                }
                // No parentheses for no choices: LIST() would read back as one empty choice.
                return items.Count == 0 ? ListName : ListName + "(" + string.Join(",", items) + ")";
            }

            private static string Write(string name, params string[] arguments)
            {
                return name + "(" + string.Join(",", arguments.Select(i => Escape(i, ArgumentSpecials))) + ")";
            }
        }

        #endregion

        #region Parsing

        /// <summary>
        /// Reads the bracket text of a field, the inverse of GetFieldString.
        /// </summary>
        /// <exception cref="FormatException">The text is not a bracket field.</exception>
        public static Field Parse(string text)
        {
            if (text == null)
            {
                throw new ArgumentNullException(nameof(text));
            }
            if (text.Length < 2 || text[0] != '[' || text[text.Length - 1] != ']')
            {
                throw Malformed(text, "it does not start with '[' and end with ']'");
            }
            List<string> segments = Split(text, text.Substring(1, text.Length - 2), '|');

            string head = segments[0].Trim();
            int space = head.IndexOf(' ');
            string keyword = space < 0 ? head : head.Substring(0, space);
            string name = space < 0 ? string.Empty : Unescape(head.Substring(space + 1).Trim());
            if (name.Length == 0)
            {
                name = null;
            }
            if (!Word.IsMatch(keyword))
            {
                throw Malformed(text, "its keyword '" + keyword + "' is not a word");
            }

            Field field = CreateField(text, keyword, name);
            field.DisplayName = name;
            foreach (string segment in segments.Skip(1))
            {
                field.Functions.Add(ParseFunction(text, segment.Trim()));
            }
            return field;
        }

        private static Field CreateField(string text, string keyword, string name)
        {
            switch (keyword.ToUpperInvariant())
            {
                case FieldKeyword:
                    return new ChoiceField();
                case DemographicsKeyword:
                    return new DemographicsField { Reference = ParseEnum<DemographicsFieldReference>(text, name) };
                case DictationTemplateKeyword:
                    return new DictationTemplateField();
                case DictationTimeMarkerKeyword:
                    return new DictationTimeMarkerField();
                case CurrentDateKeyword:
                    return new CurrentDateField();
                case ProblemListKeyword:
                    return new ProblemListField { Name = name };
                default:
                    return new UnknownField { Keyword = keyword };
            }
        }

        private static FieldFunction ParseFunction(string text, string segment)
        {
            List<int> opens = IndexesOfUnescaped(segment, '(');
            List<int> closes = IndexesOfUnescaped(segment, ')');
            List<string> rawArguments = null;
            string name = segment;
            if (opens.Count > 0 || closes.Count > 0)
            {
                // One pair only, closing the segment: "NAME(a,b)".
                if (opens.Count != 1 || closes.Count != 1 || closes[0] != segment.Length - 1 || opens[0] > closes[0])
                {
                    throw Malformed(text, "the parentheses of '" + segment + "' do not match");
                }
                name = segment.Substring(0, opens[0]).Trim();
                rawArguments = Split(text, segment.Substring(opens[0] + 1, closes[0] - opens[0] - 1), ',');
            }
            if (!Word.IsMatch(name))
            {
                throw Malformed(text, "the function name '" + name + "' is not a word");
            }
            List<string> arguments = rawArguments?.Select(Unescape).ToList();

            switch (name.ToUpperInvariant())
            {
                case CaptionName:
                    return new CaptionFieldFunction { Text = Expect(text, name, arguments, 1, 1)[0] };
                case ConditionalName:
                    IList<string> condition = Expect(text, name, arguments, 4, 4);
                    return new ConditionalFieldFunction
                    {
                        FieldName = condition[0],
                        FieldValue = condition[1],
                        TrueValue = condition[2],
                        FalseValue = condition[3]
                    };
                case DefaultSelectionName:
                    return new DefaultSelectionFieldFunction { Value = Expect(text, name, arguments, 1, 1)[0] };
                case GetDiscreteDataName:
                    return new GetDiscreteDataFieldFunction { Name = Expect(text, name, arguments, 1, 1)[0] };
                case SetDiscreteDataName:
                    return new SetDiscreteDataFieldFunction { Name = Expect(text, name, arguments, 1, 1)[0] };
                case HiddenName:
                    Expect(text, name, arguments, 0, 0);
                    return new HiddenFieldFunction();
                case NoProgressName:
                    Expect(text, name, arguments, 0, 0);
                    return new NoProgressFieldFunction();
                case MultiSelectName:
                    return new MultiSelectFieldFunction { Conjunction = Expect(text, name, arguments, 0, 1).FirstOrDefault() };
                case TextCaseName:
                    return new TextCaseFieldFunction { Value = ParseEnum<TextCase>(text, Expect(text, name, arguments, 1, 1)[0]) };
                case ListName:
                    ListFieldFunction list = new ListFieldFunction { Choices = arguments ?? new List<string>() };
                    // Compared before unescaping, so an escaped \... stays a choice.
                    if (rawArguments != null && rawArguments[rawArguments.Count - 1] == OtherChoice)
                    {
                        list.CanChooseOther = true;
                        list.Choices.RemoveAt(list.Choices.Count - 1);
                    }
                    return list;
                default:
                    return new UnknownFieldFunction { Name = name, Arguments = arguments };
            }
        }

        private static IList<string> Expect(string text, string name, IList<string> arguments, int minimum, int maximum)
        {
            IList<string> given = arguments ?? new List<string>();
            if (given.Count < minimum || given.Count > maximum)
            {
                throw Malformed(text, string.Format("{0} takes {1} to {2} arguments, not {3}", name, minimum, maximum, given.Count));
            }
            return given;
        }

        private static TEnum ParseEnum<TEnum>(string text, string value) where TEnum : struct, Enum
        {
            foreach (TEnum member in Enum.GetValues<TEnum>())
            {
                if (string.Equals(member.ToString(), value, StringComparison.OrdinalIgnoreCase))
                {
                    return member;
                }
            }
            throw Malformed(text, "'" + value + "' is not a " + typeof(TEnum).Name);
        }

        /// <summary>
        /// Splits at each separator that is not escaped, keeping the escapes in the parts for the
        /// next level to see.
        /// </summary>
        private static List<string> Split(string text, string value, char separator)
        {
            List<string> parts = new List<string>();
            StringBuilder part = new StringBuilder();
            for (int i = 0; i < value.Length; i++)
            {
                char c = value[i];
                if (c == '\\')
                {
                    if (i + 1 == value.Length)
                    {
                        throw Malformed(text, "it ends in a lone '\\'");
                    }
                    part.Append(c).Append(value[++i]);
                }
                else if (c == '[' || c == ']')
                {
                    throw Malformed(text, "it holds a '" + c + "' that is not escaped");
                }
                else if (c == separator)
                {
                    parts.Add(part.ToString());
                    part.Clear();
                }
                else
                {
                    part.Append(c);
                }
            }
            parts.Add(part.ToString());
            return parts;
        }

        private static List<int> IndexesOfUnescaped(string value, char c)
        {
            List<int> indexes = new List<int>();
            for (int i = 0; i < value.Length; i++)
            {
                if (value[i] == '\\')
                {
                    i++;
                }
                else if (value[i] == c)
                {
                    indexes.Add(i);
                }
            }
            return indexes;
        }

        private static string Unescape(string value)
        {
            StringBuilder plain = new StringBuilder();
            for (int i = 0; i < value.Length; i++)
            {
                // A backslash left last by trimming a name stays as it is.
                if (value[i] == '\\' && i + 1 < value.Length)
                {
                    i++;
                }
                plain.Append(value[i]);
            }
            return plain.ToString();
        }

        private static FormatException Malformed(string text, string reason)
        {
            return new FormatException(string.Format("'{0}' is not a bracket field: {1}.", text, reason));
        }

        #endregion
    }
}
