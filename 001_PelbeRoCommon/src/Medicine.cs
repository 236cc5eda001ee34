/*
 * Medicine is an Entity Framework EntityObject mapped to the Medicine type of the PelbeRoModel
 * conceptual model, with Medicine_ID as its entity key. Every scalar setter follows the same
 * sequence: a partial Changing hook, ReportPropertyChanging, storing the value through
 * StructuralObject.SetValidValue, ReportPropertyChanged, then a partial Changed hook. Change
 * tracking therefore sees every assignment made through these properties. The TreatmentType
 * navigation property has no backing field and goes through the entity's RelationshipManager. The
 * class is marked both Serializable and as a DataContract.
 */
using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace PelbeRo.Common
{
    #region Entity Medicine

    [EdmEntityTypeAttribute(NamespaceName="PelbeRoModel", Name="Medicine")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class Medicine : EntityObject
    {
        #region Primitive Properties

        /// <summary>
        /// Medicine_ID is the only property marked as the entity key, and the only scalar marked
        /// non-nullable; every other scalar here accepts null.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String Medicine_ID
        {
            get
            {
                return _Medicine_ID;
            }
            set
            {
                // The Changing hook runs before anything is reported or stored, so an
                // implementation still sees the old value in the field and can inspect the
                // incoming one.
                OnMedicine_IDChanging(value);
                // ReportPropertyChanging and ReportPropertyChanged must bracket the field
                // assignment so the change tracker can capture the value before the change and
                // then mark the property as modified.
                ReportPropertyChanging("Medicine_ID");
                // Passing false as the nullability flag means SetValidValue refuses a null ID
                // instead of storing it, which matches IsNullable=false on the attribute.
                _Medicine_ID = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Medicine_ID");
                OnMedicine_IDChanged();
            }
        }
        private global::System.String _Medicine_ID;
        /// <summary>
        /// These partial method declarations are extension points for another part of this partial
        /// class; if none implements them, the calls in the setter do nothing.
        /// </summary>
        partial void OnMedicine_IDChanging(global::System.String value);
        partial void OnMedicine_IDChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String ProductName
        {
            get
            {
                return _ProductName;
            }
            set
            {
                OnProductNameChanging(value);
                ReportPropertyChanging("ProductName");
                // Passing true lets a null product name be stored, in line with IsNullable=true.
                _ProductName = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("ProductName");
                OnProductNameChanged();
            }
        }
        private global::System.String _ProductName;
        partial void OnProductNameChanging(global::System.String value);
        partial void OnProductNameChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Byte[] ProductImage
        {
            get
            {
                // Unlike the string getters, which return their field directly, the image getter
                // passes the stored array through StructuralObject.GetValidValue.
                return StructuralObject.GetValidValue(_ProductImage);
            }
            set
            {
                OnProductImageChanging(value);
                ReportPropertyChanging("ProductImage");
                // A null image is accepted here because the nullability flag is true.
                _ProductImage = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("ProductImage");
                OnProductImageChanged();
            }
        }
        private global::System.Byte[] _ProductImage;
        partial void OnProductImageChanging(global::System.Byte[] value);
        partial void OnProductImageChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Description
        {
            get
            {
                return _Description;
            }
            set
            {
                OnDescriptionChanging(value);
                ReportPropertyChanging("Description");
                _Description = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Description");
                OnDescriptionChanged();
            }
        }
        private global::System.String _Description;
        partial void OnDescriptionChanging(global::System.String value);
        partial void OnDescriptionChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Brand
        {
            get
            {
                return _Brand;
            }
            set
            {
                OnBrandChanging(value);
                ReportPropertyChanging("Brand");
                _Brand = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Brand");
                OnBrandChanged();
            }
        }
        private global::System.String _Brand;
        partial void OnBrandChanging(global::System.String value);
        partial void OnBrandChanged();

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
                // The Nullable<Boolean> overload of SetValidValue takes no nullability flag, so
                // null is stored as given and means the flag is unset.
                _IsActive = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("IsActive");
                OnIsActiveChanged();
            }
        }
        private Nullable<global::System.Boolean> _IsActive;
        partial void OnIsActiveChanging(Nullable<global::System.Boolean> value);
        partial void OnIsActiveChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> UpdateDate
        {
            get
            {
                return _UpdateDate;
            }
            set
            {
                OnUpdateDateChanging(value);
                ReportPropertyChanging("UpdateDate");
                // Null is accepted and stored as given; the setter does not fill in the current
                // time, so callers must set the date themselves.
                _UpdateDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("UpdateDate");
                OnUpdateDateChanged();
            }
        }
        private Nullable<global::System.DateTime> _UpdateDate;
        partial void OnUpdateDateChanging(Nullable<global::System.DateTime> value);
        partial void OnUpdateDateChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Decimal> MeatWithdrawal
        {
            get
            {
                return _MeatWithdrawal;
            }
            set
            {
                OnMeatWithdrawalChanging(value);
                ReportPropertyChanging("MeatWithdrawal");
                // The setter does no range checking, so a negative or zero value is stored as
                // given.
                _MeatWithdrawal = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("MeatWithdrawal");
                OnMeatWithdrawalChanged();
            }
        }
        private Nullable<global::System.Decimal> _MeatWithdrawal;
        partial void OnMeatWithdrawalChanging(Nullable<global::System.Decimal> value);
        partial void OnMeatWithdrawalChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Decimal> MilkWithdrawal
        {
            get
            {
                return _MilkWithdrawal;
            }
            set
            {
                OnMilkWithdrawalChanging(value);
                ReportPropertyChanging("MilkWithdrawal");
                // The same rules apply as for MeatWithdrawal: null is allowed and there is no
                // range check in the setter.
                _MilkWithdrawal = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("MilkWithdrawal");
                OnMilkWithdrawalChanged();
            }
        }
        private Nullable<global::System.Decimal> _MilkWithdrawal;
        partial void OnMilkWithdrawalChanging(Nullable<global::System.Decimal> value);
        partial void OnMilkWithdrawalChanged();

        #endregion

        #region Navigation Properties

        /// <summary>
        /// XmlIgnore and SoapIgnore keep this reference out of XML and SOAP serialization, while
        /// DataMember keeps it in DataContract serialization. IsReference=true on the class lets
        /// that serializer keep shared or circular references between entities.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("PelbeRoModel", "MedicineTreatmentType", "TreatmentType")]
        public TreatmentType TreatmentType
        {
            get
            {
                // The getter reads the Value of the EntityReference named by the relationship and
                // target role strings; it returns null when no related TreatmentType is attached
                // or loaded.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<TreatmentType>("PelbeRoModel.MedicineTreatmentType", "TreatmentType").Value;
            }
            // Assigning Value on the same EntityReference updates the relationship held by the
            // RelationshipManager rather than a field, and assigning null removes the link.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<TreatmentType>("PelbeRoModel.MedicineTreatmentType", "TreatmentType").Value = value;
            }
        }

        #endregion
    }

    #endregion

}
