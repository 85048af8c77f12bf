using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.DatabaseServices;

namespace ZWTraffic.LightsWindow.Utilities
{
    /// <summary>
    /// Static class containing general tools
    /// </summary>
    public static class Tools
    {
        /// <summary>
        /// With this method, we choose the layer to put the elements, ID given in ObjectIdCollection
        /// </summary>
        public static void PutEntitiesOnLayer(string layerName, ObjectIdCollection Entities)
        {
            //Variable storing the actual Document 
            Document doc = Application.DocumentManager.MdiActiveDocument;

            // Runs in its own transaction, nested inside the caller's when called during drawing.
            using (Transaction tr = doc.Database.TransactionManager.StartTransaction())
            {
                //We receive the layer table from the database
                LayerTable lt = (LayerTable)tr.GetObject(doc.Database.LayerTableId, OpenMode.ForWrite);

                //Check if such Layer exists, if it does not exist, it will create it and reference it to the variable "LayerTableRecord"
                if (!lt.Has(layerName))
                {
                    LayerTableRecord layer = new LayerTableRecord();
                    layer.Name = layerName;

                    // The table is already open for write, so this upgrade changes nothing.
                    lt.UpgradeOpen();
                    lt.Add(layer);
                    tr.AddNewlyCreatedDBObject(layer, true);
                }

                //Receive layer information from the layer table, mainly ObjectID
                LayerTableRecord layerTableRecord = (LayerTableRecord)tr.GetObject(lt[layerName], OpenMode.ForWrite);

                // Unlocking lets entities be moved onto the layer; the layer stays unlocked after
                // this.
                layerTableRecord.IsLocked = false;

                //Loop to change layer for each element separately
                foreach (ObjectId id in Entities)
                {
                    // Ids that are not entities or cannot be opened are skipped silently, and the
                    // rest are still moved.
                    try
                    {
                        Entity entity = tr.GetObject(id, OpenMode.ForWrite) as Entity;
                        entity.LayerId = layerTableRecord.ObjectId;
                    }
                    catch (System.Exception)
                    {
                    }


                }



                tr.Commit();
            }
        }
 
    }
}
