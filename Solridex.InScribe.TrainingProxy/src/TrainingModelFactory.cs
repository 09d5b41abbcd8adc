/*
 * Builds service-shaped containers from training records. Most overloads pass a record's Id and
 * Content to Contain, which returns null when the content is null, so a null record and a record
 * without content both yield no container. The client, group, CDA option, header configuration and
 * template overloads build their content by hand instead. The projection overload of Create runs
 * any of these over a collection and drops the nulls. The search-row overload evaluates each
 * requested column against each artifact with a visitor built from the locations, and traces how
 * many rows it made.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Solridex.InScribe.ServiceProxy.Containers;
using Solridex.InScribe.TrainingProxy.ArtifactSearch;
using Solridex.InScribe.TrainingProxy.ArtifactSearch.Visitors;
using Solridex.InScribe.TrainingProxy.Entities;
using Solridex.InScribe.TrainingProxy.Extensions;
using Solridex.Model.HeaderConfiguration;
using Solridex.Model.HeaderConfiguration.Searching;
using Sync = Solridex.ShadowSync.Model;
using HeaderConfigurationContainer = Solridex.InScribe.ServiceProxy.Containers.HeaderConfigurationContainer;

namespace Solridex.InScribe.TrainingProxy
{
    /// <summary>
    /// Turns training records into the containers the service would hand out. A missing record
    /// gives null, and every container's Id is the record's Id.
    /// </summary>
    public static class TrainingModelFactory
    {
        /// <summary>
        /// ToList runs the create function once per entity now, not on every enumeration. Nulls
        /// from create are dropped, so three patients, one with null Content, give two containers.
        /// A null entities sequence makes Select throw ArgumentNullException.
        /// </summary>
        public static IEnumerable<TContainer> Create<TEntity, TContainer>(IEnumerable<TEntity> entities, Func<TEntity, TContainer> create)
        {
            return entities.Select(create).Where(c => c != null).ToList();
        }

        public static IEnumerable<HeaderConfigurationSearchRowContainer> Create(IEnumerable<Artifact> artifacts, IEnumerable<Location> locations, string source, List<Field> columns, TraceSource traceSource)
        {
            // One visitor serves every artifact and column, and it can resolve values only against
            // the locations given here.
            var visitor = new ArtifactFieldValueVisitor(locations);
            // One row per artifact, with the container Id and the row Id both set to the
            // artifact's Id. Fields follow the columns' order, one FieldData per column. Null
            // columns still give a row per artifact, each with no fields. ToList makes the traced
            // count match the returned rows and evaluates the visitor once.
            var rows = artifacts.Select(a => new HeaderConfigurationSearchRowContainer
            {
                Id = a.Id,
                Content = new Row
                {
                    Id = a.Id,
                    Source = source,
                    Fields = (columns ?? new List<Field>()).Select(c => new FieldData { Field = c, Data = c.ApplyVisitor(visitor, a) }).ToList()
                }
            }).ToList();
            // traceSource is dereferenced without a check, so the caller must supply one; the
            // message is traced at Verbose level.
            traceSource.TraceEvent(TraceEventType.Verbose, 0, "{0} {1} rows found.", rows.Count, source);
            return rows;
        }

        public static PatientContainer Create(ClientPatient patient)
        {
            // The null-conditional reads turn a null patient into null content, which Contain maps
            // to a null container; the other record overloads work the same way.
            return Contain<PatientContainer, Sync.Patient>(patient?.Id, patient?.Content);
        }

        public static PatientVisitContainer Create(ClientPatientVisit visit)
        {
            return Contain<PatientVisitContainer, Sync.PatientVisit>(visit?.Id, visit?.Content);
        }

        public static PatientOrderContainer Create(ClientPatientOrder order)
        {
            return Contain<PatientOrderContainer, Sync.PatientOrder>(order?.Id, order?.Content);
        }

        public static AssociateContainer Create(ClientAssociate associate)
        {
            return Contain<AssociateContainer, Sync.Associate>(associate?.Id, associate?.Content);
        }

        public static AssociateTypeContainer Create(ClientAssociateType associateType)
        {
            return Contain<AssociateTypeContainer, Sync.AssociateType>(associateType?.Id, associateType?.Content);
        }

        public static CompanyUserContactInfoContainer Create(Sync.CompanyUserContactInfo contactInfo)
        {
            // Contact info has no record Id here, so the container's Id is null while its Content
            // is the given object.
            return Contain<CompanyUserContactInfoContainer, Sync.CompanyUserContactInfo>(null, contactInfo);
        }

        public static DocumentTypeContainer Create(DocumentType documentType)
        {
            return Contain<DocumentTypeContainer, Sync.DocumentType>(documentType?.Id, documentType?.Content);
        }

        public static LocationContainer Create(Location location)
        {
            return Contain<LocationContainer, Sync.Location>(location?.Id, location?.Content);
        }

        public static ClientUserContainer Create(Author author)
        {
            return Contain<ClientUserContainer, Sync.ClientUser>(author?.Id, author?.Content);
        }

        public static ClientLabelsContainer Create(ClientLabels labels)
        {
            return Contain<ClientLabelsContainer, Sync.ClientLabels>(labels?.Id, labels?.Content);
        }

        public static ClientSettingsContainer Create(ClientSettings settings)
        {
            return Contain<ClientSettingsContainer, Sync.ClientSettings>(settings?.Id, settings?.Content);
        }

        public static ClientUserSettingsContainer Create(AuthorSettings settings)
        {
            return Contain<ClientUserSettingsContainer, Sync.ClientUserSettings>(settings?.Id, settings?.Content);
        }

        public static DocumentTypeSettingsContainer Create(DocumentTypeSettings settings)
        {
            return Contain<DocumentTypeSettingsContainer, Sync.DocumentTypeSettings>(settings?.Id, settings?.Content);
        }

        public static CompanyClientRelationshipContainer Create(CompanyClientRelationship relationship)
        {
            return Contain<CompanyClientRelationshipContainer, Sync.CompanyClientRelationship>(relationship?.Id, relationship?.Content);
        }

        public static TranscriptionTagContainer Create(TranscriptionTag tag)
        {
            return Contain<TranscriptionTagContainer, Sync.TranscriptionTag>(tag?.Id, tag?.Content);
        }

        public static ClientAddressConfigurationContainer Create(AddressConfiguration configuration)
        {
            return Contain<ClientAddressConfigurationContainer, Sync.AddressConfiguration>(configuration?.Id, configuration?.Content);
        }

        public static ClientContainer Create(Client client)
        {
            // Only Code and Name come from the record; IsActive is set to true whatever the record
            // holds, and the Id is copied into both the container and the content.
            return (client == null) ? null : new ClientContainer
            {
                Id = client.Id,
                Content = new Sync.Client { Id = client.Id, Code = client.Code, Name = client.Name, IsActive = true }
            };
        }

        public static DocumentTypeGroupContainer Create(ClientDocumentTypeGroup group)
        {
            // The group's Id is set on the container only; the content carries just the name and
            // the two member collections.
            return (group == null) ? null : new DocumentTypeGroupContainer
            {
                Id = group.Id,
                Content = new Sync.DocumentTypeGroup { Name = group.Name, DocumentTypes = group.DocumentTypes, Users = group.Users }
            };
        }

        public static CDAOptionsContainer Create(CDAOptions options)
        {
            // Unlike Contain, this is null-checked on the options record itself. A null
            // AvailableSections becomes an empty list, and each section is copied field by field
            // into a new sync section.
            return (options == null) ? null : new CDAOptionsContainer
            {
                Id = options.Id,
                Content = new Sync.CDAOptions
                {
                    MaximumDepth = options.MaximumDepth,
                    Version = options.Version,
                    AvailableSections = (options.AvailableSections ?? new List<CDASection>()).Select(s => new Sync.CDASection
                    {
                        SectionId = s.SectionId,
                        ParentSectionId = s.ParentSectionId,
                        Code = s.Code,
                        CodeSystem = s.CodeSystem,
                        CodeSystemName = s.CodeSystemName,
                        Title = s.Title
                    }).ToList()
                }
            };
        }

        public static HeaderConfigurationContainer Create(Entities.HeaderConfigurationContainer headerConfiguration)
        {
            return (headerConfiguration == null) ? null : new HeaderConfigurationContainer
            {
                Id = headerConfiguration.Id,
                ConfigurationURL = headerConfiguration.Id.ToLocationUri(),
                Model = headerConfiguration.Model
            };
        }

        // A template's text is fetched through its EditMediaURL, which names its content record.
        public static DictationTemplateInfoContainer Create(ClientUserDictationTemplate template)
        {
            // Only a null template gives null here: a template whose Content is null still yields
            // a container, unlike the overloads that go through Contain.
            return (template == null) ? null : new DictationTemplateInfoContainer { Id = template.Id, Content = template.Content, EditMediaURL = template.TemplateContent };
        }

        public static DocumentTemplateInfoContainer Create(ClientUserDocumentTemplate template)
        {
            // Same shape as the dictation template overload, including a container for a template
            // with null Content.
            return (template == null) ? null : new DocumentTemplateInfoContainer { Id = template.Id, Content = template.Content, EditMediaURL = template.TemplateContent };
        }

        /// <summary>
        /// The null test is on content alone: a null id with content still gives a container, and
        /// any id with null content gives null.
        /// </summary>
        private static TContainer Contain<TContainer, TModel>(Uri id, TModel content)
            where TContainer : Container<TModel>, new()
            where TModel : class
        {
            return (content == null) ? null : new TContainer { Id = id, Content = content };
        }
    }
}
