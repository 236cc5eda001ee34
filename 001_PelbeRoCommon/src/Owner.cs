/*
 * Maps the Owner entity onto change-tracked properties: a required string key, Owner_ID, and a
 * nullable integer, Replicated. Each setter runs the same steps in order: hook, tracker notice,
 * store, tracker notice, hook. That order lets the context see both the old and the new value. The
 * Owner end of the DispatchHistoryMessageOwner relationship is declared in the context file.
 */
using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace PelbeRo.Common
{
    #region Entity Owner

    [EdmEntityTypeAttribute(NamespaceName="PelbeRoModel", Name="Owner")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class Owner : EntityObject
    {
        #region Primitive Properties

        /// <summary>
        /// SetValidValue with false rejects null, so assigning null throws a ConstraintException
        /// instead of storing it. Once the entity is tracked in any state other than Added, the
        /// change tracker also refuses a change to this key.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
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
                _Owner_ID = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Owner_ID");
                OnOwner_IDChanged();
            }
        }
        private global::System.String _Owner_ID;
        partial void OnOwner_IDChanging(global::System.String value);
        partial void OnOwner_IDChanged();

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
