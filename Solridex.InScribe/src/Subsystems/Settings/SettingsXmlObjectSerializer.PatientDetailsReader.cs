/*
 * Reads one XML settings element into a new PatientDetailsSettings, as one part of a serializer
 * class that implements IXmlSerializer for many settings types. The reader must start on the
 * element's start tag. Child elements in the NAMESPACE_Settings namespace fill IsMaximized and the
 * four position and size values; the last four are read through externalSerializer2. Any other
 * nodes are skipped, and the method returns after consuming the matching end tag, so the caller's
 * reader ends up just past the element.
 */
namespace Solridex.InScribe.Subsystems.Settings
{
    public partial class SettingsXmlObjectSerializer :
        Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.AuthorPlaybackSettings>,
        Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.AutoTextSettings>,
        Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.FootPedalButtonSettings>,
        Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.FootPedalSettings>,
        Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.FunctionKeyAssignments>,
        Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.MTNoteSettings>,
        Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.PlaybackSettings>,
        Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.ProblemListSettings>,
        Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.PromptSettings>,
        Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.QAFeedbackSettings>,
        Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.SearchSettings>,
        Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.Settings>,
        Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.PriorTranscriptionsSettings>,
        Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.PreviewTranscriptionSettings>,
        Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.ArtifactSearchSettings>,
        Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.AssociateDetailsSettings>,
        Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.AssociateSearchSettings>,
        Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.PatientDetailsSettings>,
        Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.ShortcutSettings>,
        Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.SpellcheckSettings>,
        Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.ToolBarConfiguration>,
        Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.TranscriptionistFeedbackView>,
        Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.AssociateSettings>,
        Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.User>,
        Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.WindowConfiguration>,
        Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.DataGridColumnSettings>,
        Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.DataGridSettings>,
        Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.HeaderConfigurationSettings>
    {
        // Because this is an explicit interface implementation, it is reachable only through an
        // IXmlSerializer<PatientDetailsSettings> reference.
        async System.Threading.Tasks.Task<Solridex.InScribe.Subsystems.Settings.Entities.PatientDetailsSettings> Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.PatientDetailsSettings>.DeserializeAsync(System.Xml.XmlReader xmlReader)
        {
            // Properties whose child elements are absent keep the values the constructor gives
            // them.
            var data = new Solridex.InScribe.Subsystems.Settings.Entities.PatientDetailsSettings();
            // IsStartElement first moves past whitespace, comments and similar nodes, then checks
            // for a start tag; anything else is rejected.
            if (!xmlReader.IsStartElement()) throw new System.InvalidOperationException();
            // This is captured before Read, because once the reader has moved off the start tag,
            // IsEmptyElement no longer describes this element.
            bool isEmpty = xmlReader.IsEmptyElement;
            // Read consumes the start tag. For a self-closing tag such as <PatientDetails/>, there
            // is no end tag left to read, so the default object is returned.
            if (!xmlReader.Read() | isEmpty) return data;
            // The loop ends only through the EndElement return, so every branch must advance the
            // reader or the loop would never stop.
            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case System.Xml.XmlNodeType.Element:
                        // Elements with a matching local name but a different namespace are not
                        // read here and fall through to the skip below.
                        if ((xmlReader.NamespaceURI == NAMESPACE_Settings))
                        {
                            switch (xmlReader.LocalName)
                            {
                                case "IsMaximized":
                                    // This consumes the whole child element, so continue goes
                                    // straight to the next node. A repeated child overwrites the
                                    // earlier value.
                                    data.IsMaximized = Solridex.Core.XmlReaderExtensions.ReadElementContentAsNullableBoolean(xmlReader);
                                    continue;
                                case "Left":
                                    // The same externalSerializer2 handles Left, Top, Height and
                                    // Width, and each call is expected to consume its whole child
                                    // element.
                                    data.Left = await this.externalSerializer2.DeserializeAsync(xmlReader);
                                    continue;
                                case "Top":
                                    data.Top = await this.externalSerializer2.DeserializeAsync(xmlReader);
                                    continue;
                                case "Height":
                                    data.Height = await this.externalSerializer2.DeserializeAsync(xmlReader);
                                    continue;
                                case "Width":
                                    data.Width = await this.externalSerializer2.DeserializeAsync(xmlReader);
                                    continue;
                                default:
                                    break;
                            }
                        }

                        // Unrecognised names reach here through break; SkipAsync moves past the
                        // element together with all of its descendants.
                        await xmlReader.SkipAsync();
                        break;

                    case System.Xml.XmlNodeType.EndElement:
                        // Consuming this element's own end tag leaves the reader on the node that
                        // follows it for the caller.
                        xmlReader.ReadEndElement();
                        return data;

                    default:
                        // Text, whitespace, comments and other non-element nodes between children
                        // are stepped over one at a time.
                        await xmlReader.SkipAsync();
                        break;
                }
            }
        }
    }
}
