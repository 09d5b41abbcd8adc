using System.Collections.ObjectModel;
using Solridex.InScribe.ViewModels;
using Solridex.InScribe.Windows.Fields;
using Xunit;

namespace Solridex.InScribe.Tests
{
    /// <summary>
    /// The list field dialog's value, with its view model filled as the main window's field
    /// handler fills it and the picks handed on as the window hands them; the window is WPF and
    /// is not run here.
    /// </summary>
    public class DialogTests
    {
        [Fact]
        public void ASingleChoiceOrATypedOtherValueBecomesTheFieldValue()
        {
            var field = CreateListField(false, null, "left");

            field.CurrentSelection = "right";
            Assert.Equal("right", field.CurrentField.Value);
            Assert.True(field.CurrentField.HasValue);

            // The window hands a typed "other" value on as the current selection.
            field.OtherValue = "bilateral";
            field.CurrentSelection = field.OtherValue;
            Assert.Equal("bilateral", field.CurrentField.Value);

            field.CurrentSelection = null;
            Assert.False(field.CurrentField.HasValue);
        }

        [Fact]
        public void MultipleChoicesAreJoinedWithCommasAndTheConnectorBeforeTheLast()
        {
            var field = CreateListField(true, "and", "left");
            Assert.Equal("left", field.CurrentField.Value);

            field.CurrentSelections.Add("both");
            Assert.Equal("left and both", field.CurrentField.Value);
            field.CurrentSelections.Add("right");
            Assert.Equal("left, both and right", field.CurrentField.Value);
            field.CurrentSelections.Remove("both");
            Assert.Equal("left and right", field.CurrentField.Value);

            field.Connector = null;
            Assert.Equal("left, right", field.CurrentField.Value);

            field.CurrentSelections.Clear();
            Assert.Null(field.CurrentField.Value);
        }

        /// <summary>
        /// In the order MainWindow.ParseFieldsHandler sets them: the selections before the field,
        /// the field's default added last.
        /// </summary>
        private static FieldListDetailsViewModel CreateListField(bool canSelectMultiple, string connector, string defaultValue)
        {
            var viewModel = new FieldListDetailsViewModel
            {
                Caption = "Fill Knee with:",
                AvailableSelections = new ObservableCollection<string> { "left", "right", "both" },
                CanSelectMultiple = canSelectMultiple,
                CanUseOther = true,
                Connector = connector,
                CurrentSelections = new ObservableCollection<string>(),
                CurrentField = new FieldViewModel { Name = "Field", Value = "Value" }
            };
            viewModel.CurrentSelections.Add(defaultValue);
            return viewModel;
        }
    }
}
