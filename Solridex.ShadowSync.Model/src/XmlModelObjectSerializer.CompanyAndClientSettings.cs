/*
 * Reads and writes six settings and version types as XML in one namespace, through explicit
 * implementations of IXmlSerializer<T>. Each reader method expects the XmlReader to be on the
 * type's own start element. It fills a newly constructed object from the child elements it
 * recognises, in any order, skips everything else, and leaves the reader just past the closing
 * tag. Each writer method expects the caller to have already opened the element. It declares the
 * namespace if needed, writes one child per property that has a value, and then closes the element
 * itself. Nested values go through externalSerializer1 under the same open-then-close contract.
 */
using Solridex.Core;
using System;
using System.Threading.Tasks;
using System.Xml;

namespace Solridex.ShadowSync.Model.Serializers
{
    public partial class XmlModelObjectSerializer : IXmlSerializer<ProgramVersion>, IXmlSerializer<CorrectionItem>, IXmlSerializer<CompanyClientRelationship>, IXmlSerializer<CompanyUserSettings>, IXmlSerializer<Company>, IXmlSerializer<ClientSettings>
    {
        #region ProgramVersion

        /// <summary>
        /// Builds a ProgramVersion from the element the reader is on. A property whose child
        /// element is absent keeps the value the new object was constructed with, and if a child
        /// name repeats, the last one read wins.
        /// </summary>
        async Task<ProgramVersion> IXmlSerializer<ProgramVersion>.DeserializeAsync(XmlReader xmlReader)
        {
            // The object is created before any reading so that the empty-element and end-of-input
            // exits can return it unfilled.
            var data = new ProgramVersion();

            #region Method by IOLib_MetaData

            // IsStartElement first moves past leading whitespace, comments and processing
            // instructions to reach content. Any other content, such as text or an end tag, means
            // the reader is not on the element this method reads, so it throws.
            if (xmlReader.IsStartElement() == false)
                throw new InvalidOperationException();

            // IsEmptyElement must be captured before Read, because after Read the reader is on the
            // next node and the flag would describe that node instead.
            var isEmpty = xmlReader.IsEmptyElement;
            // Read is always called, so even a self-closing element leaves the reader past itself,
            // just as the non-empty path ends past the closing tag. A false Read means the input
            // ended, and the object is returned as it is.
            if (xmlReader.Read() == false || isEmpty)
                return data;

            // Loop while not at the end of the fragment...
            while (true)
            {
                // Each pass looks at one node. A recognised child is consumed by a
                // ReadElementContentAs call, and anything else falls out of the switches to
                // SkipAsync at the bottom.
                var nodeType = xmlReader.NodeType;
                switch (nodeType)
                {
                    case XmlNodeType.Element:
                        // Only children in NAMESPACE_ShadowSync are matched. A child with a known
                        // local name but another namespace, or no namespace, is skipped like an
                        // unknown one.
                        switch (xmlReader.NamespaceURI)
                        {
                            case NAMESPACE_ShadowSync:
                                switch (xmlReader.LocalName)
                                {
                                    // Trace for a ProgramVersion holding an Info child with text x
                                    // followed by an unknown Extra child, both in the namespace.
                                    // Read lands on Info and this switch matches it.
                                    // ReadElementContentAsString returns "x" and leaves the reader
                                    // on Extra, which reaches a default branch and is skipped. The
                                    // end tag then returns the object with only Info set.
                                    case "IsUpgradeRequired":
                                        data.IsUpgradeRequired = xmlReader.ReadElementContentAsNullableBoolean();
                                        // continue restarts the while loop directly, because the
                                        // ReadElementContent call has already moved the reader
                                        // past this child; going on to SkipAsync would discard the
                                        // following node unread.
                                        continue;
                                    case "IsUpgradeAvailable":
                                        data.IsUpgradeAvailable = xmlReader.ReadElementContentAsNullableBoolean();
                                        continue;
                                    case "Info":
                                        data.Info = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "VersionNumber":
                                        data.VersionNumber = xmlReader.ReadElementContentAsString();
                                        continue;
                                    // An unknown name leaves this switch by break. The break after
                                    // it leaves the namespace switch, and the one after that
                                    // leaves the node-type switch, so all of them land on
                                    // SkipAsync.
                                    default:
                                        // Signal schema mismatch...
                                        break;
                                } // switch
                                break;
                            default:
                                // Signal schema mismatch...
                                break;
                        } // switch
                        break;
                    // An end tag reached here belongs to the ProgramVersion element itself, since
                    // every child's own end tag is consumed by its read or its skip.
                    case XmlNodeType.EndElement:
                        // End incoming element...
                        xmlReader.ReadEndElement();
                        // ReadEndElement leaves the reader on the node after the closing tag,
                        // which is where the caller continues.
                        return data;
                    // Text, whitespace, comments and other non-element nodes between children
                    // arrive here and are stepped over one at a time.
                    default:
                        // Signal schema mismatch...
                        break;
                } // switch

                // SkipAsync moves past the current node, and for an element past its whole
                // subtree, so an unknown child with nested content is discarded in one step.
                await xmlReader.SkipAsync();
            } // while

            #endregion

        }

        #endregion
        #region CorrectionItem

        /// <summary>
        /// Writes the content and end tag of a CorrectionItem element the caller has already opened
        /// with WriteStartElement. The element argument must not be null, because its properties
        /// are read unconditionally. The xmlns:ShadowSync declaration is an attribute of the open
        /// element, so it has to come before any child. It is left out when LookupPrefix already
        /// finds the namespace in scope; a default-namespace binding returns an empty string rather
        /// than null and also counts. Client is written only when not null, and each ID only when
        /// it has a value. The element is closed even if no child was written.
        /// </summary>
        async Task IXmlSerializer<CorrectionItem>.SerializeAsync(CorrectionItem element, XmlWriter xmlWriter)
        {
            #region Method by IOLib_MetaData

            // Emit this class's namespace, if not already emitted...
            if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
                xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
            // Emit property...
            if (default(Uri) != element.Client)
                xmlWriter.WriteElementString("Client", NAMESPACE_ShadowSync, element.Client.ToString().RemoveInvalidXmlCharacters());
            // Emit property...
            if (element.OriginalTranscriptionID.HasValue)
                xmlWriter.WriteElementString("OriginalTranscriptionID", NAMESPACE_ShadowSync, element.OriginalTranscriptionID.Value.ToString());
            // Emit property...
            if (element.CorrectionTranscriptionID.HasValue)
                xmlWriter.WriteElementString("CorrectionTranscriptionID", NAMESPACE_ShadowSync, element.CorrectionTranscriptionID.Value.ToString());
            // Emit ending tag...
            xmlWriter.WriteEndElement();

            #endregion

        }

        /// <summary>
        /// Reads Client, OriginalTranscriptionID and CorrectionTranscriptionID in any order, the
        /// inverse of the writer above. A child the writer omitted because it was null is simply
        /// never seen, so that property keeps its constructed value.
        /// </summary>
        async Task<CorrectionItem> IXmlSerializer<CorrectionItem>.DeserializeAsync(XmlReader xmlReader)
        {
            var data = new CorrectionItem();

            #region Method by IOLib_MetaData

            // This is the same entry check as in the other readers: unless the reader is on a
            // start element, InvalidOperationException is thrown before anything is consumed.
            if (xmlReader.IsStartElement() == false)
                throw new InvalidOperationException();

            // For a self-closing CorrectionItem, isEmpty is true, so Read moves past the tag and
            // the new object is returned without any property being set.
            var isEmpty = xmlReader.IsEmptyElement;
            if (xmlReader.Read() == false || isEmpty)
                return data;

            // Loop while not at the end of the fragment...
            while (true)
            {
                var nodeType = xmlReader.NodeType;
                switch (nodeType)
                {
                    case XmlNodeType.Element:
                        switch (xmlReader.NamespaceURI)
                        {
                            case NAMESPACE_ShadowSync:
                                switch (xmlReader.LocalName)
                                {
                                    case "Client":
                                        // The text the writer produced with Uri.ToString is parsed
                                        // back here by ReadElementContentAsUri.
                                        data.Client = xmlReader.ReadElementContentAsUri();
                                        continue;
                                    case "OriginalTranscriptionID":
                                        // Each ID element holds integer text written with
                                        // Int32.ToString, and an absent element leaves the ID
                                        // untouched.
                                        data.OriginalTranscriptionID = xmlReader.ReadElementContentAsNullableInt32();
                                        continue;
                                    case "CorrectionTranscriptionID":
                                        data.CorrectionTranscriptionID = xmlReader.ReadElementContentAsNullableInt32();
                                        continue;
                                    default:
                                        // Signal schema mismatch...
                                        break;
                                } // switch
                                break;
                            default:
                                // Signal schema mismatch...
                                break;
                        } // switch
                        break;
                    // This is the CorrectionItem's own closing tag; the children's tags have all
                    // been consumed by the time the loop gets here.
                    case XmlNodeType.EndElement:
                        // End incoming element...
                        xmlReader.ReadEndElement();
                        return data;
                    default:
                        // Signal schema mismatch...
                        break;
                } // switch

                // This is reached only through a break in one of the switches; every recognised
                // child leaves through continue instead.
                await xmlReader.SkipAsync();
            } // while

            #endregion

        }

        #endregion
        #region CompanyClientRelationship

        /// <summary>
        /// Writes up to ten optional properties into an already opened CompanyClientRelationship
        /// element, always in this fixed order and each only if it has a value, and then closes the
        /// element. The booleans are written with bool.ToString, giving True or False, and
        /// StatusLevels with Int32.ToString.
        /// </summary>
        async Task IXmlSerializer<CompanyClientRelationship>.SerializeAsync(CompanyClientRelationship element, XmlWriter xmlWriter)
        {
            #region Method by IOLib_MetaData

            // Emit this class's namespace, if not already emitted...
            if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
                xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
            // Emit property...
            if (element.StatusLevels.HasValue)
                xmlWriter.WriteElementString("StatusLevels", NAMESPACE_ShadowSync, element.StatusLevels.Value.ToString());
            // Emit property...
            if (element.AutomaticDictationCheckIn.HasValue)
            {
                // AutomaticDictationCheckIn is opened here but not closed in this method. It ends
                // up closed only if externalSerializer1's SerializeAsync writes the end tag, as
                // every SerializeAsync in this file does for the element its caller opened.
                xmlWriter.WriteStartElement("AutomaticDictationCheckIn", NAMESPACE_ShadowSync);
                // The nullable property itself is passed rather than its Value; the HasValue check
                // above guarantees it holds a value.
                await externalSerializer1.SerializeAsync(element.AutomaticDictationCheckIn, xmlWriter);
            } // if
            // Emit property...
            if (element.MarkTextFromPriorTranscriptionAsQT.HasValue)
                xmlWriter.WriteElementString("MarkTextFromPriorTranscriptionAsQT", NAMESPACE_ShadowSync, element.MarkTextFromPriorTranscriptionAsQT.Value.ToString());
            // Emit property...
            if (element.EnableRetrieveAndCorrect.HasValue)
                xmlWriter.WriteElementString("EnableRetrieveAndCorrect", NAMESPACE_ShadowSync, element.EnableRetrieveAndCorrect.Value.ToString());
            // Emit property...
            if (element.EnableClientFeedback.HasValue)
                xmlWriter.WriteElementString("EnableClientFeedback", NAMESPACE_ShadowSync, element.EnableClientFeedback.Value.ToString());
            // Emit property...
            if (element.CanKeepWorkLocal.HasValue)
                xmlWriter.WriteElementString("CanKeepWorkLocal", NAMESPACE_ShadowSync, element.CanKeepWorkLocal.Value.ToString());
            // Emit property...
            if (element.QABeforeRelease.HasValue)
                xmlWriter.WriteElementString("QABeforeRelease", NAMESPACE_ShadowSync, element.QABeforeRelease.Value.ToString());
            // Emit property...
            if (element.CanAddAssociates.HasValue)
                xmlWriter.WriteElementString("CanAddAssociates", NAMESPACE_ShadowSync, element.CanAddAssociates.Value.ToString());
            // Emit property...
            if (element.QAIsOptional.HasValue)
                xmlWriter.WriteElementString("QAIsOptional", NAMESPACE_ShadowSync, element.QAIsOptional.Value.ToString());
            // Emit property...
            if (element.IsClientPrimaryCompany.HasValue)
                xmlWriter.WriteElementString("IsClientPrimaryCompany", NAMESPACE_ShadowSync, element.IsClientPrimaryCompany.Value.ToString());
            // Emit ending tag...
            xmlWriter.WriteEndElement();

            #endregion

        }

        /// <summary>
        /// Reads the ten properties the writer above produces, in any order. Eight of them are
        /// booleans read with ReadElementContentAsNullableBoolean.
        /// </summary>
        async Task<CompanyClientRelationship> IXmlSerializer<CompanyClientRelationship>.DeserializeAsync(XmlReader xmlReader)
        {
            var data = new CompanyClientRelationship();

            #region Method by IOLib_MetaData

            if (xmlReader.IsStartElement() == false)
                throw new InvalidOperationException();

            var isEmpty = xmlReader.IsEmptyElement;
            if (xmlReader.Read() == false || isEmpty)
                return data;

            // Loop while not at the end of the fragment...
            while (true)
            {
                var nodeType = xmlReader.NodeType;
                switch (nodeType)
                {
                    case XmlNodeType.Element:
                        switch (xmlReader.NamespaceURI)
                        {
                            case NAMESPACE_ShadowSync:
                                switch (xmlReader.LocalName)
                                {
                                    case "StatusLevels":
                                        // StatusLevels is the only integer property of this type.
                                        data.StatusLevels = xmlReader.ReadElementContentAsNullableInt32();
                                        continue;
                                    case "AutomaticDictationCheckIn":
                                        // The reader is still on the AutomaticDictationCheckIn
                                        // start tag, so externalSerializer1 reads the whole
                                        // element. The continue that follows relies on it leaving
                                        // the reader past the closing tag, as these methods do
                                        // with ReadEndElement.
                                        data.AutomaticDictationCheckIn = await externalSerializer1.DeserializeAsync(xmlReader);
                                        continue;
                                    case "MarkTextFromPriorTranscriptionAsQT":
                                        data.MarkTextFromPriorTranscriptionAsQT = xmlReader.ReadElementContentAsNullableBoolean();
                                        continue;
                                    case "EnableRetrieveAndCorrect":
                                        data.EnableRetrieveAndCorrect = xmlReader.ReadElementContentAsNullableBoolean();
                                        continue;
                                    case "EnableClientFeedback":
                                        data.EnableClientFeedback = xmlReader.ReadElementContentAsNullableBoolean();
                                        continue;
                                    case "CanKeepWorkLocal":
                                        data.CanKeepWorkLocal = xmlReader.ReadElementContentAsNullableBoolean();
                                        continue;
                                    case "QABeforeRelease":
                                        data.QABeforeRelease = xmlReader.ReadElementContentAsNullableBoolean();
                                        continue;
                                    case "CanAddAssociates":
                                        // The same CanAddAssociates name is also read by the
                                        // CompanyUserSettings reader, but each reader matches only
                                        // the names in its own switch.
                                        data.CanAddAssociates = xmlReader.ReadElementContentAsNullableBoolean();
                                        continue;
                                    case "QAIsOptional":
                                        data.QAIsOptional = xmlReader.ReadElementContentAsNullableBoolean();
                                        continue;
                                    case "IsClientPrimaryCompany":
                                        data.IsClientPrimaryCompany = xmlReader.ReadElementContentAsNullableBoolean();
                                        continue;
                                    default:
                                        // Signal schema mismatch...
                                        break;
                                } // switch
                                break;
                            default:
                                // Signal schema mismatch...
                                break;
                        } // switch
                        break;
                    case XmlNodeType.EndElement:
                        // End incoming element...
                        xmlReader.ReadEndElement();
                        // Returns once the relationship's own end tag is consumed; the reader is
                        // then on whatever follows it in the parent.
                        return data;
                    default:
                        // Signal schema mismatch...
                        break;
                } // switch

                // Unknown children, foreign namespaces and non-element nodes all end up here.
                await xmlReader.SkipAsync();
            } // while

            #endregion

        }

        #endregion
        #region CompanyUserSettings

        /// <summary>
        /// Writes up to thirteen optional settings into an already opened CompanyUserSettings
        /// element and then closes it. There are eight booleans, three integers, a nested
        /// expiration value and a policy string, each omitted when it has no value or is null.
        /// EmailVerificationPolicy is the only string property and the only one passed through
        /// RemoveInvalidXmlCharacters.
        /// </summary>
        async Task IXmlSerializer<CompanyUserSettings>.SerializeAsync(CompanyUserSettings element, XmlWriter xmlWriter)
        {
            #region Method by IOLib_MetaData

            // Emit this class's namespace, if not already emitted...
            if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
                xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
            // Emit property...
            if (element.CanEditPatient.HasValue)
                xmlWriter.WriteElementString("CanEditPatient", NAMESPACE_ShadowSync, element.CanEditPatient.Value.ToString());
            // Emit property...
            if (element.CanCreateNewTranscriptions.HasValue)
                xmlWriter.WriteElementString("CanCreateNewTranscriptions", NAMESPACE_ShadowSync, element.CanCreateNewTranscriptions.Value.ToString());
            // Emit property...
            if (element.CanAddAssociates.HasValue)
                xmlWriter.WriteElementString("CanAddAssociates", NAMESPACE_ShadowSync, element.CanAddAssociates.Value.ToString());
            // Emit property...
            if (element.CanViewPool.HasValue)
                xmlWriter.WriteElementString("CanViewPool", NAMESPACE_ShadowSync, element.CanViewPool.Value.ToString());
            // Emit property...
            if (element.CanViewPriorTranscriptions.HasValue)
                xmlWriter.WriteElementString("CanViewPriorTranscriptions", NAMESPACE_ShadowSync, element.CanViewPriorTranscriptions.Value.ToString());
            // Emit property...
            if (element.CanPrint.HasValue)
                xmlWriter.WriteElementString("CanPrint", NAMESPACE_ShadowSync, element.CanPrint.Value.ToString());
            // Emit property...
            if (element.ShowFinalCounts.HasValue)
                xmlWriter.WriteElementString("ShowFinalCounts", NAMESPACE_ShadowSync, element.ShowFinalCounts.Value.ToString());
            // Emit property...
            if (element.CanCheckForNewDictations.HasValue)
                xmlWriter.WriteElementString("CanCheckForNewDictations", NAMESPACE_ShadowSync, element.CanCheckForNewDictations.Value.ToString());
            // Emit property...
            if (element.MaximumLocalWorkItemCount.HasValue)
                xmlWriter.WriteElementString("MaximumLocalWorkItemCount", NAMESPACE_ShadowSync, element.MaximumLocalWorkItemCount.Value.ToString());
            // Emit property...
            if (element.MaximumIncompleteLocalWorkItemCount.HasValue)
                xmlWriter.WriteElementString("MaximumIncompleteLocalWorkItemCount", NAMESPACE_ShadowSync, element.MaximumIncompleteLocalWorkItemCount.Value.ToString());
            // Emit property...
            if (element.QALevel.HasValue)
                xmlWriter.WriteElementString("QALevel", NAMESPACE_ShadowSync, element.QALevel.Value.ToString());
            // Emit property...
            if (element.EmailVerificationExpiration.HasValue)
            {
                // As with the nested value in the relationship writer, this start tag is closed
                // only by externalSerializer1's SerializeAsync, not by this method.
                xmlWriter.WriteStartElement("EmailVerificationExpiration", NAMESPACE_ShadowSync);
                // Awaiting here keeps the nested content and its end tag ahead of the
                // EmailVerificationPolicy element written next.
                await externalSerializer1.SerializeAsync(element.EmailVerificationExpiration, xmlWriter);
            } // if
            // Emit property...
            if (null != element.EmailVerificationPolicy)
                xmlWriter.WriteElementString("EmailVerificationPolicy", NAMESPACE_ShadowSync, element.EmailVerificationPolicy.RemoveInvalidXmlCharacters());
            // Emit ending tag...
            xmlWriter.WriteEndElement();

            #endregion

        }

        /// <summary>
        /// Reads the same thirteen elements in any order. A child written twice leaves the last
        /// value read.
        /// </summary>
        async Task<CompanyUserSettings> IXmlSerializer<CompanyUserSettings>.DeserializeAsync(XmlReader xmlReader)
        {
            var data = new CompanyUserSettings();

            #region Method by IOLib_MetaData

            if (xmlReader.IsStartElement() == false)
                throw new InvalidOperationException();

            var isEmpty = xmlReader.IsEmptyElement;
            if (xmlReader.Read() == false || isEmpty)
                return data;

            // Loop while not at the end of the fragment...
            while (true)
            {
                var nodeType = xmlReader.NodeType;
                switch (nodeType)
                {
                    case XmlNodeType.Element:
                        switch (xmlReader.NamespaceURI)
                        {
                            case NAMESPACE_ShadowSync:
                                switch (xmlReader.LocalName)
                                {
                                    case "CanEditPatient":
                                        // The eight permission and display flags that follow are
                                        // all read with the nullable boolean reader.
                                        data.CanEditPatient = xmlReader.ReadElementContentAsNullableBoolean();
                                        continue;
                                    case "CanCreateNewTranscriptions":
                                        data.CanCreateNewTranscriptions = xmlReader.ReadElementContentAsNullableBoolean();
                                        continue;
                                    case "CanAddAssociates":
                                        data.CanAddAssociates = xmlReader.ReadElementContentAsNullableBoolean();
                                        continue;
                                    case "CanViewPool":
                                        data.CanViewPool = xmlReader.ReadElementContentAsNullableBoolean();
                                        continue;
                                    case "CanViewPriorTranscriptions":
                                        data.CanViewPriorTranscriptions = xmlReader.ReadElementContentAsNullableBoolean();
                                        continue;
                                    case "CanPrint":
                                        data.CanPrint = xmlReader.ReadElementContentAsNullableBoolean();
                                        continue;
                                    case "ShowFinalCounts":
                                        data.ShowFinalCounts = xmlReader.ReadElementContentAsNullableBoolean();
                                        continue;
                                    case "CanCheckForNewDictations":
                                        data.CanCheckForNewDictations = xmlReader.ReadElementContentAsNullableBoolean();
                                        continue;
                                    case "MaximumLocalWorkItemCount":
                                        // MaximumLocalWorkItemCount,
                                        // MaximumIncompleteLocalWorkItemCount and QALevel are the
                                        // integer properties; each holds text written with
                                        // Int32.ToString.
                                        data.MaximumLocalWorkItemCount = xmlReader.ReadElementContentAsNullableInt32();
                                        continue;
                                    case "MaximumIncompleteLocalWorkItemCount":
                                        data.MaximumIncompleteLocalWorkItemCount = xmlReader.ReadElementContentAsNullableInt32();
                                        continue;
                                    case "QALevel":
                                        data.QALevel = xmlReader.ReadElementContentAsNullableInt32();
                                        continue;
                                    case "EmailVerificationExpiration":
                                        // The whole nested element, including its end tag, is
                                        // handed to externalSerializer1 while the reader is on its
                                        // start tag.
                                        data.EmailVerificationExpiration = await externalSerializer1.DeserializeAsync(xmlReader);
                                        continue;
                                    case "EmailVerificationPolicy":
                                        // For an empty EmailVerificationPolicy element,
                                        // ReadElementContentAsString returns an empty string. A
                                        // policy written as empty text therefore comes back empty,
                                        // while a null policy was never written and stays at its
                                        // constructed value.
                                        data.EmailVerificationPolicy = xmlReader.ReadElementContentAsString();
                                        continue;
                                    default:
                                        // Signal schema mismatch...
                                        break;
                                } // switch
                                break;
                            default:
                                // Signal schema mismatch...
                                break;
                        } // switch
                        break;
                    case XmlNodeType.EndElement:
                        // End incoming element...
                        xmlReader.ReadEndElement();
                        // Consumes the settings element's closing tag and returns the filled
                        // object.
                        return data;
                    default:
                        // Signal schema mismatch...
                        break;
                } // switch

                // Unknown or foreign content is skipped with its subtree, so a newer element this
                // reader does not know does not stop the read.
                await xmlReader.SkipAsync();
            } // while

            #endregion

        }

        #endregion
        #region Company

        /// <summary>
        /// Writes Code, Name and IsActive into an already opened Company element and closes it. The
        /// body has no await, so the method runs to completion synchronously and returns a
        /// completed task. The two strings go through RemoveInvalidXmlCharacters and are left out
        /// only when null, so an empty string is still written as an empty element.
        /// </summary>
        async Task IXmlSerializer<Company>.SerializeAsync(Company element, XmlWriter xmlWriter)
        {
            #region Method by IOLib_MetaData

            // Emit this class's namespace, if not already emitted...
            if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
                xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
            // Emit property...
            if (null != element.Code)
                xmlWriter.WriteElementString("Code", NAMESPACE_ShadowSync, element.Code.RemoveInvalidXmlCharacters());
            // Emit property...
            if (null != element.Name)
                xmlWriter.WriteElementString("Name", NAMESPACE_ShadowSync, element.Name.RemoveInvalidXmlCharacters());
            // Emit property...
            if (element.IsActive.HasValue)
                xmlWriter.WriteElementString("IsActive", NAMESPACE_ShadowSync, element.IsActive.Value.ToString());
            // Emit ending tag...
            xmlWriter.WriteEndElement();

            #endregion

        }

        /// <summary>
        /// Reads Code, Name and IsActive in any order; missing children leave the constructed
        /// values in place.
        /// </summary>
        async Task<Company> IXmlSerializer<Company>.DeserializeAsync(XmlReader xmlReader)
        {
            var data = new Company();

            #region Method by IOLib_MetaData

            if (xmlReader.IsStartElement() == false)
                throw new InvalidOperationException();

            var isEmpty = xmlReader.IsEmptyElement;
            if (xmlReader.Read() == false || isEmpty)
                return data;

            // Loop while not at the end of the fragment...
            while (true)
            {
                var nodeType = xmlReader.NodeType;
                switch (nodeType)
                {
                    case XmlNodeType.Element:
                        switch (xmlReader.NamespaceURI)
                        {
                            case NAMESPACE_ShadowSync:
                                switch (xmlReader.LocalName)
                                {
                                    case "Code":
                                        // Code and Name come back as the element's text, and an
                                        // element written for an empty string yields an empty
                                        // string here.
                                        data.Code = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "Name":
                                        data.Name = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "IsActive":
                                        // IsActive is the only non-string property of Company.
                                        data.IsActive = xmlReader.ReadElementContentAsNullableBoolean();
                                        continue;
                                    default:
                                        // Signal schema mismatch...
                                        break;
                                } // switch
                                break;
                            default:
                                // Signal schema mismatch...
                                break;
                        } // switch
                        break;
                    case XmlNodeType.EndElement:
                        // End incoming element...
                        xmlReader.ReadEndElement();
                        // Ends the read at the Company element's own closing tag.
                        return data;
                    default:
                        // Signal schema mismatch...
                        break;
                } // switch

                // Anything not matched above is skipped so the loop can reach the closing tag.
                await xmlReader.SkipAsync();
            } // while

            #endregion

        }

        #endregion
        #region ClientSettings

        /// <summary>
        /// Writes up to eleven optional properties into an already opened ClientSettings element
        /// and then closes it. There are six booleans, four Uri values and a nested expiration
        /// value. Each Uri is written with ToString and passed through RemoveInvalidXmlCharacters,
        /// and default(Uri) is null, so a null Uri produces no element.
        /// </summary>
        async Task IXmlSerializer<ClientSettings>.SerializeAsync(ClientSettings element, XmlWriter xmlWriter)
        {
            #region Method by IOLib_MetaData

            // Emit this class's namespace, if not already emitted...
            if (xmlWriter.LookupPrefix(NAMESPACE_ShadowSync) == null)
                xmlWriter.WriteAttributeString("xmlns", "ShadowSync", null, NAMESPACE_ShadowSync);
            // Emit property...
            if (element.CanSaveMobilePassword.HasValue)
                xmlWriter.WriteElementString("CanSaveMobilePassword", NAMESPACE_ShadowSync, element.CanSaveMobilePassword.Value.ToString());
            // Emit property...
            if (element.CanSaveInSyncPassword.HasValue)
                xmlWriter.WriteElementString("CanSaveInSyncPassword", NAMESPACE_ShadowSync, element.CanSaveInSyncPassword.Value.ToString());
            // Emit property...
            if (default(Uri) != element.PreferredTranscriptionFormat)
                xmlWriter.WriteElementString("PreferredTranscriptionFormat", NAMESPACE_ShadowSync, element.PreferredTranscriptionFormat.ToString().RemoveInvalidXmlCharacters());
            // Emit property...
            if (element.UseProblemList.HasValue)
                xmlWriter.WriteElementString("UseProblemList", NAMESPACE_ShadowSync, element.UseProblemList.Value.ToString());
            // Emit property...
            if (default(Uri) != element.WorkflowType)
                xmlWriter.WriteElementString("WorkflowType", NAMESPACE_ShadowSync, element.WorkflowType.ToString().RemoveInvalidXmlCharacters());
            // Emit property...
            if (element.IsBenchmarkKBEnabled.HasValue)
                xmlWriter.WriteElementString("IsBenchmarkKBEnabled", NAMESPACE_ShadowSync, element.IsBenchmarkKBEnabled.Value.ToString());
            // Emit property...
            if (element.ShowCommentOnCopy.HasValue)
                xmlWriter.WriteElementString("ShowCommentOnCopy", NAMESPACE_ShadowSync, element.ShowCommentOnCopy.Value.ToString());
            // Emit property...
            if (element.CanSaveInSyncDictations.HasValue)
                xmlWriter.WriteElementString("CanSaveInSyncDictations", NAMESPACE_ShadowSync, element.CanSaveInSyncDictations.Value.ToString());
            // Emit property...
            if (default(Uri) != element.DefaultDocumentType)
                xmlWriter.WriteElementString("DefaultDocumentType", NAMESPACE_ShadowSync, element.DefaultDocumentType.ToString().RemoveInvalidXmlCharacters());
            // Emit property...
            if (default(Uri) != element.DefaultLocation)
                xmlWriter.WriteElementString("DefaultLocation", NAMESPACE_ShadowSync, element.DefaultLocation.ToString().RemoveInvalidXmlCharacters());
            // Emit property...
            if (element.EmailVerificationExpiration.HasValue)
            {
                // This nested start tag relies on externalSerializer1's SerializeAsync to close
                // it, as with the other nested values in this file.
                xmlWriter.WriteStartElement("EmailVerificationExpiration", NAMESPACE_ShadowSync);
                // This is the last child, so the WriteEndElement after it closes ClientSettings
                // only once the nested element has been completed.
                await externalSerializer1.SerializeAsync(element.EmailVerificationExpiration, xmlWriter);
            } // if
            // Emit ending tag...
            xmlWriter.WriteEndElement();

            #endregion

        }

        /// <summary>
        /// Reads the eleven ClientSettings properties in any order. Each Uri is parsed from the
        /// element text, and the expiration is delegated to externalSerializer1.
        /// </summary>
        async Task<ClientSettings> IXmlSerializer<ClientSettings>.DeserializeAsync(XmlReader xmlReader)
        {
            var data = new ClientSettings();

            #region Method by IOLib_MetaData

            if (xmlReader.IsStartElement() == false)
                throw new InvalidOperationException();

            var isEmpty = xmlReader.IsEmptyElement;
            if (xmlReader.Read() == false || isEmpty)
                return data;

            // Loop while not at the end of the fragment...
            while (true)
            {
                var nodeType = xmlReader.NodeType;
                switch (nodeType)
                {
                    case XmlNodeType.Element:
                        switch (xmlReader.NamespaceURI)
                        {
                            case NAMESPACE_ShadowSync:
                                switch (xmlReader.LocalName)
                                {
                                    case "CanSaveMobilePassword":
                                        data.CanSaveMobilePassword = xmlReader.ReadElementContentAsNullableBoolean();
                                        continue;
                                    case "CanSaveInSyncPassword":
                                        data.CanSaveInSyncPassword = xmlReader.ReadElementContentAsNullableBoolean();
                                        continue;
                                    case "PreferredTranscriptionFormat":
                                        // PreferredTranscriptionFormat, WorkflowType,
                                        // DefaultDocumentType and DefaultLocation are the four Uri
                                        // properties, each read back from text written with
                                        // Uri.ToString.
                                        data.PreferredTranscriptionFormat = xmlReader.ReadElementContentAsUri();
                                        continue;
                                    case "UseProblemList":
                                        data.UseProblemList = xmlReader.ReadElementContentAsNullableBoolean();
                                        continue;
                                    case "WorkflowType":
                                        data.WorkflowType = xmlReader.ReadElementContentAsUri();
                                        continue;
                                    case "IsBenchmarkKBEnabled":
                                        data.IsBenchmarkKBEnabled = xmlReader.ReadElementContentAsNullableBoolean();
                                        continue;
                                    case "ShowCommentOnCopy":
                                        data.ShowCommentOnCopy = xmlReader.ReadElementContentAsNullableBoolean();
                                        continue;
                                    case "CanSaveInSyncDictations":
                                        data.CanSaveInSyncDictations = xmlReader.ReadElementContentAsNullableBoolean();
                                        continue;
                                    case "DefaultDocumentType":
                                        data.DefaultDocumentType = xmlReader.ReadElementContentAsUri();
                                        continue;
                                    case "DefaultLocation":
                                        data.DefaultLocation = xmlReader.ReadElementContentAsUri();
                                        continue;
                                    case "EmailVerificationExpiration":
                                        // The reader is on the nested start tag, and
                                        // externalSerializer1 must leave it past the matching end
                                        // tag, because continue skips the SkipAsync below.
                                        data.EmailVerificationExpiration = await externalSerializer1.DeserializeAsync(xmlReader);
                                        continue;
                                    default:
                                        // Signal schema mismatch...
                                        break;
                                } // switch
                                break;
                            default:
                                // Signal schema mismatch...
                                break;
                        } // switch
                        break;
                    case XmlNodeType.EndElement:
                        // End incoming element...
                        xmlReader.ReadEndElement();
                        // Consumes the ClientSettings closing tag, leaving the reader on the node
                        // after it for the caller.
                        return data;
                    default:
                        // Signal schema mismatch...
                        break;
                } // switch

                // Reached only after a break from one of the switches; matched children never get
                // here.
                await xmlReader.SkipAsync();
            } // while

            #endregion

        }

        #endregion
    }
}
