/*
 * Maps the TreatmentProduct entity: a required string key, an optional MedicalTreatmentType_ID
 * string, an optional IsActive flag and a Medicine navigation property. The scalar setters follow
 * the usual order of hook, tracker notice, validated store, tracker notice, hook. The Medicine
 * property goes through the entity's relationship manager, using the TreatmentProductMedicine
 * association declared in PelbeRoContext. On that association's Medicine end, at most one Medicine
 * stands for each product.
 */
using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace PelbeRo.Common
{
    #region Entity TreatmentProduct

    [EdmEntityTypeAttribute(NamespaceName="PelbeRoModel", Name="TreatmentProduct")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class TreatmentProduct : EntityObject
    {
        #region Primitive Properties

        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String TreatmentProduct_ID
        {
            get
            {
                return _TreatmentProduct_ID;
            }
            set
            {
                OnTreatmentProduct_IDChanging(value);
                ReportPropertyChanging("TreatmentProduct_ID");
                // With false, SetValidValue throws a ConstraintException on null, so a product
                // cannot hold a null key.
                _TreatmentProduct_ID = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("TreatmentProduct_ID");
                OnTreatmentProduct_IDChanged();
            }
        }
        private global::System.String _TreatmentProduct_ID;
        partial void OnTreatmentProduct_IDChanging(global::System.String value);
        partial void OnTreatmentProduct_IDChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String MedicalTreatmentType_ID
        {
            get
            {
                return _MedicalTreatmentType_ID;
            }
            set
            {
                OnMedicalTreatmentType_IDChanging(value);
                ReportPropertyChanging("MedicalTreatmentType_ID");
                _MedicalTreatmentType_ID = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("MedicalTreatmentType_ID");
                OnMedicalTreatmentType_IDChanged();
            }
        }
        private global::System.String _MedicalTreatmentType_ID;
        partial void OnMedicalTreatmentType_IDChanging(global::System.String value);
        partial void OnMedicalTreatmentType_IDChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Boolean> IsActive
        {
            get
            {
                return _IsActive;
            }
            set
            {
                OnIsActiveChanging(value);
                ReportPropertyChanging("IsActive");
                _IsActive = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("IsActive");
                OnIsActiveChanged();
            }
        }
        private Nullable<global::System.Boolean> _IsActive;
        partial void OnIsActiveChanging(Nullable<global::System.Boolean> value);
        partial void OnIsActiveChanged();

        #endregion

        #region Navigation Properties

        /// <summary>
        /// XML and SOAP serializers ignore this property, but it stays a data member. So
        /// data-contract serialization carries the related Medicine, while XmlSerializer output
        /// leaves it out.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("PelbeRoModel", "TreatmentProductMedicine", "Medicine")]
        public Medicine Medicine
        {
            get
            {
                // Returns the related Medicine, or null when none is linked. With lazy loading
                // enabled on the context, the first read of an unloaded reference on a tracked
                // product queries the store.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Medicine>("PelbeRoModel.TreatmentProductMedicine", "Medicine").Value;
            }
            // Assigning a Medicine links the two entities in the tracker, and assigning null
            // removes the link. Either change is written by the next SaveChanges.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Medicine>("PelbeRoModel.TreatmentProductMedicine", "Medicine").Value = value;
            }
        }

        #endregion
    }

    #endregion

}
