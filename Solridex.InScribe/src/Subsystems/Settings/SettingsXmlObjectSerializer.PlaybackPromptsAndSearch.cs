/*
 * Writes and reads playback, problem-list, prompt, QA-feedback and search settings as XML in the
 * NAMESPACE_Settings namespace, as one part of a partial class that implements IXmlSerializer for
 * many settings types. Each SerializeAsync runs after the caller has opened the object's element.
 * It declares the prefix if none is in scope, writes a child per non-null property, hands compound
 * values to the externalSerializer fields and then closes that element. Each DeserializeAsync
 * starts on the object's start element, fills a new object from known children in any order, skips
 * the rest and stops past the end tag. Warning 1591 is suppressed here.
 */
#pragma warning disable 1591

namespace Solridex.InScribe.Subsystems.Settings
{
    using System;
    using System.Threading.Tasks;
    using System.Xml;
    using System.Xml.Schema;
    using Solridex.Core;
    using Solridex.InScribe.Subsystems.Settings.Entities;

    public partial class SettingsXmlObjectSerializer : Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.AuthorPlaybackSettings>, Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.AutoTextSettings>, Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.FootPedalButtonSettings>, Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.FootPedalSettings>, Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.FunctionKeyAssignments>, Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.MTNoteSettings>, Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.PlaybackSettings>, Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.ProblemListSettings>, Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.PromptSettings>, Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.QAFeedbackSettings>, Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.SearchSettings>, Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.Settings>, Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.PriorTranscriptionsSettings>, Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.PreviewTranscriptionSettings>, Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.ArtifactSearchSettings>, Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.AssociateDetailsSettings>, Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.AssociateSearchSettings>, Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.PatientDetailsSettings>, Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.ShortcutSettings>, Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.SpellcheckSettings>, Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.ToolBarConfiguration>, Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.TranscriptionistFeedbackView>, Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.AssociateSettings>, Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.User>, Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.WindowConfiguration>, Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.DataGridColumnSettings>, Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.DataGridSettings>, Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.HeaderConfigurationSettings>
    {
        /// <summary>
        /// Serialize element to xml
        /// </summary>
        async System.Threading.Tasks.Task Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.PlaybackSettings>.SerializeAsync(Solridex.InScribe.Subsystems.Settings.Entities.PlaybackSettings element, System.Xml.XmlWriter xmlWriter)
        {
            // The namespace declaration is an attribute, so it must be written now, while the
            // caller's start element is still open and before any child element exists. Once a
            // child has been written, the writer can no longer add attributes to that element.
            // When an enclosing element already declares NAMESPACE_Settings, LookupPrefix finds
            // its prefix and nothing is added, so nested settings objects do not repeat the
            // declaration.
            if ((xmlWriter.LookupPrefix(NAMESPACE_Settings) == null))
            {
                // Declares the namespace under the prefix Settings. The WriteElementString calls
                // below pass NAMESPACE_Settings and so resolve to this prefix, giving elements
                // such as Settings:AttachVoiceCursorOnPlay.
                xmlWriter.WriteAttributeString("xmlns", "Settings", null, NAMESPACE_Settings);
            }

            // A null property writes no element at all, so the reader leaves that property at the
            // value the PlaybackSettings constructor gives it. Null is stored as absence, not as
            // an empty element. A true flag is written as the text bool.ToString gives, True.
            if ((element.AttachVoiceCursorOnJumpToIndex != null))
            {
                xmlWriter.WriteElementString("AttachVoiceCursorOnJumpToIndex", NAMESPACE_Settings, element.AttachVoiceCursorOnJumpToIndex.Value.ToString());
            }

            if ((element.AttachVoiceCursorOnPlay != null))
            {
                xmlWriter.WriteElementString("AttachVoiceCursorOnPlay", NAMESPACE_Settings, element.AttachVoiceCursorOnPlay.Value.ToString());
            }

            if ((element.AttachVoiceCursorOnRewindAndFastForward != null))
            {
                xmlWriter.WriteElementString("AttachVoiceCursorOnRewindAndFastForward", NAMESPACE_Settings, element.AttachVoiceCursorOnRewindAndFastForward.Value.ToString());
            }

            // The path is passed through RemoveInvalidXmlCharacters before it is written, while
            // the reader takes the text back as it is. A path holding characters that this call
            // changes therefore does not come back unchanged.
            if ((element.AudioPlayerPath != null))
            {
                xmlWriter.WriteElementString("AudioPlayerPath", NAMESPACE_Settings, element.AudioPlayerPath.RemoveInvalidXmlCharacters());
            }

            if ((element.AudioPlayerType != null))
            {
                // The compound value's element is opened here and handed to externalSerializer4
                // with the writer positioned inside it. No WriteEndElement follows, so the
                // delegate is relied on to close AudioPlayerType, the same way this method closes
                // the caller's element at its end.
                xmlWriter.WriteStartElement("AudioPlayerType", NAMESPACE_Settings);
                    await this.externalSerializer4.SerializeAsync(element.AudioPlayerType, xmlWriter);
                
            }

            if ((element.ContinuePlaybackAfterRewindOrForward != null))
            {
                xmlWriter.WriteElementString("ContinuePlaybackAfterRewindOrForward", NAMESPACE_Settings, element.ContinuePlaybackAfterRewindOrForward.Value.ToString());
            }

            if ((element.FastForwardIntervalInSeconds != null))
            {
                // Integers use ToString, so a value of 5 is written as
                // <FastForwardIntervalInSeconds>5</FastForwardIntervalInSeconds>. The reader
                // parses it back with ReadElementContentAsNullableInt32.
                xmlWriter.WriteElementString("FastForwardIntervalInSeconds", NAMESPACE_Settings, element.FastForwardIntervalInSeconds.Value.ToString());
            }

            if ((element.PauseIntervalInSeconds != null))
            {
                xmlWriter.WriteElementString("PauseIntervalInSeconds", NAMESPACE_Settings, element.PauseIntervalInSeconds.Value.ToString());
            }

            if ((element.Rate != null))
            {
                // Rate and Volume both go through externalSerializer1, so both share one format,
                // and changing that serializer changes both elements on write and on read.
                xmlWriter.WriteStartElement("Rate", NAMESPACE_Settings);
                    await this.externalSerializer1.SerializeAsync(element.Rate, xmlWriter);
                
            }

            if ((element.RememberVolumeAndRateByAuthor != null))
            {
                xmlWriter.WriteElementString("RememberVolumeAndRateByAuthor", NAMESPACE_Settings, element.RememberVolumeAndRateByAuthor.Value.ToString());
            }

            if ((element.RewindIntervalInSeconds != null))
            {
                xmlWriter.WriteElementString("RewindIntervalInSeconds", NAMESPACE_Settings, element.RewindIntervalInSeconds.Value.ToString());
            }

            if ((element.SeparatePlayAndPause != null))
            {
                xmlWriter.WriteElementString("SeparatePlayAndPause", NAMESPACE_Settings, element.SeparatePlayAndPause.Value.ToString());
            }

            if ((element.VoiceCursorColor != null))
            {
                xmlWriter.WriteStartElement("VoiceCursorColor", NAMESPACE_Settings);
                    await this.externalSerializer5.SerializeAsync(element.VoiceCursorColor, xmlWriter);
                
            }

            if ((element.Volume != null))
            {
                xmlWriter.WriteStartElement("Volume", NAMESPACE_Settings);
                    await this.externalSerializer1.SerializeAsync(element.Volume, xmlWriter);
                
            }

            // Properties are written in a fixed alphabetical order. The reader dispatches on
            // element names, so it does not need that order to read them back.
            if ((element.WavePlayerType != null))
            {
                xmlWriter.WriteStartElement("WavePlayerType", NAMESPACE_Settings);
                    await this.externalSerializer6.SerializeAsync(element.WavePlayerType, xmlWriter);
                
            }

            // Closes the element the caller opened, since this method never writes its own start
            // tag. Callers must therefore open the PlaybackSettings element before calling.
            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Deserialize element from xml
        /// </summary>
        async System.Threading.Tasks.Task<Solridex.InScribe.Subsystems.Settings.Entities.PlaybackSettings> Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.PlaybackSettings>.DeserializeAsync(System.Xml.XmlReader xmlReader)
        {
            // The result is created before any checks, so an empty element or the end of input
            // still returns an object, with every property at its constructor default.
            Solridex.InScribe.Subsystems.Settings.Entities.PlaybackSettings data = new Solridex.InScribe.Subsystems.Settings.Entities.PlaybackSettings();
            // IsStartElement skips whitespace, comments and processing instructions and then tests
            // for an element. Landing on text or an end tag means the reader is not on a settings
            // element, and that case is refused with InvalidOperationException.
            if ((xmlReader.IsStartElement() == false))
            {
                throw new System.InvalidOperationException();
            }

            // IsEmptyElement must be captured before Read, because Read moves off the start tag.
            // For <PlaybackSettings/> it is true: Read steps past the element and the defaults are
            // returned without entering the loop. Entering the loop there would meet the parent's
            // end tag and consume it.
            bool initialElementIsEmpty = xmlReader.IsEmptyElement;
            // After Read, the reader sits on the first child node, or just past an empty element.
            // A false result means the input has ended.
            if ((xmlReader.Read() == false) 
                        || (initialElementIsEmpty == true))
            {
                return data;
            }

            // Each known child is consumed by its read call and each other node by SkipAsync, so
            // the next pass sees the following sibling. The only return is at this element's end
            // tag.
            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        // Matching uses the namespace URI and local name, not the prefix. Input
                        // that uses any prefix, or a default namespace, for NAMESPACE_Settings is
                        // accepted. A known local name in another namespace falls through to the
                        // skip below.
                        if ((xmlReader.NamespaceURI == NAMESPACE_Settings))
                        {
                            // Each case reads the whole child, end tag included, and continue
                            // restarts the while loop rather than the switch. A repeated child
                            // overwrites the earlier value, so the last occurrence wins.
                            switch (xmlReader.LocalName)
                            {
                                case "AttachVoiceCursorOnJumpToIndex":
                                    // The text the serializer writes, True or False from
                                    // bool.ToString, has to be accepted by
                                    // ReadElementContentAsNullableBoolean for the flag to
                                    // round-trip.
                                    data.AttachVoiceCursorOnJumpToIndex = xmlReader.ReadElementContentAsNullableBoolean();
                                    continue;
                                case "AttachVoiceCursorOnPlay":
                                    data.AttachVoiceCursorOnPlay = xmlReader.ReadElementContentAsNullableBoolean();
                                    continue;
                                case "AttachVoiceCursorOnRewindAndFastForward":
                                    data.AttachVoiceCursorOnRewindAndFastForward = xmlReader.ReadElementContentAsNullableBoolean();
                                    continue;
                                case "AudioPlayerPath":
                                    // An element that is present but empty reads as an empty
                                    // string, not null. Null is stored only by leaving the element
                                    // out.
                                    data.AudioPlayerPath = xmlReader.ReadElementContentAsString();
                                    continue;
                                case "AudioPlayerType":
                                    // The nested deserializer starts on the AudioPlayerType start
                                    // tag and must leave the reader past its end tag, as this
                                    // method does. Otherwise the next pass would see a node from
                                    // inside the child.
                                    data.AudioPlayerType = await this.externalSerializer4.DeserializeAsync(xmlReader);
                                    continue;
                                case "ContinuePlaybackAfterRewindOrForward":
                                    data.ContinuePlaybackAfterRewindOrForward = xmlReader.ReadElementContentAsNullableBoolean();
                                    continue;
                                case "FastForwardIntervalInSeconds":
                                    data.FastForwardIntervalInSeconds = xmlReader.ReadElementContentAsNullableInt32();
                                    continue;
                                case "PauseIntervalInSeconds":
                                    data.PauseIntervalInSeconds = xmlReader.ReadElementContentAsNullableInt32();
                                    continue;
                                case "Rate":
                                    // Rate is read with the same externalSerializer1 that wrote
                                    // it, which keeps the two directions in one format.
                                    data.Rate = await this.externalSerializer1.DeserializeAsync(xmlReader);
                                    continue;
                                case "RememberVolumeAndRateByAuthor":
                                    data.RememberVolumeAndRateByAuthor = xmlReader.ReadElementContentAsNullableBoolean();
                                    continue;
                                case "RewindIntervalInSeconds":
                                    data.RewindIntervalInSeconds = xmlReader.ReadElementContentAsNullableInt32();
                                    continue;
                                case "SeparatePlayAndPause":
                                    data.SeparatePlayAndPause = xmlReader.ReadElementContentAsNullableBoolean();
                                    continue;
                                case "VoiceCursorColor":
                                    data.VoiceCursorColor = await this.externalSerializer5.DeserializeAsync(xmlReader);
                                    continue;
                                case "Volume":
                                    data.Volume = await this.externalSerializer1.DeserializeAsync(xmlReader);
                                    continue;
                                case "WavePlayerType":
                                    data.WavePlayerType = await this.externalSerializer6.DeserializeAsync(xmlReader);
                                    continue;
                            }
                        }

                        // Unrecognised elements, including those in other namespaces, are skipped
                        // along with their whole subtree, so settings files with extra elements
                        // still load. For <Foo><Bar/></Foo>, one skip moves the reader to the node
                        // after </Foo>.
                        await xmlReader.SkipAsync();
                        continue;
                    case XmlNodeType.EndElement:
                        // This end tag belongs to the element the method started on, because every
                        // child element was consumed whole. ReadEndElement moves past it, so the
                        // caller's next read sees the following sibling.
                        xmlReader.ReadEndElement();
                        return data;
                    default:
                        // Text, whitespace, comments and other non-element nodes between children
                        // are stepped over one at a time. Async calls such as SkipAsync need a
                        // reader created with async support enabled, otherwise they throw
                        // InvalidOperationException.
                        await xmlReader.SkipAsync();
                        continue;
                }
            }
        }

        /// <summary>
        /// Serialize element to xml
        /// </summary>
        async System.Threading.Tasks.Task Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.ProblemListSettings>.SerializeAsync(Solridex.InScribe.Subsystems.Settings.Entities.ProblemListSettings element, System.Xml.XmlWriter xmlWriter)
        {
            if ((xmlWriter.LookupPrefix(NAMESPACE_Settings) == null))
            {
                xmlWriter.WriteAttributeString("xmlns", "Settings", null, NAMESPACE_Settings);
            }

            // With AutomaticallyInvalidate = true and AutomaticallySpellCheck = null, the output
            // is one child, <AutomaticallyInvalidate>True</AutomaticallyInvalidate>, followed by
            // the end tag of the caller's element.
            if ((element.AutomaticallyInvalidate != null))
            {
                xmlWriter.WriteElementString("AutomaticallyInvalidate", NAMESPACE_Settings, element.AutomaticallyInvalidate.Value.ToString());
            }

            if ((element.AutomaticallySpellCheck != null))
            {
                xmlWriter.WriteElementString("AutomaticallySpellCheck", NAMESPACE_Settings, element.AutomaticallySpellCheck.Value.ToString());
            }

            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Deserialize element from xml
        /// </summary>
        async System.Threading.Tasks.Task<Solridex.InScribe.Subsystems.Settings.Entities.ProblemListSettings> Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.ProblemListSettings>.DeserializeAsync(System.Xml.XmlReader xmlReader)
        {
            // Every return in this method hands back this object, so callers get a
            // ProblemListSettings rather than null even when no known child is present.
            Solridex.InScribe.Subsystems.Settings.Entities.ProblemListSettings data = new Solridex.InScribe.Subsystems.Settings.Entities.ProblemListSettings();
            if ((xmlReader.IsStartElement() == false))
            {
                throw new System.InvalidOperationException();
            }

            // For <ProblemListSettings/> the flag is true, and both properties stay at their
            // defaults.
            bool initialElementIsEmpty = xmlReader.IsEmptyElement;
            if ((xmlReader.Read() == false) 
                        || (initialElementIsEmpty == true))
            {
                return data;
            }

            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        // Trace
                        // <ProblemListSettings><AutomaticallySpellCheck>False</AutomaticallySpellCheck><Note/></ProblemListSettings>,
                        // with the children in NAMESPACE_Settings. The first child sets
                        // AutomaticallySpellCheck, Note is skipped, and the end tag returns.
                        // AutomaticallyInvalidate keeps its default.
                        if ((xmlReader.NamespaceURI == NAMESPACE_Settings))
                        {
                            switch (xmlReader.LocalName)
                            {
                                case "AutomaticallyInvalidate":
                                    data.AutomaticallyInvalidate = xmlReader.ReadElementContentAsNullableBoolean();
                                    continue;
                                case "AutomaticallySpellCheck":
                                    data.AutomaticallySpellCheck = xmlReader.ReadElementContentAsNullableBoolean();
                                    continue;
                            }
                        }

                        await xmlReader.SkipAsync();
                        continue;
                    case XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        return data;
                    default:
                        await xmlReader.SkipAsync();
                        continue;
                }
            }
        }

        /// <summary>
        /// Serialize element to xml
        /// </summary>
        async System.Threading.Tasks.Task Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.PromptSettings>.SerializeAsync(Solridex.InScribe.Subsystems.Settings.Entities.PromptSettings element, System.Xml.XmlWriter xmlWriter)
        {
            if ((xmlWriter.LookupPrefix(NAMESPACE_Settings) == null))
            {
                xmlWriter.WriteAttributeString("xmlns", "Settings", null, NAMESPACE_Settings);
            }

            // Most prompt settings are nullable flags. DictationNotFinishedPlayingTimeInSeconds is
            // the only integer, and MarkForQA is the only compound value, handed to
            // externalSerializer7.
            if ((element.AppointmentDateAfterDictationDate != null))
            {
                xmlWriter.WriteElementString("AppointmentDateAfterDictationDate", NAMESPACE_Settings, element.AppointmentDateAfterDictationDate.Value.ToString());
            }

            if ((element.AuthorFieldChanged != null))
            {
                xmlWriter.WriteElementString("AuthorFieldChanged", NAMESPACE_Settings, element.AuthorFieldChanged.Value.ToString());
            }

            if ((element.DictationNotFinishedPlaying != null))
            {
                xmlWriter.WriteElementString("DictationNotFinishedPlaying", NAMESPACE_Settings, element.DictationNotFinishedPlaying.Value.ToString());
            }

            if ((element.DictationNotFinishedPlayingTimeInSeconds != null))
            {
                xmlWriter.WriteElementString("DictationNotFinishedPlayingTimeInSeconds", NAMESPACE_Settings, element.DictationNotFinishedPlayingTimeInSeconds.Value.ToString());
            }

            // The element name HighPriorityJobRecieved is spelled exactly as in the reader's case
            // label. Both must change together, or values stored under the old name are skipped on
            // load.
            if ((element.HighPriorityJobRecieved != null))
            {
                xmlWriter.WriteElementString("HighPriorityJobRecieved", NAMESPACE_Settings, element.HighPriorityJobRecieved.Value.ToString());
            }

            if ((element.MarkForQA != null))
            {
                // MarkForQA is written by externalSerializer7 inside the start tag opened here and
                // read back by the same serializer.
                xmlWriter.WriteStartElement("MarkForQA", NAMESPACE_Settings);
                    await this.externalSerializer7.SerializeAsync(element.MarkForQA, xmlWriter);
                
            }

            if ((element.MarkForQAForCommentsOrCommentTags != null))
            {
                xmlWriter.WriteElementString("MarkForQAForCommentsOrCommentTags", NAMESPACE_Settings, element.MarkForQAForCommentsOrCommentTags.Value.ToString());
            }

            if ((element.QueueIsEmptyAndNewWorkExists != null))
            {
                xmlWriter.WriteElementString("QueueIsEmptyAndNewWorkExists", NAMESPACE_Settings, element.QueueIsEmptyAndNewWorkExists.Value.ToString());
            }

            if ((element.ShowShutdownConfirmation != null))
            {
                xmlWriter.WriteElementString("ShowShutdownConfirmation", NAMESPACE_Settings, element.ShowShutdownConfirmation.Value.ToString());
            }

            if ((element.UnselectedJobRemovedFromPool != null))
            {
                xmlWriter.WriteElementString("UnselectedJobRemovedFromPool", NAMESPACE_Settings, element.UnselectedJobRemovedFromPool.Value.ToString());
            }

            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Deserialize element from xml
        /// </summary>
        async System.Threading.Tasks.Task<Solridex.InScribe.Subsystems.Settings.Entities.PromptSettings> Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.PromptSettings>.DeserializeAsync(System.Xml.XmlReader xmlReader)
        {
            Solridex.InScribe.Subsystems.Settings.Entities.PromptSettings data = new Solridex.InScribe.Subsystems.Settings.Entities.PromptSettings();
            if ((xmlReader.IsStartElement() == false))
            {
                throw new System.InvalidOperationException();
            }

            bool initialElementIsEmpty = xmlReader.IsEmptyElement;
            if ((xmlReader.Read() == false) 
                        || (initialElementIsEmpty == true))
            {
                return data;
            }

            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        if ((xmlReader.NamespaceURI == NAMESPACE_Settings))
                        {
                            switch (xmlReader.LocalName)
                            {
                                // Reading does not depend on order. If
                                // DictationNotFinishedPlayingTimeInSeconds with 30 comes before
                                // DictationNotFinishedPlaying with True, both properties still end
                                // up set, to 30 and true.
                                case "AppointmentDateAfterDictationDate":
                                    data.AppointmentDateAfterDictationDate = xmlReader.ReadElementContentAsNullableBoolean();
                                    continue;
                                case "AuthorFieldChanged":
                                    data.AuthorFieldChanged = xmlReader.ReadElementContentAsNullableBoolean();
                                    continue;
                                case "DictationNotFinishedPlaying":
                                    data.DictationNotFinishedPlaying = xmlReader.ReadElementContentAsNullableBoolean();
                                    continue;
                                case "DictationNotFinishedPlayingTimeInSeconds":
                                    data.DictationNotFinishedPlayingTimeInSeconds = xmlReader.ReadElementContentAsNullableInt32();
                                    continue;
                                case "HighPriorityJobRecieved":
                                    data.HighPriorityJobRecieved = xmlReader.ReadElementContentAsNullableBoolean();
                                    continue;
                                case "MarkForQA":
                                    // The continue after this call relies on externalSerializer7
                                    // having consumed the whole MarkForQA element, end tag
                                    // included.
                                    data.MarkForQA = await this.externalSerializer7.DeserializeAsync(xmlReader);
                                    continue;
                                case "MarkForQAForCommentsOrCommentTags":
                                    data.MarkForQAForCommentsOrCommentTags = xmlReader.ReadElementContentAsNullableBoolean();
                                    continue;
                                case "QueueIsEmptyAndNewWorkExists":
                                    data.QueueIsEmptyAndNewWorkExists = xmlReader.ReadElementContentAsNullableBoolean();
                                    continue;
                                case "ShowShutdownConfirmation":
                                    data.ShowShutdownConfirmation = xmlReader.ReadElementContentAsNullableBoolean();
                                    continue;
                                case "UnselectedJobRemovedFromPool":
                                    data.UnselectedJobRemovedFromPool = xmlReader.ReadElementContentAsNullableBoolean();
                                    continue;
                            }
                        }

                        // Elements not listed above are dropped without error instead of failing
                        // the load, and the properties they might have matched keep their
                        // defaults.
                        await xmlReader.SkipAsync();
                        continue;
                    case XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        return data;
                    default:
                        await xmlReader.SkipAsync();
                        continue;
                }
            }
        }

        /// <summary>
        /// Serialize element to xml
        /// </summary>
        async System.Threading.Tasks.Task Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.QAFeedbackSettings>.SerializeAsync(Solridex.InScribe.Subsystems.Settings.Entities.QAFeedbackSettings element, System.Xml.XmlWriter xmlWriter)
        {
            // If the caller's element or an ancestor already maps NAMESPACE_Settings, even as the
            // default namespace, LookupPrefix returns a prefix, possibly empty, and no declaration
            // is written.
            if ((xmlWriter.LookupPrefix(NAMESPACE_Settings) == null))
            {
                xmlWriter.WriteAttributeString("xmlns", "Settings", null, NAMESPACE_Settings);
            }

            // Height, Left, Top and Width all go through externalSerializer2, so one serializer
            // sets the format of all four values. IsMaximized is the only plain flag.
            if ((element.Height != null))
            {
                xmlWriter.WriteStartElement("Height", NAMESPACE_Settings);
                    await this.externalSerializer2.SerializeAsync(element.Height, xmlWriter);
                
            }

            if ((element.IsMaximized != null))
            {
                xmlWriter.WriteElementString("IsMaximized", NAMESPACE_Settings, element.IsMaximized.Value.ToString());
            }

            if ((element.Left != null))
            {
                xmlWriter.WriteStartElement("Left", NAMESPACE_Settings);
                    await this.externalSerializer2.SerializeAsync(element.Left, xmlWriter);
                
            }

            if ((element.Top != null))
            {
                xmlWriter.WriteStartElement("Top", NAMESPACE_Settings);
                    await this.externalSerializer2.SerializeAsync(element.Top, xmlWriter);
                
            }

            if ((element.Width != null))
            {
                xmlWriter.WriteStartElement("Width", NAMESPACE_Settings);
                    await this.externalSerializer2.SerializeAsync(element.Width, xmlWriter);
                
            }

            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Deserialize element from xml
        /// </summary>
        async System.Threading.Tasks.Task<Solridex.InScribe.Subsystems.Settings.Entities.QAFeedbackSettings> Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.QAFeedbackSettings>.DeserializeAsync(System.Xml.XmlReader xmlReader)
        {
            Solridex.InScribe.Subsystems.Settings.Entities.QAFeedbackSettings data = new Solridex.InScribe.Subsystems.Settings.Entities.QAFeedbackSettings();
            if ((xmlReader.IsStartElement() == false))
            {
                throw new System.InvalidOperationException();
            }

            // A self-closing QAFeedbackSettings element yields an object whose Height, Left, Top,
            // Width and IsMaximized are all constructor defaults.
            bool initialElementIsEmpty = xmlReader.IsEmptyElement;
            if ((xmlReader.Read() == false) 
                        || (initialElementIsEmpty == true))
            {
                return data;
            }

            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        if ((xmlReader.NamespaceURI == NAMESPACE_Settings))
                        {
                            switch (xmlReader.LocalName)
                            {
                                // Each of the four values is read with externalSerializer2,
                                // matching the writer. A change to that serializer's format
                                // affects all four elements in both directions.
                                case "Height":
                                    data.Height = await this.externalSerializer2.DeserializeAsync(xmlReader);
                                    continue;
                                case "IsMaximized":
                                    data.IsMaximized = xmlReader.ReadElementContentAsNullableBoolean();
                                    continue;
                                case "Left":
                                    data.Left = await this.externalSerializer2.DeserializeAsync(xmlReader);
                                    continue;
                                case "Top":
                                    data.Top = await this.externalSerializer2.DeserializeAsync(xmlReader);
                                    continue;
                                case "Width":
                                    data.Width = await this.externalSerializer2.DeserializeAsync(xmlReader);
                                    continue;
                            }
                        }

                        await xmlReader.SkipAsync();
                        continue;
                    case XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        return data;
                    default:
                        await xmlReader.SkipAsync();
                        continue;
                }
            }
        }

        /// <summary>
        /// Serialize element to xml
        /// </summary>
        async System.Threading.Tasks.Task Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.SearchSettings>.SerializeAsync(Solridex.InScribe.Subsystems.Settings.Entities.SearchSettings element, System.Xml.XmlWriter xmlWriter)
        {
            if ((xmlWriter.LookupPrefix(NAMESPACE_Settings) == null))
            {
                xmlWriter.WriteAttributeString("xmlns", "Settings", null, NAMESPACE_Settings);
            }

            // Several properties below are stored under element names that differ from the
            // property names. The reader repeats these same mappings in its case labels.
            if ((element.AutoLoadFirstAppointment != null))
            {
                xmlWriter.WriteElementString("AutoLoadFirstAppointment", NAMESPACE_Settings, element.AutoLoadFirstAppointment.Value.ToString());
            }

            if ((element.AutoLoadFirstPatientFromDictatorListing != null))
            {
                xmlWriter.WriteElementString("AutoLoadFirstPatientFromDictatorListing", NAMESPACE_Settings, element.AutoLoadFirstPatientFromDictatorListing.Value.ToString());
            }

            // SearchForPatientRelatedArtifactsOnLoadAtQALevel is stored as
            // SearchForAppointmentOnLoadAtQALevel. Renaming the element on only one side would
            // make stored values load as defaults.
            if ((element.SearchForPatientRelatedArtifactsOnLoadAtQALevel != null))
            {
                xmlWriter.WriteElementString("SearchForAppointmentOnLoadAtQALevel", NAMESPACE_Settings, element.SearchForPatientRelatedArtifactsOnLoadAtQALevel.Value.ToString());
            }

            // The transcription-level property is likewise stored under
            // SearchForAppointmentOnLoadAtTranscriptionLevel.
            if ((element.SearchForPatientRelatedArtifactsOnLoadAtTranscriptionLevel != null))
            {
                xmlWriter.WriteElementString("SearchForAppointmentOnLoadAtTranscriptionLevel", NAMESPACE_Settings, element.SearchForPatientRelatedArtifactsOnLoadAtTranscriptionLevel.Value.ToString());
            }

            // ShowSinglePatientRelatedArtifacts is stored as ShowSingleAppointments.
            if ((element.ShowSinglePatientRelatedArtifacts != null))
            {
                xmlWriter.WriteElementString("ShowSingleAppointments", NAMESPACE_Settings, element.ShowSinglePatientRelatedArtifacts.Value.ToString());
            }

            // From here on, the element names equal the property names.
            if ((element.ShowSinglePatientForPartialMatch != null))
            {
                xmlWriter.WriteElementString("ShowSinglePatientForPartialMatch", NAMESPACE_Settings, element.ShowSinglePatientForPartialMatch.Value.ToString());
            }

            if ((element.ShowSinglePatientArtifactFromAuthorListing != null))
            {
                xmlWriter.WriteElementString("ShowSinglePatientArtifactFromAuthorListing", NAMESPACE_Settings, element.ShowSinglePatientArtifactFromAuthorListing.Value.ToString());
            }

            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Deserialize element from xml
        /// </summary>
        async System.Threading.Tasks.Task<Solridex.InScribe.Subsystems.Settings.Entities.SearchSettings> Solridex.Core.IXmlSerializer<Solridex.InScribe.Subsystems.Settings.Entities.SearchSettings>.DeserializeAsync(System.Xml.XmlReader xmlReader)
        {
            Solridex.InScribe.Subsystems.Settings.Entities.SearchSettings data = new Solridex.InScribe.Subsystems.Settings.Entities.SearchSettings();
            if ((xmlReader.IsStartElement() == false))
            {
                throw new System.InvalidOperationException();
            }

            bool initialElementIsEmpty = xmlReader.IsEmptyElement;
            if ((xmlReader.Read() == false) 
                        || (initialElementIsEmpty == true))
            {
                return data;
            }

            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                        if ((xmlReader.NamespaceURI == NAMESPACE_Settings))
                        {
                            switch (xmlReader.LocalName)
                            {
                                case "AutoLoadFirstAppointment":
                                    data.AutoLoadFirstAppointment = xmlReader.ReadElementContentAsNullableBoolean();
                                    continue;
                                case "AutoLoadFirstPatientFromDictatorListing":
                                    data.AutoLoadFirstPatientFromDictatorListing = xmlReader.ReadElementContentAsNullableBoolean();
                                    continue;
                                // The case labels use the stored element names, not the property
                                // names, so SearchForAppointmentOnLoadAtQALevel fills
                                // SearchForPatientRelatedArtifactsOnLoadAtQALevel.
                                case "SearchForAppointmentOnLoadAtQALevel":
                                    data.SearchForPatientRelatedArtifactsOnLoadAtQALevel = xmlReader.ReadElementContentAsNullableBoolean();
                                    continue;
                                case "SearchForAppointmentOnLoadAtTranscriptionLevel":
                                    data.SearchForPatientRelatedArtifactsOnLoadAtTranscriptionLevel = xmlReader.ReadElementContentAsNullableBoolean();
                                    continue;
                                // ShowSingleAppointments fills ShowSinglePatientRelatedArtifacts,
                                // mirroring the writer's mapping.
                                case "ShowSingleAppointments":
                                    data.ShowSinglePatientRelatedArtifacts = xmlReader.ReadElementContentAsNullableBoolean();
                                    continue;
                                case "ShowSinglePatientForPartialMatch":
                                    data.ShowSinglePatientForPartialMatch = xmlReader.ReadElementContentAsNullableBoolean();
                                    continue;
                                case "ShowSinglePatientArtifactFromAuthorListing":
                                    data.ShowSinglePatientArtifactFromAuthorListing = xmlReader.ReadElementContentAsNullableBoolean();
                                    continue;
                            }
                        }

                        // An element named after a property instead of its stored name, such as
                        // ShowSinglePatientRelatedArtifacts, lands here and is discarded. The
                        // property is left at its default.
                        await xmlReader.SkipAsync();
                        continue;
                    case XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        return data;
                    default:
                        await xmlReader.SkipAsync();
                        continue;
                }
            }
        }
    }
}

#pragma warning restore 1591
