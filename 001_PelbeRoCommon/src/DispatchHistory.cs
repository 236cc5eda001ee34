/*
 * Maps the PelbeRoModel entity DispatchHistory onto a tracked object with a required string key
 * and a nullable integer. Setters bracket the field write with ReportPropertyChanging and
 * ReportPropertyChanged, so a tracking context records the property as modified and
 * PropertyChanging and PropertyChanged listeners fire around it.
 */
using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace PelbeRo.Common
{
    #region Entity DispatchHistory

    [EdmEntityTypeAttribute(NamespaceName="PelbeRoModel", Name="DispatchHistory")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class DispatchHistory : EntityObject
    {
        #region Primitive Properties

        /// <summary>
        /// Key property: null is rejected by SetValidValue with an exception. Once a context tracks
        /// the entity as anything but Added, a new key is refused before _DispatchHistory_ID is
        /// written.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String DispatchHistory_ID
        {
            get
            {
                return _DispatchHistory_ID;
            }
            set
            {
                OnDispatchHistory_IDChanging(value);
                ReportPropertyChanging("DispatchHistory_ID");
                _DispatchHistory_ID = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("DispatchHistory_ID");
                OnDispatchHistory_IDChanged();
            }
        }
        private global::System.String _DispatchHistory_ID;
        partial void OnDispatchHistory_IDChanging(global::System.String value);
        partial void OnDispatchHistory_IDChanged();

        /// <summary>
        /// Null and any int are accepted. The partial hooks let another part of the class react to
        /// every assignment without changing this setter.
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
