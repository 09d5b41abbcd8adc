/*
 * Converts a Job and the records nested in it to and from XML in the NAMESPACE_Jobs namespace.
 * Each record type has a writer that emits one child element per set member. It also has a reader
 * that walks the child nodes and dispatches on namespace and local name into a new object. Dates,
 * durations, flags, counts and one enum pass through helper serializers created once in the
 * constructor. Collections pass through nested classes that call back into the parent's per-item
 * methods. Element names must match exactly on both sides for a value to survive a round trip.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Solridex.Core;
using Solridex.Core.XmlSerializers;
using Solridex.InScribe.Subsystems.Job;
using Solridex.InScribe.XmlSerializers;
using Solridex.InScribe.Subsystems.Storage;

namespace Solridex.InScribe.Subsystems.Storage {
    using Job = Solridex.InScribe.Subsystems.Job.Job;

    /// <summary>
    /// Reads and writes a Job and every type nested in it, all in the NAMESPACE_Jobs namespace.
    /// Every SerializeAsync here expects the caller to have already written the start tag, and it
    /// closes that element itself with WriteEndElement. Every DeserializeAsync expects the reader
    /// to be on the start tag and leaves it just past the matching end tag.
    /// </summary>
    public class JobXmlObjectSerializer: 
            IXmlSerializer<Job>, 
            IXmlSerializer<Associate>, 
            IXmlSerializer<Authenticator>, 
            IXmlSerializer<Patient>, 
            IXmlSerializer<Field>, 
            IXmlSerializer<PoolSettings>, 
            IXmlSerializer<QAFeedbackRating>, 
            IXmlSerializer<MTNotesEntry>, 
            IXmlSerializer<QARatingSettings>, 
            IXmlSerializer<PatientOrder>, 
            IXmlSerializer<PatientVisit>, 
            IXmlSerializer<Dictation>
    {
        /// <summary>
        /// The XML namespace that all XML is deserialized as.
        /// </summary>
        public const string NAMESPACE_Jobs = "http://solridex.com/InScribe/6/Jobs";
        
        /// <summary>
        /// Helper serializers are built once per instance and shared by every call. The list
        /// serializers get this instance so they can reach its per-item methods.
        /// </summary>
        public JobXmlObjectSerializer() {
            // Each helper is stored in a field typed only as an IXmlSerializer of its value type,
            // so the per-type methods never see the concrete class. Putting a different
            // implementation here changes the text format of every element that goes through that
            // field, on both the writing and the reading side.
            this.externalSerializer0 = new RFC3339Serializer();
            // The TimeSpan helper is the only field of type TimeSpan?. Every duration in this
            // class is therefore written and read with the same format.
            this.externalSerializer1 = new TimeSpanInSecondsXmlSerializer();
            // Three helpers share the DateTime? type: date only, time without date, and full date
            // and time. The field chosen at each call, not the value's type, decides which format
            // an element gets, so the compiler cannot catch a swapped field.
            this.externalSerializer2 = new DateOnlyXmlObjectSerializer();
            this.externalSerializer3 = new DateTimeWithoutDateXmlObjectSerializer();
            this.externalSerializer4 = new DateTimeXmlObjectSerializer();
            // The bool and int helpers take non-nullable values. Nullable bools and ints in these
            // records bypass them: they are written with ToString and read with
            // ReadElementContentAsNullableBoolean or ReadElementContentAsNullableInt32.
            this.externalSerializer5 = new CheaterBooleanXmlObjectSerializer();
            this.externalSerializer6 = new CheaterInt32XmlObjectSerializer();
            // The enum helper is typed for AssociateCreationType?, and only the two Associate
            // methods reach it.
            this.externalSerializer7 = new EnumSerializer<AssociateCreationType>();
            // The collection serializers take the parent so each list item goes through the same
            // per-type method used for a single value.
            this.internalSerializer8 = new __InternalSerializer8(this);
            // Every helper has to exist before the first SerializeAsync or DeserializeAsync call,
            // because the per-type methods dereference these fields without null checks. Creating
            // them all in the constructor meets that requirement for any instance.
            this.internalSerializer9 = new __InternalSerializer9(this);
            this.internalSerializer10 = new __InternalSerializer10(this);
            this.internalSerializer11 = new __InternalSerializer11(this);
            this.internalSerializer12 = new __InternalSerializer12(this);
            this.internalSerializer13 = new __InternalSerializer13(this);
            // Helpers 13 and 14 handle ObservableCollection properties and the others handle List
            // properties. The collection type in each field has to match the property that its
            // DeserializeAsync result is assigned to.
            this.internalSerializer14 = new __InternalSerializer14(this);
        }
        
        /// <summary>
        /// Handles DateTimeOffset? values. On Job these are DateQueued, DateDictationReceived,
        /// DueDate, AdmitDate and DischargeDate. It also handles MTNotesEntry.LastMTNotesUpdate,
        /// PatientOrder's DateObserved and DateRequested, PatientVisit's AppointmentDate, AdmitDate
        /// and DischargeDate, and Dictation.AppointmentDate.
        /// </summary>
        private IXmlSerializer<DateTimeOffset?> externalSerializer0;
        
        /// <summary>
        /// Handles TimeSpan? values: the Job's DictationLength, DictationIndex,
        /// CorrectionDictationLength, DictationMaxPlaybackPosition, InitialIdleTime,
        /// TotalActiveTime and TotalIdleTime, plus QAFeedbackRating.DictationTime.
        /// </summary>
        private IXmlSerializer<TimeSpan?> externalSerializer1;
        
        /// <summary>
        /// Date-only DateTime? helper used for Job.AppointmentDate and for Patient's
        /// AppointmentDate and Birthdate. PatientVisit and Dictation also have an AppointmentDate,
        /// but theirs go through the offset helper instead.
        /// </summary>
        private IXmlSerializer<DateTime?> externalSerializer2;
        
        /// <summary>
        /// Handles only Job.AppointmentTime. It shares the DateTime? type with the fields on either
        /// side, so a swap between them would still compile; only the text in the element would
        /// change.
        /// </summary>
        private IXmlSerializer<DateTime?> externalSerializer3;
        
        /// <summary>
        /// Full DateTime? helper for the Job's DateDictated and DateCreated. These are the only Job
        /// dates that use neither the offset helper nor the date-only helper.
        /// </summary>
        private IXmlSerializer<DateTime?> externalSerializer4;
        
        /// <summary>
        /// Handles the non-nullable flags: nine on Job (IsDone, HasTranscription,
        /// HasCorrectionDictation, IsLocked, IsMarkedForQA, IsMarkedForClientReview, IsFirstLoad,
        /// IsSplit, WasSplit) and five on Associate (AutoFax, IsPrimary, IsInformal, AddAssociate,
        /// IsPCPForPatient).
        /// </summary>
        private IXmlSerializer<System.Boolean> externalSerializer5;
        
        /// <summary>
        /// Handles the three non-nullable counts on Job: AutoTextCharacters,
        /// TemplateQTVisibleCharacters and TemplateQTNonVisibleCharacters.
        /// </summary>
        private IXmlSerializer<System.Int32> externalSerializer6;
        
        /// <summary>
        /// Reads and writes Associate.AssociateCreationType. No other member in this class uses it.
        /// </summary>
        private IXmlSerializer<AssociateCreationType?> externalSerializer7;
        
        /// <summary>
        /// Reads and writes Job.Associates, the wrapper element around repeated Associate children.
        /// </summary>
        private IXmlSerializer<List<Associate>> internalSerializer8;
        
        /// <summary>
        /// Reads and writes Job.Authenticators, with one Authenticator child per non-null entry.
        /// </summary>
        private IXmlSerializer<List<Authenticator>> internalSerializer9;
        
        /// <summary>
        /// Reads and writes Job.DiscreteDataFields. The wrapper is named after the property, while
        /// each child inside it is named Field.
        /// </summary>
        private IXmlSerializer<List<Field>> internalSerializer10;
        
        /// <summary>
        /// Reads and writes Job.QAFeedbackRatings as repeated QAFeedbackRating children.
        /// </summary>
        private IXmlSerializer<List<QAFeedbackRating>> internalSerializer11;
        
        /// <summary>
        /// Used by the Associate methods, not by Job. It carries Associate.AssociateTypes, whose
        /// Uris become AssociateType text elements.
        /// </summary>
        private IXmlSerializer<List<System.Uri>> internalSerializer12;
        
        /// <summary>
        /// Reads and writes Job.PatientOrders. Its type parameter is ObservableCollection, so the
        /// value it returns can be assigned straight to that property.
        /// </summary>
        private IXmlSerializer<System.Collections.ObjectModel.ObservableCollection<PatientOrder>> internalSerializer13;
        
        /// <summary>
        /// Reads and writes Job.Tags, whose Uris become Tag text elements inside the wrapper.
        /// </summary>
        private IXmlSerializer<System.Collections.ObjectModel.ObservableCollection<System.Uri>> internalSerializer14;
        
        /// <summary>
        /// Writes the Job's attributes first, because XmlWriter accepts attributes only before any
        /// child content. After that come the child elements in a fixed order, and the method ends
        /// by closing the element the caller opened.
        /// </summary>
        async System.Threading.Tasks.Task IXmlSerializer<Job>.SerializeAsync(Job element, XmlWriter xmlWriter) {
            // Declares the Jobs prefix only when no enclosing element has already bound this
            // namespace. This keeps a nested call from repeating the declaration. It has to come
            // before any child element is written.
            if((xmlWriter.LookupPrefix(NAMESPACE_Jobs) == null)) {
                // When this branch runs, it binds the prefix Jobs. Every child written below with
                // NAMESPACE_Jobs then picks up that prefix from scope, giving names such as
                // Jobs:Patient. The nested writers find the binding already in scope and write no
                // declaration of their own.
                xmlWriter.WriteAttributeString("xmlns", "Jobs", null, NAMESPACE_Jobs);
            }
            // Serialize 'LocalId' attribute
            var attribute0 = element.LocalId;
            // LocalId is always written, in Guid format "B": 32 hex digits with hyphens, wrapped
            // in braces. The reader parses it with the same format.
            xmlWriter.WriteAttributeString("LocalId", null, element.LocalId.ToString(@"B"));
            // Serialize 'ParentLocalId' attribute
            var attribute1 = element.ParentLocalId;
            // ParentLocalId is optional. When it is absent the attribute is left out, and reading
            // it back gives null.
            if(element.ParentLocalId.HasValue) {
                // ParentLocalId uses the same B format as LocalId. The reader parses both with
                // TryParseExact in format B. If one side changed format alone, each stored LocalId
                // would reload as Guid.Empty and each ParentLocalId as null.
                xmlWriter.WriteAttributeString("ParentLocalId", null, element.ParentLocalId.Value.ToString(@"B"));
            }
            // Serialize 'AppointmentDate' element
            if(element.AppointmentDate.HasValue) {
                // For helper-written values the start tag is written here, and the helper writes
                // the text and the end tag. The two calls have to stay paired.
                xmlWriter.WriteStartElement("AppointmentDate", NAMESPACE_Jobs);
                // The appointment's date and its time of day are separate Job properties. Each
                // goes to its own element through its own helper, so either can be present without
                // the other.
                await this.externalSerializer2.SerializeAsync(element.AppointmentDate, xmlWriter);
            }
            // Serialize 'AppointmentTime' element
            if(element.AppointmentTime.HasValue) {
                xmlWriter.WriteStartElement("AppointmentTime", NAMESPACE_Jobs);
                await this.externalSerializer3.SerializeAsync(element.AppointmentTime, xmlWriter);
            }
            // Serialize 'EditMediaURL' element
            if ((element.EditMediaURL != null)) {
                // string.Concat turns the value into its string form, and
                // RemoveInvalidXmlCharacters is applied before the text goes to the writer. An
                // empty string is still written, as an empty element.
                xmlWriter.WriteElementString("EditMediaURL", NAMESPACE_Jobs, string.Concat(element.EditMediaURL).RemoveInvalidXmlCharacters());
            }
            // Serialize 'TranscriptionURL' element
            if ((element.TranscriptionURL != null)) {
                // Each URL member is a Uri that the reader rebuilds with ReadElementContentAsUri.
                // The element text is simply the string form from string.Concat after
                // invalid-character removal; no other escaping or encoding is applied here.
                xmlWriter.WriteElementString("TranscriptionURL", NAMESPACE_Jobs, string.Concat(element.TranscriptionURL).RemoveInvalidXmlCharacters());
            }
            // Serialize 'QAProgramURL' element
            if ((element.QAProgramURL != null)) {
                xmlWriter.WriteElementString("QAProgramURL", NAMESPACE_Jobs, string.Concat(element.QAProgramURL).RemoveInvalidXmlCharacters());
            }
            // Serialize 'ClientURL' element
            if ((element.ClientURL != null)) {
                xmlWriter.WriteElementString("ClientURL", NAMESPACE_Jobs, string.Concat(element.ClientURL).RemoveInvalidXmlCharacters());
            }
            // Serialize 'DictationURL' element
            if ((element.DictationURL != null)) {
                xmlWriter.WriteElementString("DictationURL", NAMESPACE_Jobs, string.Concat(element.DictationURL).RemoveInvalidXmlCharacters());
            }
            // Serialize 'CorrectionDictationURL' element
            if ((element.CorrectionDictationURL != null)) {
                xmlWriter.WriteElementString("CorrectionDictationURL", NAMESPACE_Jobs, string.Concat(element.CorrectionDictationURL).RemoveInvalidXmlCharacters());
            }
            // Serialize 'WorkItemHistoryURL' element
            if ((element.WorkItemHistoryURL != null)) {
                xmlWriter.WriteElementString("WorkItemHistoryURL", NAMESPACE_Jobs, string.Concat(element.WorkItemHistoryURL).RemoveInvalidXmlCharacters());
            }
            // Serialize 'RemoteId' element
            if ((element.RemoteId != null)) {
                // RemoteId is also a Uri on the reading side. It is written and read exactly like
                // the URL members above it.
                xmlWriter.WriteElementString("RemoteId", NAMESPACE_Jobs, string.Concat(element.RemoteId).RemoveInvalidXmlCharacters());
            }
            // Serialize 'TranscriptionID' element
            if(element.TranscriptionID.HasValue) {
                // Nullable numbers and flags are written only when they have a value, so a missing
                // element reads back as null.
                xmlWriter.WriteElementString("TranscriptionID", NAMESPACE_Jobs, element.TranscriptionID.Value.ToString());
            }
            // Serialize 'OriginalTranscriptionID' element
            if(element.OriginalTranscriptionID.HasValue) {
                // For example, an OriginalTranscriptionID of 4182 becomes an
                // OriginalTranscriptionID element with text 4182. The same pattern holds for the
                // three sibling IDs around it.
                xmlWriter.WriteElementString("OriginalTranscriptionID", NAMESPACE_Jobs, element.OriginalTranscriptionID.Value.ToString());
            }
            // Serialize 'AppendTranscriptionID' element
            if(element.AppendTranscriptionID.HasValue) {
                xmlWriter.WriteElementString("AppendTranscriptionID", NAMESPACE_Jobs, element.AppendTranscriptionID.Value.ToString());
            }
            // Serialize 'CorrectionTranscriptionID' element
            if(element.CorrectionTranscriptionID.HasValue) {
                xmlWriter.WriteElementString("CorrectionTranscriptionID", NAMESPACE_Jobs, element.CorrectionTranscriptionID.Value.ToString());
            }
            // Serialize 'Author' element
            if ((element.Author != null)) {
                // Author, Client, DocumentType, Location, HeaderConfiguration,
                // HeaderConfigurationURL and PatientLetter are read back as Uris. OrderNumber, the
                // five UserFields and Comments that follow are read back as plain strings. A
                // change to the type of any of them has to be made in both methods.
                xmlWriter.WriteElementString("Author", NAMESPACE_Jobs, string.Concat(element.Author).RemoveInvalidXmlCharacters());
            }
            // Serialize 'Client' element
            if ((element.Client != null)) {
                xmlWriter.WriteElementString("Client", NAMESPACE_Jobs, string.Concat(element.Client).RemoveInvalidXmlCharacters());
            }
            // Serialize 'DocumentType' element
            if ((element.DocumentType != null)) {
                xmlWriter.WriteElementString("DocumentType", NAMESPACE_Jobs, string.Concat(element.DocumentType).RemoveInvalidXmlCharacters());
            }
            // Serialize 'Location' element
            if ((element.Location != null)) {
                xmlWriter.WriteElementString("Location", NAMESPACE_Jobs, string.Concat(element.Location).RemoveInvalidXmlCharacters());
            }
            // Serialize 'HeaderConfiguration' element
            if ((element.HeaderConfiguration != null)) {
                xmlWriter.WriteElementString("HeaderConfiguration", NAMESPACE_Jobs, string.Concat(element.HeaderConfiguration).RemoveInvalidXmlCharacters());
            }
            // Serialize 'HeaderConfigurationURL' element
            if ((element.HeaderConfigurationURL != null)) {
                xmlWriter.WriteElementString("HeaderConfigurationURL", NAMESPACE_Jobs, string.Concat(element.HeaderConfigurationURL).RemoveInvalidXmlCharacters());
            }
            // Serialize 'PatientLetter' element
            if ((element.PatientLetter != null)) {
                xmlWriter.WriteElementString("PatientLetter", NAMESPACE_Jobs, string.Concat(element.PatientLetter).RemoveInvalidXmlCharacters());
            }
            // Serialize 'OrderNumber' element
            if ((element.OrderNumber != null)) {
                // For the string members, the element holds the text returned by
                // RemoveInvalidXmlCharacters. If that call changes a value, the changed form is
                // what reloads, not the original property value.
                xmlWriter.WriteElementString("OrderNumber", NAMESPACE_Jobs, string.Concat(element.OrderNumber).RemoveInvalidXmlCharacters());
            }
            // Serialize 'UserField1' element
            if ((element.UserField1 != null)) {
                xmlWriter.WriteElementString("UserField1", NAMESPACE_Jobs, string.Concat(element.UserField1).RemoveInvalidXmlCharacters());
            }
            // Serialize 'UserField2' element
            if ((element.UserField2 != null)) {
                xmlWriter.WriteElementString("UserField2", NAMESPACE_Jobs, string.Concat(element.UserField2).RemoveInvalidXmlCharacters());
            }
            // Serialize 'UserField3' element
            if ((element.UserField3 != null)) {
                xmlWriter.WriteElementString("UserField3", NAMESPACE_Jobs, string.Concat(element.UserField3).RemoveInvalidXmlCharacters());
            }
            // Serialize 'UserField4' element
            if ((element.UserField4 != null)) {
                xmlWriter.WriteElementString("UserField4", NAMESPACE_Jobs, string.Concat(element.UserField4).RemoveInvalidXmlCharacters());
            }
            // Serialize 'UserField5' element
            if ((element.UserField5 != null)) {
                xmlWriter.WriteElementString("UserField5", NAMESPACE_Jobs, string.Concat(element.UserField5).RemoveInvalidXmlCharacters());
            }
            // Serialize 'Comments' element
            if ((element.Comments != null)) {
                xmlWriter.WriteElementString("Comments", NAMESPACE_Jobs, string.Concat(element.Comments).RemoveInvalidXmlCharacters());
            }
            // Serialize 'DateDictated' element
            if(element.DateDictated.HasValue) {
                xmlWriter.WriteStartElement("DateDictated", NAMESPACE_Jobs);
                // DateDictated and DateCreated use the full DateTime helper. DateQueued,
                // DateDictationReceived and DueDate below use the offset helper. The reader
                // chooses the same helper for each element name, so the pairing must stay
                // identical on both sides.
                await this.externalSerializer4.SerializeAsync(element.DateDictated, xmlWriter);
            }
            // Serialize 'DictationLength' element
            if(element.DictationLength.HasValue) {
                xmlWriter.WriteStartElement("DictationLength", NAMESPACE_Jobs);
                // The four dictation positions and lengths share the TimeSpan helper with the
                // three idle and active times further down. A change to that helper's format
                // affects all seven.
                await this.externalSerializer1.SerializeAsync(element.DictationLength, xmlWriter);
            }
            // Serialize 'DictationIndex' element
            if(element.DictationIndex.HasValue) {
                xmlWriter.WriteStartElement("DictationIndex", NAMESPACE_Jobs);
                await this.externalSerializer1.SerializeAsync(element.DictationIndex, xmlWriter);
            }
            // Serialize 'CorrectionDictationLength' element
            if(element.CorrectionDictationLength.HasValue) {
                xmlWriter.WriteStartElement("CorrectionDictationLength", NAMESPACE_Jobs);
                await this.externalSerializer1.SerializeAsync(element.CorrectionDictationLength, xmlWriter);
            }
            // Serialize 'DictationMaxPlaybackPosition' element
            if(element.DictationMaxPlaybackPosition.HasValue) {
                xmlWriter.WriteStartElement("DictationMaxPlaybackPosition", NAMESPACE_Jobs);
                await this.externalSerializer1.SerializeAsync(element.DictationMaxPlaybackPosition, xmlWriter);
            }
            // Serialize 'Priority' element
            if(element.Priority.HasValue) {
                // Priority is written with Int32.ToString, so a Priority of 2 becomes a Priority
                // element with text 2. The reader parses it with
                // ReadElementContentAsNullableInt32.
                xmlWriter.WriteElementString("Priority", NAMESPACE_Jobs, element.Priority.Value.ToString());
            }
            // Serialize 'DateQueued' element
            if(element.DateQueued.HasValue) {
                xmlWriter.WriteStartElement("DateQueued", NAMESPACE_Jobs);
                // DateQueued is the first of three consecutive Job dates that go through the
                // offset helper rather than the full DateTime helper used just above for
                // DateDictated.
                await this.externalSerializer0.SerializeAsync(element.DateQueued, xmlWriter);
            }
            // Serialize 'DateDictationReceived' element
            if(element.DateDictationReceived.HasValue) {
                xmlWriter.WriteStartElement("DateDictationReceived", NAMESPACE_Jobs);
                await this.externalSerializer0.SerializeAsync(element.DateDictationReceived, xmlWriter);
            }
            // Serialize 'DateCreated' element
            if(element.DateCreated.HasValue) {
                xmlWriter.WriteStartElement("DateCreated", NAMESPACE_Jobs);
                await this.externalSerializer4.SerializeAsync(element.DateCreated, xmlWriter);
            }
            // Serialize 'DueDate' element
            if(element.DueDate.HasValue) {
                xmlWriter.WriteStartElement("DueDate", NAMESPACE_Jobs);
                await this.externalSerializer0.SerializeAsync(element.DueDate, xmlWriter);
            }
            // Serialize 'WorkflowOverride' element
            if ((element.WorkflowOverride != null)) {
                // WorkflowOverride and TranscriptionContentType are read back as Uris. The two
                // media types that follow are read back as plain strings, although all four are
                // written the same way here.
                xmlWriter.WriteElementString("WorkflowOverride", NAMESPACE_Jobs, string.Concat(element.WorkflowOverride).RemoveInvalidXmlCharacters());
            }
            // Serialize 'TranscriptionContentType' element
            if ((element.TranscriptionContentType != null)) {
                xmlWriter.WriteElementString("TranscriptionContentType", NAMESPACE_Jobs, string.Concat(element.TranscriptionContentType).RemoveInvalidXmlCharacters());
            }
            // Serialize 'DictationMediaType' element
            if ((element.DictationMediaType != null)) {
                xmlWriter.WriteElementString("DictationMediaType", NAMESPACE_Jobs, string.Concat(element.DictationMediaType).RemoveInvalidXmlCharacters());
            }
            // Serialize 'CorrectionDictationMediaType' element
            if ((element.CorrectionDictationMediaType != null)) {
                xmlWriter.WriteElementString("CorrectionDictationMediaType", NAMESPACE_Jobs, string.Concat(element.CorrectionDictationMediaType).RemoveInvalidXmlCharacters());
            }
            // Serialize 'IsModified' element
            if(element.IsModified.HasValue) {
                // bool.ToString gives True or False, so IsModified set to true is written as an
                // IsModified element with text True. The reader passes that text to
                // ReadElementContentAsNullableBoolean.
                xmlWriter.WriteElementString("IsModified", NAMESPACE_Jobs, element.IsModified.Value.ToString());
            }
            // Serialize 'IsDone' element
            var elementValue0 = element.IsDone;
            // The non-nullable flags and counts are always written, even at their default value,
            // so the reader gets an explicit value for each one.
            xmlWriter.WriteStartElement("IsDone", NAMESPACE_Jobs);
            // IsModified is written with ToString, but IsDone and the other non-nullable flags go
            // through the bool helper. That helper writes the text and the closing tag after the
            // start tag opened just above.
            await this.externalSerializer5.SerializeAsync(element.IsDone, xmlWriter);
            // Serialize 'HasTranscription' element
            var elementValue1 = element.HasTranscription;
            xmlWriter.WriteStartElement("HasTranscription", NAMESPACE_Jobs);
            await this.externalSerializer5.SerializeAsync(element.HasTranscription, xmlWriter);
            // Serialize 'HasCorrectionDictation' element
            var elementValue2 = element.HasCorrectionDictation;
            xmlWriter.WriteStartElement("HasCorrectionDictation", NAMESPACE_Jobs);
            await this.externalSerializer5.SerializeAsync(element.HasCorrectionDictation, xmlWriter);
            // Serialize 'IsLocked' element
            var elementValue3 = element.IsLocked;
            xmlWriter.WriteStartElement("IsLocked", NAMESPACE_Jobs);
            await this.externalSerializer5.SerializeAsync(element.IsLocked, xmlWriter);
            // Serialize 'IsMarkedForQA' element
            var elementValue4 = element.IsMarkedForQA;
            xmlWriter.WriteStartElement("IsMarkedForQA", NAMESPACE_Jobs);
            await this.externalSerializer5.SerializeAsync(element.IsMarkedForQA, xmlWriter);
            // Serialize 'IsMarkedForClientReview' element
            var elementValue5 = element.IsMarkedForClientReview;
            xmlWriter.WriteStartElement("IsMarkedForClientReview", NAMESPACE_Jobs);
            await this.externalSerializer5.SerializeAsync(element.IsMarkedForClientReview, xmlWriter);
            // Serialize 'IsFirstLoad' element
            var elementValue6 = element.IsFirstLoad;
            xmlWriter.WriteStartElement("IsFirstLoad", NAMESPACE_Jobs);
            await this.externalSerializer5.SerializeAsync(element.IsFirstLoad, xmlWriter);
            // Serialize 'AutoTextCharacters' element
            var elementValue7 = element.AutoTextCharacters;
            xmlWriter.WriteStartElement("AutoTextCharacters", NAMESPACE_Jobs);
            // AutoTextCharacters and the two template counts use the int helper. A count of 0
            // still produces an element, whereas a null TranscriptionID produces none.
            await this.externalSerializer6.SerializeAsync(element.AutoTextCharacters, xmlWriter);
            // Serialize 'TemplateQTVisibleCharacters' element
            var elementValue8 = element.TemplateQTVisibleCharacters;
            xmlWriter.WriteStartElement("TemplateQTVisibleCharacters", NAMESPACE_Jobs);
            await this.externalSerializer6.SerializeAsync(element.TemplateQTVisibleCharacters, xmlWriter);
            // Serialize 'TemplateQTNonVisibleCharacters' element
            var elementValue9 = element.TemplateQTNonVisibleCharacters;
            xmlWriter.WriteStartElement("TemplateQTNonVisibleCharacters", NAMESPACE_Jobs);
            await this.externalSerializer6.SerializeAsync(element.TemplateQTNonVisibleCharacters, xmlWriter);
            // Serialize 'TrainingProgram' element
            if ((element.TrainingProgram != null)) {
                // TrainingProgram and TrainingLesson are written as text and read back as Uris.
                xmlWriter.WriteElementString("TrainingProgram", NAMESPACE_Jobs, string.Concat(element.TrainingProgram).RemoveInvalidXmlCharacters());
            }
            // Serialize 'TrainingLesson' element
            if ((element.TrainingLesson != null)) {
                xmlWriter.WriteElementString("TrainingLesson", NAMESPACE_Jobs, string.Concat(element.TrainingLesson).RemoveInvalidXmlCharacters());
            }
            // Serialize 'IsSplit' element
            var elementValue10 = element.IsSplit;
            xmlWriter.WriteStartElement("IsSplit", NAMESPACE_Jobs);
            await this.externalSerializer5.SerializeAsync(element.IsSplit, xmlWriter);
            // Serialize 'WasSplit' element
            var elementValue11 = element.WasSplit;
            xmlWriter.WriteStartElement("WasSplit", NAMESPACE_Jobs);
            await this.externalSerializer5.SerializeAsync(element.WasSplit, xmlWriter);
            // Serialize 'WorkItemRevisionHistoryInitials' element
            if ((element.RevisionHistoryInitials != null)) {
                // The element name WorkItemRevisionHistoryInitials differs from the property
                // RevisionHistoryInitials, and the string below follows the same pattern. The
                // reader maps these element names back to the properties, so renaming an element
                // on one side only drops the value on reload.
                xmlWriter.WriteElementString("WorkItemRevisionHistoryInitials", NAMESPACE_Jobs, string.Concat(element.RevisionHistoryInitials).RemoveInvalidXmlCharacters());
            }
            // Serialize 'WorkItemRevisionHistoryString' element
            if ((element.RevisionHistoryString != null)) {
                xmlWriter.WriteElementString("WorkItemRevisionHistoryString", NAMESPACE_Jobs, string.Concat(element.RevisionHistoryString).RemoveInvalidXmlCharacters());
            }
            // Serialize 'InitialIdleTime' element
            if(element.InitialIdleTime.HasValue) {
                xmlWriter.WriteStartElement("InitialIdleTime", NAMESPACE_Jobs);
                // InitialIdleTime, TotalActiveTime and TotalIdleTime are nullable durations. Each
                // is written only when set, using the same TimeSpan helper as the dictation
                // lengths above.
                await this.externalSerializer1.SerializeAsync(element.InitialIdleTime, xmlWriter);
            }
            // Serialize 'TotalActiveTime' element
            if(element.TotalActiveTime.HasValue) {
                xmlWriter.WriteStartElement("TotalActiveTime", NAMESPACE_Jobs);
                await this.externalSerializer1.SerializeAsync(element.TotalActiveTime, xmlWriter);
            }
            // Serialize 'TotalIdleTime' element
            if(element.TotalIdleTime.HasValue) {
                xmlWriter.WriteStartElement("TotalIdleTime", NAMESPACE_Jobs);
                await this.externalSerializer1.SerializeAsync(element.TotalIdleTime, xmlWriter);
            }
            // Serialize 'AudioPlayed' element
            if(element.AudioPlayed.HasValue) {
                // AudioPlayed and AudioPlayedFully are nullable flags. They are written with
                // bool.ToString as True or False, not through the bool helper.
                xmlWriter.WriteElementString("AudioPlayed", NAMESPACE_Jobs, element.AudioPlayed.Value.ToString());
            }
            // Serialize 'AudioPlayedFully' element
            if(element.AudioPlayedFully.HasValue) {
                xmlWriter.WriteElementString("AudioPlayedFully", NAMESPACE_Jobs, element.AudioPlayedFully.Value.ToString());
            }
            // Serialize 'Patient' element
            if ((element.Patient != null)) {
                // Nested objects open their element here. The nested serializer writes the content
                // and closes the element.
                xmlWriter.WriteStartElement("Patient", NAMESPACE_Jobs);
                // The per-type methods are explicit interface implementations, so they can be
                // reached only through a cast to the matching IXmlSerializer interface. The cast
                // is what selects the Patient method instead of another type's method.
                await ((IXmlSerializer<Patient>)this).SerializeAsync(element.Patient, xmlWriter);
            }
            // Serialize 'PoolSettings' element
            if ((element.PoolSettings != null)) {
                xmlWriter.WriteStartElement("PoolSettings", NAMESPACE_Jobs);
                // PoolSettings, MTNotesEntry and QARatingSettings are nested objects, each written
                // by its own method in this class. Each of those methods closes the element opened
                // just before the call.
                await ((IXmlSerializer<PoolSettings>)this).SerializeAsync(element.PoolSettings, xmlWriter);
            }
            // Serialize 'MTNotesEntry' element
            if ((element.MTNotesEntry != null)) {
                xmlWriter.WriteStartElement("MTNotesEntry", NAMESPACE_Jobs);
                await ((IXmlSerializer<MTNotesEntry>)this).SerializeAsync(element.MTNotesEntry, xmlWriter);
            }
            // Serialize 'QARatingSettings' element
            if ((element.QARatingSettings != null)) {
                xmlWriter.WriteStartElement("QARatingSettings", NAMESPACE_Jobs);
                await ((IXmlSerializer<QARatingSettings>)this).SerializeAsync(element.QARatingSettings, xmlWriter);
            }
            // Serialize 'Tags' element
            if ((element.Tags != null)) {
                // For a collection, the wrapper element is opened here. The collection serializer
                // writes one child per non-null item and then closes the wrapper. An empty
                // collection is written as an empty wrapper, which reads back as an empty
                // collection rather than null.
                xmlWriter.WriteStartElement("Tags", NAMESPACE_Jobs);
                await this.internalSerializer14.SerializeAsync(element.Tags, xmlWriter);
            }
            // Serialize 'Authenticators' element
            if ((element.Authenticators != null)) {
                xmlWriter.WriteStartElement("Authenticators", NAMESPACE_Jobs);
                await this.internalSerializer9.SerializeAsync(element.Authenticators, xmlWriter);
            }
            // Serialize 'Associates' element
            if ((element.Associates != null)) {
                xmlWriter.WriteStartElement("Associates", NAMESPACE_Jobs);
                // The reader matches each child by name and does not depend on their order. The
                // fixed order here only decides how the output is laid out.
                await this.internalSerializer8.SerializeAsync(element.Associates, xmlWriter);
            }
            // Serialize 'DiscreteDataFields' element
            if ((element.DiscreteDataFields != null)) {
                xmlWriter.WriteStartElement("DiscreteDataFields", NAMESPACE_Jobs);
                // The wrapper is named DiscreteDataFields after the property, while each entry
                // inside it is written as a Field element.
                await this.internalSerializer10.SerializeAsync(element.DiscreteDataFields, xmlWriter);
            }
            // Serialize 'QAFeedbackRatings' element
            if ((element.QAFeedbackRatings != null)) {
                xmlWriter.WriteStartElement("QAFeedbackRatings", NAMESPACE_Jobs);
                await this.internalSerializer11.SerializeAsync(element.QAFeedbackRatings, xmlWriter);
            }
            // Serialize 'PatientVisit' element
            if ((element.PatientVisit != null)) {
                xmlWriter.WriteStartElement("PatientVisit", NAMESPACE_Jobs);
                // PatientVisit is a nested object with its own child elements. By contrast, each
                // PatientOrder in the next collection stores its Patient as a text reference.
                await ((IXmlSerializer<PatientVisit>)this).SerializeAsync(element.PatientVisit, xmlWriter);
            }
            // Serialize 'PatientOrders' element
            if ((element.PatientOrders != null)) {
                xmlWriter.WriteStartElement("PatientOrders", NAMESPACE_Jobs);
                // PatientOrders is an ObservableCollection. Its helper writes one PatientOrder
                // child per non-null entry and then closes this wrapper.
                await this.internalSerializer13.SerializeAsync(element.PatientOrders, xmlWriter);
            }
            // Serialize 'Description' element
            if ((element.Description != null)) {
                xmlWriter.WriteElementString("Description", NAMESPACE_Jobs, string.Concat(element.Description).RemoveInvalidXmlCharacters());
            }
            // Serialize 'AdmitDate' element
            if(element.AdmitDate.HasValue) {
                xmlWriter.WriteStartElement("AdmitDate", NAMESPACE_Jobs);
                // These Job-level AdmitDate and DischargeDate values are separate from the ones
                // inside PatientVisit. Each set is written and read independently, so the two can
                // differ in a stored file.
                await this.externalSerializer0.SerializeAsync(element.AdmitDate, xmlWriter);
            }
            // Serialize 'DischargeDate' element
            if(element.DischargeDate.HasValue) {
                xmlWriter.WriteStartElement("DischargeDate", NAMESPACE_Jobs);
                await this.externalSerializer0.SerializeAsync(element.DischargeDate, xmlWriter);
            }
            // Serialize 'AccountNumber' element
            if ((element.AccountNumber != null)) {
                xmlWriter.WriteElementString("AccountNumber", NAMESPACE_Jobs, string.Concat(element.AccountNumber).RemoveInvalidXmlCharacters());
            }
            // Serialize 'Bed' element
            if ((element.Bed != null)) {
                xmlWriter.WriteElementString("Bed", NAMESPACE_Jobs, string.Concat(element.Bed).RemoveInvalidXmlCharacters());
            }
            // Serialize 'Floor' element
            if ((element.Floor != null)) {
                xmlWriter.WriteElementString("Floor", NAMESPACE_Jobs, string.Concat(element.Floor).RemoveInvalidXmlCharacters());
            }
            // Serialize 'PatientLocation' element
            if ((element.PatientLocation != null)) {
                xmlWriter.WriteElementString("PatientLocation", NAMESPACE_Jobs, string.Concat(element.PatientLocation).RemoveInvalidXmlCharacters());
            }
            // Serialize 'Dictation' element
            if ((element.Dictation != null)) {
                xmlWriter.WriteStartElement("Dictation", NAMESPACE_Jobs);
                // Dictation is the last child. The end call that follows closes the Job element
                // itself, so any new member has to be written before that call.
                await ((IXmlSerializer<Dictation>)this).SerializeAsync(element.Dictation, xmlWriter);
            }
            // Closes the Job element the caller opened.
            xmlWriter.WriteEndElement();
        }
        
        /// <summary>
        /// Builds a Job from the element at the reader's position. Unknown or foreign-namespace
        /// children are skipped. If an element repeats, the last one wins.
        /// </summary>
        async System.Threading.Tasks.Task<Job> IXmlSerializer<Job>.DeserializeAsync(XmlReader xmlReader) {
            // Starts from whatever new Job() sets. Each recognized child overwrites one property,
            // and a property whose element is absent keeps that default.
            Job data = new Job();
            // The reader has to be on an element start. IsStartElement first moves past any
            // whitespace or comments. Anything else is a caller error.
            if(!xmlReader.IsStartElement()) {
                // A reader left on an end tag or at end of input fails here before anything is
                // read or changed.
                throw new InvalidOperationException();
            }
            // Walks the attributes. Only attributes with no namespace are considered, so namespace
            // declarations and other qualified attributes are ignored.
            if(((xmlReader.AttributeCount != 0) 
                        && xmlReader.MoveToFirstAttribute())) {
                do {
                    switch (xmlReader.NamespaceURI) {
                        case "":
                            switch (xmlReader.LocalName) {
                                // ReadContentAsString on an attribute node returns that
                                // attribute's value. The do-while loop then calls
                                // MoveToNextAttribute until it returns false.
                                case "LocalId":
                                    // An unparsable LocalId becomes Guid.Empty instead of
                                    // throwing, so one damaged attribute does not lose the whole
                                    // job.
                                    if(Guid.TryParseExact(xmlReader.ReadContentAsString(), @"B", out var success0)) {
                                        data.LocalId = success0;
                                    } else 
                                        data.LocalId = Guid.Empty;
                                    break;
                                case "ParentLocalId":
                                    // An unparsable ParentLocalId becomes null, the same result as
                                    // when the attribute is missing.
                                    if(Guid.TryParseExact(xmlReader.ReadContentAsString(), @"B", out var success1)) {
                                        // A valid B-format value becomes the parent's identifier.
                                        // The null branch below makes a damaged value look the
                                        // same as an absent one.
                                        data.ParentLocalId = success1;
                                    } else 
                                        data.ParentLocalId = null;
                                    break;
                            }
                            break;
                    }
                } while (xmlReader.MoveToNextAttribute());
                // Moves back to the element from its attributes. IsEmptyElement and Read below
                // depend on being positioned on the element itself.
                xmlReader.MoveToElement();
            }
            // Captured before Read, because after Read the reader is no longer on this element. A
            // self-closing <Job/> has no end tag to consume.
            var subtreeIsNil = xmlReader.IsEmptyElement;
            // An empty element, or the end of input, returns a Job with only its attributes set.
            if((!xmlReader.Read() || subtreeIsNil)) {
                // Read is evaluated before the empty check, so a self-closing Job element is
                // consumed before the method returns. The caller's reader is then already past it,
                // as the contract requires.
                return data;
            }
            // Each pass is on the next child node. Every branch either consumes that node or
            // returns, so the loop always advances.
            while (true) {
                // Dispatch runs three switches deep: node type, then namespace, then local name. A
                // continue at any depth restarts the while loop. The break after the name switch
                // leaves the namespace switch and falls through to the skip.
                switch (xmlReader.NodeType) {
                    case XmlNodeType.Element:
                        switch (xmlReader.NamespaceURI) {
                            case NAMESPACE_Jobs:
                                switch (xmlReader.LocalName) {
                                    case "AppointmentDate":
                                        data.AppointmentDate = await this.externalSerializer2.DeserializeAsync(xmlReader);
                                        // continue without Skip, because the read call has already
                                        // moved the reader past this element.
                                        continue;
                                    case "AppointmentTime":
                                        data.AppointmentTime = await this.externalSerializer3.DeserializeAsync(xmlReader);
                                        continue;
                                    case "EditMediaURL":
                                        // A URI element is read as text and turned into a Uri, so
                                        // it must hold text only.
                                        data.EditMediaURL = xmlReader.ReadElementContentAsUri();
                                        continue;
                                    case "TranscriptionURL":
                                        data.TranscriptionURL = xmlReader.ReadElementContentAsUri();
                                        continue;
                                    case "QAProgramURL":
                                        data.QAProgramURL = xmlReader.ReadElementContentAsUri();
                                        continue;
                                    case "ClientURL":
                                        data.ClientURL = xmlReader.ReadElementContentAsUri();
                                        continue;
                                    case "DictationURL":
                                        data.DictationURL = xmlReader.ReadElementContentAsUri();
                                        continue;
                                    case "CorrectionDictationURL":
                                        data.CorrectionDictationURL = xmlReader.ReadElementContentAsUri();
                                        continue;
                                    case "WorkItemHistoryURL":
                                        data.WorkItemHistoryURL = xmlReader.ReadElementContentAsUri();
                                        continue;
                                    case "RemoteId":
                                        // RemoteId is parsed as a Uri, the same way as the URL
                                        // members before it.
                                        data.RemoteId = xmlReader.ReadElementContentAsUri();
                                        continue;
                                    case "TranscriptionID":
                                        // TranscriptionID and its three siblings use
                                        // ReadElementContentAsNullableInt32. Like every
                                        // ReadElementContentAs call, it consumes the whole
                                        // element, which is why the branch ends in continue with
                                        // no skip.
                                        data.TranscriptionID = xmlReader.ReadElementContentAsNullableInt32();
                                        continue;
                                    case "OriginalTranscriptionID":
                                        data.OriginalTranscriptionID = xmlReader.ReadElementContentAsNullableInt32();
                                        continue;
                                    case "AppendTranscriptionID":
                                        data.AppendTranscriptionID = xmlReader.ReadElementContentAsNullableInt32();
                                        continue;
                                    case "CorrectionTranscriptionID":
                                        data.CorrectionTranscriptionID = xmlReader.ReadElementContentAsNullableInt32();
                                        continue;
                                    case "Author":
                                        // Author is rebuilt as a Uri from the string form that the
                                        // writer produced.
                                        data.Author = xmlReader.ReadElementContentAsUri();
                                        continue;
                                    case "Client":
                                        data.Client = xmlReader.ReadElementContentAsUri();
                                        continue;
                                    case "DocumentType":
                                        data.DocumentType = xmlReader.ReadElementContentAsUri();
                                        continue;
                                    case "Location":
                                        data.Location = xmlReader.ReadElementContentAsUri();
                                        continue;
                                    case "HeaderConfiguration":
                                        data.HeaderConfiguration = xmlReader.ReadElementContentAsUri();
                                        continue;
                                    case "HeaderConfigurationURL":
                                        data.HeaderConfigurationURL = xmlReader.ReadElementContentAsUri();
                                        continue;
                                    case "PatientLetter":
                                        data.PatientLetter = xmlReader.ReadElementContentAsUri();
                                        continue;
                                    case "OrderNumber":
                                        // OrderNumber and the members through Comments use
                                        // ReadElementContentAsString. An empty element gives an
                                        // empty string, not null. A child element nested inside
                                        // makes that call throw XmlException, which ends the whole
                                        // Job read.
                                        data.OrderNumber = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "UserField1":
                                        data.UserField1 = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "UserField2":
                                        data.UserField2 = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "UserField3":
                                        data.UserField3 = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "UserField4":
                                        data.UserField4 = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "UserField5":
                                        data.UserField5 = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "Comments":
                                        data.Comments = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "DateDictated":
                                        // DateDictated is read through the full DateTime helper,
                                        // which is the same helper the writer used for it.
                                        data.DateDictated = await this.externalSerializer4.DeserializeAsync(xmlReader);
                                        continue;
                                    case "DictationLength":
                                        data.DictationLength = await this.externalSerializer1.DeserializeAsync(xmlReader);
                                        continue;
                                    case "DictationIndex":
                                        data.DictationIndex = await this.externalSerializer1.DeserializeAsync(xmlReader);
                                        continue;
                                    case "CorrectionDictationLength":
                                        data.CorrectionDictationLength = await this.externalSerializer1.DeserializeAsync(xmlReader);
                                        continue;
                                    case "DictationMaxPlaybackPosition":
                                        data.DictationMaxPlaybackPosition = await this.externalSerializer1.DeserializeAsync(xmlReader);
                                        continue;
                                    case "Priority":
                                        // Priority is a nullable int, read the same way as the
                                        // transcription IDs.
                                        data.Priority = xmlReader.ReadElementContentAsNullableInt32();
                                        continue;
                                    case "DateQueued":
                                        data.DateQueued = await this.externalSerializer0.DeserializeAsync(xmlReader);
                                        continue;
                                    case "DateDictationReceived":
                                        data.DateDictationReceived = await this.externalSerializer0.DeserializeAsync(xmlReader);
                                        continue;
                                    case "DateCreated":
                                        data.DateCreated = await this.externalSerializer4.DeserializeAsync(xmlReader);
                                        continue;
                                    case "DueDate":
                                        data.DueDate = await this.externalSerializer0.DeserializeAsync(xmlReader);
                                        continue;
                                    case "WorkflowOverride":
                                        data.WorkflowOverride = xmlReader.ReadElementContentAsUri();
                                        continue;
                                    case "TranscriptionContentType":
                                        data.TranscriptionContentType = xmlReader.ReadElementContentAsUri();
                                        continue;
                                    case "DictationMediaType":
                                        data.DictationMediaType = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "CorrectionDictationMediaType":
                                        data.CorrectionDictationMediaType = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "IsModified":
                                        // IsModified is read with
                                        // ReadElementContentAsNullableBoolean. IsDone below goes
                                        // through the bool helper instead. Each is read the same
                                        // way it was written.
                                        data.IsModified = xmlReader.ReadElementContentAsNullableBoolean();
                                        continue;
                                    case "IsDone":
                                        // IsDone and the other non-nullable flags are assigned
                                        // only when their element is present. A file without
                                        // IsDone leaves whatever value new Job() set.
                                        data.IsDone = await this.externalSerializer5.DeserializeAsync(xmlReader);
                                        continue;
                                    case "HasTranscription":
                                        data.HasTranscription = await this.externalSerializer5.DeserializeAsync(xmlReader);
                                        continue;
                                    case "HasCorrectionDictation":
                                        data.HasCorrectionDictation = await this.externalSerializer5.DeserializeAsync(xmlReader);
                                        continue;
                                    case "IsLocked":
                                        data.IsLocked = await this.externalSerializer5.DeserializeAsync(xmlReader);
                                        continue;
                                    case "IsMarkedForQA":
                                        data.IsMarkedForQA = await this.externalSerializer5.DeserializeAsync(xmlReader);
                                        continue;
                                    case "IsMarkedForClientReview":
                                        data.IsMarkedForClientReview = await this.externalSerializer5.DeserializeAsync(xmlReader);
                                        continue;
                                    case "IsFirstLoad":
                                        data.IsFirstLoad = await this.externalSerializer5.DeserializeAsync(xmlReader);
                                        continue;
                                    case "AutoTextCharacters":
                                        // The three counts are read through the same int helper
                                        // instance the writer used.
                                        data.AutoTextCharacters = await this.externalSerializer6.DeserializeAsync(xmlReader);
                                        continue;
                                    case "TemplateQTVisibleCharacters":
                                        data.TemplateQTVisibleCharacters = await this.externalSerializer6.DeserializeAsync(xmlReader);
                                        continue;
                                    case "TemplateQTNonVisibleCharacters":
                                        data.TemplateQTNonVisibleCharacters = await this.externalSerializer6.DeserializeAsync(xmlReader);
                                        continue;
                                    case "TrainingProgram":
                                        data.TrainingProgram = xmlReader.ReadElementContentAsUri();
                                        continue;
                                    case "TrainingLesson":
                                        data.TrainingLesson = xmlReader.ReadElementContentAsUri();
                                        continue;
                                    case "IsSplit":
                                        data.IsSplit = await this.externalSerializer5.DeserializeAsync(xmlReader);
                                        continue;
                                    case "WasSplit":
                                        data.WasSplit = await this.externalSerializer5.DeserializeAsync(xmlReader);
                                        continue;
                                    case "WorkItemRevisionHistoryInitials":
                                        // Here the WorkItemRevisionHistoryInitials element is
                                        // mapped back to RevisionHistoryInitials. The next case
                                        // maps WorkItemRevisionHistoryString to
                                        // RevisionHistoryString.
                                        data.RevisionHistoryInitials = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "WorkItemRevisionHistoryString":
                                        data.RevisionHistoryString = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "InitialIdleTime":
                                        data.InitialIdleTime = await this.externalSerializer1.DeserializeAsync(xmlReader);
                                        continue;
                                    case "TotalActiveTime":
                                        data.TotalActiveTime = await this.externalSerializer1.DeserializeAsync(xmlReader);
                                        continue;
                                    case "TotalIdleTime":
                                        data.TotalIdleTime = await this.externalSerializer1.DeserializeAsync(xmlReader);
                                        continue;
                                    case "AudioPlayed":
                                        // AudioPlayed and AudioPlayedFully are nullable flags read
                                        // with ReadElementContentAsNullableBoolean.
                                        data.AudioPlayed = xmlReader.ReadElementContentAsNullableBoolean();
                                        continue;
                                    case "AudioPlayedFully":
                                        data.AudioPlayedFully = xmlReader.ReadElementContentAsNullableBoolean();
                                        continue;
                                    case "Patient":
                                        // The reader is on the Patient start tag, which is what
                                        // the nested reader requires. The nested reader returns
                                        // only after the Patient end tag, so no skip follows.
                                        data.Patient = await ((IXmlSerializer<Patient>)this).DeserializeAsync(xmlReader);
                                        continue;
                                    case "PoolSettings":
                                        data.PoolSettings = await ((IXmlSerializer<PoolSettings>)this).DeserializeAsync(xmlReader);
                                        continue;
                                    case "MTNotesEntry":
                                        data.MTNotesEntry = await ((IXmlSerializer<MTNotesEntry>)this).DeserializeAsync(xmlReader);
                                        continue;
                                    case "QARatingSettings":
                                        data.QARatingSettings = await ((IXmlSerializer<QARatingSettings>)this).DeserializeAsync(xmlReader);
                                        continue;
                                    case "Tags":
                                        // An empty Tags wrapper gives an empty collection. A
                                        // missing Tags element leaves the property as new Job()
                                        // set it.
                                        data.Tags = await this.internalSerializer14.DeserializeAsync(xmlReader);
                                        continue;
                                    case "Authenticators":
                                        data.Authenticators = await this.internalSerializer9.DeserializeAsync(xmlReader);
                                        continue;
                                    case "Associates":
                                        data.Associates = await this.internalSerializer8.DeserializeAsync(xmlReader);
                                        continue;
                                    case "DiscreteDataFields":
                                        // Entries come back in document order, and each one is
                                        // built by the parent's Field reader.
                                        data.DiscreteDataFields = await this.internalSerializer10.DeserializeAsync(xmlReader);
                                        continue;
                                    case "QAFeedbackRatings":
                                        data.QAFeedbackRatings = await this.internalSerializer11.DeserializeAsync(xmlReader);
                                        continue;
                                    case "PatientVisit":
                                        data.PatientVisit = await ((IXmlSerializer<PatientVisit>)this).DeserializeAsync(xmlReader);
                                        continue;
                                    case "PatientOrders":
                                        // The helper returns a new ObservableCollection, which
                                        // replaces whatever collection new Job() put in
                                        // PatientOrders.
                                        data.PatientOrders = await this.internalSerializer13.DeserializeAsync(xmlReader);
                                        continue;
                                    case "Description":
                                        // Description, AccountNumber, Bed, Floor and
                                        // PatientLocation are plain strings at Job level.
                                        data.Description = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "AdmitDate":
                                        data.AdmitDate = await this.externalSerializer0.DeserializeAsync(xmlReader);
                                        continue;
                                    case "DischargeDate":
                                        data.DischargeDate = await this.externalSerializer0.DeserializeAsync(xmlReader);
                                        continue;
                                    case "AccountNumber":
                                        data.AccountNumber = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "Bed":
                                        data.Bed = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "Floor":
                                        data.Floor = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "PatientLocation":
                                        data.PatientLocation = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "Dictation":
                                        // Dictation is built by the parent's Dictation reader,
                                        // which consumes everything through its end tag.
                                        data.Dictation = await ((IXmlSerializer<Dictation>)this).DeserializeAsync(xmlReader);
                                        continue;
                                }
                                // This break is reached only for a Jobs-namespace element whose
                                // name has no case. It leaves the namespace switch so that the
                                // skip below discards the element.
                                break;
                        }
                        // Reached for a child outside NAMESPACE_Jobs or with an unknown name. The
                        // whole subtree is skipped, which lets newer files load in this code.
                        await xmlReader.SkipAsync();
                        // SkipAsync, like every async call on the reader, needs a reader created
                        // with async support. A reader set up without it throws
                        // InvalidOperationException at such a call.
                        continue;
                    // The end tag of this Job. Consuming it leaves the parent's reader on the next
                    // sibling.
                    case XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        // The finished Job leaves the method only from here or from the
                        // empty-element check. Any other exit from the loop is an exception.
                        return data;
                }
                // Text, whitespace, comments and processing instructions between children are
                // dropped.
                await xmlReader.SkipAsync();
            }
        }
        
        /// <summary>
        /// Writes an Associate's child elements and closes the element opened by the caller, which
        /// is the list serializer or another caller.
        /// </summary>
        async System.Threading.Tasks.Task IXmlSerializer<Associate>.SerializeAsync(Associate element, XmlWriter xmlWriter) {
            // When the list helper or another caller has just opened the Associate element with
            // NAMESPACE_Jobs, the lookup finds the namespace and writes nothing. The declaration
            // appears only where the namespace is not yet bound.
            if((xmlWriter.LookupPrefix(NAMESPACE_Jobs) == null)) {
                xmlWriter.WriteAttributeString("xmlns", "Jobs", null, NAMESPACE_Jobs);
            }
            // Serialize 'LastName' element
            if ((element.LastName != null)) {
                // Names, contact details and address lines are written only when non-null. Apart
                // from Id, they all read back as strings.
                xmlWriter.WriteElementString("LastName", NAMESPACE_Jobs, string.Concat(element.LastName).RemoveInvalidXmlCharacters());
            }
            // Serialize 'FirstName' element
            if ((element.FirstName != null)) {
                xmlWriter.WriteElementString("FirstName", NAMESPACE_Jobs, string.Concat(element.FirstName).RemoveInvalidXmlCharacters());
            }
            // Serialize 'MiddleName' element
            if ((element.MiddleName != null)) {
                xmlWriter.WriteElementString("MiddleName", NAMESPACE_Jobs, string.Concat(element.MiddleName).RemoveInvalidXmlCharacters());
            }
            // Serialize 'Prefix' element
            if ((element.Prefix != null)) {
                xmlWriter.WriteElementString("Prefix", NAMESPACE_Jobs, string.Concat(element.Prefix).RemoveInvalidXmlCharacters());
            }
            // Serialize 'Suffix' element
            if ((element.Suffix != null)) {
                xmlWriter.WriteElementString("Suffix", NAMESPACE_Jobs, string.Concat(element.Suffix).RemoveInvalidXmlCharacters());
            }
            // Serialize 'FullName' element
            if ((element.FullName != null)) {
                xmlWriter.WriteElementString("FullName", NAMESPACE_Jobs, string.Concat(element.FullName).RemoveInvalidXmlCharacters());
            }
            // Serialize 'Greeting' element
            if ((element.Greeting != null)) {
                xmlWriter.WriteElementString("Greeting", NAMESPACE_Jobs, string.Concat(element.Greeting).RemoveInvalidXmlCharacters());
            }
            // Serialize 'Specialty' element
            if ((element.Specialty != null)) {
                xmlWriter.WriteElementString("Specialty", NAMESPACE_Jobs, string.Concat(element.Specialty).RemoveInvalidXmlCharacters());
            }
            // Serialize 'Id' element
            if ((element.Id != null)) {
                // Id is read back as a Uri. Code, just below, stays a string.
                xmlWriter.WriteElementString("Id", NAMESPACE_Jobs, string.Concat(element.Id).RemoveInvalidXmlCharacters());
            }
            // Serialize 'Code' element
            if ((element.Code != null)) {
                xmlWriter.WriteElementString("Code", NAMESPACE_Jobs, string.Concat(element.Code).RemoveInvalidXmlCharacters());
            }
            // Serialize 'DeliveryType' element
            if(element.DeliveryType.HasValue) {
                // DeliveryType is a nullable int. A value of 3 is written as a DeliveryType
                // element with text 3.
                xmlWriter.WriteElementString("DeliveryType", NAMESPACE_Jobs, element.DeliveryType.Value.ToString());
            }
            // Serialize 'Email' element
            if ((element.Email != null)) {
                xmlWriter.WriteElementString("Email", NAMESPACE_Jobs, string.Concat(element.Email).RemoveInvalidXmlCharacters());
            }
            // Serialize 'Fax' element
            if ((element.Fax != null)) {
                xmlWriter.WriteElementString("Fax", NAMESPACE_Jobs, string.Concat(element.Fax).RemoveInvalidXmlCharacters());
            }
            // Serialize 'Phone' element
            if ((element.Phone != null)) {
                xmlWriter.WriteElementString("Phone", NAMESPACE_Jobs, string.Concat(element.Phone).RemoveInvalidXmlCharacters());
            }
            // Serialize 'BusinessName' element
            if ((element.BusinessName != null)) {
                xmlWriter.WriteElementString("BusinessName", NAMESPACE_Jobs, string.Concat(element.BusinessName).RemoveInvalidXmlCharacters());
            }
            // Serialize 'Company' element
            if ((element.Company != null)) {
                xmlWriter.WriteElementString("Company", NAMESPACE_Jobs, string.Concat(element.Company).RemoveInvalidXmlCharacters());
            }
            // Serialize 'Address1' element
            if ((element.Address1 != null)) {
                xmlWriter.WriteElementString("Address1", NAMESPACE_Jobs, string.Concat(element.Address1).RemoveInvalidXmlCharacters());
            }
            // Serialize 'Address2' element
            if ((element.Address2 != null)) {
                xmlWriter.WriteElementString("Address2", NAMESPACE_Jobs, string.Concat(element.Address2).RemoveInvalidXmlCharacters());
            }
            // Serialize 'Address3' element
            if ((element.Address3 != null)) {
                xmlWriter.WriteElementString("Address3", NAMESPACE_Jobs, string.Concat(element.Address3).RemoveInvalidXmlCharacters());
            }
            // Serialize 'City' element
            if ((element.City != null)) {
                xmlWriter.WriteElementString("City", NAMESPACE_Jobs, string.Concat(element.City).RemoveInvalidXmlCharacters());
            }
            // Serialize 'State' element
            if ((element.State != null)) {
                xmlWriter.WriteElementString("State", NAMESPACE_Jobs, string.Concat(element.State).RemoveInvalidXmlCharacters());
            }
            // Serialize 'ZipCode' element
            if ((element.ZipCode != null)) {
                xmlWriter.WriteElementString("ZipCode", NAMESPACE_Jobs, string.Concat(element.ZipCode).RemoveInvalidXmlCharacters());
            }
            // Serialize 'Country' element
            if ((element.Country != null)) {
                xmlWriter.WriteElementString("Country", NAMESPACE_Jobs, string.Concat(element.Country).RemoveInvalidXmlCharacters());
            }
            // Serialize 'AssociateCreationType' element
            if(element.AssociateCreationType.HasValue) {
                xmlWriter.WriteStartElement("AssociateCreationType", NAMESPACE_Jobs);
                // AssociateCreationType goes through the enum helper, which writes the value and
                // closes the element opened just above.
                await this.externalSerializer7.SerializeAsync(element.AssociateCreationType, xmlWriter);
            }
            // Serialize 'ReferralLocation' element
            if ((element.ReferralLocation != null)) {
                // ReferralLocation and ReferralUser are written as text and rebuilt as Uris by the
                // reader.
                xmlWriter.WriteElementString("ReferralLocation", NAMESPACE_Jobs, string.Concat(element.ReferralLocation).RemoveInvalidXmlCharacters());
            }
            // Serialize 'ReferralUser' element
            if ((element.ReferralUser != null)) {
                xmlWriter.WriteElementString("ReferralUser", NAMESPACE_Jobs, string.Concat(element.ReferralUser).RemoveInvalidXmlCharacters());
            }
            // Serialize 'AutoFax' element
            var elementValue0 = element.AutoFax;
            // The non-nullable flags are always written, so they round-trip even when false.
            xmlWriter.WriteStartElement("AutoFax", NAMESPACE_Jobs);
            await this.externalSerializer5.SerializeAsync(element.AutoFax, xmlWriter);
            // Serialize 'IsPrimary' element
            var elementValue1 = element.IsPrimary;
            xmlWriter.WriteStartElement("IsPrimary", NAMESPACE_Jobs);
            // IsPrimary, like the other four flags in this block, is written even when false,
            // through the shared bool helper.
            await this.externalSerializer5.SerializeAsync(element.IsPrimary, xmlWriter);
            // Serialize 'IsInformal' element
            var elementValue2 = element.IsInformal;
            xmlWriter.WriteStartElement("IsInformal", NAMESPACE_Jobs);
            await this.externalSerializer5.SerializeAsync(element.IsInformal, xmlWriter);
            // Serialize 'AddAssociate' element
            var elementValue3 = element.AddAssociate;
            xmlWriter.WriteStartElement("AddAssociate", NAMESPACE_Jobs);
            await this.externalSerializer5.SerializeAsync(element.AddAssociate, xmlWriter);
            // Serialize 'IsPCPForPatient' element
            var elementValue4 = element.IsPCPForPatient;
            xmlWriter.WriteStartElement("IsPCPForPatient", NAMESPACE_Jobs);
            await this.externalSerializer5.SerializeAsync(element.IsPCPForPatient, xmlWriter);
            // Serialize 'AssociateTypes' element
            if ((element.AssociateTypes != null)) {
                // AssociateTypes is written as a wrapper with one AssociateType child per non-null
                // Uri.
                xmlWriter.WriteStartElement("AssociateTypes", NAMESPACE_Jobs);
                await this.internalSerializer12.SerializeAsync(element.AssociateTypes, xmlWriter);
            }
            // At this point the innermost open element is Associate, because every child above was
            // closed by WriteElementString or by its helper. One extra or missing end call here
            // would shift every later end tag in the document.
            xmlWriter.WriteEndElement();
        }
        
        /// <summary>
        /// Reads an Associate. Missing children keep the defaults from new Associate(). Unknown
        /// children are skipped.
        /// </summary>
        async System.Threading.Tasks.Task<Associate> IXmlSerializer<Associate>.DeserializeAsync(XmlReader xmlReader) {
            // Members without an element keep the values that new Associate() gave them.
            Associate data = new Associate();
            if(!xmlReader.IsStartElement()) {
                throw new InvalidOperationException();
            }
            // A self-closing element has no content and no end tag, so the method returns defaults
            // without looking for a closing tag.
            var subtreeIsNil = xmlReader.IsEmptyElement;
            // Attributes on the Associate start tag are never read. Read moves from the start tag
            // straight into the element's content.
            if((!xmlReader.Read() || subtreeIsNil)) {
                return data;
            }
            while (true) {
                switch (xmlReader.NodeType) {
                    case XmlNodeType.Element:
                        switch (xmlReader.NamespaceURI) {
                            case NAMESPACE_Jobs:
                                switch (xmlReader.LocalName) {
                                    case "LastName":
                                        data.LastName = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "FirstName":
                                        data.FirstName = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "MiddleName":
                                        data.MiddleName = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "Prefix":
                                        data.Prefix = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "Suffix":
                                        data.Suffix = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "FullName":
                                        data.FullName = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "Greeting":
                                        data.Greeting = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "Specialty":
                                        data.Specialty = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "Id":
                                        // Id is the first of three Uri members, with
                                        // ReferralLocation and ReferralUser. All other text
                                        // members here are read as strings.
                                        data.Id = xmlReader.ReadElementContentAsUri();
                                        continue;
                                    case "Code":
                                        data.Code = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "DeliveryType":
                                        // DeliveryType is read with
                                        // ReadElementContentAsNullableInt32, matching its ToString
                                        // write.
                                        data.DeliveryType = xmlReader.ReadElementContentAsNullableInt32();
                                        continue;
                                    case "Email":
                                        data.Email = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "Fax":
                                        data.Fax = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "Phone":
                                        data.Phone = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "BusinessName":
                                        data.BusinessName = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "Company":
                                        data.Company = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "Address1":
                                        data.Address1 = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "Address2":
                                        data.Address2 = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "Address3":
                                        data.Address3 = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "City":
                                        data.City = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "State":
                                        data.State = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "ZipCode":
                                        data.ZipCode = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "Country":
                                        data.Country = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "AssociateCreationType":
                                        // The enum helper reads the element and moves past its end
                                        // tag, so the branch continues without a skip.
                                        data.AssociateCreationType = await this.externalSerializer7.DeserializeAsync(xmlReader);
                                        continue;
                                    case "ReferralLocation":
                                        data.ReferralLocation = xmlReader.ReadElementContentAsUri();
                                        continue;
                                    case "ReferralUser":
                                        data.ReferralUser = xmlReader.ReadElementContentAsUri();
                                        continue;
                                    case "AutoFax":
                                        // The five flags go through the bool helper. Each one
                                        // overwrites its default only when its element is present.
                                        data.AutoFax = await this.externalSerializer5.DeserializeAsync(xmlReader);
                                        continue;
                                    case "IsPrimary":
                                        data.IsPrimary = await this.externalSerializer5.DeserializeAsync(xmlReader);
                                        continue;
                                    case "IsInformal":
                                        data.IsInformal = await this.externalSerializer5.DeserializeAsync(xmlReader);
                                        continue;
                                    case "AddAssociate":
                                        data.AddAssociate = await this.externalSerializer5.DeserializeAsync(xmlReader);
                                        continue;
                                    case "IsPCPForPatient":
                                        data.IsPCPForPatient = await this.externalSerializer5.DeserializeAsync(xmlReader);
                                        continue;
                                    case "AssociateTypes":
                                        // AssociateTypes is replaced by a new list of Uris built
                                        // from its AssociateType children.
                                        data.AssociateTypes = await this.internalSerializer12.DeserializeAsync(xmlReader);
                                        continue;
                                }
                                break;
                        }
                        // Skips children this code does not map, including ones in any other
                        // namespace.
                        await xmlReader.SkipAsync();
                        continue;
                    case XmlNodeType.EndElement:
                        // Consuming the Associate end tag leaves the list reader on the next
                        // Associate, on other content, or on the wrapper's end tag.
                        xmlReader.ReadEndElement();
                        return data;
                }
                await xmlReader.SkipAsync();
            }
        }
        
        /// <summary>
        /// Writes an Authenticator's names and Uri. Null members are left out, so they read back as
        /// null.
        /// </summary>
        async System.Threading.Tasks.Task IXmlSerializer<Authenticator>.SerializeAsync(Authenticator element, XmlWriter xmlWriter) {
            // Inside the Authenticators wrapper, which is opened in NAMESPACE_Jobs, the lookup
            // finds the namespace, so no declaration is written.
            if((xmlWriter.LookupPrefix(NAMESPACE_Jobs) == null)) {
                xmlWriter.WriteAttributeString("xmlns", "Jobs", null, NAMESPACE_Jobs);
            }
            // Serialize 'FullName' element
            if ((element.FullName != null)) {
                // FullName comes first here, while Associate writes LastName first. Both readers
                // accept children in any order, so the difference only affects how the output
                // looks.
                xmlWriter.WriteElementString("FullName", NAMESPACE_Jobs, string.Concat(element.FullName).RemoveInvalidXmlCharacters());
            }
            // Serialize 'FirstName' element
            if ((element.FirstName != null)) {
                xmlWriter.WriteElementString("FirstName", NAMESPACE_Jobs, string.Concat(element.FirstName).RemoveInvalidXmlCharacters());
            }
            // Serialize 'MiddleName' element
            if ((element.MiddleName != null)) {
                xmlWriter.WriteElementString("MiddleName", NAMESPACE_Jobs, string.Concat(element.MiddleName).RemoveInvalidXmlCharacters());
            }
            // Serialize 'LastName' element
            if ((element.LastName != null)) {
                xmlWriter.WriteElementString("LastName", NAMESPACE_Jobs, string.Concat(element.LastName).RemoveInvalidXmlCharacters());
            }
            // Serialize 'Prefix' element
            if ((element.Prefix != null)) {
                xmlWriter.WriteElementString("Prefix", NAMESPACE_Jobs, string.Concat(element.Prefix).RemoveInvalidXmlCharacters());
            }
            // Serialize 'Suffix' element
            if ((element.Suffix != null)) {
                xmlWriter.WriteElementString("Suffix", NAMESPACE_Jobs, string.Concat(element.Suffix).RemoveInvalidXmlCharacters());
            }
            // Serialize 'UseCommaBeforeSuffix' element
            if(element.UseCommaBeforeSuffix.HasValue) {
                // UseCommaBeforeSuffix, when set, is written with bool.ToString as True or False.
                xmlWriter.WriteElementString("UseCommaBeforeSuffix", NAMESPACE_Jobs, element.UseCommaBeforeSuffix.Value.ToString());
            }
            // Serialize 'Uri' element
            if ((element.Uri != null)) {
                // Uri is written as its string form and rebuilt with ReadElementContentAsUri on
                // reading.
                xmlWriter.WriteElementString("Uri", NAMESPACE_Jobs, string.Concat(element.Uri).RemoveInvalidXmlCharacters());
            }
            // Closes the Authenticator element opened by the list helper or by another caller.
            xmlWriter.WriteEndElement();
        }
        
        /// <summary>
        /// Reads an Authenticator. It follows the same rules as the other readers: an empty element
        /// gives defaults, unknown children are skipped, and a repeated child overwrites the
        /// earlier one.
        /// </summary>
        async System.Threading.Tasks.Task<Authenticator> IXmlSerializer<Authenticator>.DeserializeAsync(XmlReader xmlReader) {
            // Starts from new Authenticator(). Members without an element keep those defaults.
            Authenticator data = new Authenticator();
            if(!xmlReader.IsStartElement()) {
                throw new InvalidOperationException();
            }
            var subtreeIsNil = xmlReader.IsEmptyElement;
            // A self-closing Authenticator returns an object with only its defaults, and the list
            // helper still appends it.
            if((!xmlReader.Read() || subtreeIsNil)) {
                return data;
            }
            while (true) {
                switch (xmlReader.NodeType) {
                    case XmlNodeType.Element:
                        switch (xmlReader.NamespaceURI) {
                            case NAMESPACE_Jobs:
                                switch (xmlReader.LocalName) {
                                    case "FullName":
                                        data.FullName = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "FirstName":
                                        data.FirstName = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "MiddleName":
                                        data.MiddleName = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "LastName":
                                        data.LastName = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "Prefix":
                                        data.Prefix = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "Suffix":
                                        data.Suffix = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "UseCommaBeforeSuffix":
                                        // UseCommaBeforeSuffix is read as a nullable bool,
                                        // matching its ToString write.
                                        data.UseCommaBeforeSuffix = xmlReader.ReadElementContentAsNullableBoolean();
                                        continue;
                                    case "Uri":
                                        data.Uri = xmlReader.ReadElementContentAsUri();
                                        continue;
                                }
                                break;
                        }
                        await xmlReader.SkipAsync();
                        continue;
                    case XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        // Returns after consuming the Authenticator end tag, so the list reader
                        // sees the next sibling.
                        return data;
                }
                await xmlReader.SkipAsync();
            }
        }
        
        /// <summary>
        /// Writes a Patient. AppointmentDate and Birthdate go through the date-only helper, unlike
        /// the Job's offset-based dates.
        /// </summary>
        async System.Threading.Tasks.Task IXmlSerializer<Patient>.SerializeAsync(Patient element, XmlWriter xmlWriter) {
            // When called from the Job writer, the Patient element was opened in NAMESPACE_Jobs,
            // so this lookup succeeds and nothing is written.
            if((xmlWriter.LookupPrefix(NAMESPACE_Jobs) == null)) {
                xmlWriter.WriteAttributeString("xmlns", "Jobs", null, NAMESPACE_Jobs);
            }
            // Serialize 'Id' element
            if ((element.Id != null)) {
                // Id is the only Patient member read back as a Uri. Gender, Code and the rest are
                // strings.
                xmlWriter.WriteElementString("Id", NAMESPACE_Jobs, string.Concat(element.Id).RemoveInvalidXmlCharacters());
            }
            // Serialize 'Gender' element
            if ((element.Gender != null)) {
                xmlWriter.WriteElementString("Gender", NAMESPACE_Jobs, string.Concat(element.Gender).RemoveInvalidXmlCharacters());
            }
            // Serialize 'Code' element
            if ((element.Code != null)) {
                xmlWriter.WriteElementString("Code", NAMESPACE_Jobs, string.Concat(element.Code).RemoveInvalidXmlCharacters());
            }
            // Serialize 'AppointmentDate' element
            if(element.AppointmentDate.HasValue) {
                xmlWriter.WriteStartElement("AppointmentDate", NAMESPACE_Jobs);
                // Patient's AppointmentDate and Birthdate share the date-only helper with
                // Job.AppointmentDate.
                await this.externalSerializer2.SerializeAsync(element.AppointmentDate, xmlWriter);
            }
            // Serialize 'Birthdate' element
            if(element.Birthdate.HasValue) {
                xmlWriter.WriteStartElement("Birthdate", NAMESPACE_Jobs);
                await this.externalSerializer2.SerializeAsync(element.Birthdate, xmlWriter);
            }
            // Serialize 'HomePhone' element
            if ((element.HomePhone != null)) {
                xmlWriter.WriteElementString("HomePhone", NAMESPACE_Jobs, string.Concat(element.HomePhone).RemoveInvalidXmlCharacters());
            }
            // Serialize 'WorkPhone' element
            if ((element.WorkPhone != null)) {
                xmlWriter.WriteElementString("WorkPhone", NAMESPACE_Jobs, string.Concat(element.WorkPhone).RemoveInvalidXmlCharacters());
            }
            // Serialize 'FullName' element
            if ((element.FullName != null)) {
                xmlWriter.WriteElementString("FullName", NAMESPACE_Jobs, string.Concat(element.FullName).RemoveInvalidXmlCharacters());
            }
            // Serialize 'MiddleName' element
            if ((element.MiddleName != null)) {
                xmlWriter.WriteElementString("MiddleName", NAMESPACE_Jobs, string.Concat(element.MiddleName).RemoveInvalidXmlCharacters());
            }
            // Serialize 'FirstName' element
            if ((element.FirstName != null)) {
                xmlWriter.WriteElementString("FirstName", NAMESPACE_Jobs, string.Concat(element.FirstName).RemoveInvalidXmlCharacters());
            }
            // Serialize 'LastName' element
            if ((element.LastName != null)) {
                xmlWriter.WriteElementString("LastName", NAMESPACE_Jobs, string.Concat(element.LastName).RemoveInvalidXmlCharacters());
            }
            // Serialize 'Company' element
            if ((element.Company != null)) {
                xmlWriter.WriteElementString("Company", NAMESPACE_Jobs, string.Concat(element.Company).RemoveInvalidXmlCharacters());
            }
            // Serialize 'Address1' element
            if ((element.Address1 != null)) {
                xmlWriter.WriteElementString("Address1", NAMESPACE_Jobs, string.Concat(element.Address1).RemoveInvalidXmlCharacters());
            }
            // Serialize 'Address2' element
            if ((element.Address2 != null)) {
                xmlWriter.WriteElementString("Address2", NAMESPACE_Jobs, string.Concat(element.Address2).RemoveInvalidXmlCharacters());
            }
            // Serialize 'Address3' element
            if ((element.Address3 != null)) {
                xmlWriter.WriteElementString("Address3", NAMESPACE_Jobs, string.Concat(element.Address3).RemoveInvalidXmlCharacters());
            }
            // Serialize 'City' element
            if ((element.City != null)) {
                xmlWriter.WriteElementString("City", NAMESPACE_Jobs, string.Concat(element.City).RemoveInvalidXmlCharacters());
            }
            // Serialize 'State' element
            if ((element.State != null)) {
                xmlWriter.WriteElementString("State", NAMESPACE_Jobs, string.Concat(element.State).RemoveInvalidXmlCharacters());
            }
            // Serialize 'ZipCode' element
            if ((element.ZipCode != null)) {
                xmlWriter.WriteElementString("ZipCode", NAMESPACE_Jobs, string.Concat(element.ZipCode).RemoveInvalidXmlCharacters());
            }
            // Serialize 'OrderNumber' element
            if ((element.OrderNumber != null)) {
                xmlWriter.WriteElementString("OrderNumber", NAMESPACE_Jobs, string.Concat(element.OrderNumber).RemoveInvalidXmlCharacters());
            }
            // Serialize 'UserField1' element
            if ((element.UserField1 != null)) {
                xmlWriter.WriteElementString("UserField1", NAMESPACE_Jobs, string.Concat(element.UserField1).RemoveInvalidXmlCharacters());
            }
            // Serialize 'UserField2' element
            if ((element.UserField2 != null)) {
                xmlWriter.WriteElementString("UserField2", NAMESPACE_Jobs, string.Concat(element.UserField2).RemoveInvalidXmlCharacters());
            }
            // Serialize 'UserField3' element
            if ((element.UserField3 != null)) {
                xmlWriter.WriteElementString("UserField3", NAMESPACE_Jobs, string.Concat(element.UserField3).RemoveInvalidXmlCharacters());
            }
            // Serialize 'UserField4' element
            if ((element.UserField4 != null)) {
                xmlWriter.WriteElementString("UserField4", NAMESPACE_Jobs, string.Concat(element.UserField4).RemoveInvalidXmlCharacters());
            }
            // Serialize 'UserField5' element
            if ((element.UserField5 != null)) {
                xmlWriter.WriteElementString("UserField5", NAMESPACE_Jobs, string.Concat(element.UserField5).RemoveInvalidXmlCharacters());
            }
            // Serialize 'AddToDB' element
            if(element.AddToDB.HasValue) {
                // AddToDB, when set, is written as True or False by bool.ToString.
                xmlWriter.WriteElementString("AddToDB", NAMESPACE_Jobs, element.AddToDB.Value.ToString());
            }
            // Closes the Patient element, so the Job writer continues with PoolSettings at the
            // same nesting level.
            xmlWriter.WriteEndElement();
        }
        
        /// <summary>
        /// Reads a Patient. Id is parsed as a Uri, and the other text fields are kept as plain
        /// strings.
        /// </summary>
        async System.Threading.Tasks.Task<Patient> IXmlSerializer<Patient>.DeserializeAsync(XmlReader xmlReader) {
            // Starts from new Patient(). The Job reader assigns the result to Job.Patient.
            Patient data = new Patient();
            if(!xmlReader.IsStartElement()) {
                throw new InvalidOperationException();
            }
            var subtreeIsNil = xmlReader.IsEmptyElement;
            if((!xmlReader.Read() || subtreeIsNil)) {
                return data;
            }
            while (true) {
                switch (xmlReader.NodeType) {
                    case XmlNodeType.Element:
                        switch (xmlReader.NamespaceURI) {
                            case NAMESPACE_Jobs:
                                switch (xmlReader.LocalName) {
                                    case "Id":
                                        // Id is parsed as a Uri from the string form the writer
                                        // produced.
                                        data.Id = xmlReader.ReadElementContentAsUri();
                                        continue;
                                    case "Gender":
                                        data.Gender = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "Code":
                                        data.Code = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "AppointmentDate":
                                        data.AppointmentDate = await this.externalSerializer2.DeserializeAsync(xmlReader);
                                        continue;
                                    case "Birthdate":
                                        // Birthdate goes through the date-only helper, the same
                                        // one used for AppointmentDate just above.
                                        data.Birthdate = await this.externalSerializer2.DeserializeAsync(xmlReader);
                                        continue;
                                    case "HomePhone":
                                        data.HomePhone = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "WorkPhone":
                                        data.WorkPhone = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "FullName":
                                        data.FullName = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "MiddleName":
                                        data.MiddleName = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "FirstName":
                                        data.FirstName = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "LastName":
                                        data.LastName = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "Company":
                                        data.Company = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "Address1":
                                        data.Address1 = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "Address2":
                                        data.Address2 = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "Address3":
                                        data.Address3 = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "City":
                                        data.City = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "State":
                                        data.State = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "ZipCode":
                                        data.ZipCode = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "OrderNumber":
                                        data.OrderNumber = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "UserField1":
                                        data.UserField1 = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "UserField2":
                                        data.UserField2 = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "UserField3":
                                        data.UserField3 = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "UserField4":
                                        data.UserField4 = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "UserField5":
                                        data.UserField5 = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "AddToDB":
                                        // AddToDB is read as a nullable bool.
                                        data.AddToDB = xmlReader.ReadElementContentAsNullableBoolean();
                                        continue;
                                }
                                break;
                        }
                        await xmlReader.SkipAsync();
                        continue;
                    case XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        // Consumes the Patient end tag, which leaves the Job reader on its next
                        // child.
                        return data;
                }
                await xmlReader.SkipAsync();
            }
        }
        
        /// <summary>
        /// Writes one extra Field as a Name/Value pair. Both parts are optional.
        /// </summary>
        async System.Threading.Tasks.Task IXmlSerializer<Field>.SerializeAsync(Field element, XmlWriter xmlWriter) {
            // Inside the DiscreteDataFields wrapper, which is opened in NAMESPACE_Jobs, the lookup
            // succeeds and nothing is written here.
            if((xmlWriter.LookupPrefix(NAMESPACE_Jobs) == null)) {
                xmlWriter.WriteAttributeString("xmlns", "Jobs", null, NAMESPACE_Jobs);
            }
            // Serialize 'Name' element
            if ((element.Name != null)) {
                // For example, a Field with Name Color and Value Blue becomes a Field element
                // holding a Name child with text Color and a Value child with text Blue.
                xmlWriter.WriteElementString("Name", NAMESPACE_Jobs, string.Concat(element.Name).RemoveInvalidXmlCharacters());
            }
            // Serialize 'Value' element
            if ((element.Value != null)) {
                // A null Value leaves out the Value element, so the reader keeps Value at its
                // default. An empty string is written and reads back as empty.
                xmlWriter.WriteElementString("Value", NAMESPACE_Jobs, string.Concat(element.Value).RemoveInvalidXmlCharacters());
            }
            // Closes the Field element that the list helper opened before this call.
            xmlWriter.WriteEndElement();
        }
        
        /// <summary>
        /// Reads a Field. A Field with no children comes back with null Name and Value.
        /// </summary>
        async System.Threading.Tasks.Task<Field> IXmlSerializer<Field>.DeserializeAsync(XmlReader xmlReader) {
            // Each call builds a separate Field, so entries in the list never share an instance.
            Field data = new Field();
            if(!xmlReader.IsStartElement()) {
                throw new InvalidOperationException();
            }
            var subtreeIsNil = xmlReader.IsEmptyElement;
            if((!xmlReader.Read() || subtreeIsNil)) {
                // A self-closing Field returns a Field with defaults. The list reader still
                // appends it, so it keeps its position in the list.
                return data;
            }
            while (true) {
                switch (xmlReader.NodeType) {
                    case XmlNodeType.Element:
                        switch (xmlReader.NamespaceURI) {
                            case NAMESPACE_Jobs:
                                switch (xmlReader.LocalName) {
                                    case "Name":
                                        // Name and Value are read as strings. A repeated Name
                                        // child within one Field overwrites the earlier one.
                                        data.Name = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "Value":
                                        data.Value = xmlReader.ReadElementContentAsString();
                                        continue;
                                }
                                break;
                        }
                        await xmlReader.SkipAsync();
                        continue;
                    case XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        return data;
                }
                await xmlReader.SkipAsync();
            }
        }
        
        /// <summary>
        /// Writes PoolSettings. Every member is nullable and is written only when set, so "unset"
        /// survives a round trip.
        /// </summary>
        async System.Threading.Tasks.Task IXmlSerializer<PoolSettings>.SerializeAsync(PoolSettings element, XmlWriter xmlWriter) {
            // Called from the Job writer after it opened PoolSettings in NAMESPACE_Jobs, so the
            // lookup finds the namespace in scope.
            if((xmlWriter.LookupPrefix(NAMESPACE_Jobs) == null)) {
                xmlWriter.WriteAttributeString("xmlns", "Jobs", null, NAMESPACE_Jobs);
            }
            // Serialize 'QAIsOptional' element
            if(element.QAIsOptional.HasValue) {
                // Each nullable flag here is written with bool.ToString. QAIsOptional set to false
                // appears as a QAIsOptional element with text False.
                xmlWriter.WriteElementString("QAIsOptional", NAMESPACE_Jobs, element.QAIsOptional.Value.ToString());
            }
            // Serialize 'QAPercent' element
            if(element.QAPercent.HasValue) {
                // QAPercent is a nullable int, so 25 becomes a QAPercent element with text 25. No
                // range check is made here, so any Int32 value is written as it is.
                xmlWriter.WriteElementString("QAPercent", NAMESPACE_Jobs, element.QAPercent.Value.ToString());
            }
            // Serialize 'CanCorrect' element
            if(element.CanCorrect.HasValue) {
                xmlWriter.WriteElementString("CanCorrect", NAMESPACE_Jobs, element.CanCorrect.Value.ToString());
            }
            // Serialize 'CanChooseQALevel' element
            if(element.CanChooseQALevel.HasValue) {
                xmlWriter.WriteElementString("CanChooseQALevel", NAMESPACE_Jobs, element.CanChooseQALevel.Value.ToString());
            }
            // Serialize 'CanDeliverToClient' element
            if(element.CanDeliverToClient.HasValue) {
                xmlWriter.WriteElementString("CanDeliverToClient", NAMESPACE_Jobs, element.CanDeliverToClient.Value.ToString());
            }
            // Serialize 'CanViewPrior' element
            if(element.CanViewPrior.HasValue) {
                xmlWriter.WriteElementString("CanViewPrior", NAMESPACE_Jobs, element.CanViewPrior.Value.ToString());
            }
            // Serialize 'CanPrint' element
            if(element.CanPrint.HasValue) {
                xmlWriter.WriteElementString("CanPrint", NAMESPACE_Jobs, element.CanPrint.Value.ToString());
            }
            // Serialize 'MarkPriorAsQT' element
            if(element.MarkPriorAsQT.HasValue) {
                xmlWriter.WriteElementString("MarkPriorAsQT", NAMESPACE_Jobs, element.MarkPriorAsQT.Value.ToString());
            }
            // Serialize 'CanInvalidate' element
            if(element.CanInvalidate.HasValue) {
                xmlWriter.WriteElementString("CanInvalidate", NAMESPACE_Jobs, element.CanInvalidate.Value.ToString());
            }
            // Serialize 'DefaultWorkflowOverride' element
            if ((element.DefaultWorkflowOverride != null)) {
                // DefaultWorkflowOverride is the only member that is neither a flag nor a number.
                // It is written as text and read back as a Uri.
                xmlWriter.WriteElementString("DefaultWorkflowOverride", NAMESPACE_Jobs, string.Concat(element.DefaultWorkflowOverride).RemoveInvalidXmlCharacters());
            }
            // Serialize 'AlwaysSearchForPatientRelatedArtifactsOnLoad' element
            if(element.AlwaysSearchForPatientRelatedArtifactsOnLoad.HasValue) {
                xmlWriter.WriteElementString("AlwaysSearchForPatientRelatedArtifactsOnLoad", NAMESPACE_Jobs, element.AlwaysSearchForPatientRelatedArtifactsOnLoad.Value.ToString());
            }
            // Serialize 'AlwaysShowSinglePatientArtifact' element
            if(element.AlwaysShowSinglePatientArtifact.HasValue) {
                xmlWriter.WriteElementString("AlwaysShowSinglePatientArtifact", NAMESPACE_Jobs, element.AlwaysShowSinglePatientArtifact.Value.ToString());
            }
            // Serialize 'AlwaysShowSinglePatientRelatedArtifact' element
            if(element.AlwaysShowSinglePatientRelatedArtifact.HasValue) {
                xmlWriter.WriteElementString("AlwaysShowSinglePatientRelatedArtifact", NAMESPACE_Jobs, element.AlwaysShowSinglePatientRelatedArtifact.Value.ToString());
            }
            // Serialize 'AlwaysLoadFirstPatientVisitArtifact' element
            if(element.AlwaysLoadFirstPatientVisitArtifact.HasValue) {
                xmlWriter.WriteElementString("AlwaysLoadFirstPatientVisitArtifact", NAMESPACE_Jobs, element.AlwaysLoadFirstPatientVisitArtifact.Value.ToString());
            }
            // Serialize 'AlwaysShowSinglePatientArtifactFromAuthorListing' element
            if(element.AlwaysShowSinglePatientArtifactFromAuthorListing.HasValue) {
                xmlWriter.WriteElementString("AlwaysShowSinglePatientArtifactFromAuthorListing", NAMESPACE_Jobs, element.AlwaysShowSinglePatientArtifactFromAuthorListing.Value.ToString());
            }
            // Closes the PoolSettings element opened by the Job writer.
            xmlWriter.WriteEndElement();
        }
        
        /// <summary>
        /// Reads PoolSettings. Members whose elements are missing stay null.
        /// </summary>
        async System.Threading.Tasks.Task<PoolSettings> IXmlSerializer<PoolSettings>.DeserializeAsync(XmlReader xmlReader) {
            PoolSettings data = new PoolSettings();
            if(!xmlReader.IsStartElement()) {
                throw new InvalidOperationException();
            }
            var subtreeIsNil = xmlReader.IsEmptyElement;
            if((!xmlReader.Read() || subtreeIsNil)) {
                // A self-closing PoolSettings element returns the defaults of new PoolSettings().
                return data;
            }
            while (true) {
                switch (xmlReader.NodeType) {
                    case XmlNodeType.Element:
                        switch (xmlReader.NamespaceURI) {
                            case NAMESPACE_Jobs:
                                switch (xmlReader.LocalName) {
                                    case "QAIsOptional":
                                        data.QAIsOptional = xmlReader.ReadElementContentAsNullableBoolean();
                                        continue;
                                    case "QAPercent":
                                        // QAPercent is read as a nullable int, matching its
                                        // ToString write.
                                        data.QAPercent = xmlReader.ReadElementContentAsNullableInt32();
                                        continue;
                                    case "CanCorrect":
                                        data.CanCorrect = xmlReader.ReadElementContentAsNullableBoolean();
                                        continue;
                                    case "CanChooseQALevel":
                                        data.CanChooseQALevel = xmlReader.ReadElementContentAsNullableBoolean();
                                        continue;
                                    case "CanDeliverToClient":
                                        data.CanDeliverToClient = xmlReader.ReadElementContentAsNullableBoolean();
                                        continue;
                                    case "CanViewPrior":
                                        data.CanViewPrior = xmlReader.ReadElementContentAsNullableBoolean();
                                        continue;
                                    case "CanPrint":
                                        data.CanPrint = xmlReader.ReadElementContentAsNullableBoolean();
                                        continue;
                                    case "MarkPriorAsQT":
                                        data.MarkPriorAsQT = xmlReader.ReadElementContentAsNullableBoolean();
                                        continue;
                                    case "CanInvalidate":
                                        data.CanInvalidate = xmlReader.ReadElementContentAsNullableBoolean();
                                        continue;
                                    case "DefaultWorkflowOverride":
                                        // DefaultWorkflowOverride is rebuilt as a Uri.
                                        data.DefaultWorkflowOverride = xmlReader.ReadElementContentAsUri();
                                        continue;
                                    case "AlwaysSearchForPatientRelatedArtifactsOnLoad":
                                        data.AlwaysSearchForPatientRelatedArtifactsOnLoad = xmlReader.ReadElementContentAsNullableBoolean();
                                        continue;
                                    case "AlwaysShowSinglePatientArtifact":
                                        data.AlwaysShowSinglePatientArtifact = xmlReader.ReadElementContentAsNullableBoolean();
                                        continue;
                                    case "AlwaysShowSinglePatientRelatedArtifact":
                                        data.AlwaysShowSinglePatientRelatedArtifact = xmlReader.ReadElementContentAsNullableBoolean();
                                        continue;
                                    case "AlwaysLoadFirstPatientVisitArtifact":
                                        data.AlwaysLoadFirstPatientVisitArtifact = xmlReader.ReadElementContentAsNullableBoolean();
                                        continue;
                                    case "AlwaysShowSinglePatientArtifactFromAuthorListing":
                                        data.AlwaysShowSinglePatientArtifactFromAuthorListing = xmlReader.ReadElementContentAsNullableBoolean();
                                        continue;
                                }
                                break;
                        }
                        await xmlReader.SkipAsync();
                        continue;
                    case XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        return data;
                }
                await xmlReader.SkipAsync();
            }
        }
        
        /// <summary>
        /// Writes a QA feedback rating. DictationTime goes through the seconds-based TimeSpan
        /// helper.
        /// </summary>
        async System.Threading.Tasks.Task IXmlSerializer<QAFeedbackRating>.SerializeAsync(QAFeedbackRating element, XmlWriter xmlWriter) {
            if((xmlWriter.LookupPrefix(NAMESPACE_Jobs) == null)) {
                xmlWriter.WriteAttributeString("xmlns", "Jobs", null, NAMESPACE_Jobs);
            }
            // Serialize 'Id' element
            if ((element.Id != null)) {
                // Id, RatingId and CategoryId are each written as the string form of their value.
                xmlWriter.WriteElementString("Id", NAMESPACE_Jobs, string.Concat(element.Id).RemoveInvalidXmlCharacters());
            }
            // Serialize 'RatingId' element
            if ((element.RatingId != null)) {
                xmlWriter.WriteElementString("RatingId", NAMESPACE_Jobs, string.Concat(element.RatingId).RemoveInvalidXmlCharacters());
            }
            // Serialize 'CategoryId' element
            if ((element.CategoryId != null)) {
                xmlWriter.WriteElementString("CategoryId", NAMESPACE_Jobs, string.Concat(element.CategoryId).RemoveInvalidXmlCharacters());
            }
            // Serialize 'Notes' element
            if ((element.Notes != null)) {
                // Notes and ErrorMarker are free text and are read back as strings.
                xmlWriter.WriteElementString("Notes", NAMESPACE_Jobs, string.Concat(element.Notes).RemoveInvalidXmlCharacters());
            }
            // Serialize 'DictationTime' element
            if(element.DictationTime.HasValue) {
                xmlWriter.WriteStartElement("DictationTime", NAMESPACE_Jobs);
                // DictationTime shares the TimeSpan helper with the Job's durations.
                await this.externalSerializer1.SerializeAsync(element.DictationTime, xmlWriter);
            }
            // Serialize 'ErrorMarker' element
            if ((element.ErrorMarker != null)) {
                xmlWriter.WriteElementString("ErrorMarker", NAMESPACE_Jobs, string.Concat(element.ErrorMarker).RemoveInvalidXmlCharacters());
            }
            // Closes the QAFeedbackRating element opened by the list helper.
            xmlWriter.WriteEndElement();
        }
        
        /// <summary>
        /// Reads a QA feedback rating. Id, RatingId and CategoryId must parse as Uris.
        /// </summary>
        async System.Threading.Tasks.Task<QAFeedbackRating> IXmlSerializer<QAFeedbackRating>.DeserializeAsync(XmlReader xmlReader) {
            // Each rating starts from new QAFeedbackRating(), and the list helper appends it.
            QAFeedbackRating data = new QAFeedbackRating();
            if(!xmlReader.IsStartElement()) {
                throw new InvalidOperationException();
            }
            var subtreeIsNil = xmlReader.IsEmptyElement;
            if((!xmlReader.Read() || subtreeIsNil)) {
                return data;
            }
            while (true) {
                switch (xmlReader.NodeType) {
                    case XmlNodeType.Element:
                        switch (xmlReader.NamespaceURI) {
                            case NAMESPACE_Jobs:
                                switch (xmlReader.LocalName) {
                                    case "Id":
                                        data.Id = xmlReader.ReadElementContentAsUri();
                                        continue;
                                    case "RatingId":
                                        data.RatingId = xmlReader.ReadElementContentAsUri();
                                        continue;
                                    case "CategoryId":
                                        data.CategoryId = xmlReader.ReadElementContentAsUri();
                                        continue;
                                    case "Notes":
                                        data.Notes = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "DictationTime":
                                        // DictationTime is read through the TimeSpan helper, which
                                        // consumes the element.
                                        data.DictationTime = await this.externalSerializer1.DeserializeAsync(xmlReader);
                                        continue;
                                    case "ErrorMarker":
                                        data.ErrorMarker = xmlReader.ReadElementContentAsString();
                                        continue;
                                }
                                break;
                        }
                        await xmlReader.SkipAsync();
                        continue;
                    case XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        // Returns after the rating's end tag, so the list reader's next pass sees
                        // the following rating.
                        return data;
                }
                await xmlReader.SkipAsync();
            }
        }
        
        /// <summary>
        /// Writes the notes entry. LastMTNotesUpdate uses the RFC 3339 offset helper.
        /// </summary>
        async System.Threading.Tasks.Task IXmlSerializer<MTNotesEntry>.SerializeAsync(MTNotesEntry element, XmlWriter xmlWriter) {
            // Called from the Job writer after it opened MTNotesEntry in NAMESPACE_Jobs, so the
            // lookup finds the namespace in scope.
            if((xmlWriter.LookupPrefix(NAMESPACE_Jobs) == null)) {
                xmlWriter.WriteAttributeString("xmlns", "Jobs", null, NAMESPACE_Jobs);
            }
            // Serialize 'TemplateId' element
            if ((element.TemplateId != null)) {
                // TemplateId is written as text and read back as a Uri.
                xmlWriter.WriteElementString("TemplateId", NAMESPACE_Jobs, string.Concat(element.TemplateId).RemoveInvalidXmlCharacters());
            }
            // Serialize 'CanDismiss' element
            if(element.CanDismiss.HasValue) {
                // CanDismiss, when set, is written with bool.ToString as True or False.
                xmlWriter.WriteElementString("CanDismiss", NAMESPACE_Jobs, element.CanDismiss.Value.ToString());
            }
            // Serialize 'LastMTNotesUpdate' element
            if(element.LastMTNotesUpdate.HasValue) {
                xmlWriter.WriteStartElement("LastMTNotesUpdate", NAMESPACE_Jobs);
                await this.externalSerializer0.SerializeAsync(element.LastMTNotesUpdate, xmlWriter);
            }
            // Serialize 'MTNotes' element
            if ((element.MTNotes != null)) {
                // The MTNotes text goes through RemoveInvalidXmlCharacters before it is written,
                // so it reloads in that filtered form.
                xmlWriter.WriteElementString("MTNotes", NAMESPACE_Jobs, string.Concat(element.MTNotes).RemoveInvalidXmlCharacters());
            }
            xmlWriter.WriteEndElement();
        }
        
        /// <summary>
        /// Reads the notes entry. Missing children keep their defaults.
        /// </summary>
        async System.Threading.Tasks.Task<MTNotesEntry> IXmlSerializer<MTNotesEntry>.DeserializeAsync(XmlReader xmlReader) {
            // The Job reader assigns the result to Job.MTNotesEntry.
            MTNotesEntry data = new MTNotesEntry();
            if(!xmlReader.IsStartElement()) {
                throw new InvalidOperationException();
            }
            var subtreeIsNil = xmlReader.IsEmptyElement;
            if((!xmlReader.Read() || subtreeIsNil)) {
                return data;
            }
            while (true) {
                switch (xmlReader.NodeType) {
                    case XmlNodeType.Element:
                        switch (xmlReader.NamespaceURI) {
                            case NAMESPACE_Jobs:
                                switch (xmlReader.LocalName) {
                                    case "TemplateId":
                                        data.TemplateId = xmlReader.ReadElementContentAsUri();
                                        continue;
                                    case "CanDismiss":
                                        data.CanDismiss = xmlReader.ReadElementContentAsNullableBoolean();
                                        continue;
                                    case "LastMTNotesUpdate":
                                        // LastMTNotesUpdate is read with the offset helper, which
                                        // is the same helper the writer used.
                                        data.LastMTNotesUpdate = await this.externalSerializer0.DeserializeAsync(xmlReader);
                                        continue;
                                    case "MTNotes":
                                        data.MTNotes = xmlReader.ReadElementContentAsString();
                                        continue;
                                }
                                break;
                        }
                        await xmlReader.SkipAsync();
                        continue;
                    case XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        return data;
                }
                await xmlReader.SkipAsync();
            }
        }
        
        /// <summary>
        /// Writes the QA rating settings. The Program Uri is written as text.
        /// </summary>
        async System.Threading.Tasks.Task IXmlSerializer<QARatingSettings>.SerializeAsync(QARatingSettings element, XmlWriter xmlWriter) {
            if((xmlWriter.LookupPrefix(NAMESPACE_Jobs) == null)) {
                xmlWriter.WriteAttributeString("xmlns", "Jobs", null, NAMESPACE_Jobs);
            }
            // Serialize 'Program' element
            if ((element.Program != null)) {
                // Program is the only Uri member. The three flags below are nullable and written
                // only when set.
                xmlWriter.WriteElementString("Program", NAMESPACE_Jobs, string.Concat(element.Program).RemoveInvalidXmlCharacters());
            }
            // Serialize 'IsFeedbackGraded' element
            if(element.IsFeedbackGraded.HasValue) {
                // IsFeedbackGraded and the next two flags are written with bool.ToString as True
                // or False.
                xmlWriter.WriteElementString("IsFeedbackGraded", NAMESPACE_Jobs, element.IsFeedbackGraded.Value.ToString());
            }
            // Serialize 'CanChangeIsFeedbackGraded' element
            if(element.CanChangeIsFeedbackGraded.HasValue) {
                xmlWriter.WriteElementString("CanChangeIsFeedbackGraded", NAMESPACE_Jobs, element.CanChangeIsFeedbackGraded.Value.ToString());
            }
            // Serialize 'RatingsEnabled' element
            if(element.RatingsEnabled.HasValue) {
                xmlWriter.WriteElementString("RatingsEnabled", NAMESPACE_Jobs, element.RatingsEnabled.Value.ToString());
            }
            xmlWriter.WriteEndElement();
        }
        
        /// <summary>
        /// Reads the QA rating settings.
        /// </summary>
        async System.Threading.Tasks.Task<QARatingSettings> IXmlSerializer<QARatingSettings>.DeserializeAsync(XmlReader xmlReader) {
            // The Job reader assigns the result to Job.QARatingSettings.
            QARatingSettings data = new QARatingSettings();
            if(!xmlReader.IsStartElement()) {
                throw new InvalidOperationException();
            }
            var subtreeIsNil = xmlReader.IsEmptyElement;
            if((!xmlReader.Read() || subtreeIsNil)) {
                return data;
            }
            while (true) {
                switch (xmlReader.NodeType) {
                    case XmlNodeType.Element:
                        switch (xmlReader.NamespaceURI) {
                            case NAMESPACE_Jobs:
                                switch (xmlReader.LocalName) {
                                    case "Program":
                                        // Program is parsed as a Uri.
                                        data.Program = xmlReader.ReadElementContentAsUri();
                                        continue;
                                    case "IsFeedbackGraded":
                                        data.IsFeedbackGraded = xmlReader.ReadElementContentAsNullableBoolean();
                                        continue;
                                    case "CanChangeIsFeedbackGraded":
                                        data.CanChangeIsFeedbackGraded = xmlReader.ReadElementContentAsNullableBoolean();
                                        continue;
                                    case "RatingsEnabled":
                                        data.RatingsEnabled = xmlReader.ReadElementContentAsNullableBoolean();
                                        continue;
                                }
                                break;
                        }
                        await xmlReader.SkipAsync();
                        continue;
                    case XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        // Consumes the QARatingSettings end tag and returns to the Job reader.
                        return data;
                }
                await xmlReader.SkipAsync();
            }
        }
        
        /// <summary>
        /// Writes a PatientOrder. Patient and Appointment here are references written as text, not
        /// nested objects.
        /// </summary>
        async System.Threading.Tasks.Task IXmlSerializer<PatientOrder>.SerializeAsync(PatientOrder element, XmlWriter xmlWriter) {
            // Called once per entry by the PatientOrders collection helper, after it opened a
            // PatientOrder element in NAMESPACE_Jobs.
            if((xmlWriter.LookupPrefix(NAMESPACE_Jobs) == null)) {
                xmlWriter.WriteAttributeString("xmlns", "Jobs", null, NAMESPACE_Jobs);
            }
            // Serialize 'Id' element
            if ((element.Id != null)) {
                xmlWriter.WriteElementString("Id", NAMESPACE_Jobs, string.Concat(element.Id).RemoveInvalidXmlCharacters());
            }
            // Serialize 'Patient' element
            if ((element.Patient != null)) {
                // Patient and Appointment are Uri references written as text and parsed back as
                // Uris.
                xmlWriter.WriteElementString("Patient", NAMESPACE_Jobs, string.Concat(element.Patient).RemoveInvalidXmlCharacters());
            }
            // Serialize 'Appointment' element
            if ((element.Appointment != null)) {
                xmlWriter.WriteElementString("Appointment", NAMESPACE_Jobs, string.Concat(element.Appointment).RemoveInvalidXmlCharacters());
            }
            // Serialize 'AccountNumber' element
            if ((element.AccountNumber != null)) {
                xmlWriter.WriteElementString("AccountNumber", NAMESPACE_Jobs, string.Concat(element.AccountNumber).RemoveInvalidXmlCharacters());
            }
            // Serialize 'OrderNumber' element
            if ((element.OrderNumber != null)) {
                xmlWriter.WriteElementString("OrderNumber", NAMESPACE_Jobs, string.Concat(element.OrderNumber).RemoveInvalidXmlCharacters());
            }
            // Serialize 'AccessionNumber' element
            if ((element.AccessionNumber != null)) {
                xmlWriter.WriteElementString("AccessionNumber", NAMESPACE_Jobs, string.Concat(element.AccessionNumber).RemoveInvalidXmlCharacters());
            }
            // Serialize 'OrderStatusCode' element
            if ((element.OrderStatusCode != null)) {
                xmlWriter.WriteElementString("OrderStatusCode", NAMESPACE_Jobs, string.Concat(element.OrderStatusCode).RemoveInvalidXmlCharacters());
            }
            // Serialize 'DateObserved' element
            if(element.DateObserved.HasValue) {
                xmlWriter.WriteStartElement("DateObserved", NAMESPACE_Jobs);
                // DateObserved and DateRequested use the offset helper.
                await this.externalSerializer0.SerializeAsync(element.DateObserved, xmlWriter);
            }
            // Serialize 'DateRequested' element
            if(element.DateRequested.HasValue) {
                xmlWriter.WriteStartElement("DateRequested", NAMESPACE_Jobs);
                await this.externalSerializer0.SerializeAsync(element.DateRequested, xmlWriter);
            }
            // Serialize 'ItemCode' element
            if ((element.ItemCode != null)) {
                // ItemCode, Description, Notes, the UserFields and OrderingPhysician are plain
                // strings on both sides.
                xmlWriter.WriteElementString("ItemCode", NAMESPACE_Jobs, string.Concat(element.ItemCode).RemoveInvalidXmlCharacters());
            }
            // Serialize 'Description' element
            if ((element.Description != null)) {
                xmlWriter.WriteElementString("Description", NAMESPACE_Jobs, string.Concat(element.Description).RemoveInvalidXmlCharacters());
            }
            // Serialize 'Notes' element
            if ((element.Notes != null)) {
                xmlWriter.WriteElementString("Notes", NAMESPACE_Jobs, string.Concat(element.Notes).RemoveInvalidXmlCharacters());
            }
            // Serialize 'UserField1' element
            if ((element.UserField1 != null)) {
                xmlWriter.WriteElementString("UserField1", NAMESPACE_Jobs, string.Concat(element.UserField1).RemoveInvalidXmlCharacters());
            }
            // Serialize 'UserField2' element
            if ((element.UserField2 != null)) {
                xmlWriter.WriteElementString("UserField2", NAMESPACE_Jobs, string.Concat(element.UserField2).RemoveInvalidXmlCharacters());
            }
            // Serialize 'UserField3' element
            if ((element.UserField3 != null)) {
                xmlWriter.WriteElementString("UserField3", NAMESPACE_Jobs, string.Concat(element.UserField3).RemoveInvalidXmlCharacters());
            }
            // Serialize 'UserField4' element
            if ((element.UserField4 != null)) {
                xmlWriter.WriteElementString("UserField4", NAMESPACE_Jobs, string.Concat(element.UserField4).RemoveInvalidXmlCharacters());
            }
            // Serialize 'UserField5' element
            if ((element.UserField5 != null)) {
                xmlWriter.WriteElementString("UserField5", NAMESPACE_Jobs, string.Concat(element.UserField5).RemoveInvalidXmlCharacters());
            }
            // Serialize 'OrderingPhysician' element
            if ((element.OrderingPhysician != null)) {
                xmlWriter.WriteElementString("OrderingPhysician", NAMESPACE_Jobs, string.Concat(element.OrderingPhysician).RemoveInvalidXmlCharacters());
            }
            xmlWriter.WriteEndElement();
        }
        
        /// <summary>
        /// Reads a PatientOrder. Id, Patient and Appointment are parsed as Uris, and the other
        /// fields are plain strings.
        /// </summary>
        async System.Threading.Tasks.Task<PatientOrder> IXmlSerializer<PatientOrder>.DeserializeAsync(XmlReader xmlReader) {
            // Each order starts from new PatientOrder(), and the collection helper adds it.
            PatientOrder data = new PatientOrder();
            if(!xmlReader.IsStartElement()) {
                throw new InvalidOperationException();
            }
            var subtreeIsNil = xmlReader.IsEmptyElement;
            if((!xmlReader.Read() || subtreeIsNil)) {
                return data;
            }
            while (true) {
                switch (xmlReader.NodeType) {
                    case XmlNodeType.Element:
                        switch (xmlReader.NamespaceURI) {
                            case NAMESPACE_Jobs:
                                switch (xmlReader.LocalName) {
                                    case "Id":
                                        data.Id = xmlReader.ReadElementContentAsUri();
                                        continue;
                                    case "Patient":
                                        // Patient here is a Uri reference, not the nested Patient
                                        // object that the Job reader builds.
                                        data.Patient = xmlReader.ReadElementContentAsUri();
                                        continue;
                                    case "Appointment":
                                        data.Appointment = xmlReader.ReadElementContentAsUri();
                                        continue;
                                    case "AccountNumber":
                                        data.AccountNumber = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "OrderNumber":
                                        data.OrderNumber = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "AccessionNumber":
                                        data.AccessionNumber = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "OrderStatusCode":
                                        data.OrderStatusCode = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "DateObserved":
                                        // DateObserved comes back through the offset helper, the
                                        // same helper the writer used.
                                        data.DateObserved = await this.externalSerializer0.DeserializeAsync(xmlReader);
                                        continue;
                                    case "DateRequested":
                                        data.DateRequested = await this.externalSerializer0.DeserializeAsync(xmlReader);
                                        continue;
                                    case "ItemCode":
                                        data.ItemCode = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "Description":
                                        data.Description = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "Notes":
                                        data.Notes = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "UserField1":
                                        data.UserField1 = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "UserField2":
                                        data.UserField2 = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "UserField3":
                                        data.UserField3 = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "UserField4":
                                        data.UserField4 = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "UserField5":
                                        data.UserField5 = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "OrderingPhysician":
                                        data.OrderingPhysician = xmlReader.ReadElementContentAsString();
                                        continue;
                                }
                                break;
                        }
                        await xmlReader.SkipAsync();
                        continue;
                    case XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        // Returns after the PatientOrder end tag, so the collection reader moves
                        // on to the next entry.
                        return data;
                }
                await xmlReader.SkipAsync();
            }
        }
        
        /// <summary>
        /// Writes a PatientVisit. Its dates use the RFC 3339 offset helper, and the physician
        /// fields are written as plain text.
        /// </summary>
        async System.Threading.Tasks.Task IXmlSerializer<PatientVisit>.SerializeAsync(PatientVisit element, XmlWriter xmlWriter) {
            // Called from the Job writer after it opened PatientVisit in NAMESPACE_Jobs, so the
            // lookup finds the namespace in scope.
            if((xmlWriter.LookupPrefix(NAMESPACE_Jobs) == null)) {
                xmlWriter.WriteAttributeString("xmlns", "Jobs", null, NAMESPACE_Jobs);
            }
            // Serialize 'Id' element
            if ((element.Id != null)) {
                // Id, Type, Location and Patient are written as text and rebuilt as Uris by the
                // reader.
                xmlWriter.WriteElementString("Id", NAMESPACE_Jobs, string.Concat(element.Id).RemoveInvalidXmlCharacters());
            }
            // Serialize 'Type' element
            if ((element.Type != null)) {
                xmlWriter.WriteElementString("Type", NAMESPACE_Jobs, string.Concat(element.Type).RemoveInvalidXmlCharacters());
            }
            // Serialize 'Location' element
            if ((element.Location != null)) {
                xmlWriter.WriteElementString("Location", NAMESPACE_Jobs, string.Concat(element.Location).RemoveInvalidXmlCharacters());
            }
            // Serialize 'Patient' element
            if ((element.Patient != null)) {
                xmlWriter.WriteElementString("Patient", NAMESPACE_Jobs, string.Concat(element.Patient).RemoveInvalidXmlCharacters());
            }
            // Serialize 'AppointmentDate' element
            if(element.AppointmentDate.HasValue) {
                xmlWriter.WriteStartElement("AppointmentDate", NAMESPACE_Jobs);
                // AppointmentDate here uses the offset helper. Job.AppointmentDate and
                // Patient.AppointmentDate use the date-only helper instead.
                await this.externalSerializer0.SerializeAsync(element.AppointmentDate, xmlWriter);
            }
            // Serialize 'Description' element
            if ((element.Description != null)) {
                xmlWriter.WriteElementString("Description", NAMESPACE_Jobs, string.Concat(element.Description).RemoveInvalidXmlCharacters());
            }
            // Serialize 'OrderNumber' element
            if ((element.OrderNumber != null)) {
                xmlWriter.WriteElementString("OrderNumber", NAMESPACE_Jobs, string.Concat(element.OrderNumber).RemoveInvalidXmlCharacters());
            }
            // Serialize 'UserField1' element
            if ((element.UserField1 != null)) {
                xmlWriter.WriteElementString("UserField1", NAMESPACE_Jobs, string.Concat(element.UserField1).RemoveInvalidXmlCharacters());
            }
            // Serialize 'UserField2' element
            if ((element.UserField2 != null)) {
                xmlWriter.WriteElementString("UserField2", NAMESPACE_Jobs, string.Concat(element.UserField2).RemoveInvalidXmlCharacters());
            }
            // Serialize 'UserField3' element
            if ((element.UserField3 != null)) {
                xmlWriter.WriteElementString("UserField3", NAMESPACE_Jobs, string.Concat(element.UserField3).RemoveInvalidXmlCharacters());
            }
            // Serialize 'UserField4' element
            if ((element.UserField4 != null)) {
                xmlWriter.WriteElementString("UserField4", NAMESPACE_Jobs, string.Concat(element.UserField4).RemoveInvalidXmlCharacters());
            }
            // Serialize 'UserField5' element
            if ((element.UserField5 != null)) {
                xmlWriter.WriteElementString("UserField5", NAMESPACE_Jobs, string.Concat(element.UserField5).RemoveInvalidXmlCharacters());
            }
            // Serialize 'AdmitDate' element
            if(element.AdmitDate.HasValue) {
                xmlWriter.WriteStartElement("AdmitDate", NAMESPACE_Jobs);
                // AdmitDate and DischargeDate use the offset helper, like their Job-level
                // counterparts.
                await this.externalSerializer0.SerializeAsync(element.AdmitDate, xmlWriter);
            }
            // Serialize 'DischargeDate' element
            if(element.DischargeDate.HasValue) {
                xmlWriter.WriteStartElement("DischargeDate", NAMESPACE_Jobs);
                await this.externalSerializer0.SerializeAsync(element.DischargeDate, xmlWriter);
            }
            // Serialize 'AccountNumber' element
            if ((element.AccountNumber != null)) {
                xmlWriter.WriteElementString("AccountNumber", NAMESPACE_Jobs, string.Concat(element.AccountNumber).RemoveInvalidXmlCharacters());
            }
            // Serialize 'Room' element
            if ((element.Room != null)) {
                // Room, Facility, PatientClass and PatientType exist only on PatientVisit. The Job
                // writer has no elements for them.
                xmlWriter.WriteElementString("Room", NAMESPACE_Jobs, string.Concat(element.Room).RemoveInvalidXmlCharacters());
            }
            // Serialize 'Bed' element
            if ((element.Bed != null)) {
                xmlWriter.WriteElementString("Bed", NAMESPACE_Jobs, string.Concat(element.Bed).RemoveInvalidXmlCharacters());
            }
            // Serialize 'Floor' element
            if ((element.Floor != null)) {
                xmlWriter.WriteElementString("Floor", NAMESPACE_Jobs, string.Concat(element.Floor).RemoveInvalidXmlCharacters());
            }
            // Serialize 'Facility' element
            if ((element.Facility != null)) {
                xmlWriter.WriteElementString("Facility", NAMESPACE_Jobs, string.Concat(element.Facility).RemoveInvalidXmlCharacters());
            }
            // Serialize 'PatientLocation' element
            if ((element.PatientLocation != null)) {
                xmlWriter.WriteElementString("PatientLocation", NAMESPACE_Jobs, string.Concat(element.PatientLocation).RemoveInvalidXmlCharacters());
            }
            // Serialize 'PatientClass' element
            if ((element.PatientClass != null)) {
                xmlWriter.WriteElementString("PatientClass", NAMESPACE_Jobs, string.Concat(element.PatientClass).RemoveInvalidXmlCharacters());
            }
            // Serialize 'PatientType' element
            if ((element.PatientType != null)) {
                xmlWriter.WriteElementString("PatientType", NAMESPACE_Jobs, string.Concat(element.PatientType).RemoveInvalidXmlCharacters());
            }
            // Serialize 'ReferringPhysician' element
            if ((element.ReferringPhysician != null)) {
                // The five physician members are written and read as plain strings.
                xmlWriter.WriteElementString("ReferringPhysician", NAMESPACE_Jobs, string.Concat(element.ReferringPhysician).RemoveInvalidXmlCharacters());
            }
            // Serialize 'AttendingPhysician' element
            if ((element.AttendingPhysician != null)) {
                xmlWriter.WriteElementString("AttendingPhysician", NAMESPACE_Jobs, string.Concat(element.AttendingPhysician).RemoveInvalidXmlCharacters());
            }
            // Serialize 'ConsultingPhysician' element
            if ((element.ConsultingPhysician != null)) {
                xmlWriter.WriteElementString("ConsultingPhysician", NAMESPACE_Jobs, string.Concat(element.ConsultingPhysician).RemoveInvalidXmlCharacters());
            }
            // Serialize 'AdmittingPhysician' element
            if ((element.AdmittingPhysician != null)) {
                xmlWriter.WriteElementString("AdmittingPhysician", NAMESPACE_Jobs, string.Concat(element.AdmittingPhysician).RemoveInvalidXmlCharacters());
            }
            // Serialize 'PrimaryCarePhysician' element
            if ((element.PrimaryCarePhysician != null)) {
                xmlWriter.WriteElementString("PrimaryCarePhysician", NAMESPACE_Jobs, string.Concat(element.PrimaryCarePhysician).RemoveInvalidXmlCharacters());
            }
            // Serialize 'AppointmentStatusID' element
            if ((element.AppointmentStatusID != null)) {
                // AppointmentStatusID and AppointmentClientCode are strings on both sides.
                xmlWriter.WriteElementString("AppointmentStatusID", NAMESPACE_Jobs, string.Concat(element.AppointmentStatusID).RemoveInvalidXmlCharacters());
            }
            // Serialize 'AppointmentClientCode' element
            if ((element.AppointmentClientCode != null)) {
                xmlWriter.WriteElementString("AppointmentClientCode", NAMESPACE_Jobs, string.Concat(element.AppointmentClientCode).RemoveInvalidXmlCharacters());
            }
            xmlWriter.WriteEndElement();
        }
        
        /// <summary>
        /// Reads a PatientVisit. Id, Type, Location and Patient must parse as Uris.
        /// </summary>
        async System.Threading.Tasks.Task<PatientVisit> IXmlSerializer<PatientVisit>.DeserializeAsync(XmlReader xmlReader) {
            // The Job reader assigns the result to Job.PatientVisit.
            PatientVisit data = new PatientVisit();
            if(!xmlReader.IsStartElement()) {
                throw new InvalidOperationException();
            }
            var subtreeIsNil = xmlReader.IsEmptyElement;
            if((!xmlReader.Read() || subtreeIsNil)) {
                return data;
            }
            while (true) {
                switch (xmlReader.NodeType) {
                    case XmlNodeType.Element:
                        switch (xmlReader.NamespaceURI) {
                            case NAMESPACE_Jobs:
                                switch (xmlReader.LocalName) {
                                    case "Id":
                                        data.Id = xmlReader.ReadElementContentAsUri();
                                        continue;
                                    case "Type":
                                        // Type is parsed as a Uri.
                                        data.Type = xmlReader.ReadElementContentAsUri();
                                        continue;
                                    case "Location":
                                        data.Location = xmlReader.ReadElementContentAsUri();
                                        continue;
                                    case "Patient":
                                        data.Patient = xmlReader.ReadElementContentAsUri();
                                        continue;
                                    case "AppointmentDate":
                                        // AppointmentDate is read with the offset helper, matching
                                        // the writer.
                                        data.AppointmentDate = await this.externalSerializer0.DeserializeAsync(xmlReader);
                                        continue;
                                    case "Description":
                                        data.Description = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "OrderNumber":
                                        data.OrderNumber = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "UserField1":
                                        data.UserField1 = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "UserField2":
                                        data.UserField2 = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "UserField3":
                                        data.UserField3 = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "UserField4":
                                        data.UserField4 = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "UserField5":
                                        data.UserField5 = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "AdmitDate":
                                        data.AdmitDate = await this.externalSerializer0.DeserializeAsync(xmlReader);
                                        continue;
                                    case "DischargeDate":
                                        data.DischargeDate = await this.externalSerializer0.DeserializeAsync(xmlReader);
                                        continue;
                                    case "AccountNumber":
                                        data.AccountNumber = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "Room":
                                        // Room is read as a string and has no Job-level
                                        // counterpart.
                                        data.Room = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "Bed":
                                        data.Bed = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "Floor":
                                        data.Floor = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "Facility":
                                        data.Facility = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "PatientLocation":
                                        data.PatientLocation = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "PatientClass":
                                        data.PatientClass = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "PatientType":
                                        data.PatientType = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "ReferringPhysician":
                                        data.ReferringPhysician = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "AttendingPhysician":
                                        data.AttendingPhysician = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "ConsultingPhysician":
                                        data.ConsultingPhysician = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "AdmittingPhysician":
                                        data.AdmittingPhysician = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "PrimaryCarePhysician":
                                        data.PrimaryCarePhysician = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "AppointmentStatusID":
                                        data.AppointmentStatusID = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "AppointmentClientCode":
                                        data.AppointmentClientCode = xmlReader.ReadElementContentAsString();
                                        continue;
                                }
                                break;
                        }
                        await xmlReader.SkipAsync();
                        continue;
                    case XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        // Consumes the PatientVisit end tag, which leaves the Job reader on its
                        // next child.
                        return data;
                }
                await xmlReader.SkipAsync();
            }
        }
        
        /// <summary>
        /// Writes the Dictation details. AppointmentDate uses the RFC 3339 offset helper.
        /// </summary>
        async System.Threading.Tasks.Task IXmlSerializer<Dictation>.SerializeAsync(Dictation element, XmlWriter xmlWriter) {
            // Called from the Job writer after it opened Dictation in NAMESPACE_Jobs, so the
            // lookup finds the namespace in scope.
            if((xmlWriter.LookupPrefix(NAMESPACE_Jobs) == null)) {
                xmlWriter.WriteAttributeString("xmlns", "Jobs", null, NAMESPACE_Jobs);
            }
            // Serialize 'AccountNumber' element
            if ((element.AccountNumber != null)) {
                xmlWriter.WriteElementString("AccountNumber", NAMESPACE_Jobs, string.Concat(element.AccountNumber).RemoveInvalidXmlCharacters());
            }
            // Serialize 'AppointmentDate' element
            if(element.AppointmentDate.HasValue) {
                xmlWriter.WriteStartElement("AppointmentDate", NAMESPACE_Jobs);
                // AppointmentDate here uses the offset helper, as PatientVisit's does.
                await this.externalSerializer0.SerializeAsync(element.AppointmentDate, xmlWriter);
            }
            // Serialize 'Client' element
            if ((element.Client != null)) {
                // Client, DictationSource, DocumentType, Location and User are written as the
                // string form of each value.
                xmlWriter.WriteElementString("Client", NAMESPACE_Jobs, string.Concat(element.Client).RemoveInvalidXmlCharacters());
            }
            // Serialize 'Comment' element
            if ((element.Comment != null)) {
                xmlWriter.WriteElementString("Comment", NAMESPACE_Jobs, string.Concat(element.Comment).RemoveInvalidXmlCharacters());
            }
            // Serialize 'DictationSource' element
            if ((element.DictationSource != null)) {
                xmlWriter.WriteElementString("DictationSource", NAMESPACE_Jobs, string.Concat(element.DictationSource).RemoveInvalidXmlCharacters());
            }
            // Serialize 'DocumentType' element
            if ((element.DocumentType != null)) {
                xmlWriter.WriteElementString("DocumentType", NAMESPACE_Jobs, string.Concat(element.DocumentType).RemoveInvalidXmlCharacters());
            }
            // Serialize 'IsStat' element
            if(element.IsStat.HasValue) {
                // IsStat, when set, is written with bool.ToString as True or False.
                xmlWriter.WriteElementString("IsStat", NAMESPACE_Jobs, element.IsStat.Value.ToString());
            }
            // Serialize 'Location' element
            if ((element.Location != null)) {
                xmlWriter.WriteElementString("Location", NAMESPACE_Jobs, string.Concat(element.Location).RemoveInvalidXmlCharacters());
            }
            // Serialize 'OrderNumber' element
            if ((element.OrderNumber != null)) {
                xmlWriter.WriteElementString("OrderNumber", NAMESPACE_Jobs, string.Concat(element.OrderNumber).RemoveInvalidXmlCharacters());
            }
            // Serialize 'PatientId' element
            if ((element.PatientId != null)) {
                // PatientId is a string on both sides, unlike Patient.Id, which is read as a Uri.
                xmlWriter.WriteElementString("PatientId", NAMESPACE_Jobs, string.Concat(element.PatientId).RemoveInvalidXmlCharacters());
            }
            // Serialize 'User' element
            if ((element.User != null)) {
                xmlWriter.WriteElementString("User", NAMESPACE_Jobs, string.Concat(element.User).RemoveInvalidXmlCharacters());
            }
            // Serialize 'UserField1' element
            if ((element.UserField1 != null)) {
                xmlWriter.WriteElementString("UserField1", NAMESPACE_Jobs, string.Concat(element.UserField1).RemoveInvalidXmlCharacters());
            }
            // Serialize 'UserField2' element
            if ((element.UserField2 != null)) {
                xmlWriter.WriteElementString("UserField2", NAMESPACE_Jobs, string.Concat(element.UserField2).RemoveInvalidXmlCharacters());
            }
            // Serialize 'UserField3' element
            if ((element.UserField3 != null)) {
                xmlWriter.WriteElementString("UserField3", NAMESPACE_Jobs, string.Concat(element.UserField3).RemoveInvalidXmlCharacters());
            }
            // Serialize 'UserField4' element
            if ((element.UserField4 != null)) {
                xmlWriter.WriteElementString("UserField4", NAMESPACE_Jobs, string.Concat(element.UserField4).RemoveInvalidXmlCharacters());
            }
            // Serialize 'UserField5' element
            if ((element.UserField5 != null)) {
                xmlWriter.WriteElementString("UserField5", NAMESPACE_Jobs, string.Concat(element.UserField5).RemoveInvalidXmlCharacters());
            }
            // Closes the Dictation element. This is the last nested object written for a Job.
            xmlWriter.WriteEndElement();
        }
        
        /// <summary>
        /// Reads the Dictation details. Client, DictationSource, DocumentType, Location and User
        /// are parsed as Uris.
        /// </summary>
        async System.Threading.Tasks.Task<Dictation> IXmlSerializer<Dictation>.DeserializeAsync(XmlReader xmlReader) {
            // The Job reader assigns the result to Job.Dictation.
            Dictation data = new Dictation();
            if(!xmlReader.IsStartElement()) {
                throw new InvalidOperationException();
            }
            var subtreeIsNil = xmlReader.IsEmptyElement;
            if((!xmlReader.Read() || subtreeIsNil)) {
                return data;
            }
            while (true) {
                switch (xmlReader.NodeType) {
                    case XmlNodeType.Element:
                        switch (xmlReader.NamespaceURI) {
                            case NAMESPACE_Jobs:
                                switch (xmlReader.LocalName) {
                                    case "AccountNumber":
                                        data.AccountNumber = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "AppointmentDate":
                                        data.AppointmentDate = await this.externalSerializer0.DeserializeAsync(xmlReader);
                                        continue;
                                    case "Client":
                                        data.Client = xmlReader.ReadElementContentAsUri();
                                        continue;
                                    case "Comment":
                                        data.Comment = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "DictationSource":
                                        data.DictationSource = xmlReader.ReadElementContentAsUri();
                                        continue;
                                    case "DocumentType":
                                        data.DocumentType = xmlReader.ReadElementContentAsUri();
                                        continue;
                                    case "IsStat":
                                        // IsStat is read as a nullable bool.
                                        data.IsStat = xmlReader.ReadElementContentAsNullableBoolean();
                                        continue;
                                    case "Location":
                                        data.Location = xmlReader.ReadElementContentAsUri();
                                        continue;
                                    case "OrderNumber":
                                        data.OrderNumber = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "PatientId":
                                        // PatientId is read as a string.
                                        data.PatientId = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "User":
                                        data.User = xmlReader.ReadElementContentAsUri();
                                        continue;
                                    case "UserField1":
                                        data.UserField1 = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "UserField2":
                                        data.UserField2 = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "UserField3":
                                        data.UserField3 = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "UserField4":
                                        data.UserField4 = xmlReader.ReadElementContentAsString();
                                        continue;
                                    case "UserField5":
                                        data.UserField5 = xmlReader.ReadElementContentAsString();
                                        continue;
                                }
                                break;
                        }
                        await xmlReader.SkipAsync();
                        continue;
                    case XmlNodeType.EndElement:
                        xmlReader.ReadEndElement();
                        // Consumes the Dictation end tag and returns to the Job reader.
                        return data;
                }
                await xmlReader.SkipAsync();
            }
        }
        /// <summary>
        /// Serializes a list of Associates as repeated Associate children of a wrapper element the
        /// caller opened.
        /// </summary>
        private class __InternalSerializer8 : IXmlSerializer<List<Associate>> {
            
            /// <summary>
            /// The parent gives access to the Associate methods and, through them, to the shared
            /// helper serializers.
            /// </summary>
            private JobXmlObjectSerializer parent;
            
            public __InternalSerializer8(JobXmlObjectSerializer parent) {
                this.parent = parent;
            }
            
            /// <summary>
            /// The Job writer checks Associates for null before calling. A null list passed here
            /// directly would make the foreach throw NullReferenceException.
            /// </summary>
            async System.Threading.Tasks.Task IXmlSerializer<List<Associate>>.SerializeAsync(List<Associate> element, XmlWriter xmlWriter) {
                if((xmlWriter.LookupPrefix(NAMESPACE_Jobs) == null)) {
                    xmlWriter.WriteAttributeString("xmlns", "Jobs", null, NAMESPACE_Jobs);
                }
                // The list must not change while it is being written. List<T> enumeration throws
                // InvalidOperationException if it is modified during the loop.
                foreach (Associate v in element) {
                    // Null entries are dropped, so a list with nulls reloads shorter. For example,
                    // three entries with one null come back as two. Order is kept.
                    if ((v != null)) {
                        // Each item gets its own Associate start tag here, and the parent's
                        // Associate writer closes it.
                        xmlWriter.WriteStartElement("Associate", NAMESPACE_Jobs);
                        await ((IXmlSerializer<Associate>)(this.parent)).SerializeAsync(v, xmlWriter);
                    }
                }
                // Closes the wrapper element opened by the caller.
                xmlWriter.WriteEndElement();
            }
            
            /// <summary>
            /// Reads the wrapper and appends one Associate per Associate child, in document order.
            /// Other children are skipped. An empty wrapper gives an empty list.
            /// </summary>
            async System.Threading.Tasks.Task<List<Associate>> IXmlSerializer<List<Associate>>.DeserializeAsync(XmlReader xmlReader) {
                // A new list is built on every call, so the caller's property is replaced, not
                // appended to.
                List<Associate> data = new List<Associate>();
                if(!xmlReader.IsStartElement()) {
                    throw new InvalidOperationException();
                }
                var subtreeIsNil = xmlReader.IsEmptyElement;
                // A self-closing Associates wrapper returns the new, empty list.
                if((!xmlReader.Read() || subtreeIsNil)) {
                    return data;
                }
                while (true) {
                    switch (xmlReader.NodeType) {
                        case XmlNodeType.Element:
                            switch (xmlReader.NamespaceURI) {
                                case NAMESPACE_Jobs:
                                    switch (xmlReader.LocalName) {
                                        case "Associate":
                                            // The parent's reader consumes the whole Associate
                                            // element, including its end tag, before the next
                                            // pass.
                                            Associate tmp0 = (await ((IXmlSerializer<Associate>)(this.parent)).DeserializeAsync(xmlReader));
                                            // Items are added in document order, so three
                                            // Associate children give a list of three.
                                            data.Add(tmp0);
                                            continue;
                                    }
                                    break;
                            }
                            await xmlReader.SkipAsync();
                            continue;
                        case XmlNodeType.EndElement:
                            xmlReader.ReadEndElement();
                            // Consumes the wrapper's end tag and returns control to the Job reader
                            // at its next child.
                            return data;
                    }
                    await xmlReader.SkipAsync();
                }
            }
        }
        /// <summary>
        /// Serializes Authenticators as repeated Authenticator children. Null entries are dropped.
        /// </summary>
        private class __InternalSerializer9 : IXmlSerializer<List<Authenticator>> {
            
            /// <summary>
            /// The parent supplies the Authenticator methods used for each item.
            /// </summary>
            private JobXmlObjectSerializer parent;
            
            public __InternalSerializer9(JobXmlObjectSerializer parent) {
                this.parent = parent;
            }
            
            /// <summary>
            /// The Job writer checks Authenticators for null before calling. A null list passed
            /// here directly would make the foreach throw.
            /// </summary>
            async System.Threading.Tasks.Task IXmlSerializer<List<Authenticator>>.SerializeAsync(List<Authenticator> element, XmlWriter xmlWriter) {
                if((xmlWriter.LookupPrefix(NAMESPACE_Jobs) == null)) {
                    xmlWriter.WriteAttributeString("xmlns", "Jobs", null, NAMESPACE_Jobs);
                }
                foreach (Authenticator v in element) {
                    if ((v != null)) {
                        // The start tag is written here, and the parent's Authenticator writer
                        // closes it after the item's children.
                        xmlWriter.WriteStartElement("Authenticator", NAMESPACE_Jobs);
                        await ((IXmlSerializer<Authenticator>)(this.parent)).SerializeAsync(v, xmlWriter);
                    }
                }
                xmlWriter.WriteEndElement();
            }
            
            /// <summary>
            /// Reads Authenticator children in order into a new list. An empty wrapper gives an
            /// empty list.
            /// </summary>
            async System.Threading.Tasks.Task<List<Authenticator>> IXmlSerializer<List<Authenticator>>.DeserializeAsync(XmlReader xmlReader) {
                // A new list is created on every call, so the Job property is replaced, not
                // merged.
                List<Authenticator> data = new List<Authenticator>();
                if(!xmlReader.IsStartElement()) {
                    throw new InvalidOperationException();
                }
                var subtreeIsNil = xmlReader.IsEmptyElement;
                if((!xmlReader.Read() || subtreeIsNil)) {
                    return data;
                }
                while (true) {
                    switch (xmlReader.NodeType) {
                        case XmlNodeType.Element:
                            switch (xmlReader.NamespaceURI) {
                                case NAMESPACE_Jobs:
                                    switch (xmlReader.LocalName) {
                                        case "Authenticator":
                                            // The parent's reader consumes the Authenticator
                                            // through its end tag before the item is appended.
                                            Authenticator tmp1 = (await ((IXmlSerializer<Authenticator>)(this.parent)).DeserializeAsync(xmlReader));
                                            data.Add(tmp1);
                                            continue;
                                    }
                                    break;
                            }
                            await xmlReader.SkipAsync();
                            continue;
                        case XmlNodeType.EndElement:
                            xmlReader.ReadEndElement();
                            // Consumes the Authenticators end tag, which leaves the Job reader on
                            // its next child.
                            return data;
                    }
                    await xmlReader.SkipAsync();
                }
            }
        }
        /// <summary>
        /// Serializes the extra Fields as repeated Field children. Null entries are dropped.
        /// </summary>
        private class __InternalSerializer10 : IXmlSerializer<List<Field>> {
            
            /// <summary>
            /// The parent supplies the Field methods used for each item.
            /// </summary>
            private JobXmlObjectSerializer parent;
            
            public __InternalSerializer10(JobXmlObjectSerializer parent) {
                this.parent = parent;
            }
            
            /// <summary>
            /// The Job writer checks DiscreteDataFields for null before calling. A null list passed
            /// here directly would make the foreach throw.
            /// </summary>
            async System.Threading.Tasks.Task IXmlSerializer<List<Field>>.SerializeAsync(List<Field> element, XmlWriter xmlWriter) {
                if((xmlWriter.LookupPrefix(NAMESPACE_Jobs) == null)) {
                    xmlWriter.WriteAttributeString("xmlns", "Jobs", null, NAMESPACE_Jobs);
                }
                foreach (Field v in element) {
                    if ((v != null)) {
                        // Every entry is named Field, whatever its Name child holds, so entries
                        // are told apart only by their content.
                        xmlWriter.WriteStartElement("Field", NAMESPACE_Jobs);
                        await ((IXmlSerializer<Field>)(this.parent)).SerializeAsync(v, xmlWriter);
                    }
                }
                xmlWriter.WriteEndElement();
            }
            
            /// <summary>
            /// Reads Field children in order. Duplicate names are all kept, because entries are
            /// appended, not merged.
            /// </summary>
            async System.Threading.Tasks.Task<List<Field>> IXmlSerializer<List<Field>>.DeserializeAsync(XmlReader xmlReader) {
                // A new list is created on every call and replaces Job.DiscreteDataFields.
                List<Field> data = new List<Field>();
                if(!xmlReader.IsStartElement()) {
                    throw new InvalidOperationException();
                }
                var subtreeIsNil = xmlReader.IsEmptyElement;
                if((!xmlReader.Read() || subtreeIsNil)) {
                    return data;
                }
                while (true) {
                    switch (xmlReader.NodeType) {
                        case XmlNodeType.Element:
                            switch (xmlReader.NamespaceURI) {
                                case NAMESPACE_Jobs:
                                    switch (xmlReader.LocalName) {
                                        case "Field":
                                            // The parent's reader consumes the Field through its
                                            // end tag. Two Fields with the same Name both end up
                                            // in the list.
                                            Field tmp2 = (await ((IXmlSerializer<Field>)(this.parent)).DeserializeAsync(xmlReader));
                                            data.Add(tmp2);
                                            continue;
                                    }
                                    break;
                            }
                            await xmlReader.SkipAsync();
                            continue;
                        case XmlNodeType.EndElement:
                            xmlReader.ReadEndElement();
                            // Consumes the DiscreteDataFields end tag and returns to the Job
                            // reader.
                            return data;
                    }
                    await xmlReader.SkipAsync();
                }
            }
        }
        /// <summary>
        /// Serializes QA feedback ratings as repeated QAFeedbackRating children. Null entries are
        /// dropped.
        /// </summary>
        private class __InternalSerializer11 : IXmlSerializer<List<QAFeedbackRating>> {
            
            /// <summary>
            /// The parent supplies the QAFeedbackRating methods used for each item.
            /// </summary>
            private JobXmlObjectSerializer parent;
            
            public __InternalSerializer11(JobXmlObjectSerializer parent) {
                this.parent = parent;
            }
            
            /// <summary>
            /// The Job writer checks QAFeedbackRatings for null before calling. A null list passed
            /// here directly would make the foreach throw.
            /// </summary>
            async System.Threading.Tasks.Task IXmlSerializer<List<QAFeedbackRating>>.SerializeAsync(List<QAFeedbackRating> element, XmlWriter xmlWriter) {
                if((xmlWriter.LookupPrefix(NAMESPACE_Jobs) == null)) {
                    xmlWriter.WriteAttributeString("xmlns", "Jobs", null, NAMESPACE_Jobs);
                }
                foreach (QAFeedbackRating v in element) {
                    if ((v != null)) {
                        // The start tag is written here, and the parent's rating writer closes it.
                        xmlWriter.WriteStartElement("QAFeedbackRating", NAMESPACE_Jobs);
                        await ((IXmlSerializer<QAFeedbackRating>)(this.parent)).SerializeAsync(v, xmlWriter);
                    }
                }
                xmlWriter.WriteEndElement();
            }
            
            /// <summary>
            /// Reads QAFeedbackRating children in order into a new list.
            /// </summary>
            async System.Threading.Tasks.Task<List<QAFeedbackRating>> IXmlSerializer<List<QAFeedbackRating>>.DeserializeAsync(XmlReader xmlReader) {
                // A new list is created on every call and replaces Job.QAFeedbackRatings.
                List<QAFeedbackRating> data = new List<QAFeedbackRating>();
                if(!xmlReader.IsStartElement()) {
                    throw new InvalidOperationException();
                }
                var subtreeIsNil = xmlReader.IsEmptyElement;
                if((!xmlReader.Read() || subtreeIsNil)) {
                    return data;
                }
                while (true) {
                    switch (xmlReader.NodeType) {
                        case XmlNodeType.Element:
                            switch (xmlReader.NamespaceURI) {
                                case NAMESPACE_Jobs:
                                    switch (xmlReader.LocalName) {
                                        case "QAFeedbackRating":
                                            // Each rating is read in full, through its end tag,
                                            // before it is appended.
                                            QAFeedbackRating tmp3 = (await ((IXmlSerializer<QAFeedbackRating>)(this.parent)).DeserializeAsync(xmlReader));
                                            data.Add(tmp3);
                                            continue;
                                    }
                                    break;
                            }
                            await xmlReader.SkipAsync();
                            continue;
                        case XmlNodeType.EndElement:
                            xmlReader.ReadEndElement();
                            // Consumes the QAFeedbackRatings end tag and returns to the Job
                            // reader.
                            return data;
                    }
                    await xmlReader.SkipAsync();
                }
            }
        }
        /// <summary>
        /// Serializes Uris as repeated AssociateType text children. Null entries are dropped.
        /// </summary>
        private class __InternalSerializer12 : IXmlSerializer<List<System.Uri>> {
            
            private JobXmlObjectSerializer parent;
            
            public __InternalSerializer12(JobXmlObjectSerializer parent) {
                this.parent = parent;
            }
            
            /// <summary>
            /// The Associate writer checks AssociateTypes for null before calling. A null list
            /// passed here directly would make the foreach throw.
            /// </summary>
            async System.Threading.Tasks.Task IXmlSerializer<List<System.Uri>>.SerializeAsync(List<System.Uri> element, XmlWriter xmlWriter) {
                if((xmlWriter.LookupPrefix(NAMESPACE_Jobs) == null)) {
                    xmlWriter.WriteAttributeString("xmlns", "Jobs", null, NAMESPACE_Jobs);
                }
                foreach (System.Uri v in element) {
                    if ((v != null)) {
                        // Each non-null Uri becomes one AssociateType element holding its string
                        // form, so two Uris give the wrapper two AssociateType children.
                        xmlWriter.WriteElementString("AssociateType", NAMESPACE_Jobs, string.Concat(v).RemoveInvalidXmlCharacters());
                    }
                }
                xmlWriter.WriteEndElement();
            }
            
            /// <summary>
            /// Reads each AssociateType child as a Uri. Duplicate values are kept.
            /// </summary>
            async System.Threading.Tasks.Task<List<System.Uri>> IXmlSerializer<List<System.Uri>>.DeserializeAsync(XmlReader xmlReader) {
                List<System.Uri> data = new List<System.Uri>();
                if(!xmlReader.IsStartElement()) {
                    throw new InvalidOperationException();
                }
                var subtreeIsNil = xmlReader.IsEmptyElement;
                if((!xmlReader.Read() || subtreeIsNil)) {
                    return data;
                }
                while (true) {
                    switch (xmlReader.NodeType) {
                        case XmlNodeType.Element:
                            switch (xmlReader.NamespaceURI) {
                                case NAMESPACE_Jobs:
                                    switch (xmlReader.LocalName) {
                                        case "AssociateType":
                                            // Each AssociateType child is read as a Uri and
                                            // appended, so document order is kept.
                                            System.Uri tmp4 = (xmlReader.ReadElementContentAsUri());
                                            data.Add(tmp4);
                                            continue;
                                    }
                                    break;
                            }
                            await xmlReader.SkipAsync();
                            continue;
                        case XmlNodeType.EndElement:
                            xmlReader.ReadEndElement();
                            // Consumes the AssociateTypes end tag and returns to the Associate
                            // reader.
                            return data;
                    }
                    await xmlReader.SkipAsync();
                }
            }
        }
        /// <summary>
        /// Serializes PatientOrders as repeated PatientOrder children. Null entries are dropped.
        /// </summary>
        private class __InternalSerializer13 : IXmlSerializer<System.Collections.ObjectModel.ObservableCollection<PatientOrder>> {
            
            /// <summary>
            /// The parent supplies the PatientOrder methods used for each item.
            /// </summary>
            private JobXmlObjectSerializer parent;
            
            public __InternalSerializer13(JobXmlObjectSerializer parent) {
                this.parent = parent;
            }
            
            /// <summary>
            /// The Job writer checks PatientOrders for null before calling. A null collection
            /// passed here directly would make the foreach throw.
            /// </summary>
            async System.Threading.Tasks.Task IXmlSerializer<System.Collections.ObjectModel.ObservableCollection<PatientOrder>>.SerializeAsync(System.Collections.ObjectModel.ObservableCollection<PatientOrder> element, XmlWriter xmlWriter) {
                if((xmlWriter.LookupPrefix(NAMESPACE_Jobs) == null)) {
                    xmlWriter.WriteAttributeString("xmlns", "Jobs", null, NAMESPACE_Jobs);
                }
                foreach (PatientOrder v in element) {
                    if ((v != null)) {
                        // The start tag is written here, and the parent's PatientOrder writer
                        // closes it.
                        xmlWriter.WriteStartElement("PatientOrder", NAMESPACE_Jobs);
                        await ((IXmlSerializer<PatientOrder>)(this.parent)).SerializeAsync(v, xmlWriter);
                    }
                }
                xmlWriter.WriteEndElement();
            }
            
            /// <summary>
            /// Reads PatientOrder children into a new ObservableCollection, in document order.
            /// </summary>
            async System.Threading.Tasks.Task<System.Collections.ObjectModel.ObservableCollection<PatientOrder>> IXmlSerializer<System.Collections.ObjectModel.ObservableCollection<PatientOrder>>.DeserializeAsync(XmlReader xmlReader) {
                // A new ObservableCollection is created on every call, so handlers attached to the
                // collection it replaces do not see these additions.
                System.Collections.ObjectModel.ObservableCollection<PatientOrder> data = new System.Collections.ObjectModel.ObservableCollection<PatientOrder>();
                if(!xmlReader.IsStartElement()) {
                    throw new InvalidOperationException();
                }
                var subtreeIsNil = xmlReader.IsEmptyElement;
                if((!xmlReader.Read() || subtreeIsNil)) {
                    return data;
                }
                while (true) {
                    switch (xmlReader.NodeType) {
                        case XmlNodeType.Element:
                            switch (xmlReader.NamespaceURI) {
                                case NAMESPACE_Jobs:
                                    switch (xmlReader.LocalName) {
                                        case "PatientOrder":
                                            // Each order is read in full, through its end tag,
                                            // before Add puts it at the end of the collection.
                                            PatientOrder tmp5 = (await ((IXmlSerializer<PatientOrder>)(this.parent)).DeserializeAsync(xmlReader));
                                            data.Add(tmp5);
                                            continue;
                                    }
                                    break;
                            }
                            await xmlReader.SkipAsync();
                            continue;
                        case XmlNodeType.EndElement:
                            xmlReader.ReadEndElement();
                            // Consumes the PatientOrders end tag and returns to the Job reader.
                            return data;
                    }
                    await xmlReader.SkipAsync();
                }
            }
        }
        /// <summary>
        /// Serializes tag Uris as repeated Tag text children. Null entries are dropped.
        /// </summary>
        private class __InternalSerializer14 : IXmlSerializer<System.Collections.ObjectModel.ObservableCollection<System.Uri>> {
            
            private JobXmlObjectSerializer parent;
            
            public __InternalSerializer14(JobXmlObjectSerializer parent) {
                this.parent = parent;
            }
            
            /// <summary>
            /// The Job writer checks Tags for null before calling. A null collection passed here
            /// directly would make the foreach throw.
            /// </summary>
            async System.Threading.Tasks.Task IXmlSerializer<System.Collections.ObjectModel.ObservableCollection<System.Uri>>.SerializeAsync(System.Collections.ObjectModel.ObservableCollection<System.Uri> element, XmlWriter xmlWriter) {
                if((xmlWriter.LookupPrefix(NAMESPACE_Jobs) == null)) {
                    xmlWriter.WriteAttributeString("xmlns", "Jobs", null, NAMESPACE_Jobs);
                }
                foreach (System.Uri v in element) {
                    if ((v != null)) {
                        // Each non-null Uri becomes one Tag element with its string form as text,
                        // after invalid-character removal.
                        xmlWriter.WriteElementString("Tag", NAMESPACE_Jobs, string.Concat(v).RemoveInvalidXmlCharacters());
                    }
                }
                xmlWriter.WriteEndElement();
            }
            
            /// <summary>
            /// Reads each Tag child as a Uri into a new ObservableCollection. Duplicates are kept.
            /// </summary>
            async System.Threading.Tasks.Task<System.Collections.ObjectModel.ObservableCollection<System.Uri>> IXmlSerializer<System.Collections.ObjectModel.ObservableCollection<System.Uri>>.DeserializeAsync(XmlReader xmlReader) {
                System.Collections.ObjectModel.ObservableCollection<System.Uri> data = new System.Collections.ObjectModel.ObservableCollection<System.Uri>();
                if(!xmlReader.IsStartElement()) {
                    throw new InvalidOperationException();
                }
                var subtreeIsNil = xmlReader.IsEmptyElement;
                if((!xmlReader.Read() || subtreeIsNil)) {
                    return data;
                }
                while (true) {
                    switch (xmlReader.NodeType) {
                        case XmlNodeType.Element:
                            switch (xmlReader.NamespaceURI) {
                                case NAMESPACE_Jobs:
                                    switch (xmlReader.LocalName) {
                                        case "Tag":
                                            // Each Tag child is read as a Uri and added in
                                            // document order.
                                            System.Uri tmp6 = (xmlReader.ReadElementContentAsUri());
                                            data.Add(tmp6);
                                            continue;
                                    }
                                    break;
                            }
                            await xmlReader.SkipAsync();
                            continue;
                        case XmlNodeType.EndElement:
                            xmlReader.ReadEndElement();
                            // Consumes the Tags end tag and returns to the Job reader at its next
                            // child.
                            return data;
                    }
                    await xmlReader.SkipAsync();
                }
            }
        }
    }
}
