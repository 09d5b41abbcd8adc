/*
 * Builds a User object from XML and writes a WindowConfiguration object to XML; these are two of
 * the per-type explicit interface implementations on one serializer class. Reading starts on the
 * User start tag and takes an absolute Uri from its Id attribute. It then dispatches each child
 * element in the Settings namespace by local name: simple values are read in place, and nested
 * settings go to the matching deserializer, which consumes that child. Writing expects the caller
 * to have opened the window element already; it declares the Settings prefix if needed, writes one
 * child per property that has a value, then closes the element. The serializer fields,
 * externalSerializer2 among them, are used by both directions.
 */
namespace Solridex.InScribe.Subsystems.Settings
{
    using System;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Threading;
    using System.Xml;
    using Solridex.Core;
    using Solridex.InScribe.Subsystems.Settings.Entities;
    using Solridex.WpfPatterns;

    public partial class SettingsXmlObjectSerializer : IXmlSerializer<AuthorPlaybackSettings>, IXmlSerializer<AutoTextSettings>, IXmlSerializer<FootPedalButtonSettings>, IXmlSerializer<FootPedalSettings>, IXmlSerializer<FunctionKeyAssignments>, IXmlSerializer<MTNoteSettings>, IXmlSerializer<PlaybackSettings>, IXmlSerializer<ProblemListSettings>, IXmlSerializer<PromptSettings>, IXmlSerializer<QAFeedbackSettings>, IXmlSerializer<Entities.SearchSettings>, IXmlSerializer<Entities.Settings>, IXmlSerializer<PriorTranscriptionsSettings>, IXmlSerializer<PreviewTranscriptionSettings>, IXmlSerializer<ArtifactSearchSettings>, IXmlSerializer<AssociateDetailsSettings>, IXmlSerializer<AssociateSearchSettings>, IXmlSerializer<PatientDetailsSettings>, IXmlSerializer<ShortcutSettings>, IXmlSerializer<SpellcheckSettings>, IXmlSerializer<ToolBarConfiguration>, IXmlSerializer<TranscriptionistFeedbackView>, IXmlSerializer<AssociateSettings>, IXmlSerializer<User>, IXmlSerializer<WindowConfiguration>, IXmlSerializer<DataGridColumnSettings>, IXmlSerializer<DataGridSettings>, IXmlSerializer<HeaderConfigurationSettings>
    {
        // Methods
        async Task<User> IXmlSerializer<User>.DeserializeAsync(XmlReader xmlReader)
        {
            // A fresh User keeps its defaults for every property whose attribute or child element
            // never appears, so a document missing most settings still yields a usable object.
            var data = new User();
            Boolean emptyElement;
            // IsStartElement first moves past whitespace, comments and processing instructions,
            // then checks for a start tag. The reader therefore has to be at or just before the
            // User start tag; any other position, including end of input, throws an exception with
            // no message.
            if (!xmlReader.IsStartElement())
            {
                throw new InvalidOperationException();
            }
            // AttributeCount is checked first so that an element without attributes skips the loop
            // and the MoveToElement call entirely.
            if (xmlReader.AttributeCount != 0 && xmlReader.MoveToFirstAttribute())
            {
                do
                {
                    // Only attributes in no namespace are examined. Namespace declarations such as
                    // xmlns:Settings carry the xmlns namespace URI, so they fall through here
                    // untouched, as does any prefixed attribute.
                    switch (xmlReader.NamespaceURI)
                    {
                        case "":
                            switch (xmlReader.LocalName)
                            {
                                case "Id":
                                {
                                    Uri result;
                                    // The value must parse as an absolute URI; a relative value
                                    // such as "users/42" does not fail the read.
                                    if (Uri.TryCreate(xmlReader.ReadContentAsString(), UriKind.Absolute, out result))
                                    {
                                        data.Id = result;
                                    }
                                    else
                                    {
                                        // Id is set to null explicitly instead of being left
                                        // alone, so an unparsable Id attribute clears the value
                                        // rather than keeping any default.
                                        data.Id = null;
                                    }
                                    break;
                                }
                            }
                            break;
                    }
                }
                while (xmlReader.MoveToNextAttribute());
                // Moves the reader from the last attribute back to the element node, so that
                // IsEmptyElement and Read below act on the User element itself.
                xmlReader.MoveToElement();
            }
            // IsEmptyElement describes only the node under the cursor, so it is captured before
            // Read moves off the start tag.
            emptyElement = xmlReader.IsEmptyElement;
            // For <User/>, Read steps past the whole element and the loop never runs. For
            // <User>…</User>, Read lands on the first child node. If Read returns false at end of
            // input, the defaults are returned.
            if (xmlReader.Read() && !emptyElement)
            {
                // Each pass handles the node under the cursor. The continue in each handled case
                // restarts the loop without any further read, so every case must leave the reader
                // past its whole child element, or the same node would be matched again forever.
                while (true)
                {
                    // Node types other than Element and EndElement, such as text, whitespace and
                    // comments, match no case and go straight to SkipAsync.
                    switch (xmlReader.NodeType)
                    {
                        case XmlNodeType.Element:
                            switch (xmlReader.NamespaceURI)
                            {
                                // Children in any other namespace, and unknown local names in this
                                // one, reach the break statements and are skipped whole. Extra or
                                // unrecognised elements therefore do not stop the read.
                                case NAMESPACE_Settings:
                                    // Element order in the input does not matter. If a name
                                    // appears twice, the later element overwrites the property, so
                                    // the last occurrence wins.
                                    switch (xmlReader.LocalName)
                                    {
                                        case "AutoCheckForNewDictations":
                                            data.AutoCheckForNewDictations = (xmlReader.ReadElementContentAsNullableBoolean());
                                            continue;

                                        case "AutoCheckForNewDictationsDuration":
                                            // Both duration elements are read through the same
                                            // externalSerializer10 field, and the assigned value
                                            // is whatever that call produces for the child
                                            // element.
                                            data.AutoCheckForNewDictationsDuration = (await this.externalSerializer10.DeserializeAsync(xmlReader));
                                            continue;

                                        case "AutomaticallyFillTemplateFields":
                                            data.AutomaticallyFillTemplateFields = (await this.externalSerializer11.DeserializeAsync(xmlReader));
                                            continue;

                                        case "AutoSaveJob":
                                            data.AutoSaveJob = (xmlReader.ReadElementContentAsNullableBoolean());
                                            continue;

                                        case "AutoSaveJobDuration":
                                            data.AutoSaveJobDuration = (await this.externalSerializer10.DeserializeAsync(xmlReader));
                                            continue;

                                        case "AutoTextSettings":
                                            // The nested settings types are implemented explicitly
                                            // on this class, so the only way to reach them is to
                                            // cast this to the target interface. Like this method,
                                            // which ends by reading its own end tag, the nested
                                            // call is expected to consume the child element
                                            // completely before continue.
                                            data.AutoTextSettings = (await ((IXmlSerializer<AutoTextSettings>)this).DeserializeAsync(xmlReader));
                                            continue;

                                        case "BenchmarkUserName":
                                            // ReadElementContentAsString returns the element's
                                            // text and moves past its end tag, which lets continue
                                            // resume at the next sibling. An element that contains
                                            // child elements makes it throw an XmlException.
                                            data.BenchmarkUserName = (xmlReader.ReadElementContentAsString());
                                            continue;

                                        case "BenchmarkPassword":
                                            data.BenchmarkPassword = (xmlReader.ReadElementContentAsString());
                                            continue;

                                        case "ControlLeftMovesToBeginningOfPriorWord":
                                            data.ControlLeftMovesToBeginningOfPriorWord = (xmlReader.ReadElementContentAsNullableBoolean());
                                            continue;

                                        case "ControlRightMovesToBeginningOfNextWord":
                                            // The element name and the property name differ here:
                                            // the XML uses
                                            // "ControlRightMovesToBeginningOfNextWord", without
                                            // "The". Only the case label decides which element is
                                            // recognised, so renaming the property alone changes
                                            // nothing in the format.
                                            data.ControlRightMovesToTheBeginningOfNextWord = (xmlReader.ReadElementContentAsNullableBoolean());
                                            continue;

                                        case "DisplayJavaScriptErrors":
                                            data.DisplayJavaScriptErrors = (xmlReader.ReadElementContentAsNullableBoolean());
                                            continue;

                                        case "ExportPHI":
                                            // The element is named "ExportPHI" but fills
                                            // ExportPHIFromLog; the case label and the property
                                            // have to be changed independently.
                                            data.ExportPHIFromLog = (xmlReader.ReadElementContentAsNullableBoolean());
                                            continue;

                                        case "FocusControlLabelColor":
                                            // The element is "FocusControlLabelColor" and the
                                            // property is FocusedControlLabelColor; the value is
                                            // handed to externalSerializer5 rather than read as
                                            // text.
                                            data.FocusedControlLabelColor = (await this.externalSerializer5.DeserializeAsync(xmlReader));
                                            continue;

                                        case "FunctionKeyAssignments":
                                            data.FunctionKeyAssignments = (await ((IXmlSerializer<FunctionKeyAssignments>)this).DeserializeAsync(xmlReader));
                                            continue;

                                        case "GetDocumentTemplateOnLocationChange":
                                            data.GetDocumentTemplateOnLocationChange = (xmlReader.ReadElementContentAsNullableBoolean());
                                            continue;

                                        case "ProcessBracketedFieldsAfterInsertingDictationTemplate":
                                            data.ProcessBracketedFieldsAfterInsertingDictationTemplate = (xmlReader.ReadElementContentAsNullableBoolean());
                                            continue;

                                        case "HidePoolCount":
                                            data.HidePoolCount = (xmlReader.ReadElementContentAsNullableBoolean());
                                            continue;

                                        case "MTNotesSettings":
                                            // This child, like PlaybackSettingsForAuthors and
                                            // HeaderConfigurationSettings, is read through a
                                            // serializer field rather than through an interface
                                            // this class implements.
                                            data.MTNotesSettings = (await this.internalSerializer18.DeserializeAsync(xmlReader));
                                            continue;

                                        case "PlaybackSettings":
                                            data.PlaybackSettings = (await ((IXmlSerializer<PlaybackSettings>)this).DeserializeAsync(xmlReader));
                                            continue;

                                        case "PlaybackSettingsForAuthors":
                                            data.PlaybackSettingsForAuthors = (await this.internalSerializer17.DeserializeAsync(xmlReader));
                                            continue;

                                        case "ProblemListSettings":
                                            data.ProblemListSettings = (await ((IXmlSerializer<ProblemListSettings>)this).DeserializeAsync(xmlReader));
                                            continue;

                                        case "PromptSettings":
                                            data.PromptSettings = (await ((IXmlSerializer<PromptSettings>)this).DeserializeAsync(xmlReader));
                                            continue;

                                        case "QAFeedbackSettings":
                                            data.QAFeedbackSettings = (await ((IXmlSerializer<QAFeedbackSettings>)this).DeserializeAsync(xmlReader));
                                            continue;

                                        case "ResizeListPanelsOnFocus":
                                            data.ResizeListPanelsOnFocus = (xmlReader.ReadElementContentAsNullableBoolean());
                                            continue;

                                        case "SearchSettings":
                                            data.SearchSettings = (await ((IXmlSerializer<Entities.SearchSettings>)this).DeserializeAsync(xmlReader));
                                            continue;

                                        case "ShortcutSettings":
                                            data.ShortcutSettings = (await ((IXmlSerializer<ShortcutSettings>)this).DeserializeAsync(xmlReader));
                                            continue;

                                        case "ShowCharacterCountOnComplete":
                                            data.ShowCharacterCountOnComplete = (xmlReader.ReadElementContentAsNullableBoolean());
                                            continue;

                                        case "ShowDocumentTypesByDescription":
                                            data.ShowDocumentTypesByDescription = (xmlReader.ReadElementContentAsNullableBoolean());
                                            continue;

                                        case "SpellcheckSettings":
                                            data.SpellcheckSettings = (await ((IXmlSerializer<SpellcheckSettings>)this).DeserializeAsync(xmlReader));
                                            continue;

                                        case "ToolBarConfiguration":
                                            data.ToolBarConfiguration = (await ((IXmlSerializer<ToolBarConfiguration>)this).DeserializeAsync(xmlReader));
                                            continue;

                                        case "UseGlobalFunctionKeys":
                                            data.UseGlobalFunctionKeys = (xmlReader.ReadElementContentAsNullableBoolean());
                                            continue;

                                        case "UseGlobalFootPedals":
                                            data.UseGlobalFootPedals = (xmlReader.ReadElementContentAsNullableBoolean());
                                            continue;

                                        case "UseToggleForFootPedalPlay":
                                            data.UseToggleForFootPedalPlay = (xmlReader.ReadElementContentAsNullableBoolean());
                                            continue;

                                        case "WindowConfiguration":
                                            data.WindowConfiguration = (await ((IXmlSerializer<WindowConfiguration>)this).DeserializeAsync(xmlReader));
                                            continue;

                                        case "AssociateSettings":
                                            data.AssociateSettings = (await ((IXmlSerializer<AssociateSettings>)this).DeserializeAsync(xmlReader));
                                            continue;

                                        case "PriorTranscriptionsSettings":
                                            data.PriorTranscriptionsSettings = (await ((IXmlSerializer<PriorTranscriptionsSettings>)this).DeserializeAsync(xmlReader));
                                            continue;

                                        case "PreviewTranscriptionSettings":
                                            data.PreviewTranscriptionSettings = (await ((IXmlSerializer<PreviewTranscriptionSettings>)this).DeserializeAsync(xmlReader));
                                            continue;

                                        case "AssociateSearchSettings":
                                            data.AssociateSearchSettings = (await ((IXmlSerializer<AssociateSearchSettings>)this).DeserializeAsync(xmlReader));
                                            continue;

                                        case "ArtifactSearchSettings":
                                            data.ArtifactSearchSettings = (await ((IXmlSerializer<ArtifactSearchSettings>)this).DeserializeAsync(xmlReader));
                                            continue;

                                        case "PatientDetailsSettings":
                                            data.PatientDetailsSettings = (await ((IXmlSerializer<PatientDetailsSettings>)this).DeserializeAsync(xmlReader));
                                            continue;

                                        case "AssociateDetailsSettings":
                                            data.AssociateDetailsSettings = (await ((IXmlSerializer<AssociateDetailsSettings>)this).DeserializeAsync(xmlReader));
                                            continue;

                                        case "HeaderConfigurationSettings":
                                            // This class also implements
                                            // IXmlSerializer<HeaderConfigurationSettings>, yet
                                            // this child is read through internalSerializer16.
                                            // Changing the class's own implementation for that
                                            // type will not change how it is read here.
                                            data.HeaderConfigurationSettings = (await this.internalSerializer16.DeserializeAsync(xmlReader));
                                            continue;

                                        case "UseOrdersTab":
                                            data.UseOrdersTab = (xmlReader.ReadElementContentAsNullableBoolean());
                                            continue;

                                        case "EditorZoomLevel":
                                            // EditorZoomLevel uses externalSerializer2, the same
                                            // field that writes every numeric window dimension in
                                            // the method below.
                                            data.EditorZoomLevel = (await this.externalSerializer2.DeserializeAsync(xmlReader));
                                            continue;

                                    }
                                    break;

                            }
                            // Reached for foreign namespaces and unrecognised local names; control
                            // drops out of the switch to SkipAsync.
                            break;

                        case XmlNodeType.EndElement:
                            // Every child is consumed whole by its case or by SkipAsync, so the
                            // end tag met here is User's own. ReadEndElement consumes it, which
                            // leaves the caller's reader on the node after User.
                            xmlReader.ReadEndElement();
                            return data;

                    }
                    // On an element, SkipAsync passes over the element and its whole subtree; on
                    // text, whitespace or a comment it passes over just that node. Either way the
                    // loop always makes progress.
                    await xmlReader.SkipAsync();
                }
            }
            // Reached only when the User element was empty or when Read found no more input after
            // the start tag.
            return data;
        }

        /// <summary>
        /// Writes the contents of a window element that the caller has already opened, and closes
        /// it at the end. The element argument must not be null, because its properties are read
        /// without a check.
        /// </summary>
        async Task IXmlSerializer<WindowConfiguration>.SerializeAsync(WindowConfiguration element, XmlWriter xmlWriter)
        {
            // LookupPrefix returns null when no open element binds the Settings namespace. The
            // declaration is then added as an attribute on the still-open window start tag. This
            // has to happen before the first child is written, because attributes can only be
            // added while the start tag is open. Every later WriteStartElement with
            // NAMESPACE_Settings then reuses that prefix.
            if (xmlWriter.LookupPrefix(NAMESPACE_Settings) == null)
            {
                xmlWriter.WriteAttributeString("xmlns", "Settings", null, NAMESPACE_Settings);
            }
            // Only properties that have a value produce an element. A null width writes nothing at
            // all, not an empty element.
            if (element.AdditionalPanelsHeight.HasValue)
            {
                // No end tag is written for this child here. The single WriteEndElement at the
                // bottom pairs with the caller's element, so each child's start tag has to be
                // closed within the SerializeAsync call that follows.
                xmlWriter.WriteStartElement("AdditionalPanelsHeight", NAMESPACE_Settings);
                await this.externalSerializer2.SerializeAsync(element.AdditionalPanelsHeight, xmlWriter);
            }
            if (element.AssociatesPanelWidth.HasValue)
            {
                xmlWriter.WriteStartElement("AssociatesPanelWidth", NAMESPACE_Settings);
                await this.externalSerializer2.SerializeAsync(element.AssociatesPanelWidth, xmlWriter);
            }
            if (element.AuthorColumnWidth.HasValue)
            {
                xmlWriter.WriteStartElement("AuthorColumnWidth", NAMESPACE_Settings);
                await this.externalSerializer2.SerializeAsync(element.AuthorColumnWidth, xmlWriter);
            }
            if (element.AuthorizersPanelWidth.HasValue)
            {
                xmlWriter.WriteStartElement("AuthorizersPanelWidth", NAMESPACE_Settings);
                await this.externalSerializer2.SerializeAsync(element.AuthorizersPanelWidth, xmlWriter);
            }
            if (element.AvailableJobsHeight.HasValue)
            {
                xmlWriter.WriteStartElement("AvailableJobsHeight", NAMESPACE_Settings);
                await this.externalSerializer2.SerializeAsync(element.AvailableJobsHeight, xmlWriter);
            }
            // The output order is exactly the order of these statements, so OrdersPanelHeight is
            // emitted between AvailableJobsHeight and ClientColumnWidth; moving a block moves its
            // element in the XML.
            if (element.OrdersPanelHeight.HasValue)
            {
                xmlWriter.WriteStartElement("OrdersPanelHeight", NAMESPACE_Settings);
                await this.externalSerializer2.SerializeAsync(element.OrdersPanelHeight, xmlWriter);
            }
            if (element.ClientColumnWidth.HasValue)
            {
                xmlWriter.WriteStartElement("ClientColumnWidth", NAMESPACE_Settings);
                await this.externalSerializer2.SerializeAsync(element.ClientColumnWidth, xmlWriter);
            }
            if (element.CommentsPanelWidth.HasValue)
            {
                xmlWriter.WriteStartElement("CommentsPanelWidth", NAMESPACE_Settings);
                await this.externalSerializer2.SerializeAsync(element.CommentsPanelWidth, xmlWriter);
            }
            if (element.CommentTagsPanelWidth.HasValue)
            {
                xmlWriter.WriteStartElement("CommentTagsPanelWidth", NAMESPACE_Settings);
                await this.externalSerializer2.SerializeAsync(element.CommentTagsPanelWidth, xmlWriter);
            }
            if (element.DateDictatedColumnWidth.HasValue)
            {
                xmlWriter.WriteStartElement("DateDictatedColumnWidth", NAMESPACE_Settings);
                await this.externalSerializer2.SerializeAsync(element.DateDictatedColumnWidth, xmlWriter);
            }
            if (element.DemographicsColumnWidth.HasValue)
            {
                xmlWriter.WriteStartElement("DemographicsColumnWidth", NAMESPACE_Settings);
                await this.externalSerializer2.SerializeAsync(element.DemographicsColumnWidth, xmlWriter);
            }
            if (element.DemographicsLabelsColumnWidth.HasValue)
            {
                xmlWriter.WriteStartElement("DemographicsLabelsColumnWidth", NAMESPACE_Settings);
                await this.externalSerializer2.SerializeAsync(element.DemographicsLabelsColumnWidth, xmlWriter);
            }
            if (element.DictationLengthColumnWidth.HasValue)
            {
                xmlWriter.WriteStartElement("DictationLengthColumnWidth", NAMESPACE_Settings);
                await this.externalSerializer2.SerializeAsync(element.DictationLengthColumnWidth, xmlWriter);
            }
            if (element.DocumentTypeColumnWidth.HasValue)
            {
                xmlWriter.WriteStartElement("DocumentTypeColumnWidth", NAMESPACE_Settings);
                await this.externalSerializer2.SerializeAsync(element.DocumentTypeColumnWidth, xmlWriter);
            }
            if (element.DueDateColumnWidth.HasValue)
            {
                xmlWriter.WriteStartElement("DueDateColumnWidth", NAMESPACE_Settings);
                await this.externalSerializer2.SerializeAsync(element.DueDateColumnWidth, xmlWriter);
            }
            if (element.DateQueuedColumnWidth.HasValue)
            {
                xmlWriter.WriteStartElement("DateQueuedColumnWidth", NAMESPACE_Settings);
                await this.externalSerializer2.SerializeAsync(element.DateQueuedColumnWidth, xmlWriter);
            }
            if (element.LessonNameColumnWidth.HasValue)
            {
                xmlWriter.WriteStartElement("LessonNameColumnWidth", NAMESPACE_Settings);
                await this.externalSerializer2.SerializeAsync(element.LessonNameColumnWidth, xmlWriter);
            }
            if (element.LessonTopicColumnWidth.HasValue)
            {
                xmlWriter.WriteStartElement("LessonTopicColumnWidth", NAMESPACE_Settings);
                await this.externalSerializer2.SerializeAsync(element.LessonTopicColumnWidth, xmlWriter);
            }
            if (element.Height.HasValue)
            {
                xmlWriter.WriteStartElement("Height", NAMESPACE_Settings);
                await this.externalSerializer2.SerializeAsync(element.Height, xmlWriter);
            }
            if (element.IsMaximized.HasValue)
            {
                // Flags are written inline with bool.ToString, which gives "True" or "False" with
                // a capital letter, whereas the numeric values go through externalSerializer2.
                xmlWriter.WriteElementString("IsMaximized", NAMESPACE_Settings, element.IsMaximized.Value.ToString());
            }
            if (element.Left.HasValue)
            {
                xmlWriter.WriteStartElement("Left", NAMESPACE_Settings);
                await this.externalSerializer2.SerializeAsync(element.Left, xmlWriter);
            }
            if (element.LocationColumnWidth.HasValue)
            {
                xmlWriter.WriteStartElement("LocationColumnWidth", NAMESPACE_Settings);
                await this.externalSerializer2.SerializeAsync(element.LocationColumnWidth, xmlWriter);
            }
            if (element.MaximizeEditor.HasValue)
            {
                // Like IsMaximized, MaximizeEditor is written as a complete element in a single
                // call, so it needs no separate close.
                xmlWriter.WriteElementString("MaximizeEditor", NAMESPACE_Settings, element.MaximizeEditor.Value.ToString());
            }
            if (element.PriorityColumnWidth.HasValue)
            {
                xmlWriter.WriteStartElement("PriorityColumnWidth", NAMESPACE_Settings);
                await this.externalSerializer2.SerializeAsync(element.PriorityColumnWidth, xmlWriter);
            }
            if (element.ShowDiscreteData.HasValue)
            {
                // WriteElementString opens, fills and closes the child itself, unlike the width
                // entries around it.
                xmlWriter.WriteElementString("ShowDiscreteData", NAMESPACE_Settings, element.ShowDiscreteData.Value.ToString());
            }
            if (element.StatusColumnWidth.HasValue)
            {
                xmlWriter.WriteStartElement("StatusColumnWidth", NAMESPACE_Settings);
                await this.externalSerializer2.SerializeAsync(element.StatusColumnWidth, xmlWriter);
            }
            if (element.TIDColumnWidth.HasValue)
            {
                xmlWriter.WriteStartElement("TIDColumnWidth", NAMESPACE_Settings);
                await this.externalSerializer2.SerializeAsync(element.TIDColumnWidth, xmlWriter);
            }
            if (element.Top.HasValue)
            {
                xmlWriter.WriteStartElement("Top", NAMESPACE_Settings);
                await this.externalSerializer2.SerializeAsync(element.Top, xmlWriter);
            }
            // Width is the last optional child. When no property has a value, the result is an
            // empty window element that carries at most the namespace declaration.
            if (element.Width.HasValue)
            {
                xmlWriter.WriteStartElement("Width", NAMESPACE_Settings);
                await this.externalSerializer2.SerializeAsync(element.Width, xmlWriter);
            }
            // This closes the window element the caller opened, not any child, so the caller must
            // not close that element again.
            xmlWriter.WriteEndElement();
        }
    }

}
