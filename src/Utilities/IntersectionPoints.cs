using System.Collections.Generic;
using ZWTraffic.LightsWindow;
using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.DatabaseServices;
using ZwSoft.ZwCAD.EditorInput;
using ZwSoft.ZwCAD.Geometry;

namespace ZWTraffic.LightsWindow.Utilities
{

    /// <summary>
    /// Collects conflict points between tagged lines from the user's selection, each paired with
    /// the name of the symbol to draw there.
    /// </summary>
    public class IntersectionPoints
    {
        public static List<(Point3d, string)> Get(Library.ITextProvider texts)
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            // The selected entities are read until the method returns, so they stay open in this transaction until then.
            using Transaction tr = doc.Database.TransactionManager.StartTransaction();
            List<Entity> poly = new List<Entity>(); // przygotowuję listę na polyliny
            PromptSelectionOptions options = new PromptSelectionOptions(); // inicjalizacja opisu w selection:
            options.MessageForAdding = "\n" + texts.get("IDS_Lights_Intersections"); // przypisanie opisu
            PromptSelectionResult selectionResult = doc.Editor.GetSelection(options); // pobranie danych o selection;

            // zapełniam listę polylinami (z selection)
            if (selectionResult.Status == PromptStatus.OK) // Sprawdzanie czy udało się zaznaczyć polyliny
            {
                try
                {
                    foreach (SelectedObject selectedObject in selectionResult.Value) // jedziemy po każdej polylinie
                    {
                        Entity entity;
                        entity = tr.GetObject(selectedObject.ObjectId, OpenMode.ForWrite) as Entity; // konwersja object ID na Entity

                        XData xData;
                        // An entity whose XData cannot be read is treated as untagged and skipped.
                        try
                        {
                            xData = XDataManager.getXData(entity);                                         // odawalam ekstend data z entity
                        }
                        catch (System.Exception)
                        {

                            xData = null;
                        }






                        if (xData != null)
                        {
                            poly.Add(entity);                                                   // dodaje ekstenddata z entity

                        }

                    }
                }
                catch (System.Exception)
                {
                }




            }

            List<(Point3d, string)> intersectionpoints = new List<(Point3d, string)>();                         //przygotowuję listę na punkty intersekcji


            // Every tagged entity is tested against every other, including itself, so each
            // crossing is found from both sides; the Contains check below keeps only one copy per
            // point and marker.
            foreach (Entity poly1 in poly)                                              // jedziemy po każdej polylinie
            {
                // Reset for each poly1, so the first stop-line/lane crossing found for it gets the
                // evacuation marker and later ones the entry marker.
                bool isLinepresent = false;                                             //inicjuje zmienną; jest potrzebna do kryterium 1 A / 2



                foreach (Entity poly2 in poly)
                {
                    Point3dCollection intersection = new Point3dCollection();           //przygotowuje listę na punkty intersekcji
                    // OnBothOperands keeps only points lying on both entities, not on their
                    // extensions.
                    poly1.IntersectWith(poly2, Intersect.OnBothOperands, intersection, System.IntPtr.Zero, System.IntPtr.Zero);
                    XData xData = XDataManager.getXData(poly2);                                         //robi ekstend data (żeby sparwdzić rodzaj)
                    Polyline polylineS = null;                                                          // przygotowuję polyliny
                    Polyline polylineC = null;                                                          // przygotowuję polyliny
                    // Non-polyline entities leave one or both variables null; a null one has no
                    // vertices to check below.
                    try
                    {
                        polylineS = (Polyline)poly1;                                                    // konwersja entity na polyline
                        polylineC = (Polyline)poly2;                                                    // konwersja entity na polyline
                    }
                    catch (System.Exception)
                    {
                    }
                    // Pairs other than lane-lane or stop-lane leave markerName null.
                    string typ = xData.typ;
                    string typ1 = (XDataManager.getXData(poly1)).typ;
                    string markerName = null;                                                           // deklaruję zmienną do przypisania, jaki wydrukuje punkt

                    // Kryteria:

                    if (typ == "TrafficLine" & typ1 == "TrafficLine")                                    // 1 kontra 1 .= punkt kolizji miedzy pas - pas
                    {
                        markerName = "Kolizja_pojpoj";
                    }
                    else if (typ == "TrafficLine" & typ1 == "StopLine" || typ == "StopLine" & typ1 == "TrafficLine")      // 1A / 2 - linia zatrzymania vs pas =  kolizja (empet albo ewakuacja zależnie czy jest secondline)
                    {
                        if (isLinepresent == true)
                        {
                            markerName = "Kolizja_doj";
                        }
                        else
                        {
                            markerName = "Kolizja_ewak";
                            isLinepresent = true;
                        }

                    }


                    //Kryterium 2) tyczy się punktów które wystąpiły na wierzchołkach polylinii polyline  lub polyline1 

                    foreach (Point3d p in intersection)
                    {
                        // A point lying exactly on a vertex of either polyline is not counted as a
                        // conflict, which drops shared endpoints and self-intersections at
                        // vertices.
                        bool vertexpoint = true;    // false to nie wierzchoek/ true to wierzchołek właściwego punktu

                        for (int i = 0; polylineS != null && i < polylineS.NumberOfVertices; i++)
                        {
                            // Exact equality, so a point only near a vertex still counts.
                            if (polylineS.GetPoint3dAt(i) == p)
                            {
                                vertexpoint = false;
                            }
                        }


                        for (int i = 0; polylineC != null && i < polylineC.NumberOfVertices; i++)
                        {
                            if (polylineC.GetPoint3dAt(i) == p)
                            {
                                vertexpoint = false;
                            }
                        }

                       


                        //warunki pasujące = nie są dodane
                        if (!intersectionpoints.Contains((p, markerName)) // sprawdzam czy nie jest doadny wcześniej insertpoint
                            && !xData.punkt.Contains(p) // punkty nienależące do pasów (bo też są jakieś urojone obok inne)
                            && vertexpoint == true)  // czymam tylko ewentualne celne punkty
                        {

                            intersectionpoints.Add((p, markerName));// Zapisuję nowy insertpoint do listy
                        }

                    }
                }

            }
            return intersectionpoints;

        }
    }
}
