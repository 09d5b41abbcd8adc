/*
 * Builds a header configuration whose demographic controls hold plain Field records. Each record
 * goes through a visitor, which shows the typed field class it resolves to from its Source and
 * Attribute. Records whose attribute matches no typed property, such as Patient.Shoe and
 * Patient.3, and records from an unrecognized source such as Lab all reach Visit(UnknownField). A
 * second test checks TextData and UriData equality when Data is null on one or both sides, and
 * when the two types are compared.
 */
using System.Collections.Generic;
using System.Linq;
using Solridex.Model.HeaderConfiguration;
using Solridex.Model.HeaderConfiguration.Demographics;
using Solridex.Model.HeaderConfiguration.Fields;
using Xunit;

namespace Solridex.InScribe.Tests
{
    public class HeaderConfigurationTests
    {
        /// <summary>
        /// Names each visited field by its typed class and property, as a demographic control's
        /// label or binding would be chosen.
        /// </summary>
        private class NamingVisitor : IFieldVisitor<string>
        {
            /// <summary>
            /// Typed visits name the field by its Property, while UnknownField exposes only the raw
            /// Source and Attribute strings.
            /// </summary>
            public string Visit(PatientField field) { return "Patient:" + field.Property; }
            public string Visit(PatientVisitField field) { return "Visit:" + field.Property; }
            public string Visit(OrderField field) { return "Order:" + field.Property; }
            public string Visit(HeaderField field) { return "Header:" + field.Property; }
            public string Visit(UnknownField field) { return "Unknown:" + field.Source + "." + field.Attribute; }
        }

        [Fact]
        public void DemographicControlsAreVisitedAsTheirTypedFields()
        {
            var configuration = new HeaderConfigurationModel
            {
                Demographics = new DemographicConfiguration
                {
                    Controls = new List<DemographicControl>
                    {
                        new DemographicControl { Field = PatientField.LastName.ToField() },
                        new DemographicControl { Field = PatientVisitField.Room.ToField() },
                        new DemographicControl { Field = OrderField.AccessionNumber.ToField() },
                        new DemographicControl { Field = HeaderField.Author.ToField() },
                        new DemographicControl { Field = new Field { Source = "Patient", Attribute = "Shoe" } },
                        new DemographicControl { Field = new Field { Source = "Patient", Attribute = "3" } },
                        new DemographicControl { Field = new Field { Source = "Lab", Attribute = "Result" } },
                    }
                }
            };

            // ToField turns a typed field into a plain Field, and ApplyVisitor maps it back, so
            // the first four names round-trip to their typed classes.
            var names = configuration.Demographics.Controls.Select(c => c.Field.ApplyVisitor(new NamingVisitor())).ToList();

            Assert.Equal(new[]
            {
                "Patient:LastName", "Visit:Room", "Order:AccessionNumber", "Header:Author",
                "Unknown:Patient.Shoe", "Unknown:Patient.3", "Unknown:Lab.Result"
            }, names);
        }

        [Fact]
        public void DataEqualityToleratesNullValuesOnEitherSide()
        {
            // A set value against a null one is unequal, while two nulls compare equal.
            Assert.False(new TextData { Data = "a" }.Equals(new TextData()));
            Assert.True(new TextData().Equals(new TextData()));
            Assert.False(new UriData { Data = new System.Uri("http://a/") }.Equals(new UriData()));
            // A TextData and a UriData are unequal here even though the comparison is made through
            // Equals on the base type.
            Assert.False(new TextData { Data = "a" }.Equals(new UriData()));
        }
    }
}
