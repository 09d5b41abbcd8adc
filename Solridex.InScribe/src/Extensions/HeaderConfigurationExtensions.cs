using System;
using System.Collections.Generic;
using System.Linq;
using Solridex.InScribe.ServiceProxy.Containers;
using Solridex.Model.HeaderConfiguration;
using Solridex.Model.HeaderConfiguration.Demographics;
using Solridex.Model.HeaderConfiguration.Fields;

// UserField is marked obsolete for DemographicControl, but the completion check still reads the
// user fields by it.
#pragma warning disable CS0618

namespace Solridex.InScribe.Extensions
{
    /// <summary>
    /// Reads of a client's header configuration.
    /// </summary>
    public static class HeaderConfigurationExtensions
    {
        private static readonly Uri[] userFieldIds =
        {
            UserField.UserField1Id, UserField.UserField2Id, UserField.UserField3Id, UserField.UserField4Id, UserField.UserField5Id
        };

        private static readonly PatientVisitFieldProperty[] userFieldProperties =
        {
            PatientVisitFieldProperty.UserField1, PatientVisitFieldProperty.UserField2, PatientVisitFieldProperty.UserField3,
            PatientVisitFieldProperty.UserField4, PatientVisitFieldProperty.UserField5
        };

        /// <summary>
        /// The user field (1 to 5, by its id) as the configuration's demographics have it: from
        /// the control that shows the visit's user field, else from the older field list. False
        /// when the demographics have no such field.
        /// </summary>
        public static bool TryGetUserField(this HeaderConfigurationContainer configuration, Uri id, out UserField userField)
        {
            userField = null;
            DemographicConfiguration demographics = configuration?.Model?.Demographics;
            int index = Array.IndexOf(userFieldIds, id);
            if (demographics == null || index < 0)
            {
                return false;
            }

            PatientVisitFieldProperty property = userFieldProperties[index];
            DemographicControl control = (demographics.Controls ?? new List<DemographicControl>()).FirstOrDefault(i =>
                i.Field != null
                && i.Field.Source == Sources.PatientVisit
                && i.Field.Attribute == property.ToString());
            if (control != null)
            {
                userField = new UserField(index + 1, control.Label, control.IsRequired, control.Choices ?? new List<string>());
                return true;
            }

            // The older field list is still read for configurations saved with it.
            userField = demographics.Fields?.OfType<UserField>().FirstOrDefault(i => i.Id == id);
            return userField != null;
        }
    }
}

#pragma warning restore CS0618
