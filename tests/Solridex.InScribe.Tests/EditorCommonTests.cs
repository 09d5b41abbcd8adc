/*
 * Exercises the bracket-field text format in three ways: a choice field is written with
 * BracketedFieldParser.GetFieldString, parsed back and compared function by function; template
 * snippets are parsed and sent through both the synchronous and the asynchronous visitor; and
 * malformed texts must make Parse throw FormatException. NamingVisitor turns each visited field
 * into a kind:value string, so one expected list checks both the dispatch and the parsed
 * properties.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Solridex.InScribe.Editor.Common.Fields;
using Xunit;

namespace Solridex.InScribe.Tests
{
    public class EditorCommonTests
    {
        [Fact]
        public void BracketFieldWithFunctionsReadsBackAsTheSameField()
        {
            // Holds one function of every kind being round-tripped, including an
            // UnknownFieldFunction, whose name and arguments must survive as written.
            var field = new ChoiceField
            {
                DisplayName = "Knee [left|right]",
                Functions = new List<FieldFunction>
                {
                    new CaptionFieldFunction { Text = "Which knee, (side)?" },
                    new ConditionalFieldFunction { FieldName = "Side", FieldValue = "L", TrueValue = "Left", FalseValue = "Right" },
                    new DefaultSelectionFieldFunction { Value = "Left" },
                    new GetDiscreteDataFieldFunction { Name = "KneeIn" },
                    new SetDiscreteDataFieldFunction { Name = "KneeOut" },
                    new HiddenFieldFunction(),
                    new NoProgressFieldFunction(),
                    new MultiSelectFieldFunction { Conjunction = " and " },
                    new TextCaseFieldFunction { Value = TextCase.Title },
                    new ListFieldFunction { Choices = new List<string> { "Left", "...", "Both" }, CanChooseOther = true },
                    new UnknownFieldFunction { Name = "Color", Arguments = new List<string> { "red" } },
                }
            };

            // The expected text shows the escaping. The brackets and bar in the display name gain
            // a backslash, as do the comma and parentheses in the caption, so none are read as
            // separators. MULTISELECT keeps its spaces. The list choice that is literally "..." is
            // written as \..., and CanChooseOther adds a bare ... at the end of LIST.
            string text = BracketedFieldParser.GetFieldString(field);
            Assert.Equal(
                @"[FIELD Knee \[left\|right\]|CAPTION(Which knee\, \(side\)?)|CONDITIONAL(Side,L,Left,Right)" +
                @"|DEFAULTSELECTION(Left)|GETDISCRETEDATA(KneeIn)|SETDISCRETEDATA(KneeOut)|HIDDEN|NOPROGRESS" +
                @"|MULTISELECT( and )|TEXTCASE(Title)|LIST(Left,\...,Both,...)|Color(red)]",
                text);

            var parsed = Assert.IsType<ChoiceField>(BracketedFieldParser.Parse(text));
            Assert.Equal("Knee [left|right]", parsed.DisplayName);
            // The same function types must come back in the same order, which is what makes the
            // casts by index below land on the right types.
            Assert.Equal(field.Functions.Select(i => i.GetType()), parsed.Functions.Select(i => i.GetType()));
            Assert.Equal("Which knee, (side)?", ((CaptionFieldFunction)parsed.Functions[0]).Text);
            var condition = (ConditionalFieldFunction)parsed.Functions[1];
            Assert.Equal(new[] { "Side", "L", "Left", "Right" }, new[] { condition.FieldName, condition.FieldValue, condition.TrueValue, condition.FalseValue });
            Assert.Equal("KneeIn", ((GetDiscreteDataFieldFunction)parsed.Functions[3]).Name);
            Assert.Equal(" and ", ((MultiSelectFieldFunction)parsed.Functions[7]).Conjunction);
            Assert.Equal(TextCase.Title, ((TextCaseFieldFunction)parsed.Functions[8]).Value);
            // The list choices land on the field itself: the escaped \... reads back as the
            // literal choice "...", and the trailing bare ... becomes CanChooseOther.
            Assert.Equal(new[] { "Left", "...", "Both" }, parsed.Choices);
            Assert.True(parsed.CanChooseOther);
            Assert.Equal(new[] { "red" }, ((UnknownFieldFunction)parsed.Functions[10]).Arguments);
            // Writing the parsed field again must give identical text, so parsing keeps everything
            // the writer emits.
            Assert.Equal(text, BracketedFieldParser.GetFieldString(parsed));
        }

        /// <summary>
        /// Names each field by its kind and the value that kind carries.
        /// </summary>
        private class NamingVisitor : IFieldVisitor, IAsyncFieldVisitor<string>
        {
            public List<string> Names { get; } = new List<string>();

            public void Visit(UnknownField field) { this.Names.Add(this.Name(field)); }
            public void Visit(DemographicsField field) { this.Names.Add(this.Name(field)); }
            public void Visit(DictationTemplateField field) { this.Names.Add(this.Name(field)); }
            public void Visit(DictationTimeMarkerField field) { this.Names.Add(this.Name(field)); }
            public void Visit(ChoiceField field) { this.Names.Add(this.Name(field)); }
            public void Visit(CurrentDateField field) { this.Names.Add(this.Name(field)); }
            public void Visit(ProblemListField field) { this.Names.Add(this.Name(field)); }

            public Task<string> VisitAsync(UnknownField field, CancellationToken cancellationToken) { return Task.FromResult(this.Name(field)); }
            public Task<string> VisitAsync(DemographicsField field, CancellationToken cancellationToken) { return Task.FromResult(this.Name(field)); }
            public Task<string> VisitAsync(DictationTemplateField field, CancellationToken cancellationToken) { return Task.FromResult(this.Name(field)); }
            public Task<string> VisitAsync(DictationTimeMarkerField field, CancellationToken cancellationToken) { return Task.FromResult(this.Name(field)); }
            public Task<string> VisitAsync(ChoiceField choiceField, CancellationToken cancellationToken) { return Task.FromResult(this.Name(choiceField)); }
            public Task<string> VisitAsync(CurrentDateField field, CancellationToken cancellationToken) { return Task.FromResult(this.Name(field)); }
            public Task<string> VisitAsync(ProblemListField field, CancellationToken cancellationToken) { return Task.FromResult(this.Name(field)); }

            /// <summary>
            /// Unknown, demographics and problem-list fields are named by the value they carry.
            /// Every other kind is named by its type name with "Field" removed, plus its display
            /// name, so a ChoiceField named Side gives "Choice:Side".
            /// </summary>
            private string Name(Field field)
            {
                switch (field)
                {
                    case UnknownField unknown: return "Unknown:" + unknown.Keyword;
                    case DemographicsField demographics: return "Demographics:" + demographics.Reference;
                    case ProblemListField problemList: return "ProblemList:" + problemList.Name;
                    default: return field.GetType().Name.Replace("Field", string.Empty) + ":" + field.DisplayName;
                }
            }
        }

        [Fact]
        public async Task TemplateFieldsAreVisitedAsTheirKinds()
        {
            // Keywords match without regard to case: "[field Side]" parses as a ChoiceField, and
            // the reference "patientname" is expected back as PatientName. LIST gives a
            // problem-list field, and NOTE, which no kind claims, becomes an UnknownField that
            // keeps its keyword.
            string[] template = { "[field Side]", "[DEMOGRAPHICS patientname]", "[DICT]", "[TIMEMARKER]", "[CURRENTDATE]", "[LIST Allergies]", "[NOTE Knee]" };
            string[] expected = { "Choice:Side", "Demographics:PatientName", "DictationTemplate:", "DictationTimeMarker:", "CurrentDate:", "ProblemList:Allergies", "Unknown:NOTE" };
            var visitor = new NamingVisitor();
            var asyncNames = new List<string>();

            foreach (Field field in template.Select(BracketedFieldParser.Parse))
            {
                field.ApplyVisitor(visitor);
                // The asynchronous visit must reach the same overload as the synchronous one, so
                // both lists equal the expected list in template order.
                asyncNames.Add(await field.ApplyVisitorAsync(visitor, CancellationToken.None));
            }

            Assert.Equal(expected, visitor.Names);
            Assert.Equal(expected, asyncNames);
        }

        [Theory]
        [InlineData("FIELD Side")]                  // no brackets
        [InlineData("[FIELD Side [left]]")]         // unescaped bracket inside
        [InlineData(@"[FIELD Side\]")]              // closing bracket escaped: ends in a lone backslash
        [InlineData("[|HIDDEN]")]                   // no keyword
        [InlineData("[FIELD Side|CAPTION(Side]")]   // unmatched parenthesis
        [InlineData("[FIELD Side|2SIDES]")]         // function name is not a word
        [InlineData("[FIELD Side|HIDDEN(yes)]")]    // argument count
        [InlineData("[FIELD Side|TEXTCASE(Shout)]")] // unknown enum name
        public void MalformedBracketFieldIsRejected(string text)
        {
            // An unknown keyword or function name is accepted as an Unknown type. These texts
            // instead must make Parse throw rather than return a partial field.
            Assert.Throws<System.FormatException>(() => BracketedFieldParser.Parse(text));
        }
    }
}
