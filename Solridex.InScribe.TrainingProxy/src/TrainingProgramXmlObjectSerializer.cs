/*
 * Converts training entities to and from XML in the Training namespace by hand, using XmlReader
 * and XmlWriter directly. The Program reader takes an absolute-URI Id attribute and then walks its
 * child elements. Each child element it recognizes is handed to a matching helper: either an
 * internalSerializer field or one of this class's own explicit interface implementations. Every
 * reader expects to start on its element's start tag and returns after consuming the end tag, so
 * readers can nest inside one another. Every writer writes only the children of an element the
 * caller has already opened, then closes it with WriteEndElement.
 */
namespace Solridex.InScribe.TrainingProxy
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Dynamic;
    using System.Threading.Tasks;
    using System.Xml;
    using Solridex.Core;
    using System.Security;
    
    
    public partial class TrainingProgramXmlObjectSerializer : IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.Program>, IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.Lesson>, IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.Client>, IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.DocumentType>, IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.Location>, IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.Author>, IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.HeaderConfigurationContainer>, IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.ClientLabels>, IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.ClientSettings>, IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.CompanyClientRelationship>, IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.AuthorSettings>, IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.DocumentTypeSettings>, IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.Company>, IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.CompanySupportInformation>, IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.CompanyUser>, IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.CompanyUserSettings>, IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.ClientDocumentTypeGroup>, IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.ClientUserDictationTemplate>, IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.ClientUserDocumentTemplate>, IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.ClientTemplateContent>, IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.CompanyPasswordComplexitySettings>, IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.CDAOptions>, IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.CDASection>, IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.ClientPatient>, IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.ClientPatientVisit>, IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.ClientPatientOrder>, IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.ClientAssociate>, IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.ClientAssociateType>, IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.TranscriptionTag>, IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.WorkItem>, IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.AddressConfiguration>, IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.CompanyUserContactInfo>
    {
        
        // Builds a Program from the element under the reader and leaves the reader just past that
        // element's end tag. Children that repeat overwrite earlier values. Children that never
        // appear leave the property as the fresh Program's constructor set it.
        async Task<Solridex.InScribe.TrainingProxy.Entities.Program> IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.Program>.DeserializeAsync(XmlReader xmlReader)
        {
            Solridex.InScribe.TrainingProxy.Entities.Program data = new Solridex.InScribe.TrainingProxy.Entities.Program();
            // Records whether the element is self-closing; it is set before the first Read,
            // because after Read the reader is on a different node.
            var emptyElement = false;
            // IsStartElement first moves past whitespace, comments and processing instructions. If
            // the next content node is not a start tag, reading stops with an exception rather
            // than returning a half-filled Program.
            if (xmlReader.IsStartElement() == false)
            {
                throw new InvalidOperationException();
            }
            // Only an Id attribute with no namespace prefix is recognised; any other attribute,
            // including namespace declarations, falls through the switches and is ignored.
            if (xmlReader.AttributeCount > 0 && xmlReader.MoveToFirstAttribute())
            {
                do
                {
                    switch (xmlReader.NamespaceURI)
                    {
                        case "":
                        {
                            switch (xmlReader.LocalName)
                            {
                                case "Id":
                                {
                                    Uri uri;
                                    if (Uri.TryCreate(xmlReader.ReadContentAsString(), UriKind.Absolute, out uri))
                                    {
                                        data.Id = uri;
                                    }
                                    else
                                    {
                                        data.Id = null;
                                    }
                                    break;
                                }
                            }
                            break;
                        }
                    }
                }
                while (xmlReader.MoveToNextAttribute());
                // Returns the reader from the last attribute to the element node. Without this,
                // IsEmptyElement would be read from an attribute, which is always false, and Read
                // would move on from the wrong node.
                xmlReader.MoveToElement();
            }
            emptyElement = xmlReader.IsEmptyElement;
            // A self-closing Program such as <Program Id="..."/> has no children or end tag. After
            // this Read it is already consumed, so returning here keeps the whole loop from
            // reading into the parent's content. The same early return covers the stream ending.
            if (xmlReader.Read() == false || emptyElement)
            {
                return data;
            }
            // Each branch must move the reader past the node it is looking at and then continue. A
            // branch that left the reader where it was would make the loop see the same node
            // forever.
            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                    {
                        switch (xmlReader.NamespaceURI)
                        {
                            // Child elements count only in the Training namespace. A child with
                            // the right local name but another namespace, or no namespace, goes to
                            // the outer default and is skipped.
                            case NAMESPACE_Training:
                            {
                                switch (xmlReader.LocalName)
                                {
                                    case "Name":
                                    {
                                        // Reads the text and moves past the Name end tag. An empty
                                        // <Name/> gives an empty string, not null.
                                        data.Name = xmlReader.ReadElementContentAsString();
                                        continue;
                                    }
                                    case "Lessons":
                                    {
                                        // Whole collection elements are handed to the
                                        // internalSerializer fields. Each one consumes its element
                                        // through its end tag, so the loop resumes on the
                                        // following sibling.
                                        data.Lessons = await this.internalSerializer26.DeserializeAsync(xmlReader);
                                        continue;
                                    }
                                    case "Clients":
                                    {
                                        data.Clients = await this.internalSerializer10.DeserializeAsync(xmlReader);
                                        continue;
                                    }
                                    case "DocumentTypes":
                                    {
                                        data.DocumentTypes = await this.internalSerializer23.DeserializeAsync(xmlReader);
                                        continue;
                                    }
                                    case "Locations":
                                    {
                                        data.Locations = await this.internalSerializer27.DeserializeAsync(xmlReader);
                                        continue;
                                    }
                                    case "Authors":
                                    {
                                        data.Authors = await this.internalSerializer6.DeserializeAsync(xmlReader);
                                        continue;
                                    }
                                    case "HeaderConfigurations":
                                    {
                                        data.HeaderConfigurations = await this.internalSerializer25.DeserializeAsync(xmlReader);
                                        continue;
                                    }
                                    case "ClientLabels":
                                    {
                                        data.ClientLabels = await this.internalSerializer14.DeserializeAsync(xmlReader);
                                        continue;
                                    }
                                    case "ClientSettings":
                                    {
                                        data.ClientSettings = await this.internalSerializer18.DeserializeAsync(xmlReader);
                                        continue;
                                    }
                                    case "CompanyClientRelationships":
                                    {
                                        data.CompanyClientRelationships = await this.internalSerializer22.DeserializeAsync(xmlReader);
                                        continue;
                                    }
                                    case "AuthorSettings":
                                    {
                                        data.AuthorSettings = await this.internalSerializer7.DeserializeAsync(xmlReader);
                                        continue;
                                    }
                                    case "DocumentTypeSettings":
                                    {
                                        data.DocumentTypeSettings = await this.internalSerializer24.DeserializeAsync(xmlReader);
                                        continue;
                                    }
                                    case "CompanyUser":
                                    {
                                        // Single nested entities go back into this same class. The
                                        // cast is needed because those readers are explicit
                                        // interface implementations, which can be called only
                                        // through the interface type.
                                        data.CompanyUser = await ((IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.CompanyUser>)(this)).DeserializeAsync(xmlReader);
                                        continue;
                                    }
                                    case "Company":
                                    {
                                        data.Company = await ((IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.Company>)(this)).DeserializeAsync(xmlReader);
                                        continue;
                                    }
                                    case "CompanyUserSettings":
                                    {
                                        data.CompanyUserSettings = await ((IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.CompanyUserSettings>)(this)).DeserializeAsync(xmlReader);
                                        continue;
                                    }
                                    case "CompanySupportInformation":
                                    {
                                        data.CompanySupportInformation = await ((IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.CompanySupportInformation>)(this)).DeserializeAsync(xmlReader);
                                        continue;
                                    }
                                    case "PasswordComplexitySettings":
                                    {
                                        // The element name PasswordComplexitySettings is read with
                                        // the CompanyPasswordComplexitySettings reader, so the XML
                                        // name and the entity type name differ here.
                                        data.PasswordComplexitySettings = await ((IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.CompanyPasswordComplexitySettings>)(this)).DeserializeAsync(xmlReader);
                                        continue;
                                    }
                                    case "DocumentTypeGroups":
                                    {
                                        data.DocumentTypeGroups = await this.internalSerializer13.DeserializeAsync(xmlReader);
                                        continue;
                                    }
                                    case "ClientUserDocumentTemplates":
                                    {
                                        data.ClientUserDocumentTemplates = await this.internalSerializer21.DeserializeAsync(xmlReader);
                                        continue;
                                    }
                                    case "ClientUserDictationTemplates":
                                    {
                                        data.ClientUserDictationTemplates = await this.internalSerializer20.DeserializeAsync(xmlReader);
                                        continue;
                                    }
                                    case "TemplateContentItems":
                                    {
                                        data.TemplateContentItems = await this.internalSerializer19.DeserializeAsync(xmlReader);
                                        continue;
                                    }
                                    case "CDAOptions":
                                    {
                                        data.CDAOptions = await this.internalSerializer8.DeserializeAsync(xmlReader);
                                        continue;
                                    }
                                    case "Patients":
                                    {
                                        data.Patients = await this.internalSerializer15.DeserializeAsync(xmlReader);
                                        continue;
                                    }
                                    case "PatientVisits":
                                    {
                                        data.PatientVisits = await this.internalSerializer17.DeserializeAsync(xmlReader);
                                        continue;
                                    }
                                    case "PatientOrders":
                                    {
                                        data.PatientOrders = await this.internalSerializer16.DeserializeAsync(xmlReader);
                                        continue;
                                    }
                                    case "Associates":
                                    {
                                        data.Associates = await this.internalSerializer11.DeserializeAsync(xmlReader);
                                        continue;
                                    }
                                    case "AssociateTypes":
                                    {
                                        data.AssociateTypes = await this.internalSerializer12.DeserializeAsync(xmlReader);
                                        continue;
                                    }
                                    case "TranscriptionTags":
                                    {
                                        data.TranscriptionTags = await this.internalSerializer28.DeserializeAsync(xmlReader);
                                        continue;
                                    }
                                    case "PoolItems":
                                    {
                                        data.PoolItems = await this.internalSerializer29.DeserializeAsync(xmlReader);
                                        continue;
                                    }
                                    case "ClientAddressConfigurations":
                                    {
                                        data.ClientAddressConfigurations = await this.internalSerializer5.DeserializeAsync(xmlReader);
                                        continue;
                                    }
                                    // Unrecognised Training-namespace children are skipped whole,
                                    // with all their descendants. Newer or extra elements in the
                                    // input do not stop the read.
                                    default:
                                        await xmlReader.SkipAsync();
                                        continue;
                                }
                            }
                            default:
                                await xmlReader.SkipAsync();
                                continue;
                        }
                    }
                    // Because every child element is consumed whole, the first end tag seen at
                    // this level is Program's own. Reading past it returns the reader to the
                    // parent's content for the caller.
                    case XmlNodeType.EndElement:
                    {
                        xmlReader.ReadEndElement();
                        return data;
                    }
                    // Text, whitespace and comment nodes directly inside Program carry no data and
                    // are stepped over.
                    default:
                        await xmlReader.SkipAsync();
                        continue;
                }
            }
        }
        
        // Writes a Lesson's fields as child elements of the start tag the caller has just written.
        // Children go in a fixed order: Id, Name, Topic, Number, FileName, FilePath. These names
        // match the ones the Lesson reader below recognises, so output from here can be read back.
        async Task IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.Lesson>.SerializeAsync(Solridex.InScribe.TrainingProxy.Entities.Lesson element, XmlWriter xmlWriter)
        {
            // LookupPrefix returns null when no prefix for the Training namespace is in scope. In
            // that case an xmlns:Training declaration is added as an attribute of the open
            // element. This must happen before any child is written, because attributes can only
            // be added while the start tag is still open. If a parent already declared the
            // namespace, nothing is added.
            if (xmlWriter.LookupPrefix(NAMESPACE_Training) == null)
            {
                xmlWriter.WriteAttributeString("xmlns", "Training", null, NAMESPACE_Training);
            }
            // Each optional member is written only when present. A null Id produces no element at
            // all, and the reader then leaves Id at its default.
            if (((Uri)(null)) != element.Id)
            {
                // The Uri's string form is passed through RemoveInvalidXmlCharacters before
                // writing, and so is every string member below.
                xmlWriter.WriteElementString("Id", NAMESPACE_Training, element.Id.ToString().RemoveInvalidXmlCharacters());
            }
            // A null Name is omitted, while an empty Name is written as an empty element and reads
            // back as an empty string. The difference between null and empty therefore survives a
            // round trip.
            if (element.Name != null)
            {
                xmlWriter.WriteElementString("Name", NAMESPACE_Training, element.Name.RemoveInvalidXmlCharacters());
            }
            if (element.Topic != null)
            {
                xmlWriter.WriteElementString("Topic", NAMESPACE_Training, element.Topic.RemoveInvalidXmlCharacters());
            }
            if (element.Number.HasValue)
            {
                // Only a Number with a value is written, as its decimal text. For example, 12
                // becomes <Number>12</Number>, and a null Number leaves no element.
                xmlWriter.WriteElementString("Number", NAMESPACE_Training, element.Number.Value.ToString());
            }
            if (element.FileName != null)
            {
                xmlWriter.WriteElementString("FileName", NAMESPACE_Training, element.FileName.RemoveInvalidXmlCharacters());
            }
            if (element.FilePath != null)
            {
                xmlWriter.WriteElementString("FilePath", NAMESPACE_Training, element.FilePath.RemoveInvalidXmlCharacters());
            }
            // Closes the start tag the caller opened. The caller must not close it again, or the
            // writer will be out of step.
            xmlWriter.WriteEndElement();
        }
        
        // Unlike Program, a Lesson's Id comes from a child element, not an attribute. Attributes
        // on the Lesson element are never looked at.
        async Task<Solridex.InScribe.TrainingProxy.Entities.Lesson> IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.Lesson>.DeserializeAsync(XmlReader xmlReader)
        {
            Solridex.InScribe.TrainingProxy.Entities.Lesson data = new Solridex.InScribe.TrainingProxy.Entities.Lesson();
            var emptyElement = false;
            if (xmlReader.IsStartElement() == false)
            {
                // Same precondition as the Program reader: after skipping non-content nodes, the
                // reader must be on a start tag.
                throw new InvalidOperationException();
            }
            emptyElement = xmlReader.IsEmptyElement;
            // A self-closing <Lesson/> is consumed by this Read and comes back with every property
            // at its default.
            if (xmlReader.Read() == false || emptyElement)
            {
                return data;
            }
            while (true)
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Element:
                    {
                        switch (xmlReader.NamespaceURI)
                        {
                            case NAMESPACE_Training:
                            {
                                switch (xmlReader.LocalName)
                                {
                                    case "Id":
                                    {
                                        // The Id element is read through ReadElementContentAsUri,
                                        // which also moves the reader past the Id end tag so the
                                        // loop can continue.
                                        data.Id = xmlReader.ReadElementContentAsUri();
                                        continue;
                                    }
                                    case "Name":
                                    {
                                        data.Name = xmlReader.ReadElementContentAsString();
                                        continue;
                                    }
                                    case "Topic":
                                    {
                                        data.Topic = xmlReader.ReadElementContentAsString();
                                        continue;
                                    }
                                    case "Number":
                                    {
                                        // Number is read with ReadElementContentAsNullableInt32,
                                        // matching the writer, which writes the element only when
                                        // Number has a value.
                                        data.Number = xmlReader.ReadElementContentAsNullableInt32();
                                        continue;
                                    }
                                    case "FileName":
                                    {
                                        data.FileName = xmlReader.ReadElementContentAsString();
                                        continue;
                                    }
                                    case "FilePath":
                                    {
                                        data.FilePath = xmlReader.ReadElementContentAsString();
                                        continue;
                                    }
                                    default:
                                        await xmlReader.SkipAsync();
                                        continue;
                                }
                            }
                            // Children outside the Training namespace are skipped, so a Lesson
                            // written with a different namespace for its children reads back
                            // empty.
                            default:
                                await xmlReader.SkipAsync();
                                continue;
                        }
                    }
                    case XmlNodeType.EndElement:
                    {
                        // This end tag is Lesson's own. Reading past it leaves the reader on the
                        // next sibling for whoever called this reader, for example a collection
                        // reader.
                        xmlReader.ReadEndElement();
                        return data;
                    }
                    default:
                        await xmlReader.SkipAsync();
                        continue;
                }
            }
        }

        // Writes a Client's Code, Name and its link URIs as optional child elements of the
        // caller's open start tag, then closes that tag. A member that is null is left out
        // entirely, so a Client with only Code set produces a single Code child.
        async Task IXmlSerializer<Solridex.InScribe.TrainingProxy.Entities.Client>.SerializeAsync(Solridex.InScribe.TrainingProxy.Entities.Client element, XmlWriter xmlWriter)
        {
            // Same namespace check as the Lesson writer. It declares the Training prefix on this
            // element only when no ancestor has already done so.
            if (xmlWriter.LookupPrefix(NAMESPACE_Training) == null)
            {
                xmlWriter.WriteAttributeString("xmlns", "Training", null, NAMESPACE_Training);
            }
            // Every Uri member below follows one pattern: written only when non-null, in string
            // form, cleaned by RemoveInvalidXmlCharacters, in a fixed order.
            if (((Uri)(null)) != element.Id)
            {
                xmlWriter.WriteElementString("Id", NAMESPACE_Training, element.Id.ToString().RemoveInvalidXmlCharacters());
            }
            // Code and Name are plain strings; null omits them, while an empty string still writes
            // an empty element.
            if (element.Code != null)
            {
                xmlWriter.WriteElementString("Code", NAMESPACE_Training, element.Code.RemoveInvalidXmlCharacters());
            }
            if (element.Name != null)
            {
                xmlWriter.WriteElementString("Name", NAMESPACE_Training, element.Name.RemoveInvalidXmlCharacters());
            }
            // The link URIs start here. Their element names are the property names exactly, so a
            // reader must match these spellings, such as ClientURL and UsersURL, to recover them.
            if (((Uri)(null)) != element.ClientURL)
            {
                xmlWriter.WriteElementString("ClientURL", NAMESPACE_Training, element.ClientURL.ToString().RemoveInvalidXmlCharacters());
            }
            if (((Uri)(null)) != element.UsersURL)
            {
                xmlWriter.WriteElementString("UsersURL", NAMESPACE_Training, element.UsersURL.ToString().RemoveInvalidXmlCharacters());
            }
            if (((Uri)(null)) != element.DocumentTypesURL)
            {
                xmlWriter.WriteElementString("DocumentTypesURL", NAMESPACE_Training, element.DocumentTypesURL.ToString().RemoveInvalidXmlCharacters());
            }
            if (((Uri)(null)) != element.LocationsURL)
            {
                xmlWriter.WriteElementString("LocationsURL", NAMESPACE_Training, element.LocationsURL.ToString().RemoveInvalidXmlCharacters());
            }
            if (((Uri)(null)) != element.HeaderConfigurationsURL)
            {
                xmlWriter.WriteElementString("HeaderConfigurationsURL", NAMESPACE_Training, element.HeaderConfigurationsURL.ToString().RemoveInvalidXmlCharacters());
            }
            if (((Uri)(null)) != element.HeaderConfigurationSearchURL)
            {
                xmlWriter.WriteElementString("HeaderConfigurationSearchURL", NAMESPACE_Training, element.HeaderConfigurationSearchURL.ToString().RemoveInvalidXmlCharacters());
            }
            if (((Uri)(null)) != element.CompanyClientRelationshipURL)
            {
                xmlWriter.WriteElementString("CompanyClientRelationshipURL", NAMESPACE_Training, element.CompanyClientRelationshipURL.ToString().RemoveInvalidXmlCharacters());
            }
            if (((Uri)(null)) != element.DocumentTemplateInfoSearchURL)
            {
                xmlWriter.WriteElementString("DocumentTemplateInfoSearchURL", NAMESPACE_Training, element.DocumentTemplateInfoSearchURL.ToString().RemoveInvalidXmlCharacters());
            }
            if (((Uri)(null)) != element.DictationTemplateInfoSearchURL)
            {
                xmlWriter.WriteElementString("DictationTemplateInfoSearchURL", NAMESPACE_Training, element.DictationTemplateInfoSearchURL.ToString().RemoveInvalidXmlCharacters());
            }
            if (((Uri)(null)) != element.DocumentTypeLocationsURL)
            {
                xmlWriter.WriteElementString("DocumentTypeLocationsURL", NAMESPACE_Training, element.DocumentTypeLocationsURL.ToString().RemoveInvalidXmlCharacters());
            }
            if (((Uri)(null)) != element.DocumentTypeQAProgramsURL)
            {
                xmlWriter.WriteElementString("DocumentTypeQAProgramsURL", NAMESPACE_Training, element.DocumentTypeQAProgramsURL.ToString().RemoveInvalidXmlCharacters());
            }
            if (((Uri)(null)) != element.CompanyUserClientPoolDefaultsURL)
            {
                xmlWriter.WriteElementString("CompanyUserClientPoolDefaultsURL", NAMESPACE_Training, element.CompanyUserClientPoolDefaultsURL.ToString().RemoveInvalidXmlCharacters());
            }
            if (((Uri)(null)) != element.LabelsURL)
            {
                xmlWriter.WriteElementString("LabelsURL", NAMESPACE_Training, element.LabelsURL.ToString().RemoveInvalidXmlCharacters());
            }
            if (((Uri)(null)) != element.TranscriptionTagsURL)
            {
                xmlWriter.WriteElementString("TranscriptionTagsURL", NAMESPACE_Training, element.TranscriptionTagsURL.ToString().RemoveInvalidXmlCharacters());
            }
            if (((Uri)(null)) != element.PatientsSearchURL)
            {
                xmlWriter.WriteElementString("PatientsSearchURL", NAMESPACE_Training, element.PatientsSearchURL.ToString().RemoveInvalidXmlCharacters());
            }
            if (((Uri)(null)) != element.AppointmentsSearchURL)
            {
                xmlWriter.WriteElementString("AppointmentsSearchURL", NAMESPACE_Training, element.AppointmentsSearchURL.ToString().RemoveInvalidXmlCharacters());
            }
            if (((Uri)(null)) != element.AssociatesSearchURL)
            {
                xmlWriter.WriteElementString("AssociatesSearchURL", NAMESPACE_Training, element.AssociatesSearchURL.ToString().RemoveInvalidXmlCharacters());
            }
            if (((Uri)(null)) != element.AssociateTypesURL)
            {
                xmlWriter.WriteElementString("AssociateTypesURL", NAMESPACE_Training, element.AssociateTypesURL.ToString().RemoveInvalidXmlCharacters());
            }
            if (((Uri)(null)) != element.ClientSettingsURL)
            {
                xmlWriter.WriteElementString("ClientSettingsURL", NAMESPACE_Training, element.ClientSettingsURL.ToString().RemoveInvalidXmlCharacters());
            }
            if (((Uri)(null)) != element.QAProgramURL)
            {
                xmlWriter.WriteElementString("QAProgramURL", NAMESPACE_Training, element.QAProgramURL.ToString().RemoveInvalidXmlCharacters());
            }
            if (((Uri)(null)) != element.DocumentTypeGroupsURL)
            {
                xmlWriter.WriteElementString("DocumentTypeGroupsURL", NAMESPACE_Training, element.DocumentTypeGroupsURL.ToString().RemoveInvalidXmlCharacters());
            }
            if (((Uri)(null)) != element.ProblemListCategoriesURL)
            {
                xmlWriter.WriteElementString("ProblemListCategoriesURL", NAMESPACE_Training, element.ProblemListCategoriesURL.ToString().RemoveInvalidXmlCharacters());
            }
            if (((Uri)(null)) != element.PatientsURL)
            {
                xmlWriter.WriteElementString("PatientsURL", NAMESPACE_Training, element.PatientsURL.ToString().RemoveInvalidXmlCharacters());
            }
            if (((Uri)(null)) != element.PatientLettersURL)
            {
                xmlWriter.WriteElementString("PatientLettersURL", NAMESPACE_Training, element.PatientLettersURL.ToString().RemoveInvalidXmlCharacters());
            }
            if (((Uri)(null)) != element.ArtifactSearchURL)
            {
                xmlWriter.WriteElementString("ArtifactSearchURL", NAMESPACE_Training, element.ArtifactSearchURL.ToString().RemoveInvalidXmlCharacters());
            }
            // Closes the Client element the caller started, the same way the Lesson writer does.
            xmlWriter.WriteEndElement();
        }
    }
}
