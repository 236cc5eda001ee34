/*
 * Mirrors medicine and treatment-type reference data between a caller and the local PelbeRoContext
 * store. The two Get methods reduce each stored row to its ID and UpdateDate, giving the caller a
 * compact list to compare against another source. The two Save methods take full records and
 * insert or update them by ID. Each method opens its own context and disposes it before returning,
 * so no tracked entities are shared between calls.
 */
using PelbeRo.Common.CustomTypes;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PelbeRo.Common.Repos
{
    public class MedicineRepo
    {
        /// <summary>
        /// Reads the whole Medicines set in one query. The cast in the projection means each row's
        /// UpdateDate must hold a value.
        /// </summary>
        public List<MedicineSync> GetMedicineSyncs()
        {
            using (var db = new PelbeRoContext())
            {
                return db.Medicines.Select(m => new MedicineSync
                {
                    MedicineID = m.Medicine_ID,
                    UpdateDate = (DateTime)m.UpdateDate
                }).ToList();
            }
        }

        /// <summary>
        /// Inserts or updates every incoming medicine by Medicine_ID. All changes are written by
        /// the single SaveChanges after the loop, so nothing reaches the database if the loop
        /// throws first.
        /// </summary>
        public void SaveMedicines(List<CustomTypes.Medicine> medicines)
        {
            using (var db = new PelbeRoContext())
            {
                foreach (var medicine in medicines)
                {
                    // Both lookups query the database, so a medicine added earlier in this same
                    // loop is not visible to them. An ID that appears twice in the list is
                    // therefore treated as new both times.
                    var dbMedicine = db.Medicines.FirstOrDefault(m => m.Medicine_ID == medicine.Medicine_ID);
                    // When no treatment type has this ID, the lookup yields null and the medicine
                    // is saved with no treatment type instead of failing.
                    var dbTreatmentType = db.TreatmentTypes.FirstOrDefault(t => t.TreatmentType_ID == medicine.TreatmentType_ID);
                    if (dbMedicine == null)
                    {
                        dbMedicine = new Medicine();
                        dbMedicine.Medicine_ID = medicine.Medicine_ID;
                        dbMedicine.ProductName = medicine.ProductName;
                        dbMedicine.ProductImage = medicine.ProductImage;
                        dbMedicine.Description = medicine.Description;
                        dbMedicine.TreatmentType = dbTreatmentType;
                        dbMedicine.Brand = medicine.Brand;
                        dbMedicine.IsActive = medicine.IsActive;
                        dbMedicine.UpdateDate = medicine.UpdateDate;
                        dbMedicine.MeatWithdrawal = medicine.MeatWithdrawal;
                        dbMedicine.MilkWithdrawal = medicine.MilkWithdrawal;

                        db.AddToMedicines(dbMedicine);
                    }
                    else
                    {
                        // An existing row gets the same fields as a new one, except the ID, which
                        // stays as the lookup key.
                        dbMedicine.ProductName = medicine.ProductName;
                        dbMedicine.ProductImage = medicine.ProductImage;
                        dbMedicine.Description = medicine.Description;
                        dbMedicine.TreatmentType = dbTreatmentType;
                        dbMedicine.Brand = medicine.Brand;
                        dbMedicine.IsActive = medicine.IsActive;
                        dbMedicine.UpdateDate = medicine.UpdateDate;
                        dbMedicine.MeatWithdrawal = medicine.MeatWithdrawal;
                        dbMedicine.MilkWithdrawal = medicine.MilkWithdrawal;
                    }
                }

                db.SaveChanges();
            }
            
        }

        public List<TreatmentTypeSync> GetTreatmentTypeSyncs()
        {
            using (var db = new PelbeRoContext())
            {
                return db.TreatmentTypes.Select(m => new TreatmentTypeSync
                {
                    TreatmentTypeID = m.TreatmentType_ID,
                    UpdateDate = (DateTime)m.UpdateDate
                }).ToList();
            }
        }

        /// <summary>
        /// Inserts or updates treatment types the same way as medicines, with one commit after the
        /// loop. The incoming Description is stored in the entity's Type field.
        /// </summary>
        public void SaveTreatmentTypes(List<CustomTypes.TreatmentType> treatmentTypes)
        {
            using (var db = new PelbeRoContext())
            {
                foreach (var treatmentType in treatmentTypes)
                {
                    var dbTreatmentType = db.TreatmentTypes.FirstOrDefault(t => t.TreatmentType_ID == treatmentType.TreatmentType_ID);
                    if (dbTreatmentType == null)
                    {
                        dbTreatmentType = new TreatmentType();
                        dbTreatmentType.TreatmentType_ID = treatmentType.TreatmentType_ID;
                        dbTreatmentType.Type = treatmentType.Description;
                        dbTreatmentType.IsActive = treatmentType.IsActive;
                        dbTreatmentType.UpdateDate = treatmentType.UpdateDate;

                        db.AddToTreatmentTypes(dbTreatmentType);
                    }
                    else
                    {
                        dbTreatmentType.Type = treatmentType.Description;
                        dbTreatmentType.IsActive = treatmentType.IsActive;
                        dbTreatmentType.UpdateDate = treatmentType.UpdateDate;
                    }
                }

                db.SaveChanges();
            }
        }
    }
}
