/*
 * Maps the PelbeRoModel entity LicenceType onto a change-tracked object whose single member is its
 * required string key. The setter calls its Changing hook before any notice and its Changed hook
 * after both, so hook code runs on either side of the tracked write.
 */
using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace PelbeRo.Common
{
    #region Entity LicenceType

    [EdmEntityTypeAttribute(NamespaceName="PelbeRoModel", Name="LicenceType")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class LicenceType : EntityObject
    {
        #region Primitive Properties

        /// <summary>
        /// SetValidValue(value, false) throws on null, so _LicenceTypeID keeps its previous value.
        /// The same name and type appear as a nullable column on Location, where null is allowed.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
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
                _LicenceTypeID = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("LicenceTypeID");
                OnLicenceTypeIDChanged();
            }
        }
        private global::System.String _LicenceTypeID;
        partial void OnLicenceTypeIDChanging(global::System.String value);
        partial void OnLicenceTypeIDChanged();

        #endregion
    }

    #endregion

}
