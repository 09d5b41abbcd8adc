/*
 * Chooses the user document template for a document type, user and location. It prefers an exact
 * user-and-location match and otherwise accepts a candidate whose null user or location acts as a
 * wildcard. A null document type returns null.
 */
namespace Solridex.InScribe.Logic
{
    using Solridex.InScribe.Subsystems.Database.Entities;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public static class DocumentTemplateSelector
    {
        public static ClientUserDocumentTemplate FindMatch(IEnumerable<ClientUserDocumentTemplate> candidates, Uri documentType, Uri user, Uri location)
        {
            if (documentType == null) { return null; }

            ClientUserDocumentTemplate bestMatch = null;
            foreach (var candidate in candidates.Where(i => i.DocumentType == documentType))
            {
                var candidateUser = candidate.User;
                var candidateLocation = candidate.Location;

                // An exact match on both user and location returns at once. When the user or
                // location argument is null, this also matches candidates whose corresponding
                // field is null.
                if ((user == candidateUser) && (location == candidateLocation)) { return candidate; }

                var noCandidateUser = candidateUser == null;
                if (noCandidateUser || (candidateUser == user))
                {
                    var noCandidateLocation = candidateLocation == null;
                    if (noCandidateLocation || (candidateLocation == location))
                    {
                        // Among wildcard matches, a later candidate with a specific user replaces
                        // the current best. A null-user candidate with a specific location
                        // replaces only a null-user best. For example, a best of (null, null) is
                        // replaced by (null, L), which is then kept over a later (null, null).
                        if (bestMatch == null)
                        {
                            bestMatch = candidate;
                        }
                        else if (!noCandidateUser)
                        {
                            bestMatch = candidate;
                        }
                        else if (!noCandidateLocation && (bestMatch.User == null))
                        {
                            bestMatch = candidate;
                        }
                    }
                }
            }
            return bestMatch;
        }
    }
}
