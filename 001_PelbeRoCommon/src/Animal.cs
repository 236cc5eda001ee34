/*
 * Represents one animal record as an Entity Framework EntityObject bound to the PelbeRoModel
 * conceptual type Animal. It holds scalar columns for identifiers and tags, ownership, location,
 * status, dates, measurements and two binary attachments, plus single-valued links to an
 * AnimalType and a Birth. Every scalar setter runs the same sequence: a partial Changing hook, a
 * change-tracker notice before the write, the write through StructuralObject.SetValidValue, a
 * tracker notice after the write, then a partial Changed hook. That pairing lets an ObjectContext
 * keep original values and mark columns as modified. The navigation properties keep no field of
 * their own and read and write through the entity's RelationshipManager.
 */
using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace PelbeRo.Common
{
    #region Entity Animal

    [EdmEntityTypeAttribute(NamespaceName="PelbeRoModel", Name="Animal")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class Animal : EntityObject
    {
        #region Primitive Properties

        /// <summary>
        /// Animal_ID is the entity key and is marked IsNullable=false, so it must hold a string.
        /// Entity Framework identifies this object in its ObjectStateManager by this value, so two
        /// Animal instances with the same Animal_ID cannot both be tracked by one context.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String Animal_ID
        {
            // Reads return the backing field directly and make no tracking call, so reading a
            // property never marks the entity modified.
            get
            {
                return _Animal_ID;
            }
            // The setter does not compare the new value with the current one. Assigning the value
            // it already holds still runs both hooks and both tracker notices.
            set
            {
                // This runs first, while _Animal_ID still holds the old value, so a partial
                // implementation can compare old and new or throw to stop the change before the
                // tracker hears of it. Under C# partial method rules, if no implementing body
                // exists the call is omitted, and so is evaluation of its argument.
                OnAnimal_IDChanging(value);
                // This must come before the field is overwritten, because it gives the change
                // tracker and any PropertyChanging listeners the chance to see the original value.
                // Entity Framework refuses a new value for a key property of an attached entity
                // that is not newly added, so on such an entity the assignment stops here.
                ReportPropertyChanging("Animal_ID");
                // Passing false to SetValidValue enforces IsNullable=false. Assigning null raises
                // a ConstraintException, the field keeps its old value, and ReportPropertyChanged
                // below is never reached.
                _Animal_ID = StructuralObject.SetValidValue(value, false);
                // This pairs with the earlier ReportPropertyChanging: after the write it lets the
                // tracker record Animal_ID as changed and raises PropertyChanged. EntityObject
                // rejects a Changed report that has no matching Changing report before it, so
                // these two calls must stay in this order around the assignment.
                ReportPropertyChanged("Animal_ID");
                // This runs only if every earlier step succeeded, so a partial implementation here
                // always sees the newly stored value.
                OnAnimal_IDChanged();
            }
        }
        /// <summary>
        /// A freshly constructed Animal holds null here, even though the setter above never accepts
        /// null.
        /// </summary>
        private global::System.String _Animal_ID;
        /// <summary>
        /// These are partial hook declarations. Another part of this partial class may implement
        /// them, and each implementation must keep exactly these signatures to bind. The same pair
        /// pattern repeats for every scalar property below.
        /// </summary>
        partial void OnAnimal_IDChanging(global::System.String value);
        partial void OnAnimal_IDChanged();

        /// <summary>
        /// CapturedDateTime is a non-nullable DateTime, so an Animal whose value was never assigned
        /// carries DateTime.MinValue instead of null.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime CapturedDateTime
        {
            get
            {
                return _CapturedDateTime;
            }
            // Like every scalar setter here, it runs its hooks and tracker notices on every
            // assignment, including one that repeats the current value.
            set
            {
                // A partial OnCapturedDateTimeChanging that throws cancels the assignment before
                // any tracker notice, so nothing is half-reported.
                OnCapturedDateTimeChanging(value);
                ReportPropertyChanging("CapturedDateTime");
                // This value-type overload takes no nullability flag because a DateTime cannot be
                // null, so the IsNullable=false rule on the attribute has nothing to reject.
                _CapturedDateTime = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CapturedDateTime");
                // The partial Changed hook is the point where code that reacts to a new capture
                // time, rather than vetoing it, can run.
                OnCapturedDateTimeChanged();
            }
        }
        /// <summary>
        /// A struct field starts at its default, which is why an unassigned capture time reads as
        /// DateTime.MinValue.
        /// </summary>
        private global::System.DateTime _CapturedDateTime;
        partial void OnCapturedDateTimeChanging(global::System.DateTime value);
        partial void OnCapturedDateTimeChanged();

        /// <summary>
        /// Owner_ID is a plain optional string, not a navigation property. Assigning it loads and
        /// validates no owner object, and null is accepted because the setter passes true to
        /// SetValidValue.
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
        /// Example of the nullable string pattern: Classification = null calls
        /// OnClassificationChanging(null), reports the change, stores null, reports it again and
        /// calls OnClassificationChanged, with no exception.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Classification
        {
            get
            {
                return _Classification;
            }
            set
            {
                OnClassificationChanging(value);
                ReportPropertyChanging("Classification");
                _Classification = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Classification");
                OnClassificationChanged();
            }
        }
        private global::System.String _Classification;
        partial void OnClassificationChanging(global::System.String value);
        partial void OnClassificationChanged();

        /// <summary>
        /// AnimalStatus is one of three scalars marked IsNullable=false, along with Animal_ID and
        /// CapturedDateTime, and it is the only one of those that is not the key. At this level it
        /// takes any non-null string, and no list of allowed status values is checked.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String AnimalStatus
        {
            get
            {
                return _AnimalStatus;
            }
            set
            {
                OnAnimalStatusChanging(value);
                ReportPropertyChanging("AnimalStatus");
                // Passing false here means that assigning null throws a ConstraintException before
                // the field changes, so a status can be replaced but never cleared.
                _AnimalStatus = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("AnimalStatus");
                OnAnimalStatusChanged();
            }
        }
        private global::System.String _AnimalStatus;
        partial void OnAnimalStatusChanging(global::System.String value);
        partial void OnAnimalStatusChanged();

        /// <summary>
        /// This optional date is not set by the AnimalStatus setter. Keeping it in step with status
        /// changes is left to callers or to the partial hooks.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> StatusChangeDate
        {
            get
            {
                return _StatusChangeDate;
            }
            set
            {
                OnStatusChangeDateChanging(value);
                ReportPropertyChanging("StatusChangeDate");
                // For Nullable<DateTime>, null is itself a valid value, so this overload takes no
                // nullability flag.
                _StatusChangeDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("StatusChangeDate");
                OnStatusChangeDateChanged();
            }
        }
        /// <summary>
        /// This starts as null (HasValue is false) until a date is assigned.
        /// </summary>
        private Nullable<global::System.DateTime> _StatusChangeDate;
        partial void OnStatusChangeDateChanging(Nullable<global::System.DateTime> value);
        partial void OnStatusChangeDateChanged();

        /// <summary>
        /// StatusDescription is optional free text, stored and tracked separately from AnimalStatus
        /// and StatusChangeDate.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String StatusDescription
        {
            get
            {
                return _StatusDescription;
            }
            set
            {
                OnStatusDescriptionChanging(value);
                ReportPropertyChanging("StatusDescription");
                _StatusDescription = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("StatusDescription");
                OnStatusDescriptionChanged();
            }
        }
        private global::System.String _StatusDescription;
        partial void OnStatusDescriptionChanging(global::System.String value);
        partial void OnStatusDescriptionChanged();

        /// <summary>
        /// Location_ID and Paddock_ID below are independent optional strings. Setting one does not
        /// update or check the other.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Location_ID
        {
            get
            {
                return _Location_ID;
            }
            set
            {
                OnLocation_IDChanging(value);
                ReportPropertyChanging("Location_ID");
                _Location_ID = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Location_ID");
                OnLocation_IDChanged();
            }
        }
        private global::System.String _Location_ID;
        partial void OnLocation_IDChanging(global::System.String value);
        partial void OnLocation_IDChanged();

        /// <summary>
        /// Paddock_ID is a plain optional string with no navigation behind it, so no related object
        /// is loaded when it is assigned.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Paddock_ID
        {
            get
            {
                return _Paddock_ID;
            }
            set
            {
                OnPaddock_IDChanging(value);
                ReportPropertyChanging("Paddock_ID");
                _Paddock_ID = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Paddock_ID");
                OnPaddock_IDChanged();
            }
        }
        private global::System.String _Paddock_ID;
        partial void OnPaddock_IDChanging(global::System.String value);
        partial void OnPaddock_IDChanged();

        /// <summary>
        /// BirthDate is a nullable date in which null means no date recorded. It is separate from
        /// the Birth navigation property at the end of the class, and assigning one leaves the
        /// other untouched.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> BirthDate
        {
            get
            {
                return _BirthDate;
            }
            set
            {
                OnBirthDateChanging(value);
                ReportPropertyChanging("BirthDate");
                _BirthDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("BirthDate");
                OnBirthDateChanged();
            }
        }
        /// <summary>
        /// This starts as null, so code that reads it must test HasValue before using Value.
        /// </summary>
        private Nullable<global::System.DateTime> _BirthDate;
        partial void OnBirthDateChanging(Nullable<global::System.DateTime> value);
        partial void OnBirthDateChanged();

        /// <summary>
        /// AnimalGender is stored as free optional text, with no list of allowed values checked
        /// here.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String AnimalGender
        {
            get
            {
                return _AnimalGender;
            }
            set
            {
                OnAnimalGenderChanging(value);
                ReportPropertyChanging("AnimalGender");
                _AnimalGender = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("AnimalGender");
                OnAnimalGenderChanged();
            }
        }
        private global::System.String _AnimalGender;
        partial void OnAnimalGenderChanging(global::System.String value);
        partial void OnAnimalGenderChanged();

        /// <summary>
        /// OtherTag_ID, like the other identifier strings that follow (BrandingNumber, EarTattoo,
        /// HRTagNumber, IFSCode, UAID, AnimalRegNo, DNANumber), is optional. This class does not
        /// check it for uniqueness.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String OtherTag_ID
        {
            get
            {
                return _OtherTag_ID;
            }
            set
            {
                OnOtherTag_IDChanging(value);
                ReportPropertyChanging("OtherTag_ID");
                _OtherTag_ID = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("OtherTag_ID");
                OnOtherTag_IDChanged();
            }
        }
        private global::System.String _OtherTag_ID;
        partial void OnOtherTag_IDChanging(global::System.String value);
        partial void OnOtherTag_IDChanged();

        /// <summary>
        /// BrandingNumber is held as a string, so any leading zeros or letters are kept exactly as
        /// assigned.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String BrandingNumber
        {
            get
            {
                return _BrandingNumber;
            }
            set
            {
                OnBrandingNumberChanging(value);
                ReportPropertyChanging("BrandingNumber");
                _BrandingNumber = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("BrandingNumber");
                OnBrandingNumberChanged();
            }
        }
        private global::System.String _BrandingNumber;
        partial void OnBrandingNumberChanging(global::System.String value);
        partial void OnBrandingNumberChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String EarTattoo
        {
            get
            {
                return _EarTattoo;
            }
            set
            {
                OnEarTattooChanging(value);
                ReportPropertyChanging("EarTattoo");
                _EarTattoo = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("EarTattoo");
                OnEarTattooChanged();
            }
        }
        private global::System.String _EarTattoo;
        partial void OnEarTattooChanging(global::System.String value);
        partial void OnEarTattooChanged();

        /// <summary>
        /// Each of these identifier setters fires its own Changing and Changed hooks, so validation
        /// for one tag does not run when a different tag changes.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String HRTagNumber
        {
            get
            {
                return _HRTagNumber;
            }
            set
            {
                OnHRTagNumberChanging(value);
                ReportPropertyChanging("HRTagNumber");
                _HRTagNumber = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("HRTagNumber");
                OnHRTagNumberChanged();
            }
        }
        private global::System.String _HRTagNumber;
        partial void OnHRTagNumberChanging(global::System.String value);
        partial void OnHRTagNumberChanged();

        /// <summary>
        /// IFSCode is an optional string with the same setter sequence as the other identifiers.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String IFSCode
        {
            get
            {
                return _IFSCode;
            }
            set
            {
                OnIFSCodeChanging(value);
                ReportPropertyChanging("IFSCode");
                _IFSCode = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("IFSCode");
                OnIFSCodeChanged();
            }
        }
        private global::System.String _IFSCode;
        partial void OnIFSCodeChanging(global::System.String value);
        partial void OnIFSCodeChanged();

        /// <summary>
        /// UAID is an optional string, and assigning null clears it without error.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String UAID
        {
            get
            {
                return _UAID;
            }
            set
            {
                OnUAIDChanging(value);
                ReportPropertyChanging("UAID");
                _UAID = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("UAID");
                OnUAIDChanged();
            }
        }
        private global::System.String _UAID;
        partial void OnUAIDChanging(global::System.String value);
        partial void OnUAIDChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String AnimalRegNo
        {
            get
            {
                return _AnimalRegNo;
            }
            set
            {
                OnAnimalRegNoChanging(value);
                ReportPropertyChanging("AnimalRegNo");
                _AnimalRegNo = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("AnimalRegNo");
                OnAnimalRegNoChanged();
            }
        }
        private global::System.String _AnimalRegNo;
        partial void OnAnimalRegNoChanging(global::System.String value);
        partial void OnAnimalRegNoChanged();

        /// <summary>
        /// DNANumber is stored as text, not as a number, so its formatting is kept as given.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String DNANumber
        {
            get
            {
                return _DNANumber;
            }
            set
            {
                OnDNANumberChanging(value);
                ReportPropertyChanging("DNANumber");
                _DNANumber = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("DNANumber");
                OnDNANumberChanged();
            }
        }
        private global::System.String _DNANumber;
        partial void OnDNANumberChanging(global::System.String value);
        partial void OnDNANumberChanged();

        /// <summary>
        /// Weight is a nullable decimal in which null means not recorded, which is distinct from a
        /// recorded weight of 0.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Decimal> Weight
        {
            get
            {
                return _Weight;
            }
            set
            {
                OnWeightChanging(value);
                ReportPropertyChanging("Weight");
                _Weight = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Weight");
                OnWeightChanged();
            }
        }
        /// <summary>
        /// This starts as null, so HasValue stays false until a weight is assigned.
        /// </summary>
        private Nullable<global::System.Decimal> _Weight;
        partial void OnWeightChanging(Nullable<global::System.Decimal> value);
        partial void OnWeightChanged();

        /// <summary>
        /// DispatchReferenceNo is an optional string that is only assigned, never derived from
        /// other properties here.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String DispatchReferenceNo
        {
            get
            {
                return _DispatchReferenceNo;
            }
            set
            {
                OnDispatchReferenceNoChanging(value);
                ReportPropertyChanging("DispatchReferenceNo");
                _DispatchReferenceNo = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("DispatchReferenceNo");
                OnDispatchReferenceNoChanged();
            }
        }
        private global::System.String _DispatchReferenceNo;
        partial void OnDispatchReferenceNoChanging(global::System.String value);
        partial void OnDispatchReferenceNoChanged();

        /// <summary>
        /// Note is optional free text that goes through the same tracked setter as every
        /// identifier.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Note
        {
            get
            {
                return _Note;
            }
            set
            {
                OnNoteChanging(value);
                ReportPropertyChanging("Note");
                _Note = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Note");
                OnNoteChanged();
            }
        }
        private global::System.String _Note;
        partial void OnNoteChanging(global::System.String value);
        partial void OnNoteChanged();

        /// <summary>
        /// SupplierOrigin is an optional string, and nothing here links it to Owner_ID or
        /// PolicySupplier.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String SupplierOrigin
        {
            get
            {
                return _SupplierOrigin;
            }
            set
            {
                OnSupplierOriginChanging(value);
                ReportPropertyChanging("SupplierOrigin");
                _SupplierOrigin = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("SupplierOrigin");
                OnSupplierOriginChanged();
            }
        }
        private global::System.String _SupplierOrigin;
        partial void OnSupplierOriginChanging(global::System.String value);
        partial void OnSupplierOriginChanged();

        /// <summary>
        /// RFIDNo, Microchip and SecondaryTag further down are more optional identifier strings,
        /// each tracked on its own.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String RFIDNo
        {
            get
            {
                return _RFIDNo;
            }
            set
            {
                OnRFIDNoChanging(value);
                ReportPropertyChanging("RFIDNo");
                _RFIDNo = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("RFIDNo");
                OnRFIDNoChanged();
            }
        }
        private global::System.String _RFIDNo;
        partial void OnRFIDNoChanging(global::System.String value);
        partial void OnRFIDNoChanged();

        /// <summary>
        /// LIDCATLibraryNo and LIDCATAdministrator are two separate optional strings, and neither
        /// setter touches the other.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String LIDCATLibraryNo
        {
            get
            {
                return _LIDCATLibraryNo;
            }
            set
            {
                OnLIDCATLibraryNoChanging(value);
                ReportPropertyChanging("LIDCATLibraryNo");
                _LIDCATLibraryNo = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("LIDCATLibraryNo");
                OnLIDCATLibraryNoChanged();
            }
        }
        private global::System.String _LIDCATLibraryNo;
        partial void OnLIDCATLibraryNoChanging(global::System.String value);
        partial void OnLIDCATLibraryNoChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String LIDCATAdministrator
        {
            get
            {
                return _LIDCATAdministrator;
            }
            set
            {
                OnLIDCATAdministratorChanging(value);
                ReportPropertyChanging("LIDCATAdministrator");
                _LIDCATAdministrator = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("LIDCATAdministrator");
                OnLIDCATAdministratorChanged();
            }
        }
        private global::System.String _LIDCATAdministrator;
        partial void OnLIDCATAdministratorChanging(global::System.String value);
        partial void OnLIDCATAdministratorChanged();

        /// <summary>
        /// PurchaseDate is an optional date, and null means no purchase recorded.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> PurchaseDate
        {
            get
            {
                return _PurchaseDate;
            }
            set
            {
                OnPurchaseDateChanging(value);
                ReportPropertyChanging("PurchaseDate");
                _PurchaseDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("PurchaseDate");
                OnPurchaseDateChanged();
            }
        }
        private Nullable<global::System.DateTime> _PurchaseDate;
        partial void OnPurchaseDateChanging(Nullable<global::System.DateTime> value);
        partial void OnPurchaseDateChanged();

        /// <summary>
        /// Colour is optional text, stored exactly as assigned.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Colour
        {
            get
            {
                return _Colour;
            }
            set
            {
                OnColourChanging(value);
                ReportPropertyChanging("Colour");
                _Colour = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Colour");
                OnColourChanged();
            }
        }
        private global::System.String _Colour;
        partial void OnColourChanging(global::System.String value);
        partial void OnColourChanged();

        /// <summary>
        /// WoolFibreThickness is held as a string, not a number, so no numeric parsing or range
        /// applies here.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String WoolFibreThickness
        {
            get
            {
                return _WoolFibreThickness;
            }
            set
            {
                OnWoolFibreThicknessChanging(value);
                ReportPropertyChanging("WoolFibreThickness");
                _WoolFibreThickness = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("WoolFibreThickness");
                OnWoolFibreThicknessChanged();
            }
        }
        private global::System.String _WoolFibreThickness;
        partial void OnWoolFibreThicknessChanging(global::System.String value);
        partial void OnWoolFibreThicknessChanged();

        /// <summary>
        /// AuthorizationNo is an optional string with the usual tracked setter.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String AuthorizationNo
        {
            get
            {
                return _AuthorizationNo;
            }
            set
            {
                OnAuthorizationNoChanging(value);
                ReportPropertyChanging("AuthorizationNo");
                _AuthorizationNo = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("AuthorizationNo");
                OnAuthorizationNoChanged();
            }
        }
        private global::System.String _AuthorizationNo;
        partial void OnAuthorizationNoChanging(global::System.String value);
        partial void OnAuthorizationNoChanged();

        /// <summary>
        /// OriginExportRegNo and DestExportRegNo below are independent optional strings. Neither is
        /// compared with the other.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String OriginExportRegNo
        {
            get
            {
                return _OriginExportRegNo;
            }
            set
            {
                OnOriginExportRegNoChanging(value);
                ReportPropertyChanging("OriginExportRegNo");
                _OriginExportRegNo = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("OriginExportRegNo");
                OnOriginExportRegNoChanged();
            }
        }
        private global::System.String _OriginExportRegNo;
        partial void OnOriginExportRegNoChanging(global::System.String value);
        partial void OnOriginExportRegNoChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String DestExportRegNo
        {
            get
            {
                return _DestExportRegNo;
            }
            set
            {
                OnDestExportRegNoChanging(value);
                ReportPropertyChanging("DestExportRegNo");
                _DestExportRegNo = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("DestExportRegNo");
                OnDestExportRegNoChanged();
            }
        }
        private global::System.String _DestExportRegNo;
        partial void OnDestExportRegNoChanging(global::System.String value);
        partial void OnDestExportRegNoChanged();

        /// <summary>
        /// BirdAge is a nullable int in which null means no age recorded, while 0 is a real
        /// recorded value.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int32> BirdAge
        {
            get
            {
                return _BirdAge;
            }
            set
            {
                OnBirdAgeChanging(value);
                ReportPropertyChanging("BirdAge");
                _BirdAge = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("BirdAge");
                OnBirdAgeChanged();
            }
        }
        /// <summary>
        /// This starts as null until an age is assigned.
        /// </summary>
        private Nullable<global::System.Int32> _BirdAge;
        partial void OnBirdAgeChanging(Nullable<global::System.Int32> value);
        partial void OnBirdAgeChanged();

        /// <summary>
        /// NCDCertNo is an optional string with the standard setter sequence.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String NCDCertNo
        {
            get
            {
                return _NCDCertNo;
            }
            set
            {
                OnNCDCertNoChanging(value);
                ReportPropertyChanging("NCDCertNo");
                _NCDCertNo = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("NCDCertNo");
                OnNCDCertNoChanged();
            }
        }
        private global::System.String _NCDCertNo;
        partial void OnNCDCertNoChanging(global::System.String value);
        partial void OnNCDCertNoChanged();

        /// <summary>
        /// Microchip is another optional identifier, not checked for uniqueness by this class.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Microchip
        {
            get
            {
                return _Microchip;
            }
            set
            {
                OnMicrochipChanging(value);
                ReportPropertyChanging("Microchip");
                _Microchip = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Microchip");
                OnMicrochipChanged();
            }
        }
        private global::System.String _Microchip;
        partial void OnMicrochipChanging(global::System.String value);
        partial void OnMicrochipChanged();

        /// <summary>
        /// Birth_of is a plain nullable int stored as assigned. Its setter does not touch the Birth
        /// navigation property below.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int32> Birth_of
        {
            get
            {
                return _Birth_of;
            }
            set
            {
                OnBirth_ofChanging(value);
                ReportPropertyChanging("Birth_of");
                _Birth_of = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Birth_of");
                OnBirth_ofChanged();
            }
        }
        private Nullable<global::System.Int32> _Birth_of;
        partial void OnBirth_ofChanging(Nullable<global::System.Int32> value);
        partial void OnBirth_ofChanged();

        /// <summary>
        /// Standing_Days is a stored count, not one computed from any date in this class, so it
        /// keeps its value over time until reassigned.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int32> Standing_Days
        {
            get
            {
                return _Standing_Days;
            }
            set
            {
                OnStanding_DaysChanging(value);
                ReportPropertyChanging("Standing_Days");
                _Standing_Days = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Standing_Days");
                OnStanding_DaysChanged();
            }
        }
        private Nullable<global::System.Int32> _Standing_Days;
        partial void OnStanding_DaysChanging(Nullable<global::System.Int32> value);
        partial void OnStanding_DaysChanged();

        /// <summary>
        /// InactiveDate is independent of AnimalStatus, and nothing here sets it when the status
        /// changes.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> InactiveDate
        {
            get
            {
                return _InactiveDate;
            }
            set
            {
                OnInactiveDateChanging(value);
                ReportPropertyChanging("InactiveDate");
                _InactiveDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("InactiveDate");
                OnInactiveDateChanged();
            }
        }
        private Nullable<global::System.DateTime> _InactiveDate;
        partial void OnInactiveDateChanging(Nullable<global::System.DateTime> value);
        partial void OnInactiveDateChanged();

        /// <summary>
        /// BreedersCertificate is optional text, separate from the binary AnimalCertificate and
        /// from CertificateType.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String BreedersCertificate
        {
            get
            {
                return _BreedersCertificate;
            }
            set
            {
                OnBreedersCertificateChanging(value);
                ReportPropertyChanging("BreedersCertificate");
                _BreedersCertificate = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("BreedersCertificate");
                OnBreedersCertificateChanged();
            }
        }
        private global::System.String _BreedersCertificate;
        partial void OnBreedersCertificateChanging(global::System.String value);
        partial void OnBreedersCertificateChanged();

        /// <summary>
        /// PolicySupplier and PolicyNumber are separate optional strings, and either can be set
        /// without the other.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String PolicySupplier
        {
            get
            {
                return _PolicySupplier;
            }
            set
            {
                OnPolicySupplierChanging(value);
                ReportPropertyChanging("PolicySupplier");
                _PolicySupplier = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("PolicySupplier");
                OnPolicySupplierChanged();
            }
        }
        private global::System.String _PolicySupplier;
        partial void OnPolicySupplierChanging(global::System.String value);
        partial void OnPolicySupplierChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String PolicyNumber
        {
            get
            {
                return _PolicyNumber;
            }
            set
            {
                OnPolicyNumberChanging(value);
                ReportPropertyChanging("PolicyNumber");
                _PolicyNumber = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("PolicyNumber");
                OnPolicyNumberChanged();
            }
        }
        private global::System.String _PolicyNumber;
        partial void OnPolicyNumberChanging(global::System.String value);
        partial void OnPolicyNumberChanged();

        /// <summary>
        /// This percentage is stored as the decimal exactly as assigned. Whether a value such as 85
        /// or 0.85 is written for the same share depends on the writer, because this class performs
        /// no conversion.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Decimal> PregnancyPercentage
        {
            get
            {
                return _PregnancyPercentage;
            }
            set
            {
                OnPregnancyPercentageChanging(value);
                ReportPropertyChanging("PregnancyPercentage");
                _PregnancyPercentage = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("PregnancyPercentage");
                OnPregnancyPercentageChanged();
            }
        }
        private Nullable<global::System.Decimal> _PregnancyPercentage;
        partial void OnPregnancyPercentageChanging(Nullable<global::System.Decimal> value);
        partial void OnPregnancyPercentageChanged();

        /// <summary>
        /// BirthPercentage follows the same rule as PregnancyPercentage: it is a nullable decimal
        /// with no scaling applied here.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Decimal> BirthPercentage
        {
            get
            {
                return _BirthPercentage;
            }
            set
            {
                OnBirthPercentageChanging(value);
                ReportPropertyChanging("BirthPercentage");
                _BirthPercentage = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("BirthPercentage");
                OnBirthPercentageChanged();
            }
        }
        private Nullable<global::System.Decimal> _BirthPercentage;
        partial void OnBirthPercentageChanging(Nullable<global::System.Decimal> value);
        partial void OnBirthPercentageChanged();

        /// <summary>
        /// SecondaryTag is an optional identifier string, tracked separately from OtherTag_ID and
        /// RFIDNo.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String SecondaryTag
        {
            get
            {
                return _SecondaryTag;
            }
            set
            {
                OnSecondaryTagChanging(value);
                ReportPropertyChanging("SecondaryTag");
                _SecondaryTag = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("SecondaryTag");
                OnSecondaryTagChanged();
            }
        }
        private global::System.String _SecondaryTag;
        partial void OnSecondaryTagChanging(global::System.String value);
        partial void OnSecondaryTagChanged();

        /// <summary>
        /// AnimalImage is an optional binary column. Together with AnimalCertificate, it is one of
        /// only two properties whose getter does not return the field directly.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Byte[] AnimalImage
        {
            get
            {
                // The byte array is read through StructuralObject.GetValidValue instead of as the
                // bare field, so callers should read the image through this property rather than
                // the field.
                return StructuralObject.GetValidValue(_AnimalImage);
            }
            set
            {
                OnAnimalImageChanging(value);
                ReportPropertyChanging("AnimalImage");
                // Tracking happens only when a value is assigned. Editing bytes inside an array
                // already held never reaches this setter, so the tracker is not told. Assign a
                // whole array to record a change. Assigning null is accepted and clears the image.
                _AnimalImage = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("AnimalImage");
                OnAnimalImageChanged();
            }
        }
        private global::System.Byte[] _AnimalImage;
        partial void OnAnimalImageChanging(global::System.Byte[] value);
        partial void OnAnimalImageChanged();

        /// <summary>
        /// AnimalCertificate is binary and handled like AnimalImage. CertificateType below is a
        /// separate string, and nothing checks that it describes the stored bytes.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Byte[] AnimalCertificate
        {
            get
            {
                // This is read through GetValidValue, the same way as AnimalImage.
                return StructuralObject.GetValidValue(_AnimalCertificate);
            }
            set
            {
                OnAnimalCertificateChanging(value);
                ReportPropertyChanging("AnimalCertificate");
                _AnimalCertificate = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("AnimalCertificate");
                OnAnimalCertificateChanged();
            }
        }
        private global::System.Byte[] _AnimalCertificate;
        partial void OnAnimalCertificateChanging(global::System.Byte[] value);
        partial void OnAnimalCertificateChanged();

        /// <summary>
        /// CertificateType is optional text that is not derived from AnimalCertificate.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String CertificateType
        {
            get
            {
                return _CertificateType;
            }
            set
            {
                OnCertificateTypeChanging(value);
                ReportPropertyChanging("CertificateType");
                _CertificateType = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("CertificateType");
                OnCertificateTypeChanged();
            }
        }
        private global::System.String _CertificateType;
        partial void OnCertificateTypeChanging(global::System.String value);
        partial void OnCertificateTypeChanged();

        /// <summary>
        /// TaggerName is an optional string with the standard tracked setter.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String TaggerName
        {
            get
            {
                return _TaggerName;
            }
            set
            {
                OnTaggerNameChanging(value);
                ReportPropertyChanging("TaggerName");
                _TaggerName = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("TaggerName");
                OnTaggerNameChanged();
            }
        }
        private global::System.String _TaggerName;
        partial void OnTaggerNameChanging(global::System.String value);
        partial void OnTaggerNameChanged();

        /// <summary>
        /// CaseNumber is optional text that is only assigned, never computed here.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String CaseNumber
        {
            get
            {
                return _CaseNumber;
            }
            set
            {
                OnCaseNumberChanging(value);
                ReportPropertyChanging("CaseNumber");
                _CaseNumber = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("CaseNumber");
                OnCaseNumberChanged();
            }
        }
        private global::System.String _CaseNumber;
        partial void OnCaseNumberChanging(global::System.String value);
        partial void OnCaseNumberChanged();

        /// <summary>
        /// Nothing in this class stamps UpdateDate when other properties change. It changes only
        /// when a caller assigns it.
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
        /// Replicated is a nullable int that is set only by callers. No setter in this class
        /// changes it as a side effect.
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

        #region Navigation Properties

        /// <summary>
        /// XmlIgnore and SoapIgnore keep the related AnimalType out of XmlSerializer and SOAP
        /// output, while DataMember still includes it for DataContractSerializer. Together with
        /// IsReference=true on the class, a related object reached twice is written once and then
        /// referenced.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("PelbeRoModel", "AnimalAnimalType", "AnimalType")]
        public AnimalType AnimalType
        {
            get
            {
                // No backing field exists. Each read asks the RelationshipManager for the
                // EntityReference of relationship PelbeRoModel.AnimalAnimalType at the AnimalType
                // end and returns its Value, which is null when no related entity is set or
                // loaded. Both strings must match the model's relationship and role names.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<AnimalType>("PelbeRoModel.AnimalAnimalType", "AnimalType").Value;
            }
            // Assigning Value sets or replaces the one related AnimalType, and assigning null
            // removes the link. The change is recorded by the relationship manager, not by
            // ReportPropertyChanging.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<AnimalType>("PelbeRoModel.AnimalAnimalType", "AnimalType").Value = value;
            }
        }

        /// <summary>
        /// Birth is serialized the same way as AnimalType: it is left out of XML and SOAP output
        /// but kept for data contracts.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("PelbeRoModel", "AnimalBirth", "Birth")]
        public Birth Birth
        {
            get
            {
                // This uses the same reference lookup for relationship PelbeRoModel.AnimalBirth at
                // the Birth end, so Value holds a single Birth or null and never a collection.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Birth>("PelbeRoModel.AnimalBirth", "Birth").Value;
            }
            // Assigning a Birth links it through the relationship manager and leaves BirthDate and
            // Birth_of unchanged.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Birth>("PelbeRoModel.AnimalBirth", "Birth").Value = value;
            }
        }

        #endregion
    }

    #endregion

}
