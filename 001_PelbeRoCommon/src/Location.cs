/*
 * Maps the PelbeRoModel entity Location: a required string key and many optional strings, flags, a
 * decimal, a date and an integer, all plain scalars with no navigation properties. Every setter
 * follows the same sequence: partial Changing hook, ReportPropertyChanging, store through
 * SetValidValue, ReportPropertyChanged, partial Changed hook. Optional strings pass true to
 * SetValidValue, so null is stored, and no setter checks length, format or range. Nullable flags
 * have three states, and null is not the same as false. The data contract serialiser goes through
 * these setters, while binary serialisation reads and writes the private fields directly.
 */
using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace PelbeRo.Common
{
    #region Entity Location

    [EdmEntityTypeAttribute(NamespaceName="PelbeRoModel", Name="Location")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class Location : EntityObject
    {
        #region Primitive Properties

        /// <summary>
        /// Key property: SetValidValue(value, false) throws on null. For an entity a context tracks
        /// as Unchanged or Modified, ReportPropertyChanging refuses the change before _Location_ID
        /// is touched.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String Location_ID
        {
            get
            {
                return _Location_ID;
            }
            // The order matters. A Changing hook that throws stops the assignment before the
            // tracker hears of it, and the field is written only between the two notices, so
            // listeners see old then new.
            set
            {
                OnLocation_IDChanging(value);
                ReportPropertyChanging("Location_ID");
                _Location_ID = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Location_ID");
                OnLocation_IDChanged();
            }
        }
        /// <summary>
        /// Backing field for the key, read directly by the getter and written only through the
        /// setter's SetValidValue call, apart from binary deserialisation.
        /// </summary>
        private global::System.String _Location_ID;
        /// <summary>
        /// Partial hook declarations: if no other part of the class implements them, the language
        /// drops the calls. An implementation can inspect or throw on the incoming value.
        /// </summary>
        partial void OnLocation_IDChanging(global::System.String value);
        partial void OnLocation_IDChanged();

        /// <summary>
        /// A plain nullable string. Setting it changes only this value and makes no check that it
        /// names an existing key.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String ParentLocation_ID
        {
            get
            {
                return _ParentLocation_ID;
            }
            set
            {
                OnParentLocation_IDChanging(value);
                ReportPropertyChanging("ParentLocation_ID");
                // Passing true lets null through. For example, assigning null stores null and
                // still reports the property modified to a tracking context.
                _ParentLocation_ID = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("ParentLocation_ID");
                OnParentLocation_IDChanged();
            }
        }
        private global::System.String _ParentLocation_ID;
        partial void OnParentLocation_IDChanging(global::System.String value);
        partial void OnParentLocation_IDChanged();

        /// <summary>
        /// Stored as a string only. Unlike DispatchHistoryMessage.Owner, this class has no
        /// relationship property, so writing it updates no related object.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Owner_ID
        {
            get
            {
                return _Owner_ID;
            }
            set
            {
                OnOwner_IDChanging(value);
                ReportPropertyChanging("Owner_ID");
                _Owner_ID = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Owner_ID");
                OnOwner_IDChanged();
            }
        }
        private global::System.String _Owner_ID;
        partial void OnOwner_IDChanging(global::System.String value);
        partial void OnOwner_IDChanged();

        /// <summary>
        /// Same name and string type as LicenceType's key, but nullable here. The value is stored
        /// as given, with no lookup.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String LicenceTypeID
        {
            get
            {
                return _LicenceTypeID;
            }
            set
            {
                OnLicenceTypeIDChanging(value);
                ReportPropertyChanging("LicenceTypeID");
                _LicenceTypeID = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("LicenceTypeID");
                OnLicenceTypeIDChanged();
            }
        }
        private global::System.String _LicenceTypeID;
        partial void OnLicenceTypeIDChanging(global::System.String value);
        partial void OnLicenceTypeIDChanged();

        /// <summary>
        /// Free text of any length as far as this setter goes; null and the empty string remain
        /// different values.
        /// </summary>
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

        /// <summary>
        /// Optional string stored unchanged, with no format check here.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Registration
        {
            get
            {
                return _Registration;
            }
            set
            {
                OnRegistrationChanging(value);
                ReportPropertyChanging("Registration");
                _Registration = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Registration");
                OnRegistrationChanged();
            }
        }
        private global::System.String _Registration;
        partial void OnRegistrationChanging(global::System.String value);
        partial void OnRegistrationChanged();

        /// <summary>
        /// First of three address lines. Each line is a separate optional column, and nothing
        /// combines them or requires them in order, so Address2 may be set while Address1 is null.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Address1
        {
            get
            {
                return _Address1;
            }
            set
            {
                OnAddress1Changing(value);
                ReportPropertyChanging("Address1");
                _Address1 = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Address1");
                OnAddress1Changed();
            }
        }
        private global::System.String _Address1;
        partial void OnAddress1Changing(global::System.String value);
        partial void OnAddress1Changed();

        /// <summary>
        /// Independent of Address1 and Address3; the setter stores whatever is given, including
        /// null.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Address2
        {
            get
            {
                return _Address2;
            }
            set
            {
                OnAddress2Changing(value);
                ReportPropertyChanging("Address2");
                _Address2 = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Address2");
                OnAddress2Changed();
            }
        }
        private global::System.String _Address2;
        partial void OnAddress2Changing(global::System.String value);
        partial void OnAddress2Changed();

        /// <summary>
        /// Third optional address line, stored and reported like the others.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Address3
        {
            get
            {
                return _Address3;
            }
            set
            {
                OnAddress3Changing(value);
                ReportPropertyChanging("Address3");
                _Address3 = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Address3");
                OnAddress3Changed();
            }
        }
        private global::System.String _Address3;
        partial void OnAddress3Changing(global::System.String value);
        partial void OnAddress3Changed();

        /// <summary>
        /// Optional string. The ReportPropertyChanging and ReportPropertyChanged names must match
        /// this property's mapped name for the tracker to record the change.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String City
        {
            get
            {
                return _City;
            }
            set
            {
                OnCityChanging(value);
                ReportPropertyChanging("City");
                _City = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("City");
                OnCityChanged();
            }
        }
        private global::System.String _City;
        partial void OnCityChanging(global::System.String value);
        partial void OnCityChanged();

        /// <summary>
        /// Kept as a string, so leading zeros survive. Nothing here checks its length or
        /// characters.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String AreaCode
        {
            get
            {
                return _AreaCode;
            }
            set
            {
                OnAreaCodeChanging(value);
                ReportPropertyChanging("AreaCode");
                _AreaCode = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("AreaCode");
                OnAreaCodeChanged();
            }
        }
        private global::System.String _AreaCode;
        partial void OnAreaCodeChanging(global::System.String value);
        partial void OnAreaCodeChanged();

        /// <summary>
        /// Optional free text with no list of allowed values in this class.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Country
        {
            get
            {
                return _Country;
            }
            set
            {
                OnCountryChanging(value);
                ReportPropertyChanging("Country");
                _Country = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Country");
                OnCountryChanged();
            }
        }
        private global::System.String _Country;
        partial void OnCountryChanging(global::System.String value);
        partial void OnCountryChanged();

        /// <summary>
        /// Optional string, stored as assigned.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Province
        {
            get
            {
                return _Province;
            }
            set
            {
                OnProvinceChanging(value);
                ReportPropertyChanging("Province");
                _Province = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Province");
                OnProvinceChanged();
            }
        }
        private global::System.String _Province;
        partial void OnProvinceChanging(global::System.String value);
        partial void OnProvinceChanged();

        /// <summary>
        /// Optional string with no lookup against any other entity in this code.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String VetDistrict
        {
            get
            {
                return _VetDistrict;
            }
            set
            {
                OnVetDistrictChanging(value);
                ReportPropertyChanging("VetDistrict");
                _VetDistrict = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("VetDistrict");
                OnVetDistrictChanged();
            }
        }
        private global::System.String _VetDistrict;
        partial void OnVetDistrictChanging(global::System.String value);
        partial void OnVetDistrictChanged();

        /// <summary>
        /// Held as a string, not a number: no parsing or range check occurs. A value such as "-91"
        /// or "abc" is stored unchanged, and any numeric use must parse and check it.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Latitude
        {
            get
            {
                return _Latitude;
            }
            set
            {
                OnLatitudeChanging(value);
                ReportPropertyChanging("Latitude");
                _Latitude = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Latitude");
                OnLatitudeChanged();
            }
        }
        private global::System.String _Latitude;
        partial void OnLatitudeChanging(global::System.String value);
        partial void OnLatitudeChanged();

        /// <summary>
        /// Like Latitude, a string with no numeric check. Whether the two are both set or both null
        /// is not enforced.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Longitude
        {
            get
            {
                return _Longitude;
            }
            set
            {
                OnLongitudeChanging(value);
                ReportPropertyChanging("Longitude");
                _Longitude = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Longitude");
                OnLongitudeChanged();
            }
        }
        private global::System.String _Longitude;
        partial void OnLongitudeChanging(global::System.String value);
        partial void OnLongitudeChanged();

        /// <summary>
        /// Free text with no enumeration behind it here. Comparisons elsewhere depend on the exact
        /// stored spelling and case.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String SupplierType
        {
            get
            {
                return _SupplierType;
            }
            set
            {
                OnSupplierTypeChanging(value);
                ReportPropertyChanging("SupplierType");
                _SupplierType = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("SupplierType");
                OnSupplierTypeChanged();
            }
        }
        private global::System.String _SupplierType;
        partial void OnSupplierTypeChanging(global::System.String value);
        partial void OnSupplierTypeChanged();

        /// <summary>
        /// Optional string stored unchanged. It is separate from IDNo_CRP, and the setters do not
        /// keep the two in step.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String IDNo
        {
            get
            {
                return _IDNo;
            }
            set
            {
                OnIDNoChanging(value);
                ReportPropertyChanging("IDNo");
                _IDNo = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("IDNo");
                OnIDNoChanged();
            }
        }
        private global::System.String _IDNo;
        partial void OnIDNoChanging(global::System.String value);
        partial void OnIDNoChanged();

        /// <summary>
        /// Phone values are strings, so formatting characters and leading zeros are kept exactly as
        /// entered.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String PhoneWork
        {
            get
            {
                return _PhoneWork;
            }
            set
            {
                OnPhoneWorkChanging(value);
                ReportPropertyChanging("PhoneWork");
                _PhoneWork = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("PhoneWork");
                OnPhoneWorkChanged();
            }
        }
        private global::System.String _PhoneWork;
        partial void OnPhoneWorkChanging(global::System.String value);
        partial void OnPhoneWorkChanged();

        /// <summary>
        /// Optional string, stored and reported like the phone fields.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Fax
        {
            get
            {
                return _Fax;
            }
            set
            {
                OnFaxChanging(value);
                ReportPropertyChanging("Fax");
                _Fax = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Fax");
                OnFaxChanged();
            }
        }
        private global::System.String _Fax;
        partial void OnFaxChanging(global::System.String value);
        partial void OnFaxChanged();

        /// <summary>
        /// Optional string with no format check.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String PhoneHome
        {
            get
            {
                return _PhoneHome;
            }
            set
            {
                OnPhoneHomeChanging(value);
                ReportPropertyChanging("PhoneHome");
                _PhoneHome = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("PhoneHome");
                OnPhoneHomeChanged();
            }
        }
        private global::System.String _PhoneHome;
        partial void OnPhoneHomeChanging(global::System.String value);
        partial void OnPhoneHomeChanged();

        /// <summary>
        /// Optional string, independent of the other phone fields.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String PhoneMobile
        {
            get
            {
                return _PhoneMobile;
            }
            set
            {
                OnPhoneMobileChanging(value);
                ReportPropertyChanging("PhoneMobile");
                _PhoneMobile = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("PhoneMobile");
                OnPhoneMobileChanged();
            }
        }
        private global::System.String _PhoneMobile;
        partial void OnPhoneMobileChanging(global::System.String value);
        partial void OnPhoneMobileChanged();

        /// <summary>
        /// No address validation happens here; any string, including an empty one, is stored. It is
        /// separate from Email_CRP.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Email
        {
            get
            {
                return _Email;
            }
            set
            {
                OnEmailChanging(value);
                ReportPropertyChanging("Email");
                _Email = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Email");
                OnEmailChanged();
            }
        }
        private global::System.String _Email;
        partial void OnEmailChanging(global::System.String value);
        partial void OnEmailChanged();

        /// <summary>
        /// Three-state flag. For example, with null, "IsSupplier == true" is false and "IsSupplier
        /// != false" is true, so code must choose how to treat null.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Boolean> IsSupplier
        {
            get
            {
                return _IsSupplier;
            }
            set
            {
                OnIsSupplierChanging(value);
                ReportPropertyChanging("IsSupplier");
                _IsSupplier = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("IsSupplier");
                OnIsSupplierChanged();
            }
        }
        private Nullable<global::System.Boolean> _IsSupplier;
        partial void OnIsSupplierChanging(Nullable<global::System.Boolean> value);
        partial void OnIsSupplierChanged();

        /// <summary>
        /// Nullable flag. SetValidValue returns the value unchanged, so null, true and false are
        /// all stored as given.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Boolean> IsDispatch
        {
            get
            {
                return _IsDispatch;
            }
            set
            {
                OnIsDispatchChanging(value);
                ReportPropertyChanging("IsDispatch");
                _IsDispatch = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("IsDispatch");
                OnIsDispatchChanged();
            }
        }
        private Nullable<global::System.Boolean> _IsDispatch;
        partial void OnIsDispatchChanging(Nullable<global::System.Boolean> value);
        partial void OnIsDispatchChanged();

        /// <summary>
        /// Optional string held independently of IsDispatch; setting one does not change or check
        /// the other.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String DispatchLocation_ID
        {
            get
            {
                return _DispatchLocation_ID;
            }
            set
            {
                OnDispatchLocation_IDChanging(value);
                ReportPropertyChanging("DispatchLocation_ID");
                _DispatchLocation_ID = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("DispatchLocation_ID");
                OnDispatchLocation_IDChanged();
            }
        }
        private global::System.String _DispatchLocation_ID;
        partial void OnDispatchLocation_IDChanging(global::System.String value);
        partial void OnDispatchLocation_IDChanged();

        /// <summary>
        /// Three-state flag. A null value is kept as null rather than turned into false.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Boolean> IsBreedingGroup
        {
            get
            {
                return _IsBreedingGroup;
            }
            set
            {
                OnIsBreedingGroupChanging(value);
                ReportPropertyChanging("IsBreedingGroup");
                _IsBreedingGroup = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("IsBreedingGroup");
                OnIsBreedingGroupChanged();
            }
        }
        private Nullable<global::System.Boolean> _IsBreedingGroup;
        partial void OnIsBreedingGroupChanging(Nullable<global::System.Boolean> value);
        partial void OnIsBreedingGroupChanged();

        /// <summary>
        /// Nullable decimal with no range or scale check in the setter, so zero, negatives and null
        /// are stored. Any precision limit applies only in the store when changes are saved.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Decimal> RequiredWeight
        {
            get
            {
                return _RequiredWeight;
            }
            set
            {
                OnRequiredWeightChanging(value);
                ReportPropertyChanging("RequiredWeight");
                _RequiredWeight = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("RequiredWeight");
                OnRequiredWeightChanged();
            }
        }
        private Nullable<global::System.Decimal> _RequiredWeight;
        partial void OnRequiredWeightChanging(Nullable<global::System.Decimal> value);
        partial void OnRequiredWeightChanged();

        /// <summary>
        /// Kept as text, so leading zeros and letters are preserved. It has no tie to PastelNumber.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String CustomerNumber
        {
            get
            {
                return _CustomerNumber;
            }
            set
            {
                OnCustomerNumberChanging(value);
                ReportPropertyChanging("CustomerNumber");
                _CustomerNumber = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("CustomerNumber");
                OnCustomerNumberChanged();
            }
        }
        private global::System.String _CustomerNumber;
        partial void OnCustomerNumberChanging(global::System.String value);
        partial void OnCustomerNumberChanged();

        /// <summary>
        /// Optional string, stored as assigned.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String PastelNumber
        {
            get
            {
                return _PastelNumber;
            }
            set
            {
                OnPastelNumberChanging(value);
                ReportPropertyChanging("PastelNumber");
                _PastelNumber = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("PastelNumber");
                OnPastelNumberChanged();
            }
        }
        private global::System.String _PastelNumber;
        partial void OnPastelNumberChanging(global::System.String value);
        partial void OnPastelNumberChanged();

        /// <summary>
        /// Optional string, separate from IDNo. Writing one never updates the other.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String IDNo_CRP
        {
            get
            {
                return _IDNo_CRP;
            }
            set
            {
                OnIDNo_CRPChanging(value);
                ReportPropertyChanging("IDNo_CRP");
                _IDNo_CRP = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("IDNo_CRP");
                OnIDNo_CRPChanged();
            }
        }
        private global::System.String _IDNo_CRP;
        partial void OnIDNo_CRPChanging(global::System.String value);
        partial void OnIDNo_CRPChanged();

        /// <summary>
        /// Optional string, independent of Email. As with Email, no format check happens here.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Email_CRP
        {
            get
            {
                return _Email_CRP;
            }
            set
            {
                OnEmail_CRPChanging(value);
                ReportPropertyChanging("Email_CRP");
                _Email_CRP = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Email_CRP");
                OnEmail_CRPChanged();
            }
        }
        private global::System.String _Email_CRP;
        partial void OnEmail_CRPChanging(global::System.String value);
        partial void OnEmail_CRPChanged();

        /// <summary>
        /// First of three address lines separate from Address1 to Address3. Each is written on its
        /// own setter, and none is copied from the other set.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Address1_CRP
        {
            get
            {
                return _Address1_CRP;
            }
            set
            {
                OnAddress1_CRPChanging(value);
                ReportPropertyChanging("Address1_CRP");
                _Address1_CRP = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Address1_CRP");
                OnAddress1_CRPChanged();
            }
        }
        private global::System.String _Address1_CRP;
        partial void OnAddress1_CRPChanging(global::System.String value);
        partial void OnAddress1_CRPChanged();

        /// <summary>
        /// Optional string, stored and reported like Address1_CRP.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Address2_CRP
        {
            get
            {
                return _Address2_CRP;
            }
            set
            {
                OnAddress2_CRPChanging(value);
                ReportPropertyChanging("Address2_CRP");
                _Address2_CRP = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Address2_CRP");
                OnAddress2_CRPChanged();
            }
        }
        private global::System.String _Address2_CRP;
        partial void OnAddress2_CRPChanging(global::System.String value);
        partial void OnAddress2_CRPChanged();

        /// <summary>
        /// Last of the three lines ending in _CRP; null allowed.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Address3_CRP
        {
            get
            {
                return _Address3_CRP;
            }
            set
            {
                OnAddress3_CRPChanging(value);
                ReportPropertyChanging("Address3_CRP");
                _Address3_CRP = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Address3_CRP");
                OnAddress3_CRPChanged();
            }
        }
        private global::System.String _Address3_CRP;
        partial void OnAddress3_CRPChanging(global::System.String value);
        partial void OnAddress3_CRPChanged();

        /// <summary>
        /// A plain nullable string with no relationship property. Assigning it stores the text
        /// without checking that it matches anything.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String AnimalGroup_ID
        {
            get
            {
                return _AnimalGroup_ID;
            }
            set
            {
                OnAnimalGroup_IDChanging(value);
                ReportPropertyChanging("AnimalGroup_ID");
                _AnimalGroup_ID = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("AnimalGroup_ID");
                OnAnimalGroup_IDChanged();
            }
        }
        private global::System.String _AnimalGroup_ID;
        partial void OnAnimalGroup_IDChanging(global::System.String value);
        partial void OnAnimalGroup_IDChanged();

        /// <summary>
        /// Optional string with no format check.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String VATNumber
        {
            get
            {
                return _VATNumber;
            }
            set
            {
                OnVATNumberChanging(value);
                ReportPropertyChanging("VATNumber");
                _VATNumber = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("VATNumber");
                OnVATNumberChanged();
            }
        }
        private global::System.String _VATNumber;
        partial void OnVATNumberChanging(global::System.String value);
        partial void OnVATNumberChanged();

        /// <summary>
        /// Optional string, stored unchanged.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String FarmCode
        {
            get
            {
                return _FarmCode;
            }
            set
            {
                OnFarmCodeChanging(value);
                ReportPropertyChanging("FarmCode");
                _FarmCode = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("FarmCode");
                OnFarmCodeChanged();
            }
        }
        private global::System.String _FarmCode;
        partial void OnFarmCodeChanging(global::System.String value);
        partial void OnFarmCodeChanged();

        /// <summary>
        /// Three-state flag. Filters on it must decide about null, since null is neither true nor
        /// false here.
        /// </summary>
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

        /// <summary>
        /// Stored exactly as assigned; the setter does not stamp the current time or normalise
        /// DateTime.Kind.
        /// </summary>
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
                _UpdateDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("UpdateDate");
                OnUpdateDateChanged();
            }
        }
        private Nullable<global::System.DateTime> _UpdateDate;
        partial void OnUpdateDateChanging(Nullable<global::System.DateTime> value);
        partial void OnUpdateDateChanged();

        /// <summary>
        /// Nullable integer with no range check. The value goes through the same notice sequence as
        /// every other property here, so a tracking context marks it modified on assignment.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int32> Replicated
        {
            get
            {
                return _Replicated;
            }
            set
            {
                OnReplicatedChanging(value);
                ReportPropertyChanging("Replicated");
                _Replicated = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Replicated");
                OnReplicatedChanged();
            }
        }
        private Nullable<global::System.Int32> _Replicated;
        partial void OnReplicatedChanging(Nullable<global::System.Int32> value);
        partial void OnReplicatedChanged();

        #endregion
    }

    #endregion

}
