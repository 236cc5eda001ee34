/*
 * Maps the TreatmentProcedure entity: a required string key Procedure_ID, an optional Type text
 * and an optional IsActive flag, each behind a setter that notifies the change tracker around the
 * field write. The class derives from EntityObject and carries data-contract attributes with
 * IsReference set. So PelbeRoContext can track it, and it serializes with object references
 * preserved.
 */
using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace PelbeRo.Common
{
    #region Entity TreatmentProcedure

    [EdmEntityTypeAttribute(NamespaceName="PelbeRoModel", Name="TreatmentProcedure")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class TreatmentProcedure : EntityObject
    {
        #region Primitive Properties

        /// <summary>
        /// Assigning null throws a ConstraintException from SetValidValue. On an entity already
        /// tracked as Unchanged or Modified, the tracker also refuses a key change when
        /// ReportPropertyChanging runs.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String Procedure_ID
        {
            get
            {
                return _Procedure_ID;
            }
            set
            {
                OnProcedure_IDChanging(value);
                // ReportPropertyChanging must come before the field write. That is when the
                // tracker records the current value as the original, which marks the property
                // Modified and goes into the update on save.
                ReportPropertyChanging("Procedure_ID");
                _Procedure_ID = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Procedure_ID");
                OnProcedure_IDChanged();
            }
        }
        private global::System.String _Procedure_ID;
        partial void OnProcedure_IDChanging(global::System.String value);
        partial void OnProcedure_IDChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Type
        {
            get
            {
                return _Type;
            }
            set
            {
                OnTypeChanging(value);
                ReportPropertyChanging("Type");
                _Type = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Type");
                OnTypeChanged();
            }
        }
        private global::System.String _Type;
        partial void OnTypeChanging(global::System.String value);
        partial void OnTypeChanged();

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
    }

    #endregion

}
