using System;
using System.Collections.Generic;
using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.Geometry;

namespace ZWTraffic.LightsWindow
{

    /// <summary>
    /// Reads and writes the extended data that tags drawn lines with their type and optional pairs
    /// of a short code and a 3D point, all under the "ZWTraffic" application name.
    /// </summary>
    public class XDataManager
    {
       



        /// <summary>
        /// Metoda registrująca aplikację w bazie danych
        /// </summary>
        public static void registerApp(string appName, ZwSoft.ZwCAD.DatabaseServices.Database db)
        {
            // The name must be in the RegAppTable before XData under it can be written to an
            // entity, so this runs before addXData.
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {

                RegAppTable regAppTable = (RegAppTable)tr.GetObject(db.RegAppTableId, OpenMode.ForWrite);

                // Registering twice is skipped, so calling this at the start of every command is
                // harmless.
                if (!regAppTable.Has(appName))
                {
                    RegAppTableRecord regAppTableRecord = new RegAppTableRecord
                    {
                        Name = appName
                    };

                    regAppTable.Add(regAppTableRecord);
                    tr.AddNewlyCreatedDBObject(regAppTableRecord, true);
                }

                tr.Commit();
            }

        }


        /// <summary>
        /// Metoda dodająca dane XData do elementu AutoCAD
        /// </summary>
        public static void addXData(Entity ent, string type, List<Point3d> LP, List<short> LS)
        {
            // Pobierz obecny dokument
            Document doc = ZwSoft.ZwCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;

            // Stwórz nowy ResultBuffer dla danych XData
            ResultBuffer xdataBuffer = new ResultBuffer();

            // Dodaj własne dane do XData, zaczynając od 1001 (numer aplikacji)
            xdataBuffer.Add(new TypedValue(1001, "ZWTraffic"));
            // The 1000 string holds the line type that IntersectionPoints compares against
            // "TrafficLine" and "StopLine".
            xdataBuffer.Add(new TypedValue(1000, type)); // Typ elementu



            // With null LP no pairs are written, leaving only the application name and type.
            if (LP != null)
            {
                // LS is indexed by LP's position, so LS must have at least as many entries as LP
                // or the loop throws.
                for (int q = 0; q < LP.Count; q++)
                {
                    xdataBuffer.Add(new TypedValue(1070, LS[q])); // Liczba
                    xdataBuffer.Add(new TypedValue(1010, LP[q])); // Punkt 3D

                }
            }

            // The entity is reopened by Id, so it must already be in the database; setting XData
            // replaces any earlier XData under this application name.
            using (Transaction tr = doc.Database.TransactionManager.StartTransaction())
            {
                // Otwórz element do zapisu
                ent = tr.GetObject(ent.Id, OpenMode.ForWrite) as Entity;

                // Ustaw ResultBuffer jako XData w elemencie
                ent.XData = xdataBuffer;

                // Zatwierdź zmiany
                tr.Commit();
            }
        }


        /// <summary>
        /// Metoda z którą możemy pobrać dane XData z elementu AutoCAD    
        /// </summary>
        public static XData getXData(Entity ent)
        {
            // Only the ResultBuffer on the passed entity is read; the transaction-free access
            // relies on the entity being readable as passed.

            // Pobierz dane XData z elementu
            ResultBuffer rb = ent.XData;
            XData XData = new XData();

            // Entities without XData give null, which callers use to drop untagged objects; so do
            // entities without ZWTraffic's data, below.
            if (rb == null)
            {
                return null;
            }

            List<Point3d> point = new List<Point3d>();
            List<short> typpunkt = new List<short>();
            string typ = null;
            bool ours = false, tagged = false;

            // Przetwarzaj dane XData
            foreach (TypedValue tv in rb)
            {
                // A 1001 name starts the data of its application; only ZWTraffic's is read.
                if (tv.TypeCode == 1001)
                {
                    ours = tv.Value.ToString() == "ZWTraffic";
                    tagged |= ours;
                }
                else if (!ours)
                {
                    continue;
                }
                // Codes are collected into separate lists in order, so the k-th point and k-th
                // short stay paired only while addXData writes them in pairs.
                if (tv.TypeCode == 1010)
                {
                    point.Add((Point3d)tv.Value);
                }
                else if (tv.TypeCode == 1070)
                {
                    typpunkt.Add((short)tv.Value);
                }
                else if (tv.TypeCode == 1000)
                {
                    // If several 1000 strings occur, the last one wins.
                    typ = tv.Value.ToString();
                }
            }
            // Entities tagged only by other applications are untagged for this one.
            if (!tagged)
            {
                return null;
            }
            XData.typPunktu = typpunkt;
            XData.punkt = point;

            XData.typ = typ;

            return XData;
        }


    }

}
